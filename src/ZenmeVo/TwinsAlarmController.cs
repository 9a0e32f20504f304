/*
 * Sets up a crossing alarm by supplying its light effect prefab and offset, and plays a positional
 * crossing sound before the base playing behaviour.
 */
using UnityEngine;

namespace ZenmeVo {
	public class TwinsAlarmController : SimpleAlarmController {

		protected override string GetEffectPrefab() {
			return "prefabs/effect/LightKikilala";
		}

		protected override Vector3 GetEffectPosition() {
			return new Vector3(0, 1.5f, 0.3f);
		}

		protected override void EnterPlaying() {
			SoundUtil.PlaySeWithPositionZ("sound/se_humikiri02", transform.position, 0, 8.0f);
			base.EnterPlaying();
		}
	}
}
