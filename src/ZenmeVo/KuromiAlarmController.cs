using UnityEngine;

namespace ZenmeVo
{
    public class KuromiAlarmController : SimpleAlarmController
    {
        protected override string GetEffectPrefab()
        {
            return "prefabs/effect/LightKuromi";
        }

        protected override Vector3 GetEffectPosition()
        {
            // Local offset under the alarm: 2 up and 0.9 forward.
            return new Vector3(0,2,0.9f);
        }
        
        /// <summary>
        /// The sound is played before base creates the light effect.
        /// </summary>
        protected override void EnterPlaying()
        {
            SoundUtil.PlaySeWithPositionZ("sound/se_humikiri03", this.transform.position, 0f, 8f);
            base.EnterPlaying();
        }
    }
}
