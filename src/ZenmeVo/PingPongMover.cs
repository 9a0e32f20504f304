/*
 * Moves an object back and forth between two points using a PingPong timer feeding a
 * PingPongVector3 interpolator. Time advances at enemySpeed when that is positive. The object can
 * turn to face its travel direction, and it plays the shared mover sound effects.
 */
using UnityEngine;

namespace ZenmeVo {
public class PingPongMover : MonoBehaviour {

		private PingPong pp;

		private PingPongVector3 ppv;

		private Vector3 prev;

		public int objectId = -1;

		private int seCount;

		private int poseCount;

		public int PoseType {
			get;
			set;
		}

		private bool isStop;

		public bool IsStop {
			get {
				return this.isStop;
			}
			set {
				this.isStop = value;
			}
		}

		public float CurrentTime {
			get {
				return this.pp.Time;
			}
			set {
				this.pp.TotalTime = value;
			}
		}

		public Vector3 StartPosition {
			get {
				return ppv.EaseStart;
			}
			set {
				ppv.EaseStart = value;
			}
		}

		public Vector3 EndPosition {
			get {
				return this.ppv.EaseEnd;
			}
			set {
				ppv.EaseEnd = value;
			}
		}

		public void SetEndPosition(Vector3 displace) {
			this.ppv.EaseEnd = this.ppv.EaseStart + displace;
		}

		public void SetInterval(float startWait, float endWait) {
			pp.SetInterval(startWait, endWait);
		}

		public float TotalTime {
			get {
				return pp.Length;
			}
			set {
				pp.Length = value;
			}
		}

		public void SetTotalTimeBySpeed(float speedPerSecond) {
		// The travel time comes from distance divided by speed, so a 10-unit path at 2 per second
		// takes 5 seconds.
		var distance = this.ppv.Distance;
			TotalTime = distance / speedPerSecond;
		}

		private void Awake() {
			seCount = 1;
			// Awake runs on AddComponent, so both endpoints start at the current position and the
			// setters work right away. Nothing moves until EndPosition is changed.
			pp = new PingPong(1.0f);
			ppv = new PingPongVector3(pp);
			this.ppv.EaseStart = this.transform.position;
			this.ppv.EaseEnd = this.transform.position;
		}

		private void Start() {
			this.poseCount = 3;
		}

		private void Update() {
			if (this.isStop) {
				return;
			}
			if (0.0f < GameStatus.enemySpeed) {
				this.ppv.Update(Time.deltaTime * GameStatus.enemySpeed);
			}
			else {
				this.ppv.Update(Time.deltaTime);
			}
			this.UpdatePosition();
			Mover.PlayMoverSe(this.objectId, this.transform, ref this.seCount);
		}

		private void UpdatePosition() {
			this.transform.position = this.ppv.Value;
			switch (this.PoseType) {
				// Pose 1 faces the direction of travel on every frame that moves more than 0.01.
				// Pose 2 does this only for the first three such frames, counted by poseCount.
				case 1:{
					var distance = this.transform.position - this.prev;
					if (distance.magnitude > 0.01) {
						this.transform.rotation = Quaternion.LookRotation(distance);
					}
        			}
					break;
				case 2:{
					if (this.poseCount <= 0) {
						break;
					}
					var distance = this.transform.position - this.prev;
					if (distance.magnitude > 0.01) {
						this.transform.rotation = Quaternion.LookRotation(distance);
						this.poseCount--;
					}
        			}
					break;
			}
    			// This position is saved so the next frame can work out its direction of travel.
    			this.prev = this.transform.position;
		}
	}
}
