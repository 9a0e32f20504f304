/*
 * Eases a Color by applying one of LeanTween's scalar easing functions to r, g, b and a
 * separately, with the same progress value for each channel. Each public method creates its
 * LeanTween delegate on first call, stores it in a static field and reuses it afterwards. Most
 * methods then go through the three-argument easeColor overload. easeInBack uses the
 * EasingFunction2 overload instead, which also forwards an overshoot amount to every channel.
 */
using UnityEngine;

namespace ZenmeVo
{
	// 本物のLeanTweenに足りないeaseColor系のメソッド達。
	internal static class LeanTweenUtil
	{
		/// <summary>
		/// Each field caches the delegate for one public method. It stays null until that method
		/// first runs.
		/// </summary>
		private static EasingFunction easeInQuadF		= null;
		private static EasingFunction easeOutQuadF		= null;
		private static EasingFunction easeInOutQuadF	= null;
		private static EasingFunction easeInCubicF		= null;
		private static EasingFunction easeOutCubicF		= null;
		private static EasingFunction easeInOutCubicF	= null;

		private static EasingFunction2 easeInBackF		= null;

		public static Color easeInQuad( Color start, Color end, float val )
		{
			if( easeInQuadF == null ) {
				easeInQuadF = new EasingFunction( LeanTween.easeInQuad );
			}
			// Example: start (0,0,0,1), end (1,1,1,1) and val 0.5 with easeInQuad. Each channel
			// computes (end - start) * val² + start, so r, g and b become 0.25. Alpha stays 1
			// because its start and end are equal.
			return easeColor( start, end, val, easeInQuadF );
		}

		public static Color easeOutQuad( Color start, Color end, float val )
		{
			if( easeOutQuadF == null ) {
				easeOutQuadF = new EasingFunction( LeanTween.easeOutQuad );
			}
			return easeColor( start, end, val, easeOutQuadF );
		}

		public static Color easeInOutQuad( Color start, Color end, float val )
		{
			if( easeInOutQuadF == null ) {
				easeInOutQuadF = new EasingFunction( LeanTween.easeInOutQuad );
			}
			return easeColor( start, end, val, easeInOutQuadF );
		}

		public static Color easeInCubic( Color start, Color end, float val )
		{
			if( easeInCubicF == null ) {
				easeInCubicF = new EasingFunction( LeanTween.easeInCubic );
			}
			return easeColor( start, end, val, easeInCubicF );
		}

		public static Color easeOutCubic( Color start, Color end, float val )
		{
			if( easeOutCubicF == null ) {
				easeOutCubicF = new EasingFunction( LeanTween.easeOutCubic );
			}
			return easeColor( start, end, val, easeOutCubicF );
		}

		public static Color easeInOutCubic( Color start, Color end, float val )
		{
			if( easeInOutCubicF == null ) {
				easeInOutCubicF = new EasingFunction( LeanTween.easeInOutCubic );
			}
			return easeColor( start, end, val, easeInOutCubicF );
		}

		public static Color easeInBack( Color start, Color end, float val, float overshoot = 1f )
		{
			if( easeInBackF == null ) {
				easeInBackF = new EasingFunction2( LeanTween.easeInBack );
			}
			// overshoot defaults to 1 and is passed unchanged to LeanTween.easeInBack for each
			// channel.
			return easeColor( start, end, val, overshoot, easeInBackF );
		}

		public static Color easeColor( Color start, Color end, float val, EasingFunction f )
		{
			// All four channels, alpha included, are eased. A channel whose start and end match
			// therefore stays constant.
			return new Color() {
				r = f( start.r, end.r, val ),
				g = f( start.g, end.g, val ),
				b = f( start.b, end.b, val ),
				a = f( start.a, end.a, val )
			};
		}

		public static Color easeColor( Color start, Color end, float val, float overshoot, EasingFunction2 f )
		{
			return new Color() {
				r = f( start.r, end.r, val, overshoot ),
				g = f( start.g, end.g, val, overshoot ),
				b = f( start.b, end.b, val, overshoot ),
				a = f( start.a, end.a, val, overshoot )
			};
		}
	}
}
