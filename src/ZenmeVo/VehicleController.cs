/*
 * Keeps a vehicle's size and the player riding it. OnDestroy unparents that player so it is not
 * destroyed along with the vehicle.
 */
using UnityEngine;

namespace ZenmeVo {
	public class VehicleController : MonoBehaviour {

		public float Width {
			get;
			set;
		}

		public float Height {
			get;
			set;
		}

		public PlayerController Player {
			get;
			private set;
		}

		public void SetPlayer(PlayerController pc) {
			this.Player = pc;
		}

		private void OnDestroy() {
			this.DetachPlayer();
		}

		public void DetachPlayer() {
			if (this.Player == null) {
				return;
			}
			this.Player.transform.parent = null;
			this.Player = null;
		}
	}
}
