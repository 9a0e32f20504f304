/*
 * Moves by v in local space every frame, without deltaTime.
 */
using UnityEngine;
using ZenmeVo;

namespace ZenmeVo {
public class PerFrameTranslation : MonoBehaviour {

        public Vector3 v;

        void Update() {
            this.transform.Translate(this.v);
        }
    }
}
