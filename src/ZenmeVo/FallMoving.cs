/*
 * Makes an object fall again and again from a fixed height, with a ground shadow under it.
 * UpdatePosition is a small state machine. The default case lifts the object to upTo, resets speed
 * and starts a wait timer. State 1 waits for the timer. State 2 accelerates the object downward
 * until y goes below 0, and the resulting state 3 falls back to the default case, which starts the
 * cycle over. UpdateShadow creates the shadow instance once and keeps it under the object, and
 * OnDestroy removes it.
 */
using com.valmeto.lib.core;
using UnityEngine;

namespace ZenmeVo
{
    public class FallMoving : MonoBehaviour
    {
		private float upTo = 20;
		private float downTime = 6f;
		private float interval = 2;
		private float acceleration = 3f;// 加速度
		private float fs = 3f;// 初速度

		private Vector3 startPos;
		public GameObject shadowPrefab;
		public GameObject shadowObject;
        private Timer timer = new Timer();

		private int state = 0;
		private Vector3 angle;
		private float speed;

		/// <summary>
		/// Set in OnDestroy, so Update stops moving the object or its shadow afterwards.
		/// </summary>
		private bool isDestroy = false;
        
        void Start()
        {
			// 影がころころするのを防止
            var mr = this.GetComponentInChildren<MeshRenderer>();
            if(mr != null) {
                mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }

            shadowPrefab = ResourceManager.GetPrefab("prefabs/mapobject/TwinsTrapShadow");
            startPos = gameObject.transform.position;
            this.ResetRotateAngle();
		}

        void ResetRotateAngle()
        {
        }
        void UpdateShadow()
		{
			if (shadowObject == null) {
				shadowObject = (GameObject)GameObject.Instantiate(this.shadowPrefab);
			}
			//影を位置と大きさを調整する
			if(this.transform.position.y <= 0.5)
			{
				// At or below y 0.5 the shadow is hidden.
				shadowObject.SetActive(false);
			}
			else
			{
				shadowObject.SetActive(true);
				float dy = shadowObject.transform.position.y - this.transform.position.y;
				shadowObject.transform.position = new Vector3(this.transform.position.x, 0.05f, this.transform.position.z);
				float shadowMaxScale = 4.5f;
				// Scale is clamped to 0..4.5, and the sprite alpha rises linearly with it up to
				// 0.8 at full scale. A scale of 2.25 gives alpha 0.4.
				float s = Util.Clip( 20 + dy, 0, shadowMaxScale);
				shadowObject.transform.localScale = new Vector3( s, s, s );
				if( 0 < s ) {
					var renderer = shadowObject.GetComponent<SpriteRenderer>();
					renderer.color = new Color(0,0,0, LeanTween.linear(0,0.8f,s / shadowMaxScale));
				}
			}
		}

        void Update()
        {
            if (isDestroy)
                return;

			UpdatePosition();
			UpdateShadow();
        }

		private void UpdatePosition()
		{
			switch (state) {
			case 1:
				if (timer.Update()) {
					state = 2;
				}
				break;
			
			case 2:
				// Scales both the speed gain and the distance covered per frame. A ratio of 2
				// doubles each.
				var ratio = GameStatus.enemySpeed;
				if (GameStatus.enemySpeed <= 0) {
					ratio = 1; // あくまで設定速度の比率なので、0以下は1じゃなきゃいけない
				}
				speed += acceleration * Time.deltaTime * ratio;
				// 落下
				gameObject.transform.Translate (0, -speed * Time.deltaTime * ratio,  0);

				// 一定位置まで落ちたら原点に戻る処理をする
				if (this.transform.position.y < 0) {
					state = 3;
				}
				break;
			default:
				this.transform.position = new Vector3 (this.transform.position.x, this.upTo, this.transform.position.z);

				// 逆に落ちて行く前の待機時間を設定
				this.timer.InitRealTime(interval, null, false);

				this.speed = this.fs;
				state = 1;
				break;
			}
			this.transform.Rotate (this.angle);
		}

        private void OnDestroy()
        {
            this.isDestroy = true;
            if (this.shadowObject != null) {
                Destroy(this.shadowObject);
            }
        }
    }
}
