/*
 * Each frame, puts this object at a target's position plus an offset, which defaults to 4 units
 * up. Until a Target is assigned, the object stays where it is.
 */
using com.valmeto.lib.core;
using UnityEngine;

namespace ZenmeVo
{
    public class FollowController : MonoBehaviour
    {
        private UnityEngine.GameObject target;

        private int state = 0;

        private UnityEngine.Vector3 offset = new UnityEngine.Vector3(0, 4, 0);
        private float speed = 10;

        public UnityEngine.Vector3 Offset
        {
            set
            {
                this.offset = value;
            }
        }

        public GameObject Target
        {
            set
            {
                this.target = value;
            }
        }

        public float Speed
        {
            set
            {
                this.speed = value;
            }
        }

        void Update()
        {
            this.UpdateFollowMode();
        }

        /// <summary>
        /// ターゲットを追跡する
        /// </summary>
        private void UpdateFollowMode()
        {
            if (!this.IsFollow())
                return;

            // Placement is immediate, with no smoothing. A target at (1,0,5) with the default
            // offset puts this object at (1,4,5).
            this.transform.position = this.target.transform.position + this.offset;
        }

        /// <summary>
        /// ターゲットを追跡中か
        /// </summary>
        /// <returns><c>true</c>, if follow was ised, <c>false</c> otherwise.</returns>
        public bool IsFollow()
        {
            // Assigning null to Target stops the following.
            return this.target != null;
        }
    }
}
