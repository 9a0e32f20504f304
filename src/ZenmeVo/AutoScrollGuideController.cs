/*
 * Moves a scroll guide along z each frame, relative to the player, in the way Mode selects. Start
 * caches the player and checks for a CameraController on the main camera. If either lookup fails,
 * the component stays uninitialized and Update does nothing. Update also skips while paused or
 * after game over, then dispatches to the routine for the current mode. Two static helpers find
 * the guide through Util and snap it to the player's z or to the stage start.
 */
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class AutoScrollGuideController : MonoBehaviour
    {
        private PlayerController player;
        private CameraController cc;

        /// <summary>
        /// Set only when both lookups in Start succeed, so Update never reads a missing player.
        /// </summary>
        private bool isInitialized = false;
        
        void Start()
        {
            this.DefaultSpeed = new Vector3(0, 0, 0.5f);
            this.cc = Camera.main.GetComponent<CameraController>();
            if (this.cc == null)
                return;
            this.player = Util.GetPlayerController();
            if (this.player == null)
                return;
            this.isInitialized = true;
        }

        public GuideMovingMode Mode { get; set; }

        public Vector3 DefaultSpeed { get; set; }

        void Update()
        {
            if (!this.isInitialized)
                return;
            if (Pauser.IsPause())
                return;
            if (this.player.IsGameOver())
                return;
            switch (this.Mode) {
            case GuideMovingMode.Stop:
                UpdateStop();
                break;
            case GuideMovingMode.SyncPlayerZ:
                UpdateSyncPlayerZ();
                break;
            case GuideMovingMode.ForcedMove:
                UpdateForcedMove();
                break;
            }
        }

        private void UpdateStop()
        {
        }

        private void UpdateSyncPlayerZ()
        {
            var guidePos = this.transform.position;
            // Max keeps the guide from moving backward. With the guide at z 10, a player at z 12
            // moves it to 12, and a player at z 8 leaves it at 10.
            var newPosZ = Mathf.Max(guidePos.z, this.player.transform.position.z);
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, newPosZ);
        }

		private void UpdateForcedMove()
		{
		    var playerPos = this.player.transform.position;
			// Positive when the player is ahead of the guide in z. This gap decides between
			// catching up and steady drift.
			var distance = playerPos.z - this.transform.position.z;
            var cameraType = CameraController.GetPositionType();
            // When the camera position type is 2, any gap over 0.1 triggers a fast Lerp with
            // factor 10. Otherwise the guide drifts at DefaultSpeed.
            if (cameraType == 2) {
                if (0.1f < distance) {
                    var speed = 10f;
                    var z = Mathf.Lerp(this.transform.position.z, this.player.transform.position.z, speed * Time.deltaTime);
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, z);
                    return;
                }
                this.transform.position += this.DefaultSpeed * Time.deltaTime;
                return;
            }
            
            // In the other camera types, catching up starts only past a gap of 2, and larger gaps
            // get a larger Lerp factor. A gap of 4.5 picks 4, so at 60 fps the guide closes about
            // 4/60 of the gap per frame. At a gap of 2 or less it drifts forward at DefaultSpeed.
            if (2.0f < distance) {
                var speed = 1f;
                if (5f < distance) {
                    speed = 6f;
                }else if (4f < distance) {
                    speed = 4.0f;
                }else if (3f < distance) {
                    speed = 3f;
                }
                var z = Mathf.Lerp(this.transform.position.z, this.player.transform.position.z, speed * Time.deltaTime);
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, z);
                return;
            }
            this.transform.position += this.DefaultSpeed * Time.deltaTime;
		}

        public static void ResetPositionToPlayerZ()
        {
            var player = Util.GetPlayerController();
            if (player == null)
                return;
            var guide = Util.GetAutoScrollGuide(true);
            if (guide == null)
                return;
            guide.transform.position = new Vector3(guide.transform.position.x, guide.transform.position.y, player.transform.position.z);
        }

        public static void ResetPositionToStart()
        {
            var guide = Util.GetAutoScrollGuide(true);
            if (guide == null)
                return;
            // GameStatus.startY is used as the z coordinate, and y is forced to 0.
            guide.transform.position = new Vector3(GameStatus.startX, 0, GameStatus.startY);
        }
    }
}
