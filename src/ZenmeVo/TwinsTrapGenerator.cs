/*
 * Uses the ObjectGenerator loop with CanSpawn always true, so neither camera distance nor the
 * countdown ever holds back a spawn.
 */
using UnityEngine;
using ZenmeVo;

namespace ZenmeVo {
	public class TwinsTrapGenerator : ObjectGenerator {

		public override void Start() {
			base.Start();
		}

		public override bool CanSpawn() {
			return true;
		}

		public override GameObject Spawn() {
			var obj = Util.CreateMapObject(this.objectId, this.transform, true);
			return obj;
		}
	}
}
