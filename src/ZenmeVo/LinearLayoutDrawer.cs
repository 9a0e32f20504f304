/*
 * Lays out IMGUI text labels one under another for on-screen debug output: each DrawString places
 * a label at the current position and moves down by that label's height, while Draw and DrawBlank
 * step by fixed addends. Positions persist between calls, so Reset or Init returns to the start
 * point before each pass of drawing. The label style is rebuilt on every measurement and draw,
 * with its font size tied to screen height and a color shared by all instances.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

namespace ZenmeVo
{
	public class LinearLayoutDrawer
	{
		private static Color textColor = Color.white;

		/// <summary>
		/// Shared drawer at (0,0) whose vertical step is the height of the letter A in the label
		/// style at class initialization.
		/// </summary>
		private static readonly LinearLayoutDrawer instance = Create ();

		private float startX;
		private float startY;
		private float currentX;
		private float currentY;
		private float addendX;
		private float addendY;

		public LinearLayoutDrawer(float x, float y, float addendX, float addendY)
		{
			Init (x, y, addendX, addendY);
		}

		public float CurrentX 
		{
			get{
				return currentX;
			}
		}

		public float CurrentY
		{
			get{
				return currentY;
			}
		}

		public static LinearLayoutDrawer Create()
		{
			return Create (0f, 0f, CalcGuiStringHeight ());
		}

		public static LinearLayoutDrawer Create(float x)
		{
			return Create (x, 0f);
		}

		public static LinearLayoutDrawer Create(float x, float y)
		{
			return Create (x, y, CalcGuiStringHeight ());
		}

		/// <summary>
		/// The horizontal addend is 0 here, so Draw and DrawBlank move only downward; use the
		/// constructor for a diagonal step.
		/// </summary>
		public static LinearLayoutDrawer Create(float x, float y, float addendY)
		{
			return new LinearLayoutDrawer (x, y, 0f, addendY);
		}

		public void Init (float x, float y, float addendX, float addendY)
		{
			this.startX = x;
			this.startY = y;
			this.addendX = addendX;
			this.addendY = addendY;
			Reset ();
		}

		public void Reset ()
		{
			currentX = startX;
			currentY = startY;
		}

		public void DrawString (string s)
		{
			var stringWidth = CalcGuiStringWidth (s);
			var stringHeight = CalcGuiStringHeight (s);
			GUI.Label (new Rect (currentX, currentY, stringWidth, stringHeight), s, GetLabelStyle());
			// Advances by the measured height truncated to a whole pixel, so multi-line strings
			// push later labels further down.
			currentY += (int)stringHeight;
		}

		public void DrawStringf(string fmt, params object[] args)
		{			
			DrawString (String.Format (fmt, args));
		}

		public void DrawStringj(object o)
		{			
			DrawString (JsonConvert.SerializeObject (o));
		}

		public void DrawStringBG(string s)
		{
			DrawString (s);
		}

		public void Draw()
		{
			IncrementXY ();
		}

		public void DrawBlank(int count){
			IncrementXY (count);
		}

		/// <summary>
		/// times scales both addends, so DrawBlank(3) skips three rows at once.
		/// </summary>
		private void IncrementXY(int times = 1)
		{
			currentX += (addendX * times);
			currentY += (addendY * times);
		}

		private static float CalcGuiStringHeight(string s)
		{
			var content = new GUIContent (s);
			var style = GetLabelStyle ();
			return style.CalcSize (content).y;
		}

		private static float CalcGuiStringWidth(string s)
		{
			var content = new GUIContent (s);
			var style = GetLabelStyle ();
			return style.CalcSize (content).x;
		}

		static private float CalcGuiStringHeight()
		{
			return CalcGuiStringHeight ("A");
		}

		static private float CalcGuiStringWidth()
		{
			return CalcGuiStringWidth ("A");
		}

		static private GUIStyle GetLabelStyle()
		{
			var w = Screen.width;
			var h = Screen.height;
			var baseResolution = 50;
			GUIStyle myStyle = new GUIStyle(); //GUIスタイルの作成
			myStyle.alignment = TextAnchor.UpperLeft; //テキストを左上に配置する
			// Integer division: a 1080-pixel-high screen gives font size 21.
			myStyle.fontSize = h / baseResolution; //フォントサイズ
			myStyle.normal.textColor = textColor;
			return myStyle;
		}


		/// <summary>
		/// Static, so the color applies to every drawer from the next measured or drawn label on.
		/// </summary>
		public static void SetColor(Color c)
		{
			textColor = c;
		}

		public static LinearLayoutDrawer Instance 
		{
			get 
			{
				return LinearLayoutDrawer.instance;
			}
		}
	}
}
