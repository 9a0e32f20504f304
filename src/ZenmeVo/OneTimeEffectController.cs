/*
 * Deactivates its GameObject, without destroying it, once its ParticleSystem is missing or has
 * stopped playing.
 */
using UnityEngine;

namespace ZenmeVo {
	public class OneTimeEffectController : MonoBehaviour {

		private ParticleSystem ps;

		void Start() {
			ps = GetComponent<ParticleSystem>();
		}

		void Update() {
			if (ps == null) {
				gameObject.SetActive (false);
				return;
			}
			if (!ps.isPlaying) {
				gameObject.SetActive (false);
			}
		}
	}
}
