/*
 * Sets up a crossing alarm by supplying its light effect prefab and offset to
 * SimpleAlarmController. On entering play it adds a quick squash-and-stretch tween and a
 * positional crossing sound before the base behaviour runs.
 */
using UnityEngine;

namespace ZenmeVo {
	public class MyMeloAlarmController : SimpleAlarmController {

		protected override string GetEffectPrefab() {
			return "prefabs/effect/LightMymelo";
		}

		protected override Vector3 GetEffectPosition() {
			return new Vector3(0, 1.5f, 0.4f);
		}

		protected override void EnterPlaying() {
			// The Y stretch runs one ping-pong and the X squeeze runs two at half the duration, so
			// both end together after 0.2 seconds.
			LeanTween.scaleY(gameObject, 1.5f, 0.1f).setLoopPingPong(1);
			LeanTween.scaleX(gameObject, 0.8f, 0.05f).setLoopPingPong(2);
			SoundUtil.PlaySeWithPositionZ("sound/se_humikiri01", transform.position, 0, 8.0f);
			base.EnterPlaying();
		}
	}
}
