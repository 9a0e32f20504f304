/*
 * Collects per-frame pointer input from either touches (Android and iPhone players) or a mouse
 * turned into a synthesized Touch, and derives press, release, hold, click, swipe, flick and pinch
 * state from it. Update runs in a fixed order: it reads the device, records the last down
 * position, rebuilds the trace history and press timing, judges a flick from that history, updates
 * pinch distances and sets LeanTween's manual time step. The query methods read live Unity input
 * or the fields these steps leave behind. Many of them report nothing while the pointer is over a
 * UI element unless told not to check.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ZenmeVo
{
	public class GameInput : com.valmeto.lib.core.Singleton<GameInput>
	{
		/// <summary>
		/// デバッグ用
		/// </summary>
		Touch mouseTouch;
		/// <summary>
		/// Mouse position from the previous UpdateMouse call; subtracting it from the current
		/// position gives the synthesized touch's deltaPosition.
		/// </summary>
		Vector3 lastMousePosition;

		/// <summary>
		/// 最後にタッチ・クリックしたスクリーン座標
		/// </summary>
		Vector3 lastDownPos;

		/// <summary>
		/// フリック方向
		/// </summary>
		Vector3 flickVector;

		/// <summary>
		/// Direction of a flick recognised on this frame's release only; UpdateFlick resets it to
		/// Arrow.Empty at the start of every frame.
		/// </summary>
		Arrow flickDirection;
		/// <summary>
		/// Kept across frames: set on every release that follows a press shorter than 500 ms, to
		/// the flick vector when the flick test passes or to zero when it fails.
		/// </summary>
		public Vector3 lastFlickVector;
		/// <summary>
		/// Arrow.Unknown after a quick release that failed the flick test, Arrow.Empty after
		/// ClearLastFlick, otherwise the direction of the last accepted flick.
		/// </summary>
		public Arrow lastFlickDirection;
		/// <summary>
		/// Unlike lastFlickVector, only an accepted flick overwrites these two, so a failed attempt
		/// does not erase them.
		/// </summary>
		public Vector3 lastSuccessFlickVector;
		public Arrow lastSuccessFlickDirection;

		/// <summary>
		/// Milliseconds, from TimeUtil ticks, at the latest press; lastButtonTime minus this is the
		/// press duration.
		/// </summary>
		long lastDownTime;
		/// <summary>
		/// Refreshed on every held frame and on release, so at release it marks the end of the
		/// press.
		/// </summary>
		long lastButtonTime;
		/// <summary>
		/// Holds the value from the last frame the pointer was held, readable after release through
		/// GetLastSwipeDistanceX and GetLastSwipeDistanceY.
		/// </summary>
		float lastSwipeDistanceX = 0f;
		float lastSwipeDistanceY = 0f;

		#region ピンチ判定用
		/// <summary>
		/// True from the frame a second touch begins until fewer than two touches remain.
		/// </summary>
		bool isPinching;
		Touch pinchStartTouch0;
		Touch pinchStartTouch1;
		/// <summary>
		/// Distance between the two touches when the second one began; pinchMagnitude is measured
		/// against it.
		/// </summary>
		float distOnPinchStart;
		/// <summary>
		/// Current distance minus the start distance, reset to 0 when the pinch ends;
		/// lastPinchMagnitude keeps the final value after that, and deltaPinchMagnitude is the
		/// change over one frame.
		/// </summary>
		float pinchMagnitude;
		float lastPinchMagnitude;
		float deltaPinchMagnitude;
		#endregion ピンチ判定用

		/// <summary>
		/// Maximum number of positions kept in the trace; AddTracePosition drops the oldest beyond
		/// this.
		/// </summary>
		int TraceQueryCount = 20;
		/// <summary>
		/// Screen positions of the current press in order, from the press point through held frames
		/// to the release point; cleared on each new press.
		/// </summary>
		System.Collections.Generic.Queue<Vector3> tracePositionQueue = new System.Collections.Generic.Queue<Vector3>();
		System.Collections.Generic.Queue<float> traceTimeQueue = new System.Collections.Generic.Queue<float>();

		public Vector3 LastDownPos
		{
			get
			{
				return lastDownPos;
			}
		}

		/// <summary>
		/// Returns a new array, oldest point first, so callers cannot alter the trace through it.
		/// </summary>
		public Vector3[] GetPositionHistory()
		{
			return tracePositionQueue.ToArray();
		}

		/// <summary>
		/// ワールド座標について、全てz=zだと仮定して計算した位置座標の配列を返す。2d用の軌跡を返すのにつかう
		/// </summary>
		/// <returns></returns>
		public Vector3[] GetWorldPositionHistory(float z)
		{
			return tracePositionQueue.Select(v => {
				var newV = new Vector3(v.x, v.y, z);
				return Camera.main.ScreenToWorldPoint(newV);
			}).ToArray();
		}

		/// <summary>
		/// Depth 1 places the points one unit in front of the main camera.
		/// </summary>
		public Vector3[] GetWorldPositionHistory()
		{
			return GetWorldPositionHistory(1f);
		}

		//直近のフリック軌跡が入る。
		public Vector3 GetFlickVector()
		{
			return flickVector;
		}

		public Arrow GetFlickDirection()
		{
			return flickDirection;
		}

		/// <summary>
		/// Press duration in milliseconds: it grows each held frame, and after release it stays at
		/// the full duration until the next press. Both times are set in UpdateHistory, so the
		/// value is only as recent as the last GameInput.Update.
		/// </summary>
		public long GetLastButtonTimeMillis()
		{
			return lastButtonTime - lastDownTime;
		}

		/// <summary>
		/// Keeps the position and time queues the same length by trimming both together.
		/// </summary>
		private void AddTracePosition(Vector3 pos)
		{
			tracePositionQueue.Enqueue(pos);
			traceTimeQueue.Enqueue(Time.deltaTime);
			// With the limit of 20, adding a 21st point dequeues the oldest, leaving the newest
			// 20.
			while (TraceQueryCount < tracePositionQueue.Count)
			{
				tracePositionQueue.Dequeue();
				traceTimeQueue.Dequeue();
			}
		}

		private void ClearTracePosition()
		{
			tracePositionQueue.Clear();
			traceTimeQueue.Clear();
		}

		/// <summary>
		/// Returns the displacement between two trace points, one counted from the oldest end and
		/// one from the newest end; an empty trace gives zero.
		/// </summary>
		public Vector3 GetTraceVector(int offset_from_first = 0, int offset_from_last = 0)
		{
			var arr = tracePositionQueue.ToArray();
			if (arr.Length <= 0)
			{
				return Vector3.zero;
			}

			// Both indices are passed to Util.Clip with the range 0..last; with 20 points and
			// default offsets, start is 0 and end is 19, so the result is newest minus oldest.
			var start = offset_from_first;
			var last = arr.Length - 1;
			var end = last - offset_from_last;
			Util.Clip(ref start, 0, last);
			Util.Clip(ref end, 0, last);
			// Offsets that cross each other are swapped so the result still points from the older
			// to the newer of the two points.
			if (end < start)
			{
				var tmp = start;
				start = end;
				end = tmp;
			}

			return arr[end] - arr[start];
		}

		// Use this for initialization
		void Start()
		{
			// The synthetic mouse touch reports finger id 0, matching the first touch index used
			// by the index-0 overloads.
			mouseTouch = new Touch();
			mouseTouch.fingerId = 0;
		}

		// Update is called once per frame
		void Update()
		{
			if (IsTouchPlatform())
			{
				UpdateTouch();
			}
			else
			{
				UpdateMouse();
			}

			// lastDownPos changes only on a press frame, so it keeps the press point during drags
			// and after release.
			if (0 <= FindDown(true))
			{
				lastDownPos = GetPos();
			}
			// Order matters: UpdateHistory must record this frame's release point and timing
			// before UpdateFlick reads the trace and the press duration.
			UpdateHistory();
			UpdateFlick(true);
			UpdatePinch();
			UpdateLeanTweenManualTime();
		}
		
		/// <summary>
		/// Feeds LeanTween's manual step with the frame time scaled by GameStatus.enemySpeed; with
		/// deltaTime 0.016 and speed 2 the step is 0.032, while a speed of zero or below falls back
		/// to the unscaled frame time.
		/// </summary>
		void UpdateLeanTweenManualTime()
		{
			if (0f < GameStatus.enemySpeed)
			{
				LeanTween.dtManual = Time.deltaTime * GameStatus.enemySpeed;
			}
			else
			{
				LeanTween.dtManual = Time.deltaTime;	
			}
		}

		/// <summary>
		/// A press clears the trace and starts the timer; each held frame and the release append
		/// the current position and refresh lastButtonTime. With a mouse, GetMouseButton is also
		/// true on the press frame, so the press point is added twice and lastButtonTime is set at
		/// once.
		/// </summary>
		void UpdateHistory()
		{
			int index = FindDown(true);
			if (0 <= index)
			{
				ClearTracePosition();
				// Ticks divided by TicksPerMillisecond give whole milliseconds.
				lastDownTime = TimeUtil.TickCount(GetTimeOption.Local) / TimeSpan.TicksPerMillisecond;
				AddTracePosition(GetPos(index));
			}

			index = FindButton(true);
			if (0 <= index)
			{
				lastButtonTime = TimeUtil.TickCount(GetTimeOption.Local) / TimeSpan.TicksPerMillisecond;
				AddTracePosition(GetPos(index));
			}

			// The release point ends the trace that UpdateFlick measures later on the same frame.
			index = FindUp(true);
			if (0 <= index)
			{
				lastButtonTime = TimeUtil.TickCount(GetTimeOption.Local) / TimeSpan.TicksPerMillisecond;
				AddTracePosition(GetPos(index));
			}
		}

		/// <summary>
		/// Clears this frame's flick, then, on a release of a press shorter than 500 ms, judges the
		/// trace: the whole-trace vector must be at least GetFlickDistance long and the pointer
		/// must not be over UI.
		/// </summary>
		void UpdateFlick(bool checkPointerOverGameObject = true)
		{
			flickVector = Vector3.zero;
			flickDirection = Arrow.Empty;

			// Only a release frame can produce a flick; on other frames flickVector stays zero and
			// the last* fields keep their values.
			int index = FindUp(checkPointerOverGameObject);
			if (index < 0)
			{
				return;
			}

			//終端をタッチした瞬間から数える。
			if (GetLastButtonTimeMillis() < 500)
			{
				//GetTraceVectorの引数は、data[last] - data[first] となる仕様
				//終端軌跡（最後の2点で高速になる）
				var tmpLastVector = GetTraceVector(0, 0);
				//先端軌跡（最初の1点で高速になるやんけ）
				var tmpFirstVector = GetTraceVector(tracePositionQueue.Count - 5, 0);
				//判定する値は、終端軌跡
				if (CheckTraceVector(tmpLastVector, tmpFirstVector) && !IsPointerOverGameObject(checkPointerOverGameObject))
				{								
					flickVector = tmpLastVector;
					// The direction is derived from the whole-trace vector, oldest point to
					// newest, by Util.GetVectorArrowDirection.
					flickDirection = Util.GetVectorArrowDirection(flickVector, 92);
					lastFlickVector = tmpLastVector;
					lastFlickDirection = flickDirection;

					lastSuccessFlickVector = tmpLastVector;
					lastSuccessFlickDirection = flickDirection;
				}
				else
				{
					// A quick release that fails marks the attempt Unknown, which
					// IsLastFlickUnknown reports.
					lastFlickVector = Vector3.zero;
					lastFlickDirection = Arrow.Unknown;
				}
			}
		}

        /// <summary>
        /// The threshold is a twentieth of the screen width, e.g. 54 pixels on a 1080-pixel-wide
        /// screen, so it scales with resolution.
        /// </summary>
        public float GetFlickDistance() {
            return Screen.width/20f;
        }

		/// <summary>
		/// Returns false when v1 is shorter than GetFlickDistance; otherwise every path returns
		/// true.
		/// </summary>
		bool CheckTraceVector(Vector3 v1, Vector3 v2)
		{
			if (v1.magnitude < GetFlickDistance())
			{
				return false;
			}

			if (v1 == Vector3.zero)
			{
				if (v2 == Vector3.zero)
				{
					return false;
				}

				return true;
			}

			return true;
		}
			
		void UpdateTouch()
		{
		}

		/// <summary>
		/// Turns mouse button 0 into a Touch each frame: position and deltaPosition always update,
		/// and the phase is Began on the press frame, Ended on the release frame, Moved while held
		/// and Canceled otherwise.
		/// </summary>
		void UpdateMouse()
		{
			//位置(位置の変化がなくても取得)
			mouseTouch.position = Input.mousePosition;

			//前フレームとの差分
			mouseTouch.deltaPosition = new Vector2(mouseTouch.position.x - lastMousePosition.x, mouseTouch.position.y - lastMousePosition.y);

			//入力時間の差分
			mouseTouch.deltaTime = Time.deltaTime;
			mouseTouch.phase = TouchPhase.Canceled;

			if (Input.GetMouseButtonDown(0))
			{
				// rawPosition keeps the press point for the whole drag; swipe distances and
				// IsClick measure from it.
				mouseTouch.rawPosition = Input.mousePosition;
				mouseTouch.phase = TouchPhase.Began;
				mouseTouch.tapCount = 1;
			}

			else if (Input.GetMouseButtonUp(0))
			{
				mouseTouch.phase = TouchPhase.Ended;
				mouseTouch.tapCount = 0;
			}

			else if (Input.GetMouseButton(0))
			{
				mouseTouch.phase = TouchPhase.Moved;
			}

			// Stored after the phase logic so next frame's delta is measured from this frame's
			// position.
			lastMousePosition = mouseTouch.position;
		}

		/// <summary>
		/// On mouse platforms this reports 1 whether or not the button is held.
		/// </summary>
		public int GetTouchCount()
		{
			if (IsTouchPlatform())
			{
				return Input.touchCount;
			}
			else
			{
				return 1;
			}
		}

		/// <summary>
		/// Straight-line distance from the press point to the current point in screen pixels;
		/// IsClick compares it with its distance limit.
		/// </summary>
		private float GetSwipeDistance(Touch t)
		{
			return Vector3.Distance(t.position, t.rawPosition);
		}

		public float GetSwipeDistanceX()
		{
			return GetSwipeDistanceX(0);
		}

		/// <summary>
		/// Signed horizontal offset from the press point, positive to the right, reported only
		/// while the pointer is Moved or Stationary; otherwise 0, with the last held value left in
		/// lastSwipeDistanceX.
		/// </summary>
		public float GetSwipeDistanceX(int n)
		{
			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return 0;
				}

				Touch t = Input.GetTouch(n);
				switch (t.phase)
				{
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						lastSwipeDistanceX = Input.GetTouch(n).position.x - Input.GetTouch(n).rawPosition.x;
						return lastSwipeDistanceX;
				}
			}
			else
			{
				switch (mouseTouch.phase)
				{
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						lastSwipeDistanceX = mouseTouch.position.x - mouseTouch.rawPosition.x;
						return lastSwipeDistanceX;
				}
			}
			return 0;
		}

		public float GetLastSwipeDistanceX()
		{
			return lastSwipeDistanceX;
		}

		public float GetSwipeDistanceY()
		{
			return GetSwipeDistanceY(0);
		}

		public float GetSwipeDistanceY(int n)
		{
			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return 0;
				}

				Touch t = Input.GetTouch(n);
				switch (t.phase)
				{
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						lastSwipeDistanceY = Input.GetTouch(n).position.y - Input.GetTouch(n).rawPosition.y;
						return lastSwipeDistanceY;
				}
			}
			else
			{
				switch (mouseTouch.phase)
				{
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						lastSwipeDistanceY = mouseTouch.position.y - mouseTouch.rawPosition.y;
						return lastSwipeDistanceY;
				}
			}
			return 0;
		}

		public float GetLastSwipeDistanceY()
		{
			return lastSwipeDistanceY;
		}

		public float GetX()
		{
			return GetX(0);
		}

		/// <summary>
		/// A missing touch index gives 0; on mouse platforms n is ignored and the cursor position
		/// is used even when no button is held.
		/// </summary>
		public float GetX(int n)
		{
			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return 0;
				}
				return Input.GetTouch(n).position.x;
			}
			else
			{
				return Input.mousePosition.x;
			}
		}

		public float GetY()
		{
			return GetY(0);
		}

		public float GetY(int n)
		{
			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return 0;
				}
				return Input.GetTouch(n).position.y;
			}
			else
			{
				return Input.mousePosition.y;
			}
		}

		/// <summary>
		/// 直近のタッチ・マウスクリック位置の（スクリーン座標）を返す。
		/// スワイプやドラッグしているときは、操作中の座標を返す。Upしている場合は、直近の座標を返す。
		/// </summary>
		/// <returns></returns>
		public Vector3 GetPos()
		{
			return GetPos(0);
		}

		/// <summary>
		/// Same rule as GetX: an absent touch gives Vector3.zero, and with a mouse the cursor
		/// position is returned for any n.
		/// </summary>
		public Vector3 GetPos(int n)
		{
			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return Vector3.zero;
				}
				return Input.GetTouch(n).position;
			}
			else
			{
				return Input.mousePosition;
			}
		}

		public Vector2 GetPos2d()
		{
			return GetPos2d(0);
		}

		public Vector2 GetPos2d(int n)
		{
			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return Vector2.zero;
				}
				return Input.GetTouch(n).position;
			}
			else
			{
				return Input.mousePosition;
			}
		}

		public float GetDx(bool checkPointerOverGameObject = true)
		{
			return GetDx(0, checkPointerOverGameObject);
		}

		/// <summary>
		/// Per-frame movement of the pointer; 0 when over UI (if checked) or when touch n does not
		/// exist. With a mouse it is the cursor movement since the last UpdateMouse, pressed or
		/// not.
		/// </summary>
		public float GetDx(int n, bool checkPointerOverGameObject = true)
		{
			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return 0f;
			}

			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return 0;
				}
				Touch t = Input.GetTouch(n);
				return t.deltaPosition.x;
			}
			else
			{
				return mouseTouch.deltaPosition.x;
			}
		}

		public float GetDy(bool checkPointerOverGameObject = true)
		{
			return GetDy(0, checkPointerOverGameObject);
		}

		public float GetDy(int n, bool checkPointerOverGameObject = true)
		{
			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return 0f;
			}

			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return 0;
				}
				Touch t = Input.GetTouch(n);
				return t.deltaPosition.y;
			}
			else
			{
				return mouseTouch.deltaPosition.y;
			}
		}

		public Touch GetTouch()
		{
			return GetTouch(0);
		}

		/// <summary>
		/// With a mouse, every n returns the synthesized touch built by UpdateMouse.
		/// </summary>
		public Touch GetTouch(int n)
		{
			if (IsTouchPlatform())
			{
				return Input.GetTouch(n);
			}
			else
			{
				return mouseTouch;
			}
		}

		/// <summary>
		/// Only Android and iPhone players count as touch platforms; the editor and desktop builds
		/// take the mouse path.
		/// </summary>
		public bool IsTouchPlatform()
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return true;
			}
			return false;
		}

		/**
		 *  タッチかクリックが始まった瞬間
		 */
		public bool IsDown(bool checkPointerOverGameObject = true)
		{
			return IsDown(0, checkPointerOverGameObject);
		}

		/// <summary>
		/// True only on the frame touch n began. With a mouse, n is passed to GetMouseButtonDown,
		/// so it selects a mouse button rather than a touch.
		/// </summary>
		public bool IsDown(int n, bool checkPointerOverGameObject = true)
		{
			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return false;
			}

			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return false;
				}
				var t = Input.GetTouch(n);
				switch (t.phase)
				{
					case TouchPhase.Began:
						return true;
				}
			}
			else
			{
				return Input.GetMouseButtonDown(n);
			}
			return false;
		}

		public int FindDown(bool checkPointerOverGameObject = true)
		{
			return FindDown(0, checkPointerOverGameObject);
		}

		// 最先のdownを見つける
		public int FindDown(int start, bool checkPointerOverGameObject = true)
		{
			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return -1;
			}

			// Scans touches from start and returns the first index in phase Began, or -1; with a
			// mouse only button 0, as index 0, is reported.
			if (IsTouchPlatform())
			{
				for (int i = start; i < Input.touchCount; i++)
				{
					Touch t = Input.GetTouch(i);
					switch (t.phase)
					{
						case TouchPhase.Began:
							return i;
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonDown(0))
				{
					return 0;
				}
			}
			return -1;
		}

		/// <summary>
		/// IsUp(int n, long shortPressTime, long longPressTime)を、
		/// IsUp(0, 0, 0, checkPointerOverGameObject)で呼んでいる。
		/// </summary>
		/// <returns></returns>
		public bool IsUp(bool checkPointerOverGameObject = true)
		{
			return IsUp(0, 0, 0, checkPointerOverGameObject);
		}

		/// <summary>
		/// 無指定だと問答無用で実行する。
		/// longは、longPressTimeというタイマー設定だと長すぎるとだめだと思う。金魚がcoolTime過ぎた瞬間に、ゲーム終了判定してしまいそう。そもそも、longPressTimeは使われないかな。
		/// 逆に、shortは、shortならfalseにしたい場合もあるので、指定できるのは必要。
		/// </summary>
		/// <returns></returns>
		public bool IsUp(int n, long shortPressTime, long longPressTime, bool checkPointerOverGameObject = true)
		{
			// A positive shortPressTime rejects presses that lasted longer than it; with 500, for
			// example, a press of 620 ms returns false.
			if (0 < shortPressTime && shortPressTime < GetLastButtonTimeMillis())
			{
				return false;
			}

			// A positive longPressTime rejects presses shorter than it; a zero value disables
			// either limit.
			if (0 < longPressTime && GetLastButtonTimeMillis() < longPressTime)
			{
				return false;
			}

			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return false;
			}

			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return false;
				}
				var t = Input.GetTouch(n);
				switch (t.phase)
				{
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						return true;
					default:
						return false;
				}
			}
			else
			{
				// With a mouse, n selects the mouse button, as in IsDown.
				return Input.GetMouseButtonUp(n);
			}
		}

		/// <summary>
		/// Release of a press lasting at most 500 ms, for pointer 0.
		/// </summary>
		public bool IsShortUp(bool checkPointerOverGameObject = true)
		{
			long shortTime = 500L;
			if (IsUp(0, shortTime, 0, checkPointerOverGameObject))
			{
				return true;
			}
			return false;
		}

		public int FindUp(bool checkPointerOverGameObject = true)
		{
			return FindUp(0, 0, 0, checkPointerOverGameObject);
		}

		/// <summary>
		/// Applies the same duration and UI filters as IsUp once before scanning, then returns the
		/// first index at or after start whose touch ended or was canceled.
		/// </summary>
		public int FindUp(int start, long shortPressTime, long longPressTime, bool checkPointerOverGameObject = true)
		{
			if (0 < shortPressTime && shortPressTime < GetLastButtonTimeMillis())
			{
				return -1;
			}

			if (0 < longPressTime && GetLastButtonTimeMillis() < longPressTime)
			{
				return -1;
			}

			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return -1;
			}

			if (IsTouchPlatform())
			{
				for (int i = start; i < Input.touchCount; i++)
				{
					var t = Input.GetTouch(i);
					switch (t.phase)
					{
						case TouchPhase.Ended:
						case TouchPhase.Canceled:
							return i;
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(0))
				{
					return 0;
				}
			}
			return -1;
		}

		/**
		 *  タップ中
		 */
		public bool IsButton(int n = 0, long shortPressTime = 0, long longPressTime = 0, bool checkPointerOverGameObject = true)
		{
			if (0 < shortPressTime && shortPressTime < GetLastButtonTimeMillis())
			{
				return false;
			}

			if (0 < longPressTime && GetLastButtonTimeMillis() < longPressTime)
			{
				return false;
			}

			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return false;
			}

			if (IsTouchPlatform())
			{
				if (Input.touchCount <= n)
				{
					return false;
				}
				var t = Input.GetTouch(n);
				switch (t.phase)
				{
					// On touch the Began frame does not count as held, while the mouse
					// GetMouseButton is already true on its press frame.
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						return true;
					default:
						return false;
				}
			}
			else
			{
				return Input.GetMouseButton(n);
			}
		}

		public int FindButton(bool checkPointerOverGameObject = true)
		{
			return FindButton(0, checkPointerOverGameObject);
		}

		/// <summary>
		/// Returns the first touch from start that is Moved or Stationary, or 0 while mouse button
		/// 0 is held, else -1.
		/// </summary>
		public int FindButton(int start, bool checkPointerOverGameObject = true)
		{
			if (IsPointerOverGameObject(checkPointerOverGameObject))
			{
				return -1;
			}

			if (IsTouchPlatform())
			{
				for (int i = start; i < Input.touchCount; i++)
				{
					Touch t = Input.GetTouch(i);
					switch (t.phase)
					{
						case TouchPhase.Stationary:
						case TouchPhase.Moved:
							return i;
					}
				}
			}
			else
			{
				if (Input.GetMouseButton(0))
				{
					return 0;
				}
			}
			return -1;
		}

		/**
		 * スワイプせず、ボタンを押した（素早く押して離したとき）
		 */
		public bool IsClick(int n = 0, float distance = 10, long shortPressTime = 400, long longPressTime = 0, bool checkPointerOverGameObject = true)
		{
			// A click is a release of a press no longer than shortPressTime (400 ms by default)
			// whose end point lies less than distance pixels (10 by default) from its press point.
			if (IsUp(n, shortPressTime, longPressTime, checkPointerOverGameObject))
			{
				Touch t = GetTouch(n);
				float sd = GetSwipeDistance(t);
				if (sd < distance)
				{
					return true;
				}
			}
			return false;
		}

		/**
		 * スワイプせず、ボタンを押した（素早く押して離したとき）。最初のタッチを返す
		 */
		public int FindClick(int start = 0, bool checkPointerOverGameObject = true)
		{
			// Each touch is tested with IsClick's default time and distance limits; the mouse path
			// tests pointer 0 only.
			if (IsTouchPlatform())
			{
				for (int i = start; i < Input.touchCount; i++)
				{
					if (IsClick(i, checkPointerOverGameObject: checkPointerOverGameObject))
					{
						return i;
					}
				}
			}
			else
			{
				if (IsClick(checkPointerOverGameObject: checkPointerOverGameObject))
				{
					return 0;
				}
			}
			return -1;
		}

		public bool IsFlickUp()
		{
			return flickDirection == Arrow.Up;
		}

		public bool IsFlickDown()
		{
			return flickDirection == Arrow.Down;
		}

		public bool IsFlickLeft()
		{
			return flickDirection == Arrow.Left;
		}

		public bool IsFlickRight()
		{
			return flickDirection == Arrow.Right;
		}

		public bool IsLastFlickUp()
		{
			return lastFlickDirection == Arrow.Up;
		}

		public bool IsLastFlickDown()
		{
			return lastFlickDirection == Arrow.Down;
		}

		public bool IsLastFlickLeft()
		{
			return lastFlickDirection == Arrow.Left;
		}

		public bool IsLastFlickRight()
		{
			return lastFlickDirection == Arrow.Right;
		}

		public bool IsLastFlickUnknown()
		{
			return lastFlickDirection == Arrow.Unknown;
		}

		/// <summary>
		/// Empty differs from Unknown, so IsLastFlickUnknown also turns false after this.
		/// </summary>
		public void ClearLastFlick()
		{
			lastFlickDirection = Arrow.Empty;
			lastFlickVector = Vector3.zero;
		}

		#region ピンチ判定用

		public bool IsPinching()
		{
			return isPinching;
		}

		public float GetPinchMagnitude()
		{
			return pinchMagnitude;
		}

		public float GetLastPinchMagnitude()
		{
			return lastPinchMagnitude;
		}

		public float GetDeltaPinchMagnitude()
		{
			return deltaPinchMagnitude;
		}

		/// <summary>
		/// Reads touches 0 and 1 only; any further fingers are ignored.
		/// </summary>
		private void UpdatePinch()
		{
			if (2 <= Input.touchCount)
			{
				//2つのタッチの位置取得
				Touch t0 = Input.GetTouch(0);
				Touch t1 = Input.GetTouch(1);

				//2つ目のタッチが始まった
				if (t1.phase == TouchPhase.Began)
				{
					// A pinch starts only on the frame touch 1 begins; the start distance and both
					// touches are captured then.
					isPinching = true;
					distOnPinchStart = Vector2.Distance(t0.position, t1.position);
					pinchStartTouch0 = t0;
					pinchStartTouch1 = t1;
				}

				//ピンチ時の処理
				if (isPinching)
				{
					// Positive when the fingers have spread: a start distance of 200 px and a
					// current distance of 260 px give 60.
					pinchMagnitude = Vector2.Distance(t0.position, t1.position) - distOnPinchStart;
					lastPinchMagnitude = pinchMagnitude;
					UpdateDeltaPinchMagnitude();
				}
			}
			else
			{
				// lastPinchMagnitude and deltaPinchMagnitude keep their values when the pinch
				// ends.
				isPinching = false;
				pinchMagnitude = 0f;
			}
		}

		/// <summary>
		/// pinchMagnitudeは、初期距離との差なので、このフレーム間の動きではない。それはdeltaPinchMagnitudeで取得できる。
		/// </summary>
		private void UpdateDeltaPinchMagnitude()
		{
			Touch t0 = Input.GetTouch(0);
			Touch t1 = Input.GetTouch(1);

			// Previous-frame positions are rebuilt by subtracting each touch's deltaPosition, so
			// the result is this frame's change in finger distance.
			Vector2 t0PrevPos = t0.position - t0.deltaPosition;
			Vector2 t1PrevPos = t1.position - t1.deltaPosition;
			float prevTouchDeltaMag = (t0PrevPos - t1PrevPos).magnitude;
			float touchDeltaMag = (t0.position - t1.position).magnitude;

			deltaPinchMagnitude = touchDeltaMag - prevTouchDeltaMag;
		}

		#endregion ピンチ判定用

		/// <summary>
		/// Returns false at once when checking is off; on touch platforms it asks about pointer id
		/// 0, the first finger, and with a mouse about the default pointer.
		/// </summary>
		private bool IsPointerOverGameObject(bool checkPointerOverGameObject = true)
		{
			if (checkPointerOverGameObject == false)
			{
				return false;
			}

			if (IsTouchPlatform())
			{
				if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(0) == true)
				{
					return true;
				}
			}
			else
			{
				if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() == true)
				{
					return true;
				}
			}

			return false;
		}
	}
}
