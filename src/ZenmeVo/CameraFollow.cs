/*
 * Eases its object each frame toward followTarget plus a fixed offset. It faces a fixed 45/-40
 * degree angle and does nothing without a target.
 */
using UnityEngine;

namespace ZenmeVo {
	public class CameraFollow : MonoBehaviour {

		public bool autoMove = false;
		public GameObject followTarget;
		public float speed = 0.5f;
		private Vector3 offset = new Vector3(6f, 10f, -7f);
		private Vector3 depth = new Vector3(0f, 0f, 0f);

		private Vector3 position = new Vector3(0f, 0f, 0f);

		void Start () {
			this.transform.rotation = Quaternion.Euler(45, -40, 0);
		}
	
		void Update () {
			if (null == followTarget)
				return;

			float speed = 10f;
			position = Vector3.Lerp (transform.position, followTarget.transform.position + offset, speed * Time.deltaTime);

			if (!autoMove) {
				// Height stays at offset.y whatever the target's height. When autoMove is set,
				// nothing is written.
				transform.position = new Vector3(position.x, offset.y, position.z);
			}
		}
	}
}
