/*
 * Runs a flame trap that cycles fire on and off while the player stands near any trap, with every
 * trap sharing one timer and one set of static flags. Each instance's Update checks its own
 * distance to the player, advances the shared timer at most once per frame and shows or hides its
 * fire from the shared `shoudPlay` flag. The first LateUpdate of the frame then toggles or resets
 * that flag and clears the per-frame flags. Update runs for all instances before any LateUpdate,
 * and that order makes the once-per-frame guards work.
 */
using UnityEngine;

namespace ZenmeVo {
	public class KuromiTrapController : MonoBehaviour {

		private PlayerController player;

		private MainLightController light;

		private ParticleSystem fireEffect;

		/// <summary>
		/// Shared by all traps; the first trap to see the player near it in a frame advances it.
		/// </summary>
		public static Timer effectTimer = new Timer();

		public static bool isNearPlayer = false;

		public static bool lastIsNearPlayer = false;

		/// <summary>
		/// Stops a second nearby trap from advancing the shared timer again in the same frame.
		/// </summary>
		private static bool didTimerUpdated = false;

		public static bool shoudPlay = true;

		private static bool didTimerFnished = false;

		/// <summary>
		/// Every Update sets this to false, so only the first LateUpdate of a frame does the shared
		/// bookkeeping.
		/// </summary>
		private static bool didLastUpdate = false;

		private void Start() {
			this.player = Util.GetPlayerController();
			this.light = Util.GetLightController();
			this.InitFire();
		}

		private void Update() {
			if (this.IsNearPlayer()) {
				KuromiTrapController.isNearPlayer = true;
				if (!this.IsPlayingFire()) {
					// The darkening happens only while this trap's fire is off.
					this.light.SetDark();
				}
				if (!KuromiTrapController.didTimerUpdated) {
					KuromiTrapController.didTimerUpdated = true;
					if (KuromiTrapController.effectTimer.Update()) {
						KuromiTrapController.didTimerFnished = true;
					}
				}
			}
			this.UpdateFire();
			KuromiTrapController.didLastUpdate = false;
		}

		private void LateUpdate() {
			if (KuromiTrapController.didLastUpdate) {
				return;
			}
			// No trap near the player keeps the fire on and re-arms the shared timer with 1f;
			// otherwise a finished timer flips the fire. It then gets 3f to burn, and 3f to stay
			// off, or 6f on a hard-mode stage.
			KuromiTrapController.lastIsNearPlayer = KuromiTrapController.isNearPlayer;
			if (!KuromiTrapController.isNearPlayer) {
				KuromiTrapController.shoudPlay = true;
				KuromiTrapController.effectTimer.InitRealTime(1f);
			}
			else if (KuromiTrapController.didTimerFnished) {
				KuromiTrapController.didTimerFnished = false;
				KuromiTrapController.shoudPlay = !KuromiTrapController.shoudPlay;
				if (KuromiTrapController.shoudPlay) {
					KuromiTrapController.effectTimer.InitRealTime(3f);
				}
				else {
					if (GameStatus.IsHardModeStage()) {
						KuromiTrapController.effectTimer.InitRealTime(6f);
					}
					else {
						KuromiTrapController.effectTimer.InitRealTime(3f);
					}
				}
			}
			KuromiTrapController.didTimerUpdated = false;
			KuromiTrapController.isNearPlayer = false;
			KuromiTrapController.didLastUpdate = true;
		}

		/// <summary>
		/// Checks a 10 by 10 square on the ground plane and ignores height: dx 4 and dz 6 gives
		/// false.
		/// </summary>
		private bool IsNearPlayer() {
			if (this.player == null) {
				return false;
			}
			if (5.0f < Mathf.Abs(this.transform.position.x - this.player.transform.position.x)) {
				return false;
			}
			if (5.0f < Mathf.Abs(this.transform.position.z - this.player.transform.position.z)) {
				return false;
			}
			return true;
		}

		private void InitFire() {
			var obj = ResourceManager.GetPrefab("prefabs/effect/Fire");
			this.fireEffect = Instantiate(obj).GetComponent<ParticleSystem>();
			// Passing false keeps the prefab's local transform, so the flame sits 2 units above
			// this trap's origin.
			this.fireEffect.transform.SetParent(this.transform, false);
			this.fireEffect.transform.localPosition = new Vector3(0.0f, 2.0f, 0.0f);
			this.fireEffect.Play();
			// Each trap that starts re-arms the shared timer.
			KuromiTrapController.effectTimer.InitRealTime(3.0f);
		}

		private bool IsPlayingFire() {
			return this.fireEffect.isPlaying;
		}

		private void UpdateFire() {
			if (KuromiTrapController.shoudPlay) {
				if (!this.fireEffect.isPlaying) {
					this.fireEffect.Play();
				}
			}
			else {
				if (this.fireEffect.isPlaying) {
					this.fireEffect.Stop();
				}
			}
		}
	}
}
