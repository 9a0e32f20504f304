/*
 * Destroys its GameObject once the required ParticleSystem is no longer alive.
 */
using UnityEngine;

namespace ZenmeVo {
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleController : MonoBehaviour {

		private ParticleSystem ps;

		void Start() {
			ps = GetComponent<ParticleSystem>();
		}

		void Update() {
			if (ps && !ps.IsAlive()) {
				Destroy(this.gameObject);
			}
		}
	}
}
