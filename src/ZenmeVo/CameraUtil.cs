/*
 * Static shortcuts that fetch the scene's CameraController through CameraController.Get and switch
 * its follow mode, clip bounds or offsets. Every method does nothing when no controller exists,
 * except GetCameraPositionType, which returns 1. The player modes pass Util.GetPlayer() as the
 * target. Forced scroll and sync-Z instead make the camera follow an AutoScrollGuideController,
 * set that guide's mode, and pass the player to FollowFixedX with a horizontal range.
 */
using UnityEngine;

namespace ZenmeVo
{
	public static class CameraUtil
	{
		public static void ChangeViewMode()
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			cc.ChangeSwipeMode();
		}

		public static void SetPositionClipForMapView( int width, int height )
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			int padding = 7;
			int plusZ = 5;

			// Uses integer division, clamped to 0..100. Width 20 gives 20/2 - 7 = 3. Width 10
			// gives -2, which is clamped to 0.
			int halfWidth = Util.Clip( width / 2 - padding, 0, 100 );
			int plusHeight = height + plusZ;

			// The clip box spans x from -halfWidth to halfWidth, y from -100 to 100, and z from 5
			// to height + 5. For example, height 30 gives z from 5 to 35.
			cc.SetPositionClip( new Vector3( -halfWidth, -100f, plusZ ), new Vector3( halfWidth, 100f, plusHeight ) );
		}

		public static void ChangeFollowPlayer()
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			cc.ChangeFollowMode( Util.GetPlayer() );
		}

		public static void ChangeAroundPlayer()
		{ 
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			cc.ChangeAroundMode( Util.GetPlayer() );
		}

		public static void ChangeFollowPlayerDepth()
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			cc.ChangeFollowMode( Util.GetPlayer() );
			// Same as ChangeFollowPlayer, plus a FollowFixedX range of -3 to 3 set after the
			// follow target.
			cc.FollowFixedX( -3, 3 );
		}
		public static void ChangeForceScroll( int movableWidth = 3 )
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			AutoScrollGuideController sg = Util.GetAutoScrollGuideController( true );
			// The camera follows the guide object, not the player. The guide is switched to
			// ForcedMove, and the player goes to FollowFixedX with the symmetric range
			// ±movableWidth (3 by default).
			cc.ChangeFollowMode( sg );

			sg.Mode = GuideMovingMode.ForcedMove;
			cc.FollowFixedX( Util.GetPlayer(), -movableWidth, movableWidth );
		}

		public static void ChangeSyncPlayerZ()
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			AutoScrollGuideController sg = Util.GetAutoScrollGuideController( true );
			cc.ChangeFollowMode( sg );

			// Differs from ChangeForceScroll only in the guide mode, SyncPlayerZ, and the fixed ±3
			// range.
			sg.Mode = GuideMovingMode.SyncPlayerZ;
			cc.FollowFixedX( Util.GetPlayer(), -3, 3 );
		}

		public static void SetDefault( int offsetType = 1 )
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			// The first argument to SetOffsetByType is always 0. Only the second comes from the
			// caller.
			cc.SetOffsetByType( 0, offsetType );
		}

		public static void SetCameraOffset( float x, float y, float z )
		{
			SetCameraOffset( new Vector3( x, y, z ) );
		}

		public static void SetCameraOffset( Vector3 v )
		{
			CameraController cc = CameraController.Get();
			if( cc == null ) return;

			cc.SetCameraOffset( v );
		}

		public static int GetCameraPositionType()
		{
			CameraController cc = CameraController.Get();
			// The fallback 1 is the same value as SetDefault's default offsetType.
			if( cc == null ) return 1;

			return cc.PositionType;
		}

	}
}
