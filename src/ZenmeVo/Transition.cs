using System;
using UnityEngine;
using UnityEngine.UI;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	/// <summary>
	/// 画面のトランジション(フェード)
	/// A full-screen cover in Color on its own overlay canvas above the main canvas. The object is
	/// persistent, so the cover and a running fade survive the scene load they bracket
	/// (SceneLoader fades out, loads, then fades in within the same frame). While the cover is up
	/// it takes the pointer, so the UI below cannot be pressed. Fade times are scaled game time.
	/// </summary>
	public class Transition : Singleton<Transition>
	{
		public enum TransitionType
		{
			Fade,
		}

		/// <summary>
		/// Above every canvas the game builds.
		/// </summary>
		private const int CoverSortingOrder = 32767;

		private Image cover;
		private Color color = Color.black;

		/// <summary>
		/// 0 = clear, 1 = fully covered.
		/// </summary>
		private float level;
		private float from;
		private float to;
		private float time;
		private float elapsed;
		private bool fading;
		private Action onComplete;

		/// <summary>
		/// Cover colour; black by default. Its alpha scales the cover's opacity.
		/// </summary>
		public Color Color
		{
			set
			{
				color = value;
				ApplyCover();
			}
		}

		protected override void Awake()
		{
			Persistent = true;
			base.Awake();
		}

		/// <summary>
		/// Covers the screen over time seconds, from the cover's present opacity, then calls
		/// onComplete.
		/// </summary>
		public void Fadeout(float time, Action onComplete)
		{
			Begin(level, 1f, time, onComplete);
		}

		/// <summary>
		/// Uncovers the screen over time seconds, starting fully covered, then calls onComplete.
		/// </summary>
		public void Fadein(float time, Action onComplete)
		{
			Begin(1f, 0f, time, onComplete);
		}

		/// <summary>
		/// Removes the cover and stops a running fade at once; its callback is not called.
		/// </summary>
		public void Clear()
		{
			fading = false;
			onComplete = null;
			level = 0f;
			ApplyCover();
		}

		/// <summary>
		/// Stepped after every Update, so a fade-out's callback (SceneLoader's load) comes after the
		/// scene's own Updates of that frame: the Logo and Loading scenes ask for their next scene
		/// every frame, and a request in the frame the fade ended would start a second load.
		/// </summary>
		void LateUpdate()
		{
			if (!fading)
			{
				return;
			}
			elapsed += Time.deltaTime;
			if (elapsed >= time)
			{
				Finish();
			}
			else
			{
				level = Mathf.Lerp(from, to, elapsed / time);
				ApplyCover();
			}
		}

		private void Begin(float from, float to, float time, Action onComplete)
		{
			this.from = from;
			this.to = to;
			this.time = time;
			this.onComplete = onComplete;
			elapsed = 0f;
			fading = true;
			level = from;
			if (time <= 0f)
			{
				Finish();
				return;
			}
			ApplyCover();
		}

		private void Finish()
		{
			fading = false;
			level = to;
			ApplyCover();
			// Cleared before the call: SceneLoader starts the fade-in from inside the fade-out's
			// callback.
			var action = onComplete;
			onComplete = null;
			if (action != null)
			{
				action();
			}
		}

		private void ApplyCover()
		{
			var image = Cover;
			image.color = new Color(color.r, color.g, color.b, color.a * level);
			image.gameObject.SetActive(0f < level);
		}

		/// <summary>
		/// The cover image, built on first use: an overlay canvas on this object with a
		/// full-screen image that catches the pointer.
		/// </summary>
		private Image Cover
		{
			get
			{
				if (cover == null)
				{
					var canvas = gameObject.GetComponent<Canvas>();
					if (canvas == null)
					{
						canvas = gameObject.AddComponent<Canvas>();
					}
					canvas.renderMode = RenderMode.ScreenSpaceOverlay;
					canvas.sortingOrder = CoverSortingOrder;
					var canvasRect = gameObject.GetComponent<RectTransform>();
					if (canvasRect != null)
					{
						canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);
					}

					var go = new GameObject("TransitionCover", typeof(RectTransform));
					go.transform.SetParent(transform, false);
					var rect = go.GetComponent<RectTransform>();
					rect.anchorMin = Vector2.zero;
					rect.anchorMax = Vector2.one;
					rect.pivot = new Vector2(0.5f, 0.5f);
					rect.anchoredPosition = Vector2.zero;
					rect.sizeDelta = Vector2.zero;
					cover = go.AddComponent<Image>();
					cover.raycastTarget = true;
					cover.color = Color.clear;
					go.SetActive(false);
				}
				return cover;
			}
		}
	}
}
