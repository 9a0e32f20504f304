/*
 * Spawns rows of map objects just off one side of its position at random intervals, and only while
 * the camera is within 30 units in z. Update alternates between two states: state 0 counts down
 * and spawns, and state 1 draws the next interval. Subclasses override CanSpawn, IsLeft and Spawn
 * to change when and where objects appear.
 */
using UnityEngine;
using ZenmeVo;

namespace ZenmeVo {
public class ObjectGenerator : MonoBehaviour {

		private const float DefaultSpanMin = 1.0f;

		private const float DefaultSpanMax = 6.0f;

		public int objectId = 3000;

		[SerializeField]
		private float spanMin = DefaultSpanMin;

		[SerializeField]
		private float spanMax = DefaultSpanMax;

		private int spawnNumber = 1;

		private float spawnSpan;

		public float SpanMin {
			get {
				return this.spanMin;
			}
			set {
				// 0.1 or less falls back to the default; larger values are clamped to 1..1000, so
				// 0.5 becomes 1.
				if (value <= 0.1f) {
					this.spanMin = DefaultSpanMin;
				}
				else {
					this.spanMin = Mathf.Clamp(value, 1.0f, 1000.0f);
				}
			}
		}

		public float SpanMax {
			get {
				return this.spanMax;
			}
			set {
				if (value <= 0.1f) {
					this.spanMax = DefaultSpanMax;
				}
				else {
					this.spanMax = Mathf.Clamp(value, 1.0f, 1000.0f);
				}
			}
		}

		public int SpawnNumber {
			get {
				return this.spawnNumber;
			}
			set {
				this.spawnNumber = Mathf.Clamp(value, 1, 10);
			}
		}

		public float SpawnSpan {
			get {
				return this.spawnSpan;
			}
			set {
				this.spawnSpan = value;
			}
		}

		protected float leftTime;

		private int state;

		public virtual void Start() {
			this.leftTime = 0.0f;
		}

		public virtual void Update() {
			// A negative objectId turns the generator off.
			if (this.objectId < 0) {
				return;
			}
			switch (this.state) {
				case 0:
					if (this.CanSpawn()) {
						this.Spawn();
						this.state = 1;
					}
					break;
				case 1:
					this.leftTime = this.CalcNextSpan();
					this.state = 0;
					break;
			}
		}

		public virtual bool CanSpawn() {
			// The countdown only runs while the camera is near, so time spent far away does not
			// count.
			if (30.0f <= this.GetCameraDistanceZ()) {
				return false;
			}
			this.leftTime -= Time.deltaTime;
			if (0.0f < this.leftTime) {
				return false;
			}
			return true;
		}

		public virtual bool IsLeft() {
			return this.transform.position.x < 0.0f;
		}

		public virtual GameObject Spawn() {

			var pos = this.transform.position;
			var isLeft = false;
			if (this.IsLeft()) {
				isLeft = true;
				// Objects start 10 units further out on the generator's own side and each next
				// slot moves further out by the collider depth plus SpawnSpan. Every spawned
				// object needs a BoxCollider in its hierarchy.
				pos -= new Vector3(10, 0, 0);
			}
			else {
				isLeft = false;
				pos += new Vector3(10, 0, 0);
			}
			var objPos = pos;
			GameObject obj = null;
			for (var i = 0; i < this.SpawnNumber; ++i) {
				obj = Util.CreateMapObject(this.objectId, objPos, this.transform, false);
				var boxCollider = obj.GetComponentInChildren<BoxCollider>();
				if (isLeft) {
					objPos -= new Vector3(boxCollider.size.z + this.SpawnSpan, 0, 0);
				}
				else {
					objPos += new Vector3(boxCollider.size.z + this.SpawnSpan, 0, 0);
				}
				// Facing is set from the next slot's x: slots on the negative side face +90
				// degrees and the rest face -90.
				if (objPos.x < 0.0f) {
					obj.transform.eulerAngles = new Vector3(0, 90, 0);
				}
				else {
					obj.transform.eulerAngles = new Vector3(0, -90, 0);
				}
			}
			return obj;
		}

		protected float CalcNextSpan() {
			if (GameStatus.enemySpeed != 0.0f) {
				// A faster enemySpeed shortens the wait: a draw of 4 with enemySpeed 2 gives 2
				// seconds.
				return Util.RandomFloat(this.spanMin, this.spanMax) / GameStatus.enemySpeed;
			}
			return Util.RandomFloat(this.spanMin, this.spanMax);
		}

		protected float GetCameraDistanceZ() {
			var pos = this.transform.position;
			return Mathf.Abs(pos.z - Camera.main.transform.position.z);
		}
	}
}
