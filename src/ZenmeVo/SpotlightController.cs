/*
 * Caches the FollowController and Light on the same object in Awake, replacing any values set in
 * the Inspector.
 */
using UnityEngine;

namespace ZenmeVo {
	public class SpotlightController : MonoBehaviour {

		public FollowController followController;

		public Light light;

		void Awake() {
			followController = GetComponent<FollowController>();
			light = GetComponent<Light>();
		}
	}
}
