/*
 * Bobs the object up to y = jumpTo and back, with no end, using an ease-out ping-pong tween that
 * runs on LeanTween's manual time.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class BoundMoving : MonoBehaviour
    {
        private LTDescr tween;
        public float jumpTo = 1f;
        public float time = 0.5f;

        void Start()
        {
            this.tween = LeanTween.moveY(this.gameObject, this.jumpTo, this.time);
            this.tween.setEaseOutQuad();
            this.tween.setLoopPingPong();
            this.tween.setUseManualTime(true);
        }
    }
}
