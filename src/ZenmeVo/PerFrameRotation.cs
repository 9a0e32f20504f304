/*
 * Rotates by a fixed angle every frame, without deltaTime, scaled by enemySpeed when that is
 * positive.
 */
using UnityEngine;
using ZenmeVo;

namespace ZenmeVo {
public class PerFrameRotation : MonoBehaviour {

        public Vector3 angle;

        void Update() {
			if (0.0f < GameStatus.enemySpeed) {
				this.transform.Rotate(this.angle * GameStatus.enemySpeed);
			}
			else {
				this.transform.Rotate(this.angle);
			}
        }
    }
}
