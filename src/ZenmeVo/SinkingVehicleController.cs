/*
 * Sinks a ridden vehicle. It waits while the player rides, then shakes, then drops the player and
 * the vehicle, and then resets. State 0 waits for a rider; state 1 counts the waiting time but
 * pauses while the player blinks or is invincible; state 2 shakes; state 3 waits for the drop to
 * reset. If the rider leaves during states 1 or 2, the vehicle returns to its start position and
 * state 0.
 */
using UnityEngine;

namespace ZenmeVo {
	public class SinkingVehicleController : MonoBehaviour {

		private float waitingTime = 1.0f;
		private float shakingTime = 1.0f;

		VehicleController vc;

		Timer timer = new Timer();

		private int state;

		private Vector3 startPos;

		void Start() {
			this.startPos = transform.position;
			if (GameStatus.IsHardModeStage()) {
				// Hard-mode stages halve both phases, from 1 to 0.5 seconds.
				this.waitingTime /= 2;
				this.shakingTime /= 2;
			}
		}

		void Update() {
			if (vc == null) {
				// The VehicleController is looked up on each frame until it is found, and that
				// frame skips the state logic.
				vc = GetComponentInChildren<VehicleController>();
				return;
			}
			switch(state) {
				case 0:
					if (vc.Player != null) {
						state = 1;
						timer.InitRealTime(waitingTime);
					}
					break;
				case 1:
					if (vc.Player == null) {
						state = 0;
						StopTween();
						break;
					}
					if (vc.Player.IsBlink())
						break;
					if (vc.Player.IsInvincible())
						break;
					timer.Update();
					if (timer.IsFinished()) {
						state = 2;
						StartShake();
						timer.InitRealTime(shakingTime);
					}
					break;
				case 2:
					if (vc.Player == null) {
						state = 0;
						StopTween();
						break;
					}
					timer.Update();
					if (timer.IsFinished()) {
						state = 3;
						// The player has to be unparented before SetPlayer(null) clears the
						// reference.
						vc.Player.transform.parent = null;
						vc.SetPlayer(null);
						StopTween();
						StartDown();
					}
					break;
				case 3:
					break;
			}
		}

		void StartDown() {
			var startPos = this.startPos.y;
			var endPos = this.startPos.y - 10.0f;
			// A duration of 0 drops the vehicle 10 units at once. After half a second it goes back
			// to its start position and can be ridden again.
			LeanTween.moveY(gameObject, endPos, 0).setOnComplete(() => {
				LeanTween.delayedCall(0.5f, () => {
					gameObject.transform.position = this.startPos;
					this.state = 0;
				});
			});
		}

		void StartShake() {
			LTDescr ltd = LeanTween.move(gameObject, startPos + new Vector3(0.2f, 0, 0), 0.05f);
			ltd.setEaseShake();
			// A repeat of -1 keeps shaking until StopTween cancels the tween.
			ltd.setRepeat(-1);
		}

		void StopTween() {
			LeanTween.cancel(gameObject);
			gameObject.transform.position = this.startPos;
		}
	}
}
