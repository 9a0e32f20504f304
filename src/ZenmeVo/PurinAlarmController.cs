/*
 * Runs an alarm through a StateManager with a stop state and a playing state. Play enters the
 * playing state, which plays a sound and sends object 3108 rolling in from 10 units to one side.
 * Stop returns to the stop state. Nothing leaves the playing state on its own, and the
 * AlarmController methods depend on the states built in Start.
 */
using UnityEngine;

namespace ZenmeVo {
	public class PurinAlarmController : AlarmController {

		public ParticleSystem light;

		private State stopState;
		private State playingState;

		private StateManager states;

		private Timer timer = new Timer();

		void Start() {
			this.InitStates();
		}

		void Update() {
			if (this.states == null) {
				return;
			}
			this.states.Update();
		}

		// AlarmController実装
		public override bool IsPlaying() {
			return this.states.Current == this.playingState;
		}
		public override void Stop() {
			this.states.Change(this.stopState);
		}

		public override void Play() {
			this.states.Change(this.playingState);
		}

		private void EnterStop() {
		}
		private void UpdateStop() {
		}
		private void ExitStop() {
		}

		private void EnterPlaying() {
			SoundUtil.PlaySeWithPositionZ("sound/se_ball", transform.position, 0, 8.0f);
			var obj = Util.CreateMapObject(3108, this.transform.position, this.transform, false);
			var mf = obj.GetComponentInChildren<MeshRenderer>();
			// Spins the mesh child 5 degrees per frame about X while the parent object keeps its
			// facing.
			var pfr = mf.gameObject.AddComponent<PerFrameRotation>();
			pfr.angle = new Vector3(5.0f, 0, 0);
			// A left side starts 10 units to the -x side and faces +90 degrees; the other side
			// mirrors this.
			if (this.IsLeft()) {
				obj.transform.position -= new Vector3(10f, 0, 0);
				obj.transform.eulerAngles = new Vector3(0, 90, 0);
			}
			else {
				obj.transform.position += new Vector3(10f, 0, 0);
				obj.transform.eulerAngles = new Vector3(0, -90, 0);
			}
		}

		private bool IsLeft() {
			var pos = this.transform.position;
			// The side follows the parity of the rounded x+z: x 3 and z 4 give 7, which is odd, so
			// left. Negative odd sums give -1, which also means left.
			return Mathf.RoundToInt(pos.z + this.transform.position.x) % 2 != 0;
		}

		private void UpdatePlaying() {
		}

		private void ExitPlaying() {
		}

		private void InitStates() {

			this.stopState = new State(s => {
				s.SetHandlers(this.EnterStop, this.UpdateStop, this.ExitStop);
			});

			this.playingState = new State(s => {
				s.SetHandlers(this.EnterPlaying, this.UpdatePlaying, this.ExitPlaying);
			});

			this.states = new StateManager(this.stopState);
		}
	}
}
