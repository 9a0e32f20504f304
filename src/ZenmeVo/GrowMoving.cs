/*
 * Makes an object jump up and drop back in an endless loop, playing a sound on each jump. Awake
 * picks a random initial delay between 0 and 2. Start shortens the drop and the pause on hard-mode
 * stages, then schedules the first Jump. Each Jump chains a rise, a drop and a delayed call back
 * into itself.
 */
using com.valmeto.lib.core;
using UnityEngine.Events;
using UnityEngine;

namespace ZenmeVo
{
	public class GrowMoving : MonoBehaviour
	{
        public float InitialTime { get; set; }

		private float startY;
		private float endY;
		public float upTo = 1.5f;
		public float upTime = 0.2f;
		public float downTime = 1f;
		private float interval = 2;
		private bool isDestroy = false;

        private void Awake()
        {
            this.InitialTime = Util.RandomFloat(0, 2);
        }

		void Start()
		{
            if (GameStatus.IsHardModeStage()) {
				// On hard stages the drop takes two thirds of the time and the pause takes half: 1
				// s becomes about 0.67 s, and 2 s becomes 1 s.
				this.downTime = this.downTime * 2 / 3;
				this.interval = this.interval / 2;
            }
            RxUtil.DoAfter(this.InitialTime, this.Jump);
		}

        void Shake()
        {
            var tween = LeanTween.move(this.gameObject, this.gameObject.transform.position + new Vector3(0.1f, 0, 0.1f), 0.1f);
            tween.setEaseShake();
            tween.setLoopClamp();
            tween.setRepeat(-1);
        }

        void Jump()
        {
            // Ends the loop once the object is destroyed, because a delayed call can still fire
            // after that.
            if (this.isDestroy) {
                return;
            }

            this.startY = this.gameObject.transform.position.y;
            this.endY = this.gameObject.transform.position.y + this.upTo;
                    
            // 上昇
            var tween = LeanTween.moveY(this.gameObject, this.endY, this.upTime);
            tween.setEaseInOutQuad();
            tween.setOnComplete(() => {
                // 下降
                var tween2 = LeanTween.moveY(this.gameObject, this.startY, this.downTime);
                tween2.setEaseInQuad();
                tween2.setOnComplete(() => {
                    LeanTween.delayedCall(this.interval, this.Jump);
                });
            });
            // SE
            SoundUtil.PlaySeWithPosition("sound/se_mushroom", this.transform.position, 0f, 5f);
        }

		private void OnDestroy()
		{
			this.isDestroy = true;
		}
	}
}
