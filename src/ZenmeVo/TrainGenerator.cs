/*
 * Runs a railway crossing through its own state machine. When the base CanSpawn passes, it starts
 * the child alarm, spawns the train 1.5 seconds later and blocks further spawns. Spawn plays the
 * train sound and, 1.5 seconds later, stops the alarm. The next frame then draws a new interval
 * and allows spawning again. The override replaces the base Update, so nothing runs without an
 * AlarmController child.
 */
using UnityEngine;
using ZenmeVo;

namespace ZenmeVo {
	public class TrainGenerator : ObjectGenerator {

		private AlarmController ac;

		private int state;

		public override void Start() {
			base.Start();
			ac = GetComponentInChildren<AlarmController>();
		}

		public override void Update() {
			if (this.objectId < 0) {
				return;
			}
			if (ac == null)
				return;
			switch (state) {
				case 0:
					if (this.CanSpawn()) {
						ac.Play();
						RxUtil.DoAfter(1.5f, () => {
							this.Spawn();
						});
						state = 1;
					}
					break;
				case 1:
					break;
			}
		}

		public override bool IsLeft() {
			var pos = this.transform.position;
			// The same x+z parity rule picks the side: an odd rounded sum means left.
			return Mathf.RoundToInt(pos.z + this.transform.position.x) % 2 != 0;
		}

		public override GameObject Spawn() {
			var obj = base.Spawn();

			RxUtil.DoAfter(1.5f, () => {
				this.ExitSpawn();
			});

			this.PlayTrainSe();

			return obj;
		}

		private void PlayTrainSe() {
			SoundUtil.PlaySeWithPositionZ("sound/se_train00", transform.position, 0, 10.0f);
		}

		private void ExitSpawn() {
			this.ac.Stop();
			RxUtil.DoNextFrame(() => {
				this.leftTime = this.CalcNextSpan();
				this.state = 0;
			});
		}
	}
}
