/*
 * Spawns a single object at its own x, 15 units ahead of the player in z, whenever the player
 * comes within Range in z and the inherited countdown has run out. The camera check of the base
 * class does not apply here.
 */
using UnityEngine;
using ZenmeVo;

namespace ZenmeVo {
	public class ScreenEdgeGenerator : ObjectGenerator {

		private PlayerController player;

		private float range;

		public float Range {
			get {
				return this.range;
			}
			set {
				// Zero or negative values fall back to 5, and Awake uses this to set the default.
				if (value <= 0) {
					this.range = 5.0f;
				}
				else {
					this.range = value;
				}
			}
		}

		private void Awake() {
			this.Range = -1.0f;
		}

		public override void Start() {
			base.Start();
			this.player = Util.GetPlayerController();
		}

		public override bool CanSpawn() {
			if (this.player == null) {
				return false;
			}
			if (this.Range < Mathf.Abs(this.transform.position.z - this.player.transform.position.z)) {
				return false;
			}
			this.leftTime -= Time.deltaTime;
			if (0.0f < this.leftTime) {
				return false;
			}
			return true;
		}

		public override GameObject Spawn() {
			Vector3 pos;
			var basePos = this.transform.position;
			pos = new Vector3(basePos.x, this.transform.position.y, this.player.transform.position.z + 15.0f);
			var obj = Util.CreateMapObject(this.objectId, pos, this.transform, false);
			return obj;
		}
	}
}
