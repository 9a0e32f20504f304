/*
 * Builds a window from a background ImageBuilder, with a TextBuilder stretched over it and an
 * optional icon. The setters only forward to the inner image and text builders. Show creates the
 * image first, attaches an icon according to iconType, then parents the text to the image, and
 * returns the image object.
 */
using UnityEngine;

namespace ZenmeVo
{
	public class WindowBuilder : UIBuilder
	{
		private ImageBuilder ib;
		private TextBuilder tb;

		/// <summary>
		/// 0 by default, meaning no icon. 1 places a fixed sprite at the lower right, 2 places the
		/// selected character's icon, and any other value adds nothing.
		/// </summary>
		private int iconType;
	
		public WindowBuilder() : base( null )
		{
			Init();
		}

		public WindowBuilder( string imagePath ) : base( null )
		{
			Init();
			SetImage( imagePath );
		}

		private void Init()
		{
			ib = new ImageBuilder();

			tb = new TextBuilder();
			// Anchors from (0,0) to (1,1) with zero offsets, so the text fills the whole window
			// and wraps inside it.
			tb.SetAnchorMin( 0f, 0f );
			tb.SetAnchorMax( 1f, 1f );
			tb.SetWordWrap( HorizontalWrapMode.Wrap );
			SetTextOffset( 0f, 0f, 0f, 0f );
			tb.SetFontSize( 32 );
			SetAlignment( TextAnchor.MiddleCenter );
		}

		public void SetImage( string imagePath )
		{
			ib.SetSprite( imagePath );
			ib.SetSizeBySprite();
			// Size is taken from the sprite, and the base enableSize flag is cleared alongside.
			enableSize = false;
		}

		public void SetAlignment( TextAnchor alignment )
		{
			tb.SetAlinment( alignment );
		}

		public void SetText( string text )
		{
			tb.SetText( text );
		}

		public void SetTextOffset( float left, float top, float right = 0, float bottom = 0 )
		{
			tb.SetOffset( left, top, right, bottom );
		}

		public void SetFontSize( int size )
		{
			tb.SetFontSize( size );
		}

		public void SetFontColor( float r, float g, float b )
		{
			tb.SetColor( r, g, b );
		}

		public void SetFontColor( Color c )
		{
			tb.SetColor( c );
		}

		/// <summary>
		/// Calling without an argument selects icon type 1.
		/// </summary>
		public void SetIcon( int iconType = 1 )
		{
			this.iconType = iconType;
		}

		public void SetEventTrigger( bool set = true )
		{
			ib.SetEventTrigger( set );
		}

		public void NonRaycastTarget( bool nonTarget = true )
		{
			ib.NonRaycastTarget( nonTarget );
		}

		public override GameObject Show()
		{
			// Assigns the base go field and applies the base InitTransform to the image object.
			go = ib.Show();
			InitTransform( go );

			switch( iconType ) { 
			case 1:
				// Anchor and pivot (1,0) pin the icon's bottom-right corner to the window's
				// bottom-right. The (20, -40) position then pushes it 20 right and 40 down.
				ImageBuilder ibIcon = new ImageBuilder( "2d/image/cube/char/00" );
				ibIcon.SetParent( go.transform );
				ibIcon.SetAnchor( 1f, 0f );
				ibIcon.SetPivot( 1f, 0f );
				ibIcon.SetSizeBySprite();
				ibIcon.SetPosition( 20f, -40f );
				ibIcon.Show();
				break;

			// 選択キャラ
			case 2:
				// Reads GameStatus.character when Show runs, not when SetIcon is called.
				ImageBuilder ibIcon2 = new ImageBuilder( AppPath.GetCharacterIconPath( GameStatus.character ) );
				ibIcon2.SetParent( go.transform );
				ibIcon2.SetOrigin( TextAnchor.LowerLeft );
				ibIcon2.SetPosition( -20f, -5f );
				ibIcon2.SetSizeBySprite();
				ibIcon2.Show();
				break;
			}

			// The text is parented last, so in Unity UI it is the later sibling and draws over any
			// icon.
			tb.SetParent( go.transform );

			GameObject text = tb.Show();

			// The text object is not returned. Callers receive the window's image object.
			return go;
		}
	}
}
