/*
 * SimpleAlarmController variant that supplies its own light effect prefab and offset. On entering
 * play it first plays a sound effect at this position, then lets the base start the light.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class CinnamonAlarmController : SimpleAlarmController
    {
        protected override string GetEffectPrefab()
        {
            return "prefabs/effect/LightCinnamon";
        }

        protected override Vector3 GetEffectPosition()
        {
            return new Vector3(0,1.5f,1f);
        }
        
        protected override void EnterPlaying()
        {
            SoundUtil.PlaySeWithPositionZ("sound/se_humikiri02", this.transform.position, 0f, 8f);
            base.EnterPlaying();
        }
    }
}
