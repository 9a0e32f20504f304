/*
 * Drives a Unity camera in one of four modes, chosen by the Change*Mode methods and run each frame
 * from Update. In swipe mode, dragging pans the camera and pinching moves it along its view. In
 * follow mode it eases toward a target plus a camera offset, optionally with X clamped. In around
 * mode it circles a target, and in gaze mode it only turns to face one. Each of the two offset
 * kinds has a current value plus a stack of saved values, and the offset used is the current value
 * plus the sum of the stack. Awake must run before SetOffsetByType, because that method uses the
 * camera component Awake fetches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo {

	public class CameraController : MonoBehaviour {
		/// <summary>
		/// Presets picked by SetOffsetByType for each position type: an offset from the target,
		/// Euler angles for the camera, and an orthographic size.
		/// </summary>
		public static Vector3 diagonallyBehindOffset = new Vector3(2.5f, 10f, -5f);
		public static Vector3 diagonallyBehindRotation = new Vector3(50, 335, 0f);
		public static float diagonallyBehindOrthographicsSize = 5.7f;

		public static Vector3 behindOffset = new Vector3(0f, 15f, -9f);
		public static Vector3 behindRotation = new Vector3(50f, 0f, 0f);
		public static float behindOrthographicsSize = 7f;

		public static Vector3 sideOffset = new Vector3(32f, 10f, 1f);
		public static Vector3 sideRotation = new Vector3(10f, -90f, 0f);
		public static float sideOrthographicsSize = 5.7f;

		private UnityEngine.Camera camera = null;
		private CameraMode cameraMode = CameraMode.Swipe;

		[SerializeField] private Vector3 rotation = diagonallyBehindRotation;

		private PlayerController player = null;

		/// <summary>
		/// Box applied in Update after the mode step while EnablePositionClip is set;
		/// SetPositionClip sets both corners together.
		/// </summary>
		Vector3 minPos, maxPos;
		/// <summary>
		/// When set, follow mode clamps the X it follows to followMinX..followMaxX. Every
		/// Change*Mode call clears it through UnfollowFixedPosition, so FollowFixedX must be called
		/// after switching mode.
		/// </summary>
		bool isFollowFixedX;
		GameObject followXTarget = null;
		float followMinX, followMaxX;
		/// <summary>
		/// Counts down after DisableSwipeUpdateTemporary; swipe input is ignored until it finishes.
		/// </summary>
		Timer disableSwipeTime = new Timer();
		[SerializeField] public bool CanZoom { get; set; }

		/// <summary>
		/// Indices into offsets and offsetStacks: slot 0 places the camera relative to the target,
		/// slot 1 shifts the point it looks at.
		/// </summary>
		public const int CameraOffset = 0;
		public const int TargetOffset = 1;
		public Vector3[] offsets = new Vector3[2];
		private Stack<Vector3>[] offsetStacks = new Stack<Vector3>[2];

		public UnityEngine.Camera Camera { get { return this.camera; } }
		public CameraMode Mode { get { return this.cameraMode; } }

		/// <summary>
		/// Stacks must exist before any offset call, and the camera starts in swipe mode with its
		/// fixed swipe angle.
		/// </summary>
		void Awake() {
			this.player = Util.GetPlayerController ();
			this.camera = this.gameObject.GetComponent<UnityEngine.Camera> ();
			InitOffsetStack ();
			ChangeSwipeMode ();
		}

		void Start () {
		}

		public bool IsSwipeMode() {
			return this.cameraMode == CameraMode.Swipe;
		}

		public bool IsPlayerFollowMode() {
			if (this.cameraMode != CameraMode.Follow) {
				return false;
			}
			// A null target, as after DetachFollowMode, gives false here.
			return this.player.gameObject == FollowTarget;
		}

		public bool IsAutoScrollMode() {
			// Swipe, around, gaze and follow of any non-player object all count as auto scroll.
			return !IsPlayerFollowMode ();
		}

		public void ChangeSwipeMode() {
			this.cameraMode = CameraMode.Swipe;
			UnfollowFixedPosition ();
			this.transform.rotation = Quaternion.Euler (50, -30, 0);
		}

		public void ChangeFollowMode(GameObject target) {
			this.cameraMode = CameraMode.Follow;
			this.FollowTarget = target;
			UnfollowFixedPosition ();
		}

		public void ChangeFollowMode(Component c) {
			ChangeFollowMode (c.gameObject); 
		}

		public void DetachFollowMode() {
			// The cast picks the GameObject overload. Mode stays Follow with no target, so
			// UpdateFollowMode returns early and the camera holds still.
			ChangeFollowMode ((GameObject)null);
		}

		public void ChangeAroundMode(GameObject target) {
			ChangeAroundMode (target, diagonallyBehindOffset, Vector3.zero);
		}

		/// <summary>
		/// Places the camera once at target position plus cameraOffset. cameraOffset is not stored;
		/// UpdateAroundMode orbits from wherever this puts it. target must not be null.
		/// </summary>
		public void ChangeAroundMode(GameObject target, Vector3 cameraOffset, Vector3 targetOffset) {
			this.cameraMode = CameraMode.Around;
			this.FollowTarget = target;
			this.offsets [TargetOffset] = targetOffset;
			UnfollowFixedPosition ();
			this.transform.position = target.transform.position + cameraOffset;
		}

		public void ChangeGazeMode(GameObject target) {
			ChangeGazeMode (target, Vector3.zero);
		}

		public void ChangeGazeMode(GameObject target, Vector3 targetOffset) {
			this.cameraMode = CameraMode.Gaze;
			this.FollowTarget = target;
			UnfollowFixedPosition ();
			this.offsets [TargetOffset] = targetOffset;
		}

		/// <summary>
		/// Equal bounds pin the followed X to fixedX.
		/// </summary>
		public void FollowFixedX(int fixedX) {
			FollowFixedX (fixedX, fixedX);
		}

		public void FollowFixedX(int minX, int maxX) {
			FollowFixedX (null, minX, maxX);
		}

		/// <summary>
		/// With a baseObject, X comes from that object instead of the follow target and is then
		/// clamped.
		/// </summary>
		public void FollowFixedX(GameObject baseObject, int minX, int maxX) {
			this.isFollowFixedX = true;
			this.followXTarget = baseObject;
			this.followMinX = minX;
			this.followMaxX = maxX;
		}

		public void UnfollowFixedPosition() {
			this.isFollowFixedX = false;
		}

		void Update () {
			switch (this.cameraMode) {
				case CameraMode.Swipe:
					UpdateSwipeMode ();
					break;
				case CameraMode.Follow:
					UpdateFollowMode ();
					break;
				case CameraMode.Around:
					UpdateAroundMode ();
					break;
				case CameraMode.Gaze:
					UpdateGazeMode ();
					break;
			}

			// Runs after every mode, including swipe, so it also bounds panning and pinch moves.
			if (EnablePositionClip) {
				this.transform.position = Util.Clip (this.transform.position, minPos, maxPos);
			}
		}

		void UpdateAroundMode() {
			if (this.FollowTarget == null) {
				return;
			}

			// 2 * 10 gives 20 degrees per second around world up. LookAt comes first so the camera
			// keeps facing the shifted target point while it orbits.
			float speed = 2;
			Vector3 totalOffset = CalcTotalOffset (TargetOffset);
			this.transform.LookAt (FollowTarget.transform.position + totalOffset);
			this.transform.RotateAround (FollowTarget.transform.position + totalOffset, Vector3.up, speed * 10 * this.GetDeltaTime ());
		}

		void UpdateGazeMode() {
			if (this.FollowTarget == null) {
				return;
			}

			Vector3 totalOffset = CalcTotalOffset (TargetOffset);
			this.transform.LookAt (FollowTarget.transform.position + totalOffset);
		}

		void UpdateFollowMode() {
			if (this.FollowTarget == null) {
				return;
			}

			float speed = 5.0f;
			// Only the target's X and Z are used; camera height is the offset's Y alone.
			Vector3 position = this.FollowTarget.transform.position;
			if (isFollowFixedX) {
				if (this.followXTarget != null) {
					position.x = Mathf.Clamp (followXTarget.transform.position.x, followMinX, followMaxX);
				} else {
					position.x = Mathf.Clamp (position.x, followMinX, followMaxX);
				}
			}

			Vector3 totalOffset = CalcTotalOffset (CameraOffset);
			// Lerp factor 5 * delta: at 60 fps about 0.083, so each frame closes roughly 8% of the
			// gap. Vector3.Lerp clamps the factor to 1 on long frames.
			Vector3 newPosition = Vector3.Lerp (this.transform.position,
				new Vector3 (position.x + totalOffset.x, totalOffset.y, position.z + totalOffset.z), (float)(speed * this.GetDeltaTime ()));
			this.transform.position = new Vector3 (newPosition.x, newPosition.y, newPosition.z);
		}

		/// <summary>
		/// Unscaled time keeps follow and orbit moving while Time.timeScale is 0.
		/// </summary>
		private float GetDeltaTime() { return Time.unscaledDeltaTime; }

		void UpdateSwipeMode() {
			if (!EnableSwpeUpdate ()) {
				return;
			}

			// A pinch takes priority over a drag. When CanZoom is false a pinch is ignored, and
			// that frame doesn't pan either.
			if (GameInput.Instance.IsPinching ()) {
				if (CanZoom) {
					float deltaMagnitudeDiff = GameInput.Instance.GetDeltaPinchMagnitude ();
					float speed = 0.03f;

					// Moves 0.03 units along the view direction per unit of pinch delta. The
					// delta's sign decides forward or back.
					float moveVal = deltaMagnitudeDiff * speed;
					Vector3 direction = new Vector3 (transform.forward.x, transform.forward.y, transform.forward.z).normalized;
					this.transform.position += direction * (moveVal);
				}
			} else if (GameInput.Instance.IsButton (0)) {
				float dx = 0f, dy = 0f;
				// Negated, so the camera moves against the drag. Each input unit becomes 0.02
				// world units.
				dx = -GameInput.Instance.GetDx () * 0.02f;
				dy = -GameInput.Instance.GetDy () * 0.02f;

				// Right and up are flattened onto the ground plane and normalized, so panning
				// never changes height and speed doesn't depend on pitch.
				Vector3 direction1 = new Vector3 (transform.right.x, 0, transform.right.z).normalized;
				Vector3 direction2 = new Vector3 (transform.up.x, 0, transform.up.z).normalized;
				this.transform.position += direction1 * dx + direction2 * dy;
			}
        }

		[SerializeField] public GameObject FollowTarget { get; set; }

		public Vector3 Rotation { get { return this.rotation; } set { this.rotation = value; } }

		public bool EnablePositionClip { get; private set; }

		public void SetPositionClip(Vector3 min, Vector3 max) {
			EnablePositionClip = true;
			this.minPos = min;
			this.maxPos = max;
		}

		public void ResetPostionClip() {
			EnablePositionClip = false;
		}

		/// <summary>
		/// Updates the timer on each call. In this class that happens only on swipe-mode frames.
		/// </summary>
		public bool EnableSwpeUpdate(){
			disableSwipeTime.Update();
			if (disableSwipeTime.IsFinished()) {
				return true;
			}else{
				return false;
			}
		}

		public void DisableSwipeUpdateTemporary(int time){
			disableSwipeTime.InitCountDown(time);
		}

		private void InitOffsetStack() {
			for (int i = 0; i < this.offsetStacks.Length; i++) {
				this.offsetStacks [i] = new Stack<Vector3> ();
			}
		}

		public void ResetOffsetStack(int i) {
			this.offsetStacks [i].Clear ();
		}

		/// <summary>
		/// Clears saved offsets, then reloads the preset into the current slot and reapplies the
		/// preset's rotation and size.
		/// </summary>
		public void ResetOffsetStack(int offsetType, int positionType) {
			this.offsetStacks [offsetType].Clear ();
			this.SetOffsetByType (offsetType, positionType);
		}

		public void PushOffset(int i) {
			PushOffset (i, Vector3.zero);
		}

		public void PushOffset(int i, Vector3 newOffset) {
			// Saves the current value so PopOffset can restore it. The saved value still adds into
			// CalcTotalOffset while stacked.
			this.offsetStacks [i].Push (this.offsets[i]);
			this.offsets[i] = newOffset;
		}

		public void PopOffset(int i) {
			// Popping an empty stack does nothing instead of throwing.
			if (this.offsetStacks [i].Count <= 0) {
				return;
			}
			this.offsets [i] = this.offsetStacks [i].Pop ();
		}

		/// <summary>
		/// Example: offsets[1] = (0,2,0), then PushOffset(1, (0,1,0)) leaves (0,1,0) current and
		/// (0,2,0) stacked, so the total is (0,3,0). After PopOffset the total is (0,2,0).
		/// </summary>
		private Vector3 CalcTotalOffset(int i) {
			if (offsets == null) {
				return Vector3.zero;
			}

			Vector3 result = offsets [i];
			foreach (Vector3 offset in this.offsetStacks[i]) {
				result += offset;
			}

			return result;
		}

		/// <summary>
		/// Changes only the current value. Stacked values are untouched and removed by the next
		/// PopOffset.
		/// </summary>
		public void MoveOffsetX(float dx, int type = CameraController.CameraOffset) {
			this.offsets [type] = this.offsets [type] + new Vector3 (dx, 0, 0);
		}

		public void MoveOffsetY(float dy, int type = CameraController.CameraOffset) {
			this.offsets [type] = this.offsets [type] + new Vector3 (0, dy, 0);
		}

		public void MoveOffsetZ(float dz, int type = CameraController.CameraOffset) {
			this.offsets [type] = this.offsets [type] + new Vector3 (0, 0, dz);
		}

		public void SetCameraOffset(Vector3 v) {
			this.offsets [CameraOffset] = v;
		}

		public Vector3 GetCameraOffset() {
			return this.offsets [CameraOffset];
		}

		public int PositionType { private set; get; }
		/// <summary>
		/// Any unknown positionType falls back to diagonally behind. offsetType picks which slot
		/// gets the preset offset. Rotation and size are always written to the camera, replacing
		/// the swipe angle set in ChangeSwipeMode.
		/// </summary>
		public void SetOffsetByType(int offsetType = 0, int positionType = 0) {
			PositionType = positionType;
			switch (positionType) {
			case CameraPositionType.DiagonallyBehind:
				this.offsets [offsetType] = diagonallyBehindOffset;
				this.camera.transform.eulerAngles = diagonallyBehindRotation;
				this.camera.orthographicSize = diagonallyBehindOrthographicsSize;
				break;
			case CameraPositionType.Behind:
				this.offsets [offsetType] = behindOffset;
				this.camera.transform.eulerAngles = behindRotation;
				this.camera.orthographicSize = behindOrthographicsSize;
				break;
			case CameraPositionType.Side:
				this.offsets [offsetType] = sideOffset;
				this.camera.transform.eulerAngles = sideRotation;
				this.camera.orthographicSize = sideOrthographicsSize;
				break;
			default:
				this.offsets [offsetType] = diagonallyBehindOffset;
				this.camera.transform.eulerAngles = diagonallyBehindRotation;
				this.camera.orthographicSize = diagonallyBehindOrthographicsSize;
				break;
			}
		}

		/// <summary>
		/// Looks the component up on Camera.main, the camera tagged MainCamera. GetComponent
		/// returns null if that camera lacks this component.
		/// </summary>
		public static CameraController Get() {
			return UnityEngine.Camera.main.GetComponent<CameraController>();
		}

		public static int GetPositionType() {
			return Get ().PositionType;
		}
	}

	/// <summary>
	/// Values for SetOffsetByType's switch, kept afterwards in PositionType.
	/// </summary>
	public class CameraPositionType {
		public const int DiagonallyBehind = 0;
		public const int Behind = 1;
		public const int Side = 2;
	}
}
