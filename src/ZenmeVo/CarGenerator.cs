/*
 * Object generator that plays a looping river sound for certain object ids before the base
 * per-frame update runs. It also turns each spawned mover toward x = 0.
 */
using com.valmeto.lib.core;
using UnityEngine;

namespace ZenmeVo
{
    public class CarGenerator : ObjectGenerator
    {
        public override void Update()
        {
            this.PlayRiverSe();
            base.Update();
        }

		public override GameObject Spawn()
		{
			var obj = Util.CreateMapObject(objectId, this.transform, false);
			var m = obj.GetComponent<Mover>();
			if (m != null) {
				// Spawners left of x = 0 turn the mover to yaw 90, facing +x. All others,
				// including x = 0 itself, turn it to yaw -90, facing -x.
				if (this.transform.position.x < 0) {
					m.transform.eulerAngles = new Vector3(0, 90, 0);
				} else {
					m.transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			return obj;
		}

        /// <summary>川の音を再生します(あまり良くない実装)</summary>
        private void PlayRiverSe()
        {
            switch (this.objectId) {
            case 3004:
            case 3005:
            case 3006:
            case 3054:
            case 3055:
            case 3056:
            case 3104:
            case 3105:
            case 3106:
            case 3254:
            case 3255:
            case 3256:
                SoundUtil.PlayLoopSeWithPositionZ("sound/se_river", this.transform.position, 0f, 8f);
                break;
            default:
                break;
            }
        }
    }
}
