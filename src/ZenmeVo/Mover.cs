/*
 * Drives a map object along a fixed local velocity, switching between moving and stopped phases
 * with two timers. Each frame a lifetime rule can remove the object, and a positional sound effect
 * is picked from its object id. Callers set the phase times, the lifetime settings and the speed
 * through MoveForward or MoveBackward. PlayMoverSe is static, so other movers use the same sound
 * table.
 */
using UnityEngine;

namespace ZenmeVo {
	public class Mover : MonoBehaviour {

		/// <summary>
		/// -1 means no sound effect is played.
		/// </summary>
		public int objectId = -1;

		/// <summary>
		/// Only the limited sound groups in PlayMoverSe use this budget: each play that returns
		/// non-null uses one, so the value 1 set in Awake allows a single play.
		/// </summary>
		public int seCount = 1;

		public const int StateMoving = 0;

		public const int StateStop = 1;

		private int state;

		private bool isStop;

		private Vector3 velocity;

		 private	Timer movingTimer = new Timer();

		 private Timer stopTimer = new Timer();

		 private Timer lifeTimer = new Timer();

		public const int LifeTypeDefault = 0;

		public const int LifeTypeDistance = 1;

		public const int LifeTypeTime = 2;

		public const float DefaultLimitDistance = 20.0f;

		/// <summary>
		/// 0 or less turns off the distance rule in UpdateLife.
		/// </summary>
		private float limitDistance = DefaultLimitDistance;

		private float rotByFlip;

		public bool IsStop {
			get {
				return this.isStop;
			}
			set {
				this.isStop = value;
			}
		}

		public float MovingTime {
			get;
			set;
		}

		public float StopTime {
			get;
			set;
		}

		public int LifeType {
			get;
			set;
		}

		public float LimitDistance {
			get {
				return this.limitDistance;
			}
			set {
				this.limitDistance = value;
			}
		}

		public float RotByFlip {
			get {
				return this.rotByFlip;
			}
			set {
				this.rotByFlip = value;
			}
		}

		private Vector3 startPosition;

		public Vector3 StartPosition {
			get {
				return this.startPosition;
			}
			set {
				this.startPosition = value;
			}
		}

		private void Awake() {
			this.seCount = 1;
		}

		// Use this for initialization
		private void Start() {
			// Start records the spawn point and so overwrites any StartPosition set earlier.
			this.startPosition = this.transform.position;
			this.state = StateMoving;
			this.movingTimer.InitRealTime(this.MovingTime);
			this.lifeTimer.InitRealTime(1.0f);
		}

		public void MoveForward(float speed) {
			// Translate works in local space, so the world direction follows the object's facing.
			// The velocity stays zero until one of these methods is called.
			this.velocity = Vector3.forward * speed;
		}

		public void MoveBackward(float speed) {
			this.velocity = -Vector3.forward * speed;
		}

		// Update is called once per frame
		private void Update() {
			// The lifetime check runs before the isStop check, so a stopped mover can still be
			// destroyed.
			this.UpdateLife();
			if (this.isStop) {
				return;
			}
			this.UpdatePosition();
			PlayMoverSe(this.objectId, this.transform, ref this.seCount);
		}

		private void UpdatePosition() {
			switch (this.state) {
				case StateMoving :
					// A MovingTime of 0 or less means the object never pauses. Once paused, a
					// StopTime of 0 or less keeps it paused for good.
					if (0.0f < this.MovingTime && this.movingTimer.Update()) {
						this.stopTimer.InitRealTime(this.StopTime);
						this.state = StateStop;
					}
					else {
						var dt = Time.deltaTime;
						if (0.0f < GameStatus.enemySpeed) {
							// Positive enemySpeed scales the step: speed 4, dt 0.02 and enemySpeed
							// 1.5 move the object 0.12 units.
							dt *= GameStatus.enemySpeed;
						}
						this.transform.Translate(this.velocity * dt);
					}
					break;
				case StateStop :
					if (0.0f < this.StopTime && this.stopTimer.Update()) {
						this.movingTimer.InitRealTime(this.MovingTime);
						this.state = StateMoving;
					}
					break;
			}
		}

		private void UpdateLife() {
			switch (this.LifeType) {
				case LifeTypeDefault :
					// While the object is on the map, the 1-second timer keeps restarting. It only
					// finishes after about a second spent continuously off the map.
					if (this.ExistsMap()) {
						this.lifeTimer.InitRealTime(1.0f);
					}
					else {
						if (this.lifeTimer.Update()) {
							this.Destroy();
						}
					}
					break;
				case LifeTypeDistance :
					if (0.0f < this.limitDistance) {
						// Distance is a straight line from the spawn point, so with the default 20
						// the object goes once it is more than 20 units away.
						var dist = Vector3.Distance(this.transform.position, this.startPosition);
						if (this.limitDistance < dist) {
							this.Destroy();
						}
					}
					break;
				case LifeTypeTime :
					break;
			}
		}

		private bool ExistsMap() {
			if (!com.valmeto.lib.core.Singleton<Map>.Instance.Exists(this.transform.position)) {
				return false;
			}
			return true;
		}

		private void Destroy() {
			// A mover carrying the player as a child is never destroyed here. The Destroy call
			// below takes an argument, so it resolves to Object.Destroy and not to this method.
			var pc = this.GetComponentInChildren<PlayerController>();
			if (pc != null) {
				return;
			}
			Destroy(this.gameObject);
		}

		public static void PlayMoverSe(int objectId, Transform transform, ref int count) {
			if (objectId < 0) {
				return;
			}
			// Unlisted ids play nothing. Most groups call the sound every frame they move, while
			// the se_car_01 and se_car_08 groups play only while count is positive.
			switch (objectId) {
				case 3000:
				case 3001:
				case 3007:
				case 3008:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_00", transform.position, 0.0f, 2.0f);
					break;
				case 3002:
				case 3009:
					if (0 < count) {
						if (SoundUtil.PlaySingleSeWithPosition("sound/se_car_01", transform.position, 0.0f, 2.0f) != null) {
							count--;
						}
					}
					break;
				case 60:
				case 90:
				case 61:
				case 91:
				case 3050:
				case 3051:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_02", transform.position, 0.0f, 2.0f);
					break;
				case 62:
				case 3052:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_03", transform.position, 0.0f, 2.0f);
					break;
				case 110:
				case 140:
				case 111:
				case 141:
				case 3100:
				case 3101:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_04", transform.position, 0.0f, 2.0f);
					break;
				case 112:
				case 3102:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_05", transform.position, 0.0f, 2.0f);
					break;
				case 160:
				case 190:
				case 161:
				case 162:
				case 3150:
				case 3151:
				case 3152:
				case 3250:
				case 3251:
				case 3252:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_06", transform.position, 0.0f, 2.0f);
					break;
				case 210:
				case 3200:
				case 3205:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_02", transform.position, 0.0f, 2.0f);
					break;
				case 211:
				case 3201:
				case 3206:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_02", transform.position, 0.0f, 2.0f);
					break;
				case 212:
				case 3202:
				case 3207:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_06", transform.position, 0.0f, 2.0f);
					break;
				case 213:
				case 3203:
				case 3208:
					SoundUtil.PlaySingleSeWithPosition("sound/se_car_06", transform.position, 0.0f, 2.0f);
					break;
				case 3300:
				case 3301:
				case 3302:
				case 3307:
				case 3308:
				case 3309:
					if (0 < count) {
						if (SoundUtil.PlaySingleSeWithPosition("sound/se_car_08", transform.position, 0.0f, 2.0f) != null) {
							count--;
						}
					}
					break;
			}
		}
	}
}
