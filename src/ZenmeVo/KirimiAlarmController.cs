/*
 * SimpleAlarmController variant with its own timer-light prefab and a shallower z offset. On
 * entering play it first plays a sound at this position, then lets the base start the effect.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class KirimiAlarmController : SimpleAlarmController
    {
        protected override string GetEffectPrefab()
        {
            return "prefabs/effect/TimerLight";
        }

        protected override Vector3 GetEffectPosition()
        {
            return new Vector3(0,1.5f,0.2f);
        }
        
        protected override void EnterPlaying()
        {
            SoundUtil.PlaySeWithPositionZ("sound/se_humikiri02", this.transform.position, 0f, 8f);
            base.EnterPlaying();
        }
    }
}
