using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
	/// <summary>
	/// Vertical scroll list. The setters store spacing, width fitting and infinite scrolling.
	/// SetLayout applies them to the ScrollController and to a VerticalLayoutController added on
	/// its content. Setters must therefore be called before SetLayout runs.
	/// </summary>
	public class VerticalListBuilder : UIListBuilder
	{
		/// <summary>
		/// Left at 0 unless SetUiSpacing is called.
		/// </summary>
		private float	UiSpacing; 
		private bool	justFit		= false;
		private bool	infinity	= false;

		public VerticalListBuilder()
		{
			Init( null );
		}

		public VerticalListBuilder( GameObject viewPrefab )
		{
			Init( viewPrefab );
		}

		public void SetUiSpacing( float h )
		{
			UiSpacing = h;
		}

		public void JustFitWidth( bool justFit = true )
		{
			this.justFit = justFit;
		}

		public void InfinityScroll( bool infinity = true )
		{
			this.infinity = infinity;
		}

		protected override void SetLayout( ScrollController sc, Rect rect )
		{
			sc.horizontal = false;
			CheckScroll( sc, rect );

			// Infinite mode hides the scroll bar and makes movement Unrestricted, so the content
			// is not bounced back at its ends.
			if( infinity ) {
				sc.infinity = true;
				ScrollBarHide( true );
				sc.movementType = ScrollRect.MovementType.Unrestricted;
			}

			// Padding comes from the base class's viewPadding. controllChildSize follows the
			// justFit flag.
			VerticalLayoutController vlc = sc.content.gameObject.AddComponent<VerticalLayoutController>();
			vlc.padding = viewPadding;
			vlc.spacing = UiSpacing;
			vlc.controllChildSize = justFit;

			if( justFit ) {
				// Only the width is matched to rect.width. The content's current height is kept.
				sc.content.sizeDelta = new Vector2( rect.width, sc.content.sizeDelta.y );
			}
		}
	}
}
