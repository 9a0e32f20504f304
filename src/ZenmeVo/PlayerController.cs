/*
 * Runs the player piece in a tile-based stage. Each frame UpdateOnce refreshes the light,
 * blinking, invincibility and camera-visibility data, then, unless paused, ticks a StateManager
 * whose idle, moving, damage, goal, going-out, game-over, revive and game-end states hold most of
 * the logic. Idle reads flicks, taps, tile gimmicks and forced scrolling and calls StartMoving,
 * which picks a grid target from Map data and passes it to SetMovingTween; that tween enters the
 * moving state and, on landing, returns to the previous state, after which ExitMoving collects
 * items, fires map events and attaches the player to a vehicle. TakeDamage only queues a hit;
 * CheckDamage turns it into the damage state, where HP decides between Revive and game over. Until
 * Init builds the states, UpdateOnce skips the state machine.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ZenmeVo
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Last destination worked out by StartMoving; each call overwrites it and then passes it
        /// to SetMovingTween as an argument.
        /// </summary>
        public Vector3 target;
        public Vector3 targetRot;
        public Quaternion targetRotation;
        /// <summary>
        /// Auto-scroll guide fetched on every idle entry; UpdateForceForward compares the player's
        /// z with it and skips that test while it is unset.
        /// </summary>
        public GameObject autoScrollingPoint;
        /// <summary>
        /// Set from GameStatus.GuessGameMode() in EnterGameOver and read afterwards by
        /// UpdateGameOver, EnterRevive and EnterGameEnd.
        /// </summary>
        GameMode gameMode;
        /// <summary>
        /// Pending-hit flag set by TakeDamage or ForceDamage; CheckDamage clears it on the next
        /// idle update and enters the damage state, and CanTakeDamage refuses further hits while it
        /// is set.
        /// </summary>
        bool willDamage;
        /// <summary>
        /// When true, a death in UpdateDamage revives the player in place with full HP instead of
        /// entering the game-over state.
        /// </summary>
        bool endlessContinue;
		public Vector3 reviveStartPos; // revive時の再設置座標
		public Vector3 previousPos; // 直前の座標
		Renderer meshRenderer;
        Collider collider;
        CameraController cc;
		MainLightController light;
		SpotlightController spotlight;
        Vector3 defaultScale;
        Animator animator;
		AlbumPhotoTaker apt;
		/// <summary>
		/// Set by Retry and read only by EnterGameEnd in Challenge mode, where it chooses reloading
		/// the scene over loading the next one.
		/// </summary>
		bool willRetry;
		int charId;
		/// <summary>
		/// Recomputed from false every frame by UpdateForceForward; while true, UpdateIdle moves up
		/// without reading input, and StartMoving suppresses its bump sound.
		/// </summary>
		bool willForceForward;
		/// <summary>
		/// Cached once per frame by CheckOutOfMainCamera, so UpdateForceForward and CheckDamage see
		/// the same answer within a frame.
		/// </summary>
		bool isOutOfMainCamera;
		bool enableFlick = true;
		/// <summary>
		/// Restarted at 30 seconds in Init and RecoverPosture; until it reports finished, being
		/// outside the camera view does not force the player forward.
		/// </summary>
		Timer disableForceFowardTimer = new Timer();
		float maxX = 5f;
		float minX = -5f;
		/// <summary>
		/// Set when ProcEvent meets event 1305; IsOnGoal then reports the goal even without a goal
		/// line.
		/// </summary>
		bool willPointGoal;
		/// <summary>
		/// Duration of a normal hop; it also times each half of the default damage hop and the loop
		/// period of the gorogoro gauge recovery timer.
		/// </summary>
		const float DefaultMoveTweenTime = 0.1f;

        #region State
        /// <summary>
        /// Built by InitStates inside Init and null before that, which is why UpdateOnce and
        /// IsGameOver check it.
        /// </summary>
        StateManager states;
        State idolState;
        State damageState;
        State goalState;
        State goingOutState;
        State gameOverState;
        State gameEndState;
        State movingState;
        State reviveState;
        #endregion

        #region Rx
        /// <summary>
        /// Progress toward the goal line on a 0 to GaugeMax scale, updated each time the idle state
        /// is entered.
        /// </summary>
        ReactiveProperty<float> progressToGoal = new ReactiveProperty<float>();
        #endregion

        #region DamageMotion
        /// <summary>
        /// Plain int constants, so damageType and StartDamageEffect take ints; any other value
        /// reaches the default effect branch.
        /// </summary>
        class DamageType
        {
            public const int Default = 0;
            public const int Water = 1;
            public const int Hole = 2;
            public const int River = 3;
            public const int Scroll = 4;
        }

        /// <summary>
        /// Kind of the queued hit, written by TakeDamage; ForceDamage leaves it as it was, so a
        /// forced hit reuses the last kind.
        /// </summary>
        int damageType;
        /// <summary>
        /// Created in EnterDamage; UpdateDamage waits on it before deciding between revive and game
        /// over.
        /// </summary>
        Timer damageMotionTimer;
        const int DefaultDamageValue = -1;
        /// <summary>
        /// HP delta applied by EnterDamage. ForceDamage replaces it for one hit, and EnterDamage
        /// puts it back to DefaultDamageValue after every hit.
        /// </summary>
        int damageValue = DefaultDamageValue;
        /// <summary>
        /// Guard for StartDamageEffect: while true, new effects are ignored unless forcePlay is
        /// passed; each effect branch clears it when its motion or delay ends.
        /// </summary>
        bool isPlayingDamageEffect;
        #endregion

        #region GoalMotion
        const int defaultHpMax = 3;
        /// <summary>
        /// Upper bound for AddHp and the value InitHp refills to; ChangeCharacter replaces the
        /// default with the character's Hp from OdsData.
        /// </summary>
        int hpMax = defaultHpMax;
        IntReactiveProperty hp = new IntReactiveProperty();
        /// <summary>
        /// Goal celebration state: isJumpLoop keeps StartJumpMotionLoop repeating, jumpTween holds
        /// the hop in flight so UpdateGoingOut can wait for it, and isJumpEnd marks that wait as
        /// done.
        /// </summary>
        bool isJumpLoop;
        bool isJumpEnd;
        LTDescr jumpTween;
        LTDescr jumpDownTween;
        int jumpCount;
        LTDescr goOutTween;
        #endregion

        #region Expression
        /// <summary>
        /// Expression ids select texture files in GetExpressionTexture: id 0 loads the base
        /// texture, every id above 0 appends an underscore and the id.
        /// </summary>
        public const int NormalExpression = 0; //!< 落ち着いた表情
        public const int BlinkExpression = 1; //!< 不安そうな顔
        public const int SmilingExpression = 2; //!< 笑顔
        public const int DamageExpression = 3; //!< ダメージ
        public const int WinkExpression = 4; //!< うぃんく
        #endregion

        #region Effect
        /// <summary>
        /// Particle instance created once by StartInvincibleEffect and reused; StopInvincibleEffect
        /// only stops it and UpdateInvincibleEffectPosition keeps it on the player.
        /// </summary>
        ParticleSystem invincibleEffect;
        GameObject invincibleEffectPrefab;
        #endregion

		#region ごろごろ
		/// <summary>
		/// Shared range of both gorogoro gauges and of progressToGoal; CanStartGorogoro requires
		/// gauge 0 to reach GaugeMax.
		/// </summary>
		public const float GaugeMin = 0f;
		public const float GaugeMax = 100f;
		bool isGorogoro;
		/// <summary>
		/// Remaining blocked moves before gorogoro ends; ConsumeGorogoroGauge decrements it and
		/// ends the mode at zero.
		/// </summary>
		int gorogoroCount;
		#endregion

		#region 無敵
        /// <summary>
        /// IsInvincible is true for as long as this timer has not finished.
        /// </summary>
        Timer invincibleTimer = new Timer();
        #endregion

        #region 設定
        /// <summary>
        /// Frame counter for UpdateBlink, cycling through 0 to blinkInterval - 1.
        /// </summary>
        int blinkCount;
        public bool EndlessContinue
        {
            get
            {
                return endlessContinue;
            }
            set
            {
                endlessContinue = value;
            }
        }

        /// <summary>
        /// StartMoving adds this to x or z before rounding, so the target lands on whole tiles
        /// except on tiles with map effect 1 or 2.
        /// </summary>
        public int moveDistance = 1;//!< 移動幅
        #endregion

        #region コンポーネント
        /// <summary>
        /// Looks up the first Renderer among the children on first use and caches it; UpdateBlink
        /// and SetTexture both go through it.
        /// </summary>
        Renderer MeshRenderer
        {
            get
            {
                if (meshRenderer == null)
                {
                    meshRenderer = GetComponentInChildren<Renderer>();
                }
                return meshRenderer;
            }
        }
        /// <summary>
        /// Same lazy lookup for the Animator among the children; the cache persists until
        /// ResetAnimator clears it.
        /// </summary>
        public Animator Animator
        {
            get
            {
                if (animator == null)
                {
                    animator = GetComponentInChildren<Animator>();
                }
                return animator;
            }
        }
        /// <summary>
        /// Clears the cached Animator so the next Animator access searches the children again.
        /// </summary>
        public void ResetAnimator()
        {
            animator = null;
        }
        public bool EnableFlick
        {
            get
            {
                return enableFlick;
            }
            set
            {
                enableFlick = value;
            }
        }
        #endregion

        #region リトライ
        /// <summary>
        /// Only records the request; nothing happens until EnterGameEnd runs in Challenge mode.
        /// </summary>
        public void Retry()
        {
			willRetry = true;
		}
		#endregion

        #region 初期化
        /// <summary>
        /// Caches components and controllers once; cc stays null when the main camera has no
        /// CameraController, and some callers check for that.
        /// </summary>
        void Awake()
        {
            defaultScale = new Vector3(1, 1, 1);
            collider = GetComponent<Collider>();
            cc = Camera.main.GetComponent<CameraController>();
            light = Util.GetLightController();
			spotlight = Util.GetSpotlightController();
            // Taps that GameInput cannot classify as a flick are treated as this direction by IsUp
            // and its siblings, so by default an unclassified tap moves up.
            TapDirection = Arrow.Up;
        }

        void Start()
        {
			// Hooks the spotlight's follow controller to this object so the light UpdateLight
			// enables in the dark stays on the player.
			if (spotlight != null)
			{
				spotlight.followController.Target = gameObject;
			}
        }
        #endregion

        #region キャラクター
        public int CharId
        {
            get
            {
                return charId;
            }
        }
        /// <summary>
        /// Starts with the character chosen in GameStatus.character.
        /// </summary>
        public void Init()
        {
            Init(GameStatus.character);
        }
		/// <summary>
		/// InitStates runs first so the final Change(idolState) works on a fresh StateManager;
		/// position, rotation and scale are reset, HP comes from the character data, and the
		/// 30-second force-forward countdown restarts.
		/// </summary>
		public void Init(int charId)
        {
            InitStates();
			transform.position = GetStartPosition();
            transform.eulerAngles = Vector3.zero;
            transform.localScale = defaultScale;
            ChangeCharacter(charId);
            InitGorogoro();
            StopGorgoroEffect();
            StopChargeUpEffect();
			disableForceFowardTimer.InitCountDown(30f);
            states.Change(idolState);
        }
        /// <summary>
        /// Also refills HP to the new character's value, so switching character mid-stage restores
        /// full health.
        /// </summary>
        public void ChangeCharacter(int charId)
        {
            this.charId = charId;
            InitHp(OdsData.GetChar(CharId).Hp);
        }
        /// <summary>
        /// GameStatus.startY is used as the z coordinate. With start (2, 7) and a map height of 1
        /// there, the result is (2, 1.5, 7); without a map, y stays 0.
        /// </summary>
        public Vector3 GetStartPosition()
        {
            Vector3 pos;
            if (GameStatus.hasStart)
            {
                pos = new Vector3(GameStatus.startX, 0, GameStatus.startY);
            }
            else
            {
                pos = Vector3.zero;
            }
			if (Singleton<Map>.Instantiated)
			{
				float y = Singleton<Map>.Instance.GetHeight(pos) + 0.5f;
				pos = new Vector3(pos.x, y, pos.z);
			}
            return pos;
        }
		/// <summary>
		/// Both 3 and -3 become a damage value of -3. CanTakeDamage is skipped and damageType keeps
		/// its last value, so a forced hit is queued even while blinking.
		/// </summary>
		public void ForceDamage(int value)
		{
			willDamage = true;
			damageValue = -Mathf.Abs(value);
		}
        #endregion

        #region 強制前進
        /// <summary>
        /// Gorogoro forces forward on any camera; otherwise forward motion is forced only under an
        /// auto-scroll camera, when the player is off screen, the countdown has finished and the
        /// player is behind the guide.
        /// </summary>
        void UpdateForceForward()
        {
            willForceForward = false;
			disableForceFowardTimer.Update();
            if (isGorogoro)
            {
                willForceForward = true;
            }
            // Without an auto-scroll camera only gorogoro can have set the flag, and the
            // off-screen check below is skipped.
            if (cc != null && ! cc.IsAutoScrollMode())
            {
                return ; // スクロールしない
            }
            // For example, player z 4 and guide z 9 while off screen with the countdown done: 4 <
            // 9, so the player is pushed one tile up in UpdateIdle.
            if (isOutOfMainCamera && disableForceFowardTimer.IsFinished() && autoScrollingPoint)
            {
                var pos = transform.position;
				if (pos.z < autoScrollingPoint.transform.position.z)
				{
					willForceForward = true; // カメラ外にいたら前進させる
				}
            }
        }

        /// <summary>
        /// Tests the collider bounds against the six frustum planes of the main camera; the result
        /// is true only when the bounds lie completely outside the view.
        /// </summary>
        bool IsOutOfMainCamera()
        {
            var planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            return ! GeometryUtility.TestPlanesAABB(planes, collider.bounds);
        }

		public void CheckOutOfMainCamera() 
		{
			isOutOfMainCamera = IsOutOfMainCamera();
		}
		#endregion

		#region 更新
		void Update()
        {
            UpdateOnce(false);
        }
        /// <summary>
        /// Light, blink, invincibility, visibility and force-forward updates run before the pause
        /// check, so they keep running while paused; the state machine only advances when unpaused
        /// or when force is true.
        /// </summary>
        public void UpdateOnce(bool force)
        {
            if (GameStatus.isRunningDebugMenu)
            {
                return;
            }
			// Published before the pause check so other code sees the player's position even while
			// the game is paused.
			GameStatus.playerPos = transform.position;
            UpdateLight();
            UpdateBlink();
            UpdateInvincible();
            UpdatePlayerEffect();
            // Must come before UpdateForceForward, which reads the freshly cached
            // isOutOfMainCamera.
            CheckOutOfMainCamera();
            UpdateForceForward();
            if (Pauser.IsPause() && ! force)
            {
                return ;
            }
            if (states != null)
            {
                states.Update();
            }
        }

        /// <summary>
        /// ライトの更新
        /// </summary>
        void UpdateLight()
        {
            // Needs both the main light and the spotlight; with either missing, the spotlight is
            // left as it is.
            if (light == null)
            {
                return ;
            }
            if (spotlight == null)
            {
                return ;
            }
            // Below 0.35 the spotlight fades in as the main light dims: intensity 0.1 gives
            // linear(3, 0, 0.3), which is 2.1, and full darkness gives 3.
            if (light.Light.intensity < 0.35f)
            {
                spotlight.gameObject.SetActive(true);
                spotlight.light.intensity = LeanTween.linear(3, 0, light.Light.intensity * 3);
            }
            else
            {
                spotlight.gameObject.SetActive(false);
            }
        }
        #endregion

        #region 待機・ダメージ
        /// <summary>
        /// Registers the enter, update and exit handlers that StateManager calls for the idle
        /// state.
        /// </summary>
        void InitIdle(IState s)
        {
            s.SetHandlers(EnterIdle, UpdateIdle, ExitIdle);
        }
        /// <summary>
        /// SetMovingTween returns to the previous state after each step, so this entry work repeats
        /// after every move made from idle: refreshing the scroll guide, re-enabling auto pause,
        /// saving the revive spot and updating progress.
        /// </summary>
        void EnterIdle()
        {
            autoScrollingPoint = Util.GetAutoScrollGuide(false);
            Pauser.EnableAutoPause();
            UpdateRevivePosition();
			UpdateProgressToGoal();
            if (Singleton<StoryTutorial>.Instance.IsStoryTutorial)
            {
                Singleton<StoryTutorial>.Instance.TutorialEvent();
            }
        }
        /// <summary>
        /// Saves the current position as the respawn point only when it is in the movable range,
        /// exists on the map and sits on terrain whose Effect is 0.
        /// </summary>
        void UpdateRevivePosition()
        {
            if (! MapUtil.IsInMovableRange(transform.position, Arrow.Empty))
            {
                return ;
            }
			if (! Singleton<Map>.Instance.Exists(transform.position))
            {
                return ;
            }
            var terrainData = GetCurrentTerrain();
            if (terrainData != null && terrainData.Effect == 0)
            {
                reviveStartPos = transform.position;
            }
        }
        /// <summary>
        /// Any transform parent counts as riding; ExitMoving sets the parent when the player lands
        /// on a vehicle.
        /// </summary>
        bool IsInVehicles()
        {
            return transform.parent != null;
        }
        /// <summary>
        /// Checks run in priority order: pending Y adjustment, goal, damage, swipe mode, forced
        /// forward, tutorial dialog, tile gimmicks and finally touch input; an earlier hit ends the
        /// update.
        /// </summary>
        void UpdateIdle()
        {
            // One-shot local Y correction requested by AddParent, applied on the next idle update
            // and then cleared.
            if (willAdjustY)
            {
                willAdjustY = false;
				transform.localPosition = new Vector3(transform.localPosition.x, adjustY, transform.localPosition.z);
            }
            if (IsOnGoal())
            {
                states.Change(goalState);
                return ;
            }
            if (CheckDamage())
            {
                return ;
            }

			if (cc != null && cc.IsSwipeMode())
			{
				return;
			}
            // Forced forward motion ignores the tutorial dialog check and tile gimmicks.
            if (willForceForward)
            {
                StartMoving(Arrow.Up);
            }
            else
			{
				if (Singleton<StoryTutorial>.Instance.IsShowingDialog)
				{
					return;  // ストーリーチュートリアル中はスワイプで移動しない
				}
				if (MoveByTerrainEffect())
                {
                    return ; // タイルギミックで強制移動
                }
                MoveByTouch();
            }
        }

        /// <summary>
        /// Returns true on gimmick tiles even when StartMoving refuses the move, so touch input is
        /// never read while standing on one.
        /// </summary>
        bool MoveByTerrainEffect()
        {
            var effect = Singleton<Map>.Instance.GetEffect(transform.position);
            switch (effect)
            {
                case 200: // 前進ギミック
                    StartMoving(Arrow.Up);
                    return true;
                case 201: // 後退ギミック
                    StartMoving(Arrow.Down);
                    return true;
                case 202: // 左移動ギミック
                    StartMoving(Arrow.Left);
                    return true;
                case 203: // 右移動ギミック
                    StartMoving(Arrow.Right);
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Flick mode maps flicks to the four directions; tap mode uses only the outer thirds of
		/// the screen.
		/// </summary>
		void MoveByTouch()
        {
            OperationMode operationMode = GuessOperationMode();
            if(operationMode == OperationMode.Flick)
            {
                // Checked in the order up, down, right, left; each Is check that succeeds also
                // consumes the flick, so at most one direction fires per flick.
                if (IsUp())
                {
                    // The flick is consumed by IsUp even when the tutorial check fails, so a
                    // refused upward flick is not retried.
                    if (Singleton<StoryTutorial>.Instance.CheckTutorialItem(true))
                    {
                        StartMoving(Arrow.Up);//Up
                    }
                }
                else if (IsDown())
                {
                    StartMoving(Arrow.Down);//down
                }
                else if (IsRight())
                {
					// Sideways moves are refused when GetCameraPositionType() returns 2.
					if (CameraUtil.GetCameraPositionType() != 2)
					{
						StartMoving(Arrow.Right);
					}
                }
                else if (IsLeft())
                {
					if (CameraUtil.GetCameraPositionType() != 2)
					{
						StartMoving(Arrow.Left);
					}
                }
            }
            else if(operationMode == OperationMode.Tap)
            {
                if(Singleton<GameInput>.Instance.IsUp(true))
                {
                    float px = Singleton<GameInput>.Instance.GetX();
                    // On a 1080-pixel-wide screen the split is 360: a release at x < 360 moves
                    // down, x > 720 moves up, and the middle third does nothing.
                    float previousWidth = (float)Screen.width * (1.0f/3.0f);

                    if (px < previousWidth)//left
                    {
                        StartMoving(Arrow.Down);
                    }
                    else if (Screen.width - previousWidth < px)//right
                    {
                        StartMoving(Arrow.Up);
                    }
                }
            }
        }

        enum OperationMode
        {
            Flick,
            Tap,
        }

        /// <summary>
        /// Chosen only from the camera position type: type 2 gives tap control, every other type
        /// flick control.
        /// </summary>
        OperationMode GuessOperationMode()
        {
			if (CameraUtil.GetCameraPositionType() == 2)
			{
				return OperationMode.Tap;
			}
			return OperationMode.Flick;
        }

        /// <summary>
        /// Notifies the story tutorial that idle is ending, but only during a story tutorial.
        /// </summary>
        void ExitIdle()
        {
            if (Singleton<StoryTutorial>.Instance.IsStoryTutorial)
            {
                Singleton<StoryTutorial>.Instance.EndIdle();
            }
        }

        /// <summary>
        /// The goal line is compared with the z coordinate; for example, goalLineY 50 is reached
        /// once z is 50 or more. A 1305 map event also counts as reaching the goal.
        /// </summary>
        bool IsOnGoal()
        {
            if (GameStatus.hasGoalLine)
            {
                if (GameStatus.goalLineY <= transform.position.z)
                {
                    return true;
                }
            }
            if (willPointGoal)
            {
                return true;
            }
            return false;
        }

        void ClipPosition()
        {
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, this.minX, this.maxX), transform.position.y, transform.position.z);
        }

        /// <summary>
        /// Queues hits from terrain, scrolling and vehicles, then converts a pending hit into the
        /// damage state; returning true tells UpdateIdle to stop for this frame.
        /// </summary>
        bool CheckDamage()
        {
            var maskEffect = GetCurrenMapEffectId();
            if(maskEffect == 1)//river
            {
                // On foot any water tile hurts; while riding, only sinking below y -0.5 does, so a
                // vehicle carries the player across.
                if (!IsInVehicles())
                {
                    TakeDamage(DamageType.Water);
                }
                else
                {
                    if (transform.position.y < (-0.5f))
                    {
                        TakeDamage(DamageType.Water);
                    }
                }
            }
            else if (maskEffect == 2)//hall
            {
                if (!IsInVehicles())
                {
                    TakeDamage(DamageType.Hole);
                }
                else
                {
                    if (transform.position.y < (-0.5))
                    {
                        TakeDamage(DamageType.Hole);
                    }
                }
            }

            // Scroll damage needs an auto-scroll camera, the player off screen and more than 10
            // units behind the guide: player z 5 with guide z 16 gives -11, which counts.
            if (cc != null && cc.IsAutoScrollMode())
            {
                if (isOutOfMainCamera)
                {
                    var guide = Util.GetAutoScrollGuideController(true);
					var guidez = guide.transform.position.z;
					var pos = transform.position;

					if ((pos.z - guidez) < -10f)
					{
						TakeDamage(DamageType.Scroll);
					}
				}
            }

            // A rider carried out of the movable range, or onto a position with no map tile, takes
            // River damage even while blinking.
            if (IsRiding())
            {
                if (! MapUtil.IsInMovableRange(transform.position, Arrow.Empty))
                {
                    TakeDamage(DamageType.River, true);
                }
                else
                {
					if (! Singleton<Map>.Instance.Exists(transform.position))
                    {
                        TakeDamage(DamageType.River, true);
                    }
                }
            }

            // The only place a queued hit becomes the damage state; clearing the flag first
            // prevents a second entry on the next frame.
            if (willDamage)
            {
                willDamage = false;
                states.Change(damageState);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The damage state has no exit handler; UpdateDamage leaves it through Revive or the
        /// game-over state.
        /// </summary>
        void InitDamage(IState s)
        {
            s.SetHandlers(EnterDamage, UpdateDamage);
        }

        /// <summary>
        /// No HP is lost during a story tutorial or while invincible, and characters with skill id
        /// 3 lose none from water, hole or river falls; Default and Scroll hits always count.
        /// </summary>
        bool IsSubtractHp(int damageType)
        {
            if (Singleton<StoryTutorial>.Instance.IsStoryTutorial)
            {
                return false;
            }
            if (IsInvincible())
            {
                return false;
            }
            switch (damageType)
            {
                case DamageType.Water:
                    if (GetSkillId() == 3)
                    {
                        return false; // ミメロは落下しない
                    }
                    break;
                case DamageType.Hole:
                    if (GetSkillId() == 3)
                    {
                        return false; // ミメロは落下しない
                    }
                    break;
                case DamageType.River:
                    if (GetSkillId() == 3)
                    {
                        return false; // ミメロは落下しない
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// The effect always plays, but HP only drops when IsSubtractHp agrees: HP 3 with the
        /// default damage value -1 leaves 2.
        /// </summary>
        void EnterDamage()
        {
            StartDamageEffect(damageType);
            if (IsSubtractHp(damageType))
            {
                AddHp(damageValue);
            }
            damageValue = DefaultDamageValue;
            
            damageMotionTimer = Timer.CreateNormal(1, false);
        }

        /// <summary>
        /// Nothing happens until damageMotionTimer reports done, so the fall or hop animation has
        /// time to play before the player is moved back.
        /// </summary>
        void UpdateDamage()
        {
            if (damageMotionTimer.Update())
            {
                if (IsDead())
                {
                    if (endlessContinue)
                    {
                        // A dead player revives with the long blink and full HP in endless mode;
                        // otherwise the game-over state takes over.
                        Revive(GetLongBlinkTime(), true);
                    }
                    else
                    {
                        states.Change(gameOverState);
                    }
                }
                else
                {
					// A survivor revives with the short blink and keeps the HP it has.
					Revive(GetShortBlinkTime(), false);
				}
            }
        }

        public bool IsPlayingDamageEffect
        {
            get
            {
                return isPlayingDamageEffect;
            }
        }

        /// <summary>
        /// forcePlay lets a new effect start over one still playing; onComplete is handed to the
        /// chosen branch, which calls it when its motion finishes.
        /// </summary>
        public void StartDamageEffect(int damageType, System.Action onComplete = null, bool forcePlay = false)
        {
            if (! forcePlay)
            {
                if (IsPlayingDamageEffect)
                {
                    return;
                }
            }
            isPlayingDamageEffect = true;

            switch (damageType)
            {
                case DamageType.Water:
                    StartWaterDamageEffect(onComplete);
                    break;
                case DamageType.Hole:
                    StartHoleDamageEffect(onComplete);
                    break;
                case DamageType.River:
                    StartRiverDamegeEffect(onComplete);
                    break;
                case DamageType.Scroll:
                    StartScrollDamageEffect(onComplete);
                    break;
                default:
                    StartDefaultDamageEffect(onComplete);
                    break;
            }
        }

        /// <summary>
        /// Sinks the player 5 units over 0.6 seconds and picks a splash variant from the terrain id
        /// under the player.
        /// </summary>
        void StartWaterDamageEffect(System.Action onComplete)
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_miss_02");
            LeanTween.move(gameObject, transform.position - new Vector3(0, 5, 0), 0.6f).setOnComplete(delegate (object _)
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                isPlayingDamageEffect = false;
            });

            var terrainId = Singleton<Map>.Instance.GetTerrainId(transform.position);

            StartSplashEffect(terrainId, transform.position);
            SetExpression(DamageExpression);
        }

        /// <summary>
        /// Same sink as water but over 0.3 seconds, with no splash.
        /// </summary>
        void StartHoleDamageEffect(System.Action onComplete)
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_miss_01");
			LeanTween.move(gameObject, transform.position - new Vector3(0, 5, 0), 0.3f).setOnComplete(delegate (object _)
			{
				if (onComplete != null)
				{
					onComplete();
				}
				isPlayingDamageEffect = false;
			});
            SetExpression(DamageExpression);
        }

        /// <summary>
        /// CheckDamage queues River only while riding, so the parent moved here is the vehicle;
        /// both sink 5 units, and the guard flag is cleared after a fixed delay instead of at tween
        /// end.
        /// </summary>
        void StartRiverDamegeEffect(System.Action onComplete)
        {
            var mapEffectId = GetCurrenMapEffectId();
            if (mapEffectId == 1)
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_miss_03");
            }
            else
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_miss_01");
            }
            RxUtil.DoAfter(1, delegate ()
            {
                  isPlayingDamageEffect = false;
            });
            LeanTween.move(gameObject.transform.parent.gameObject, gameObject.transform.parent.position - new Vector3(0, 5, 0), 0.6f).setOnComplete(delegate (object _)
			{
			});
            LeanTween.move(gameObject, transform.position - new Vector3(0, 5, 0), 0.6f).setOnComplete(delegate (object _)
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});
			SetExpression(DamageExpression);
		}

        /// <summary>
        /// Leaves the player where it is and moves the respawn point to the nearest tile without
        /// map effects behind the auto-scroll guide; the guard flag clears after a fixed delay.
        /// </summary>
        void StartScrollDamageEffect(System.Action onComplete)
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_miss_00");
            reviveStartPos = SearchRevivePosition(Util.GetAutoScrollGuideController(true).transform.position);
            RxUtil.DoAfter(1, delegate ()
            {
                isPlayingDamageEffect = false;
            });
            SetExpression(DamageExpression);
        }

        /// <summary>
        /// Tips the model onto its back, hops it toward the previous tile and stores the landing
        /// point as the respawn point.
        /// </summary>
        void StartDefaultDamageEffect(System.Action onComplete)
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_miss_00");

            StartBumpEffect(transform.position + new Vector3(0, 2, 0));

            transform.eulerAngles = new Vector3(-90, transform.eulerAngles.y, transform.eulerAngles.z);

            // SearchFrontPosition returns the tile one unit toward -z when it is passable,
            // otherwise the current position.
            var target = SearchFrontPosition(transform.position);
            var targetY = Singleton<Map>.Instance.GetHeight(target);
            if (targetY <= GaugeMax)
            {
                targetY = 0;
            }
            // Two tweens: up to 2.5 above the target height, then down to 0.5 above it; only after
            // both does the flag clear and onComplete run.
            LeanTween.move(gameObject, new Vector3(target.x, targetY + 2.5f, target.z), DefaultMoveTweenTime).setOnComplete(delegate (object _)
            {
                reviveStartPos = new Vector3(target.x, targetY + 0.5f, target.z);
                LeanTween.move(gameObject, reviveStartPos, DefaultMoveTweenTime).setOnComplete(delegate (object __) 
				{
					if (onComplete != null)
					{
						onComplete();
					}
					isPlayingDamageEffect = false;
				});
            });
			SetExpression(DamageExpression);
        }
		#endregion

		#region ゴール
		/// <summary>
		/// Registers the goal state's handlers; its update and exit handlers do nothing.
		/// </summary>
		void InitGoal(IState s)
        {
            s.SetHandlers(EnterGoal, UpdateGoal, ExitGoal);
        }
        /// <summary>
        /// Saves collected items and stage completion, detaches the camera, stops blinking, then
        /// starts the celebration jump and a delayed result screen.
        /// </summary>
        void EnterGoal()
        {
            Singleton<SoundManager>.Instance.PlaySe("sound/se_goal");
            Pauser.DisableAutoPause();
            Singleton<StageItemSetter>.Instance.SaveAquiredItems(true);
            // Only QR stages grant the stage's reward item on top of the collected items.
            if (GameStatus.GuessGameMode() == GameMode.Qr)
            {
                SaveUtil.AddItem(GameStatus.QrStageData.rewardItemId, 1, true); // コインの報酬
            }

            Event.SetStageCompletion(GameStatus.WorldId, GameStatus.StageIndex, true); // ストーリーのクリア判定

			cc.DetachFollowMode();
            FinishBlink();
			Vector3 dir = cc.transform.position - transform.position;
			Quaternion lookAtDir = Quaternion.LookRotation(dir);
            Singleton<SoundManager>.Instance.BgmSound.FadeOut(0, delegate ()
            {
                Singleton<SoundManager>.Instance.PlaySe("sound/se_clear");
            });

            jumpTween = null;
            isJumpLoop = true;
            isJumpEnd = false;
            jumpCount = 0;
            StartLookBackAndJump();
            // A transparent panel blocks input for two seconds, then gives way to the result UI.
            var panelBuilder = new PanelBuilder();
            panelBuilder.SetColor(Color.clear);
            var panel = panelBuilder.Show();
            LeanTween.delayedCall(2f, delegate ()
			{
                Destroy(panel);
                // リザルト画面を生成
                panel = UIUtil.CreateGameResultUi(GameStatus.GuessGameMode());
                // Closing the result UI stops the jump loop and moves to the going-out state.
                panel.OnDestroyAsObservable().Subscribe(_ =>
                {
                    isJumpLoop = false;
                    states.Change(goingOutState);
                });
            });
        }

        /// <summary>
        /// Turns the model to y 180, or 90 when GetCameraPositionType() is 2, then after turnTime
        /// seconds switches to the smiling face and starts the jump loop.
        /// </summary>
        void StartLookBackAndJump()
        {
            var turnTime = 0.4f; // カメラの方を向く時間
            var waitTime = 0.2f; // ジャンプ開始までの時間
            turnTime = 1.0f;
            waitTime = 0.15f;

            var angle = 180;
            if (CameraUtil.GetCameraPositionType() == 2)
            {
                angle = 90;
            }

			LeanTween.rotate(gameObject, new Vector3(0, angle, 0), waitTime).setOnComplete(delegate ()
			{
			});

            LeanTween.delayedCall(turnTime, delegate ()
			{
				SetExpression(SmilingExpression);
                StartJumpMotionLoop();
			});
 		}

        /// <summary>
        /// Each cycle rises 2 units in 0.4 seconds with ease-out and falls back with ease-in,
        /// counting finished jumps; startY is read at the start of every cycle.
        /// </summary>
        void StartJumpMotionLoop()
        {
			float time = 0.4f; // ジャンプを上がる, 降りる時間
            float startY = transform.position.y; // 上昇前の高さを考慮
            float upY = startY + 2.0f; // 上昇後の高さ
			jumpTween = LeanTween.moveY(gameObject, upY, time).setEaseOutCubic().setOnComplete(delegate ()
			{
			    jumpTween = LeanTween.moveY(gameObject, startY, time).setEaseInQuad().setOnComplete(delegate ()
			    {
                    jumpCount++;
				    // Once isJumpLoop is false the current jump still lands before the loop stops.
				    if (isJumpLoop)
				    {
					    StartJumpMotionLoop();
				    }
			    });
            });
        }

        void LookAtMotionOld()
        {
            Vector3 dir = cc.transform.position - transform.position;
            Quaternion lookAtDir = Quaternion.LookRotation(dir);

            Vector3 targetRot = transform.rotation.eulerAngles;

            float time = 0.5f;
            float startY = transform.position.y;
            float upY = startY + 3.0f;
            LeanTween.moveY(gameObject, upY, time).setEaseOutCubic();
            LeanTween.rotate(gameObject, lookAtDir.eulerAngles, time);
            LeanTween.scale(gameObject, new Vector3(1.5f, 1.5f, 1.5f), time).setOnComplete(delegate ()
            {
                LeanTween.moveY(gameObject, startY, time).setEaseInCubic();
                LeanTween.rotate(gameObject, new Vector3(0, 0, 0), time);
                LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), time).setOnComplete(delegate ()
                {
                    StartLookBackAndJump();
                });
            });
        }

        void UpdateGoal()
        {
        }

        void ExitGoal()
        {
        }

        /// <summary>
        /// Registers the going-out handlers; ExitGoingOut does nothing.
        /// </summary>
        void InitGoingOut(IState s)
        {
            s.SetHandlers(EnterGoingOut, UpdateGoingOut, ExitGoingOut);
        }
        /// <summary>
        /// Shows a transparent panel so input does not reach the UI while the player walks off.
        /// </summary>
        void EnterGoingOut()
        {
            goOutTween = null;
            var panelBuilder = new PanelBuilder();
            panelBuilder.SetColor(Color.clear);
            panelBuilder.Show();
        }

        /// <summary>
        /// First waits for the last celebration jump to land and resets the face, then walks up
        /// each frame until it is 40 units from the camera or out of view.
        /// </summary>
        void UpdateGoingOut()
        {
            if (!isJumpEnd)
            {
                if (LeanTween.isTweening(jumpTween.id))
                {
                    return;
                }
                SetExpression(NormalExpression);
                isJumpEnd = true;
            }
            Vector3 v = cc.transform.position;
            float absPlayerCameraDistance = Mathf.Abs(v.z - transform.position.z);
            // Stage indexes 3, 7, 11 and so on (index % 4 == 3) skip the walk and end immediately;
            // StartMoving returns null while a step is still playing, so calling it every frame is
            // harmless.
            if (absPlayerCameraDistance < 40 && GameStatus.StageIndex % 4 != 3)
            {
                StartMoving(Arrow.Up, false, true);
            }
            else
            {
                states.Change(gameEndState);
            }
            // Leaving the camera view ends the state even mid-walk.
            if (IsOutOfMainCamera())
            {
                states.Change(gameEndState);
            }
        }
        void ExitGoingOut()
        {
        }
        #endregion

        #region ゲームオーバ
        /// <summary>
        /// Registers the game-over handlers; ExitGameOver does nothing.
        /// </summary>
        void InitGameOver(IState s)
        {
            s.SetHandlers(EnterGameOver, UpdateGameOver, ExitGameOver);
        }

        GameObject lastFollowTarget; // ゲームオーバ直前にカメラが注視してたobject
        /// <summary>
        /// Continue counters per controller; only ClearContinueCount resets them, and Init leaves
        /// them alone.
        /// </summary>
        int continueCountByCoin;
        int continueCountByMovie;

        /// <summary>
        /// Disables the collider and detaches from vehicles first; Challenge mode shows results
        /// directly, other modes offer a continue dialog when one is allowed, else play the
        /// game-over fall.
        /// </summary>
        void EnterGameOver()
        {
            gameMode = GameStatus.GuessGameMode();
			AutoScrollGuideController.ResetPositionToPlayerZ();
            Pauser.DisableAutoPause();
            GameStatus.isGameOver = true;
			collider.enabled = false;
            DeleteAllParent();
            if (gameMode == GameMode.Challenge)
            {
				// A new top score adds a sound and a paper particle effect before the result UI.
				bool isHighScore = UpdateTopScore();
				if (isHighScore)
				{
					Singleton<SoundManager>.Instance.PlaySe("sound/se_record");
					EffectManager.Play("prefabs/effect/PaperParticle", null);
				}
				cc.ChangeFollowMode(gameObject);
                GameObject panel = UIUtil.CreateGameResultUi(gameMode);
                panel.OnDestroyAsObservable().Subscribe(_ =>
                {
                    states.Change(gameEndState);
                });
            }
            else
            {
                // The current follow target is saved so EnterRevive can return the camera to it
                // after a continue.
                if (CanContinue())
                {
					CameraController cc = Camera.main.GetComponent<CameraController>();
					lastFollowTarget = cc.FollowTarget;
                    cc.ChangeFollowMode(gameObject);
					if (CameraUtil.GetCameraPositionType() == 1) // ステージ一画面
					{
						cc.PushOffset(0, new Vector3(0, -5.0f, 0)); // カメラ位置を下げる
					}
					else if (CameraUtil.GetCameraPositionType() == 2)
					{
						cc.PushOffset(0, new Vector3(0, 0, 0));
					}
					else // それ以外
                    {
                        cc.PushOffset(0, new Vector3(0, -4.0f, 0)); // カメラ位置を下げる
					}
                    OpenGameOverDialog(this);
                }
                else
                {
                    ChangeToGameEnd();
                }
            }
        }

        /// <summary>
        /// Outside Challenge mode the main light is darkened again every frame while game over
        /// lasts.
        /// </summary>
        void UpdateGameOver()
        {
            if (gameMode == GameMode.Challenge)
            {
            }
            else
            {
                light.SetDark();
            }
        }

        void ExitGameOver()
        {
        }

		/// <summary>
		/// Builds a blocking panel with a continue caption and three stacked buttons: pay a coin,
		/// watch a movie, or quit; the one ButtonBuilder is reused, with each setting overwriting
		/// the previous button's.
		/// </summary>
		GameObject OpenGameOverDialog(PlayerController player)
		{

            Singleton<SoundManager>.Instance.BgmSound.FadeOut(0.4f);
			PanelBuilder panelBuilder = new PanelBuilder();
			GameObject disableObject = panelBuilder.Show();
			ImageBuilder imageBuilder = new ImageBuilder("2d/image/system/txt_continue");
			imageBuilder.SetSizeBySprite();
			imageBuilder.SetParent(disableObject);
			imageBuilder.SetPosition(0, 200);
			imageBuilder.NonRaycastTarget(true);
			imageBuilder.Show();

            // The buttons sit at y -60, -200 and -340: buttonY plus interval, buttonY, and buttonY
            // minus interval.
            float buttonY = -200f;
            float interval = 140f;
			ButtonBuilder buttonBuilder = new ButtonBuilder();
			buttonBuilder.SetParent(disableObject);
			buttonBuilder.SetOrigin(TextAnchor.MiddleCenter);

			// ボタン
			buttonBuilder.SetPosition(0, buttonY + interval);
			buttonBuilder.SetImage("2d/image/system/icon_continue_00");
			buttonBuilder.SetSizeBySprite();
			// Each button hides the panel and opens a yes/no dialog; dialog button 1 shows the
			// panel again.
			buttonBuilder.SetAction(delegate () 
            {
				var dialog = new DialogBuilder(DialogType.YesNo);
				dialog.SetPosition(0f, -100f);
				dialog.SetText("1コインを支払って\nプレイを続けますか？");
				dialog.SetButtonListener(1, delegate ()
				{
                    disableObject.SetActive(true);
				});
                // Dialog button 0 pays one coin, counts the continue, fades the music back and
                // enters the revive state.
                dialog.SetButtonListener(0, delegate ()
                {
					Destroy(disableObject);

                    SaveUtil.AddCoin(-1, true);
                    AddContinueCountByCoin();

                    Singleton<SoundManager>.Instance.BgmSound.FadeIn(1.0f);
					states.Change(reviveState);
				});
				dialog.Show();
                disableObject.SetActive(false);
			});

			// The coin button stays visible but disabled when CanContinueByCoin fails when the
			// dialog opens.
			var coinButton = buttonBuilder.Show<Button>();
            if (! CanContinueByCoin()) 
            {
                coinButton.interactable = false;
            }

            var ad = Singleton<AdfurikunManager>.Instance;
			buttonBuilder.SetPosition(0, buttonY);
			buttonBuilder.SetImage("2d/image/system/icon_continue_01");
			buttonBuilder.SetSizeBySprite();
			buttonBuilder.SetAction(delegate ()
            {
				var dialog = new DialogBuilder(DialogType.YesNo);
				dialog.SetPosition(0f, -100f);
				dialog.SetText("動画を見て\nプレイを続けますか？");
				dialog.SetButtonListener(1, delegate ()
				{
                    disableObject.SetActive(true);
				});
				dialog.SetButtonListener(0, delegate ()
				{
					// With no movie ready, button 0 does nothing and the panel stays hidden; the
					// continue only happens in the ad-close callback.
					if (ad.IsPreparedMovieReward())
					{
                        ad.SetOnAdClose(delegate()
                        {
                            AddContinueCountByMovie();

                            Singleton<SoundManager>.Instance.BgmSound.FadeIn(1.0f);
                            states.Change(reviveState);
                            Destroy(disableObject);
                        });
                        ad.PlayMovieReward();
                    }
                });
				dialog.Show();
                disableObject.SetActive(false);
			});
			var movieButton = buttonBuilder.Show<Button>();
            if (! CanContinueByMovie()) 
            {
                movieButton.interactable = false;
            }
            else 
            {
                // While movie continues are still allowed, the button's interactable state follows
                // ad readiness every frame.
                movieButton.UpdateAsObservable().Subscribe(_ => 
                { 
                    if (ad.IsPreparedMovieReward()) 
                    {
                        movieButton.interactable = true; 
                    } 
                    else 
                    { 
                        movieButton.interactable = false; 
                    } 
                });
            }

			buttonBuilder.SetPosition(0, buttonY - interval);
			buttonBuilder.SetImage("2d/image/system/icon_continue_02");
			buttonBuilder.SetSizeBySprite();
			buttonBuilder.SetAction(delegate () 
            {
				var dialog = new DialogBuilder(DialogType.YesNo);
				dialog.SetPosition(0f, -100f);
				dialog.SetText("本当に終了しますか？");
				dialog.SetButtonListener(1, delegate ()
				{
                    disableObject.SetActive(true);
				});
				// Quitting clears the panel's children and plays the game-over sequence.
				dialog.SetButtonListener(0, delegate()
				{
					Util.DestroyChildren(disableObject);
					ChangeToGameEnd();
				});
				dialog.Show();
                disableObject.SetActive(false);
			});
			buttonBuilder.Show();
			return disableObject;
		}

        /// <summary>
        /// Stops the music, plays the game-over sound, drops the game-over image into the canvas
        /// center and enters the game-end state three seconds later.
        /// </summary>
        void ChangeToGameEnd()
        {
            Singleton<SoundManager>.Instance.StopBgm();
            Singleton<SoundManager>.Instance.PlaySe("sound/se_gameover");
            var size = Util.GetMainCanvasSize();
			ImageBuilder imageBuilder = new ImageBuilder("2d/image/system/txt_game_over");
			imageBuilder.SetPosition(0, GaugeMax + size.y/2);
			imageBuilder.SetSizeBySprite();
			var image = imageBuilder.Show<Image>();
			StartFallTween(image.gameObject);
			LeanTween.delayedCall(3f, delegate ()
			{
                states.Change(gameEndState);
			});
        }

        /// <summary>
        /// Places the object above the canvas center and eases it down to local y 0 over time
        /// seconds, returning the tween.
        /// </summary>
        LTDescr StartFallTween(GameObject go, float time = 1)
        {
			var size = Util.GetMainCanvasSize();
			go.transform.localPosition = new Vector3(0, GaugeMax + size.y / 2);
            return LeanTween.moveLocalY(go, 0f, time).setEaseOutCubic();
        }

        /// <summary>
        /// True when either paid or movie continues remain.
        /// </summary>
        bool CanContinue()
        {
            if (CanContinueByCoin())
            {
                return true;
            }
            if (CanContinueByMovie())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs at least one coin and a coin count of 0, 1 or 2, so up to three paid continues.
        /// </summary>
        bool CanContinueByCoin()
        {
            if (! Util.HasCoin(1))
            {
                return false;
            }
            return continueCountByCoin <= 2;
        }

        /// <summary>
        /// Also allows counts 0, 1 and 2; ad readiness is checked by the dialog and button instead.
        /// </summary>
        bool CanContinueByMovie()
        {
            return continueCountByMovie <= 2;
        }

        void AddContinueCountByCoin()
        {
            continueCountByCoin ++;
        }

        void AddContinueCountByMovie()
        {
            continueCountByMovie ++;
        }

        /// <summary>
        /// Only place the continue counters go back to zero.
        /// </summary>
        public void ClearContinueCount()
        {
            continueCountByCoin = 0;
            continueCountByMovie = 0;
        }

        #endregion

        #region The END
        /// <summary>
        /// Registers the game-end handlers; its update does nothing.
        /// </summary>
        void InitGameEnd(IState s)
        {
            s.SetHandlers(EnterGameEnd, UpdateGameEnd);
        }

        /// <summary>
        /// Saves items with false instead of the goal's true, marks the game ended, disables the
        /// collider and loads the next scene after 0.2-second transitions.
        /// </summary>
        void EnterGameEnd()
        {
            Singleton<StageItemSetter>.Instance.SaveAquiredItems(false);
            GameStatus.isGameEnd = true;
			collider.enabled = false;
            DeleteAllParent();
            // Challenge mode reloads for Retry or asks UIUtil for the next scene; other modes use
            // GetNextScene.
            if (gameMode == GameMode.Challenge)
            {
                if (willRetry)
                {
                    Singleton<SceneLoader>.Instance.Reload(0.2f);
                }
                else
                {
                    Singleton<SceneLoader>.Instance.LoadScene(UIUtil.GetNextSceneFromGame(gameMode), 0.2f, 0.2f);
                }
            }
            else
            {
                Singleton<SceneLoader>.Instance.LoadScene(GetNextScene(), 0.2f, 0.2f);
            }
        }

        void UpdateGameEnd()
        {
        }

        /// <summary>
        /// Retrievs next scene from game.
        /// 次のシーンに遷移させるための判定
        /// </summary>
        /// <returns>The next scene from game.</returns>
        string GetNextScene()
        {
            // From story or comic scenes the game returns to story mode, except after clearing
            // stage index 3 without game over while the world's comic progress is below 3, which
            // opens comic 3.
            if (GameStatus.previousSceneName == UnityScene.StoryMode.ToString() || GameStatus.previousSceneName == UnityScene.ComicScene.ToString())
            {
                if (GameStatus.StageIndex == 3 && !GameStatus.isGameOver && Event.GetWorldComicProgress(GameStatus.WorldId) < 3)
                {
                    TestComicScene.worldId = GameStatus.WorldId;
                    TestComicScene.comicId = 3;
                    return UnityScene.ComicScene.ToString();

                }
                return UnityScene.StoryMode.ToString();
            }
            else if (string.IsNullOrEmpty(GameStatus.previousSceneName))
            {
                return UnityScene.Home.ToString();
            }
            else
            {
                // Any other previous scene name is checked against UnityScene, then
                // UnityTestScene; a name in neither ends at Home.
                try
                {
                    var sceneName = (UnityScene)Enum.Parse(typeof(UnityScene), GameStatus.previousSceneName);
                    return sceneName.ToString();
                }
                catch
                {
                    try
                    {
                        var sceneName = (UnityTestScene)Enum.Parse(typeof(UnityTestScene), GameStatus.previousSceneName);
                        return sceneName.ToString();
                    }
                    catch
                    {
                        return UnityScene.Home.ToString();
                    }
                }
            }
        }
        #endregion

        #region 移動状態
        /// <summary>
        /// Registers the moving state; SetMovingTween enters it for each step and returns to the
        /// prior state on landing.
        /// </summary>
        void InitMoving(IState s)
        {
            s.SetHandlers(EnterMoving, UpdateMoving, ExitMoving);
        }
        void EnterMoving()
        {
            // 移動中、着地前
            previousPos = transform.position;
        }
        void UpdateMoving()
        {
        }
        /// <summary>
        /// Runs on landing: sound, item pickup, Challenge mode's forward item and photo placement,
        /// map events, then vehicle attachment and snapping.
        /// </summary>
        void ExitMoving()
        {
            // 移動後
            Singleton<SoundManager>.Instance.PlaySinglePortSe("sound/se_korokoro");
            Singleton<StageItemSetter>.Instance.Aquire(transform.position);
            if (GameStatus.GuessGameMode() == GameMode.Challenge)
            {
				Singleton<StageItemSetter>.Instance.UpdateRandomForwardSet(transform.position);
				Singleton<PhotoEventSetter>.Instance.UpdateRandomForwardSet(transform.position);
			}
            ProcEvent();

            // Picks, among vehicles whose footprint contains the player, the one whose center is
            // nearest in the XZ plane; 999 works as an upper bound for that distance.
            GameObject nearest = null;
            float minD = 999f;
            VehicleController v = null;
            foreach (var obj in GameObject.FindGameObjectsWithTag("Vehicle"))
            {
                var controller = obj.GetComponent<VehicleController>();
                // Every vehicle's player link is cleared first, so only the chosen vehicle keeps
                // one afterwards.
                controller.SetPlayer(null);
                var dx = Mathf.Abs(transform.position.x - obj.transform.position.x);
                var dz = Mathf.Abs(transform.position.z - obj.transform.position.z);
                var w = controller.Width / 2f;
                var h = controller.Height / 2f;

                // Under a parent whose y rotation is an odd multiple of 90 the half extents are swapped
                // before the footprint test.
                if (controller.transform.parent != null)
                {
                    var parentRotation = controller.transform.parent.eulerAngles;
                    // Euler y is 0 to 360 here, so only 90 and 270 qualify.
                    if (parentRotation.y % 90f == 0 && parentRotation.y % 180f != 0)
                    {
                        WebCam.Swap(ref w, ref h);
                    }
                }

                // Footprint test on half extents: a vehicle of width 3 gives w 1.5, so the player
                // counts as aboard when dx is 1 but not when dx is 2.
                if (dx < w && dz < h)
                {
                    var d = GetDistance2d(transform.position, obj.transform.position);
                    if (d < minD)
                    {
                        minD = d;
                        nearest = obj;
                        v = controller;
                    }
                }
            }
            // Attaching parents the player to the vehicle and links the vehicle; with none found
            // the player is detached.
            if (nearest != null)
            {
                transform.parent = nearest.transform;
                v.SetPlayer(this);
            }
            else
            {
                transform.parent = null;
            }

            // Snaps the local position on the vehicle to its tile grid: whole units for odd sizes,
            // half units for even sizes.
            if (transform.parent != null) // 親がもともといる時も親がいる時も位置調整
            {
                float x = transform.localPosition.x;
                x = Mathf.RoundToInt(x); // 切り捨てるとx軸方向が広い車が不利
                if ((int)v.Width % 2 == 0) //偶数マス
				{
                    // Even sizes use half steps: local x 1.3 doubles to 2.6, rounds to 3 and
                    // halves to 1.5; a result of 0 becomes 0.5.
                    x = Mathf.Round(transform.localPosition.x * 2) / 2; // 切り捨てるとx軸方向が広い車が不利
                    if (x == 0) // 偶数マスの中央にスポーンするのを防ぐ
					{
                        x = 0.5f;
                    }
                }

                // Integer division gives the bound: width 4 clamps x to -2 to 2, width 3 to -1 to
                // 1.
                var maxx = Mathf.RoundToInt(v.Width) / 2;
                x = Util.Clip(x, -maxx, maxx);

                float z = transform.localPosition.z;
                z = Mathf.RoundToInt(z);
                if ((int)v.Height % 2 == 0) //偶数マス
				{
                    z = Mathf.Round(transform.localPosition.z * 2) / 2; // 切り捨てるとx軸方向が広い車が不利
                    if (z == 0) // 偶数マスの中央にスポーンするのを防ぐ
					{
                        z = 0.5f;
                    }
                }
                var maxz = Mathf.RoundToInt(v.Height) / 2;
                z = Util.Clip(z, -maxz, maxz);

                // The vehicle's own parent height is added to the local y when that parent exists.
                var baseY = 0f; // 親の初期座標考慮
                if (v.transform.parent != null)
				{
                    baseY = v.transform.parent.position.y;
				}
                var vp = new Vector3(x, transform.localPosition.y + baseY, z); // ジャンプ台の高さ考慮
                transform.localPosition = new Vector3(x, transform.localPosition.y + baseY, z); // ジャンプ台の高さ考慮
            }
        }

		static bool IsPointInsideSphere(Vector3 point, Vector3 center, float radius)
		{
			return Vector3.Distance(point, center) < radius;
		}

		static bool IsPointInsideCircle(Vector3 point, Vector3 center, float radius)
		{
			return Vector2.Distance(new Vector2(point.x, point.z), new Vector2(center.x, center.z)) < radius;
		}

		/// <summary>
		/// Distance in the XZ plane only, used to find the nearest vehicle.
		/// </summary>
		static float GetDistance2d(Vector3 point, Vector3 center)
		{
			return Vector2.Distance(new Vector2(point.x, point.z), new Vector2(center.x, center.z));
		}

		#endregion

		#region イベント
		/// <summary>
		/// Reads the event number stored at the player's tile; negative numbers mean no event.
		/// </summary>
		void ProcEvent()
        {
            var num = Singleton<Map>.Instance.GetEvent(transform.position);
            if (num < 0)
            {
                return ;
            }
            switch (num)
            {
                case 1304: // フォトイベント
       				apt = AlbumPhotoTaker.Get(true, AlbumPhotoTaker.PhotoImageSize, AlbumPhotoTaker.PhotoImageSize);
					apt.TakePlayerPhoto(); // RenderingでJPGを作成
					break;
                case 1305:
                    willPointGoal = true;
                    break;
            }
            // The event is removed after handling, so each one fires once; numbers without a case
            // are removed as well.
            Singleton<Map>.Instance.DeleteEvent(transform.position);
        }
        #endregion

        #region 入力
        int touchArea = 0;
        void UpdateInput()
        {
            touchArea = 0;
            float rate = (float)Screen.height / (float)Screen.width;
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;
            if (!Input.GetMouseButton(0))
            {
                return;
            }
            if (rate * x < y) // 同じ方向に傾いた直線を考える
            {
                if (-rate * x + Screen.height < y) // 画面上に移動させるため補正を入れた
                {
                    touchArea = 1; //up
                }
                else
                {
                    touchArea = 3;
                }
            }
            else
            {
                if (-rate * x + Screen.height < y)
                {
                    touchArea = 4;
                }
                else
                {
                    touchArea = 2;
                }
            }
        }
        #endregion

        #region フリック判定
        /// <summary>
        /// Direction used when GameInput reports the last flick as unknown; Awake starts it as up.
        /// </summary>
        public Arrow TapDirection
        {
            get;
            set;
        }

        /// <summary>
        /// True on an upward flick, or on an unknown flick while TapDirection is up; both paths
        /// record the flick and clear it from GameInput.
        /// </summary>
        bool IsUp()
        {
			if (EnableFlick)
			{
				if (Singleton<GameInput>.Instance.IsLastFlickUp())
				{
					UpdateMoveHistory();
					return true;
				}
				else if (TapDirection == Arrow.Up && Singleton<GameInput>.Instance.IsLastFlickUnknown())
				{
					UpdateMoveHistory();
					return true;
				}
			}
            return false;
        }
        bool IsDown()
        {
			if (EnableFlick)
			{
				if (Singleton<GameInput>.Instance.IsLastFlickDown())
				{
					UpdateMoveHistory();
					return true;
				}
				else if (TapDirection == Arrow.Down && Singleton<GameInput>.Instance.IsLastFlickUnknown())
				{
					UpdateMoveHistory();
					return true;
				}
			}
			return false;
        }
        bool IsLeft()
        {
			if (EnableFlick)
			{
				if (Singleton<GameInput>.Instance.IsLastFlickLeft())
				{
					UpdateMoveHistory();
					return true;
				}
				else if (TapDirection == Arrow.Left && Singleton<GameInput>.Instance.IsLastFlickUnknown())
				{
					UpdateMoveHistory();
					return true;
				}
			}
			return false;
        }
        bool IsRight()
        {
			if (EnableFlick)
			{
				if (Singleton<GameInput>.Instance.IsLastFlickRight())
				{
					UpdateMoveHistory();
					return true;
				}
				else if (TapDirection == Arrow.Right && Singleton<GameInput>.Instance.IsLastFlickUnknown())
				{
					UpdateMoveHistory();
					return true;
				}
			}
			return false;
        }

        public Arrow lastMoveType;
        public Vector3 lastMoveVector;
        /// <summary>
        /// Copies the last flick's direction and vector, then clears it so later checks do not read
        /// the same flick again.
        /// </summary>
        void UpdateMoveHistory()
        {
            lastMoveType = Singleton<GameInput>.Instance.lastFlickDirection;
            lastMoveVector = Singleton<GameInput>.Instance.lastFlickVector;
            Singleton<GameInput>.Instance.ClearLastFlick();
        }
        #endregion

        #region 移動
        public bool IsMovingMotionPlaying
        {
            get
            {
                return isMovingMotionPlaying;
            }
        }
        /// <summary>
        /// True from the start of SetMovingTween until its movement tween lands; StartMoving
        /// refuses new steps meanwhile unless forcePlay is set.
        /// </summary>
        bool isMovingMotionPlaying;
        /// <summary>
        /// Chains steps through the returned tween's completion: times 2 makes three steps, at 2, 1
        /// and 0, and a refused step ends the chain.
        /// </summary>
        public void StartMultipleMoving(Arrow direction, int times)
        {
            if (times < 0)
            {
                return ;
            }
            var tween = StartMoving(direction, false, true);
            if (tween == null)
            {
                return ;
            }
            tween.setOnComplete(delegate ()
            {
                StartMultipleMoving(direction, times - 1);
            });
        }

        /// <summary>
        /// Steps through dirs from index i in order, one step after another; a refused step stops
        /// the rest.
        /// </summary>
        public void StartMultipleMoving(Arrow[] dirs, int i)
        {
            if (dirs.Length <= i)
            {
                return ;
            }
            var tween = StartMoving(dirs[i], false, true);
            if (tween == null)
            {
                return ;
            }
            tween.setOnComplete(delegate ()
            {
                StartMultipleMoving(dirs, i + 1);
            });
        }

		/// <summary>
		/// 先に移動先を求めて SetMovingTween を呼び出してください
		/// </summary>
		/// <param name="direction">Direction.</param>
		/// <param name="forcePlay">If set to <c>true</c> force play.</param>
		/// <param name="ignoreMap">If set to <c>true</c> ignore map.</param>
		public LTDescr StartMoving(Arrow direction, bool forcePlay = false, bool ignoreMap = false)
        {
            // Without forcePlay a step already in motion makes this return null.
            if (!forcePlay)
            {
                if (IsMovingMotionPlaying)
                {
                    return null;
                }
            }

            // One step changes x or z by moveDistance; Arrow.Empty leaves both unchanged.
            float x = transform.position.x;
            float z = transform.position.z;
            switch (direction)
            {
                case Arrow.Up:
                    z += moveDistance;
                    break;
                case Arrow.Down:
                    z -= moveDistance;
                    break;
                case Arrow.Left:
                    x -= moveDistance;
                    break;
                case Arrow.Right:
                    x += moveDistance;
                    break;
            }
            // Rounded tile coordinates for map queries: x 2.4 plus 1 gives 3.4, which becomes tile
            // 3.
            int ix = Mathf.RoundToInt(x);
            int iz = Mathf.RoundToInt(z);

			// 移動先判定
			if (Singleton<Map>.Instance.IsInitialized() && ! ignoreMap)
			{
				// The map's character height plus 0.5 puts the player on top of the target tile.
				float y = 0.5f + Singleton<Map>.Instance.GetHeightForChar(ix, iz);
				int e = Singleton<Map>.Instance.GetEffect(ix, iz);
				// mapeffectが入ってる
				if (e == 1 || e == 2)
				{
					// Tiles with map effect 1 or 2 keep the unrounded coordinates, and other tiles
					// snap to whole ones.
					target = new Vector3(x, y, z);
				}
				else
				{
					target = new Vector3(ix, y, iz);
				}
				// A blocked step plays the bump sound unless forced forward, costs gorogoro gauge
				// while in that mode, and returns null.
				if (!MapUtil.IsPassiblePosition(target, direction, IsBlink())) // ただの障害物は避けられる
                {
                    if (! willForceForward)
                    {
                        Singleton<SoundManager>.Instance.PlaySinglePortSe("sound/se_bump");
                    }
                    if (isGorogoro)
                    {
                        ConsumeGorogoroGauge();
                    }
					return null;
				}
			}
			else
			{
				// With the map ignored or not ready, the step keeps the current height and skips
				// all checks.
				target = new Vector3(x, transform.position.y, z);
			}

            // 移動できるなら
            if (isGorogoro)
            {
                // Gorogoro steps last 0.05 seconds instead of DefaultMoveTweenTime.
                return SetMovingTween(target, direction, 0.05f);
            }
            else
            {
                return SetMovingTween(target, direction, DefaultMoveTweenTime);
            }
        }

        /// <summary>
        /// Rolls the model 90 degrees: up and down roll about the x axis in opposite senses, left
        /// and right about the z axis; it then starts the walk effect.
        /// </summary>
        public LTDescr SetMovingTween(Vector3 target, Arrow direction, float time = 0.1f)
        {
            float angle = 90;
            Vector3 up = Vector3.forward;
            switch (direction)
            {
                case Arrow.Up:
                    up = Vector3.right;
                    break;
                case Arrow.Down:
                    up = Vector3.right;
                    up = -up;
                    break;
                case Arrow.Left:
                    break;
                case Arrow.Right:
                    up = -up;
                    break;
            }
            StartMovingEffect();
            return SetMovingTween(target, up, angle, time);
        }

		/// <summary>
		/// Plays the character's walk effect 0.3 units below the player's center.
		/// </summary>
		public void StartMovingEffect()
		{
			EffectManager.Play(GetWalkEffect(CharId), transform.position + new Vector3(0, -0.3f, 0));

		}

		/// <summary>
		/// Character ids 0 to 7 each have their own walk effect path; any other id uses the id 0
		/// path.
		/// </summary>
		string GetWalkEffect(int charId)
        {
            switch (charId)
            {
				case 0:
					return "prefabs/effect/WalkKitty";
                case 1:
                    return "prefabs/effect/WalkMymelo";
				case 2:
					return "prefabs/effect/WalkPurin";
				case 3:
					return "prefabs/effect/WalkKiki";
				case 4:
					return "prefabs/effect/WalkLala";
				case 5:
					return "prefabs/effect/WalkCinnamon";
				case 6:
					return "prefabs/effect/WalkKirimi";
				case 7:
					return "prefabs/effect/WalkKuromi";
			}
            return "prefabs/effect/WalkKitty";
        }

        public void StartExplosionEffect(Vector3 v)
        {
            EffectManager.Play("prefabs/effect/Hit", v);
        }

        public void StartBumpEffect(Vector3 v)
        {
            EffectManager.Play("prefabs/effect/Hit", v);
        }

		/// <summary>
		/// Terrain ids 15, 25 and 55 select their own splash prefabs; every other id uses the
		/// default one.
		/// </summary>
		public void StartSplashEffect(int terrainId, Vector3 v)
		{
			string effectPath = "prefabs/effect/WaterSplashMiss";
				switch (terrainId)
                {
					case 15:
						effectPath = "prefabs/effect/WaterSplashMissMymelo";
						break;
					case 25:
						effectPath = "prefabs/effect/WaterSplashMissPurin";
						break;
					case 55:
						effectPath = "prefabs/effect/WaterSplashMissKirimi";
						break;
				}
			EffectManager.Play(effectPath, transform.position);
		}

		/// <summary>
		/// Enters the moving state, tweens the position and returns the rotation tween, which runs
		/// for the full move time; completion returns to whichever state was current before the
		/// call.
		/// </summary>
		public LTDescr SetMovingTween(Vector3 target, Vector3 rotAxis, float rotAngle, float moveTime)
        {
            isMovingMotionPlaying = true;
            IState lastState = states.Current;
            states.Change(movingState); // 移動状態に遷移

            // Climbing rises first and then moves across, each half taking half the time plus 0.04
            // seconds: 0.1 becomes 0.14, so 0.07 per half.
            if (0f < (target.y - transform.position.y))
            {
                moveTime += 0.04f;
                LeanTween.move(gameObject, new Vector3(transform.position.x, target.y, transform.position.z), moveTime / 2).setOnComplete(delegate (object _)
                {
                    LeanTween.move(gameObject, target, moveTime / 2).setOnComplete(delegate (object _2) {
                        isMovingMotionPlaying = false;
                        states.Change(lastState);
                    });
                });
            }
            else if (0f > (target.y - transform.position.y))
            {
                // Descending moves across first and then drops, so the player clears the edge
                // before falling.
                moveTime += 0.04f;
                LeanTween.move(gameObject, new Vector3(target.x, transform.position.y, target.z), moveTime / 2).setOnComplete(delegate (object _)
                {
                    LeanTween.move(gameObject, target, moveTime / 2).setOnComplete(delegate (object _2) {
                        isMovingMotionPlaying = false;
                        states.Change(lastState);
                    });
                });
            }
            else
            {
                LeanTween.move(gameObject, target, moveTime).setOnComplete(delegate (object _)
                {
                    isMovingMotionPlaying = false;
                    states.Change(lastState);
                });
            }
            // The rotation uses the final moveTime, so it ends when the movement does; callers
            // chain on this tween.
            return LeanTween.rotateAround(gameObject, rotAxis, rotAngle, moveTime);
        }
        #endregion

        #region プレイヤーエフェクト
        void UpdatePlayerEffect()
        {
        }

		public void StartChargeUpEffect()
        {
		}

		public void StopChargeUpEffect()
		{
		}

		public void StartGorogoroEffect()
		{
		}

		public void StopGorgoroEffect()
		{
		}
		#endregion

		#region 再設置状態
		/// <summary>
		/// Registers the revive state; its update and exit handlers do nothing.
		/// </summary>
		void InitRevive(IState s)
        {
            s.SetHandlers(EnterRevive, UpdateRevive, ExitRevive);
        }
        /// <summary>
        /// Pauses the game and creates a PauseResumer whose dispose callback performs the actual
        /// Revive with the long blink and full HP.
        /// </summary>
        void EnterRevive()
        {
            Pauser.Pause();
            PauseResumer pr = PauseResumer.Get(true, 3);
            pr.SetOnDispose(delegate ()
            {
                Revive(GetLongBlinkTime(), true);
            });
            GameStatus.InitFlags();
            var cameraObserver = CameraController.Get();
            // The camera goes back to the target it followed before game over and its offsets are
            // reset.
            cameraObserver.ChangeFollowMode(lastFollowTarget);
            cameraObserver.ResetOffsetStack(0, CameraUtil.GetCameraPositionType());
			// Story stages with ScrollType 3 keep their camera; all others follow the player
			// within x -3 to 3.
			if (gameMode == GameMode.Story)
			{
                var stageData = OdsData.GetStage(GameStatus.StageId);
                switch (stageData.ScrollType)
                {
                    case 3:
                        break;
                    default:
                        var x = 3;
                        cameraObserver.FollowFixedX(Util.GetPlayer(), -x, x);
                        break;
                }
			}
			else
			{
                var maxx = 3;
                cameraObserver.FollowFixedX(Util.GetPlayer(), -maxx, maxx);
			}
            SetExpression(NormalExpression);
        }
        void UpdateRevive()
        {
        }
        void ExitRevive()
        {
        }

        int GetCurrentTileId()
        {
            return Singleton<Map>.Instance.GetTerrainId(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
        }

        /// <summary>
        /// Map effect at the rounded tile under the player; CheckDamage treats 1 as water and 2 as
        /// a hole.
        /// </summary>
        int GetCurrenMapEffectId()
        {
            return Singleton<Map>.Instance.GetEffect(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
        }

        /// <summary>
        /// Uses the raw position, unlike the effect lookup, which rounds first.
        /// </summary>
        TerrainData GetCurrentTerrain()
        {
            return Singleton<Map>.Instance.GetTerrain(transform.position);
        }
        #endregion

        #region 敵
        /// <summary>
        /// Enemies and balls hurt unless the player is blinking or invincible; invincibility also
        /// destroys them with an explosion effect, while blinking only ignores them.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            var tag = other.tag;
            if (tag == "Enemy" || tag == "Ball")
            {
                if (IsBlink() || IsInvincible())
                {
                    if (IsInvincible())
                    {
                        StartExplosionEffect(other.gameObject.transform.position + new Vector3(0f, 1f, 0f));
                        Destroy(other.gameObject);
                    }
                }
                else
                {
                    TakeDamage(DamageType.Default);
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
        }
        #endregion

        #region 乗り物
        public bool IsInVehicle2
        {
            get
            {
                return isInVehicle2;
            }
            set
            {
                isInVehicle2 = value;
            }
        }

        bool isInVehicle2 = false;
		int currentVehicle;
        /// <summary>
        /// Separate from transform.parent: AddParent and DeleteParent track vehicle links here
        /// without reparenting the transform.
        /// </summary>
        Transform parent;
        float adjustY;
        bool willAdjustY;
		/// <summary>
		/// Vehicles currently linked, keyed by transform hash code.
		/// </summary>
		Dictionary<int, Transform> parentDict = new Dictionary<int, Transform>();

        void AddParent(Transform other)
        {
            if (IsDead()) // バグにあう
            {
                return;
            }
			parent = other;
			parentDict[other.GetHashCode()] = other;

			var vehicleController = other.GetComponent<VehicleController>();
			vehicleController.SetPlayer(this);
			willAdjustY = true;
            var boxCollider = other.GetComponent<BoxCollider>();
            adjustY = boxCollider.size.y + 0.5f;
        }

        /// <summary>
        /// Unlinks one vehicle; if others remain, the first in dictionary order becomes the parent
        /// and is linked to this player again.
        /// </summary>
        public void DeleteParent(Transform other)
        {
            if (other == null)
            {
                return;
            }
            parentDict.Remove(other.GetHashCode());
			var vehicleController = other.GetComponent<VehicleController>();
			vehicleController.SetPlayer(null);
			if (parentDict.Count <= 0)
            {
                parent = null;
            }
            else
            {
                foreach (var t in parentDict.Values)
                {
					parent = t;
					vehicleController = t.GetComponent<VehicleController>();
					vehicleController.SetPlayer(this);
					break;
                }
            }
        }

		/// <summary>
		/// Clears the tracked vehicles and detaches the transform without telling any vehicle.
		/// </summary>
		void DeleteAllParent()
		{
			parentDict.Clear();
            transform.parent = null;
		}

        /// <summary>
        /// Same test as IsInVehicles: any transform parent means riding.
        /// </summary>
        bool IsRiding()
        {
            return transform.parent != null;
        }
        #endregion

		#region ごろごろ
		/// <summary>
		/// Leaves gorogoro, zeros both gauges, creating any missing property, and sets up a 100 ms
		/// loop that adds gorogoroRecoveryPer100ms to gauge 0.
		/// </summary>
		void InitGorogoro()
		{
			isGorogoro = false;
			for (var i = 0; i < gaugeData.Length; i ++)
			{
				if (gaugeData[i] == null)
				{
					gaugeData[i] = new FloatReactiveProperty();
				}
				gaugeData[i].Value = 0;
			}
            gaugeRecoveryTimer.InitRealTimeLoop(DefaultMoveTweenTime, delegate ()
            {
                AddGauge(0, gorogoroRecoveryPer100ms);
            });
		}

		/// <summary>
		/// Each blocked move during gorogoro costs 5 from both gauges and one count; starting from
		/// 20, the twentieth blocked move ends the mode and empties both gauges.
		/// </summary>
		void ConsumeGorogoroGauge()
		{
			const float d = 5f;
			AddGauge(0, -d);
			AddGauge(1, -d);
			gorogoroCount--;
			if (gorogoroCount <= 0)
			{
				isGorogoro = false;
                willForceForward = false;
                SetGauge(0, 0);
				SetGauge(1, 0);
				StopGorgoroEffect();
			}
		}
		#endregion

		#region ごろごろゲージ
        Timer gaugeRecoveryTimer = new Timer();
        Timer gaugeConsumeTimer = new Timer();
        /// <summary>
        /// Amount added to gauge 0 on each tick of gaugeRecoveryTimer.
        /// </summary>
        float gorogoroRecoveryPer100ms = 10;
        float gorogoroConsumptionPer100ms = 1;

		/// <summary>
		/// Two gauges, addressed by index 0 and 1 in GetGauge, AddGauge and SetGauge.
		/// </summary>
		FloatReactiveProperty[] gaugeData = new FloatReactiveProperty[]
		{
			new FloatReactiveProperty(),
			new FloatReactiveProperty()
		};

		void UpdateGorogoro()
		{
			if (isGorogoro) // ゲージ回復なし
			{
				return ;
			}
			gaugeRecoveryTimer.Update();
		}

		bool StartGorogoro()
		{
			if (! CanStartGorogoro())
			{
				return false;
			}
			isGorogoro = true;
			gorogoroCount = 20;
			StopChargeUpEffect();
			StartGorogoroEffect();
			return true;
		}

		bool CanStartGorogoro()
		{
			return GaugeMax <= gaugeData[0].Value;
		}

		/// <summary>
		/// Index must be 0 or 1; any other index is outside gaugeData.
		/// </summary>
		public float GetGauge(int i)
		{
			return gaugeData[i].Value;
		}

		public FloatReactiveProperty GetGaugeProperty(int i)
		{
			return gaugeData[i];
		}

		/// <summary>
		/// Passes GaugeMin and GaugeMax to Util.Inc along with the change.
		/// </summary>
		void AddGauge(int i, float addend)
		{
			gaugeData[i].Value = Util.Inc(gaugeData[i].Value, GaugeMin, GaugeMax, addend);
		}

		/// <summary>
		/// Clips the given value into GaugeMin to GaugeMax before storing it.
		/// </summary>
		public void SetGauge(int i, float value)
		{
			gaugeData[i].Value = Util.Clip(value, GaugeMin, GaugeMax);
		}
        #endregion

        #region HP
        public int HpMax
        {
            get
            {
                return hpMax;
            }
        }
        public int Hp
        {
            get
            {
                return hp.Value;
            }
        }
        public IntReactiveProperty HpProperty
        {
            get
            {
                return hp;
            }
        }
        public void InitHp()
        {
            InitHp(defaultHpMax);
        }
        /// <summary>
        /// Sets the maximum and refills HP to it in one step; HpProperty subscribers see the new
        /// value.
        /// </summary>
        public void InitHp(int max)
        {
            hpMax = max;
            hp.Value = hpMax;
        }
        /// <summary>
        /// Util.Inc gets the range 0 to hpMax: HP 2 plus -1 gives 1.
        /// </summary>
        public void AddHp(int addend)
        {
            hp.Value = Util.Inc(hp.Value, 0, hpMax, addend);
        }
        /// <summary>
        /// Zero or less counts as dead.
        /// </summary>
        public bool IsDead()
        {
            return hp.Value <= 0;
        }
        #endregion

        #region 復活
        /// <summary>
        /// Starts the blink immunity first, detaches from any vehicle, moves to the respawn point,
        /// optionally refills HP and returns to idle.
        /// </summary>
        public void Revive(float blinkTime, bool recoverHp)
        {
			SetBlink(blinkTime);
            transform.parent = null;
            RecoverPosture();
			if (recoverHp)
			{
				InitHp(OdsData.GetChar(CharId).Hp);
			}
            states.Change(idolState);
        }

        /// <summary>
        /// Re-enables the collider disabled at game over, places the player on the respawn tile 0.5
        /// above the terrain, or at height 0 when the map is not initialized, and restarts the
        /// force-forward countdown.
        /// </summary>
        public void RecoverPosture()
        {
            collider.enabled = true;
            Vector3 v = SearchRevivePosition(reviveStartPos);
            float terrainY = Singleton<Map>.Instance.GetHeight(v) + 0.5f;
			if (! Singleton<Map>.Instance.IsInitialized())
			{
				terrainY = 0;
			}
			transform.position = new Vector3(v.x, terrainY, v.z);
            transform.localScale = new Vector3(1, 1, 1);
            SetExpression(0);
			AutoScrollGuideController.ResetPositionToPlayerZ();
			disableForceFowardTimer.InitCountDown(30f);
        }

        public Vector3 SearchRevivePosition(Vector3 start)
        {
			if (! Singleton<Map>.Instance.IsInitialized())
			{
				return start;
			}
            // Walks back in z while the tile has a positive map effect, at most 100 tiles: with
            // effects at z 12 and 11 and none at 10, start 12 ends at 10.
            for (int i = 0; i < 100; i ++) // 手前のタイルを探す
            {
                var e = Singleton<Map>.Instance.GetEffect(start);
                if (0 < e)
                {
                    start.z = start.z - 1;
                }
                else
                {
                    break;
                }
            }
            for (int i = 0; i < 100; i ++)
            {
                var x = Util.Clip(Mathf.RoundToInt(start.x) + i, -10, 10);
                var objData = Singleton<Map>.Instance.GetObject(new Vector3(x, start.y, start.z));
                if (objData.Tag != "Obstacle") // 障害物タグがあると無理
				{
                    break;
                }

                x = Util.Clip(Mathf.RoundToInt(start.x) - i, -10, 10);
                objData = Singleton<Map>.Instance.GetObject(new Vector3(x, start.y, start.z));
                if (objData.Tag != "Obstacle") // 障害物タグがあると無理
				{
                    break;
                }
            }
            return start;
        }

        /// <summary>
        /// Offers the tile one unit toward -z when passable; otherwise the start position is
        /// returned.
        /// </summary>
        public Vector3 SearchFrontPosition(Vector3 start)
        {
            Vector3 v = start - new Vector3(0, 0, 1);
			if (! Singleton<Map>.Instance.IsInitialized())
			{
				return v;
			}
            if (MapUtil.IsPassiblePosition(v, Arrow.Empty, IsBlink()))
            {
                return v;
            }

            // どうしてもダメならスタート地点へ
            return start;
        }
        #endregion

        #region 表情
        /// <summary>
        /// Loads the texture for the current character and expression; false means no texture was
        /// found and the material was left unchanged.
        /// </summary>
        public bool SetExpression(int expressionId)
        {
			bool t;
			var texture = GetExpressionTexture(charId, expressionId);
            t = SetTexture(texture);
            return t;
        }

		/// <summary>
		/// The folder and base file name both come from Util.Zfill(charId, 3); expression ids above
		/// 0 add an underscore and the id.
		/// </summary>
		public Texture GetExpressionTexture(int charId, int expressionId)
		{
			string textulePath;
			if (0 < expressionId)
			{
				textulePath = string.Format("3d/character/{0}/{0}_{1}", Util.Zfill(charId, 3), expressionId);
			}
			else
			{
				textulePath = string.Format("3d/character/{0}/{0}", Util.Zfill(charId, 3));
			}
			return ResourceManager.GetMeshTexture(textulePath);
		}

        /// <summary>
        /// A null texture returns false and leaves the material alone.
        /// </summary>
        public bool SetTexture(Texture t)
        {
            if (t == null)
            {
                return false;
            }
			var m = MeshRenderer.material;
            m.mainTexture = t as Texture;
            return true;
        }
        #endregion

        #region ダメージ判定
        /// <summary>
        /// Hits are refused while blinking, while already in the damage state, or while one is
        /// already queued.
        /// </summary>
        bool CanTakeDamage()
        {
            if (IsBlink()) // 点滅中はダメージ不可
            {
                return false;
            }
            if (states.Current == damageState) // ダメージ状態中
            {
                return false;
            }
            if (willDamage)
            {
                return false;
            }
            return true;
        }

        public void TakeDamage(int damageType)
        {
            TakeDamage(damageType, false);
        }

        /// <summary>
        /// forceDamage skips CanTakeDamage; the hit is only queued here and applied by CheckDamage.
        /// </summary>
        public void TakeDamage(int type, bool forceDamage)
        {
            if (! forceDamage)
            {
                if (!CanTakeDamage())
                {
                    return; // ダメージ不可状態
                }
            }
            willDamage = true;
            damageType = type;
        }
        #endregion

        #region 無敵
        /// <summary>
        /// Time stands still for invincibility while a story tutorial dialog is showing; the effect
        /// keeps following the player either way.
        /// </summary>
        void UpdateInvincible()
        {
			if (Singleton<StoryTutorial>.Instance.IsShowingDialog)
			{
				return; // ストーリーチュートリアル中は時間経過させない
			}
			UpdateInvincibleEffectPosition();
			invincibleTimer.Update();
        }

        void UpdateInvincibleEffectPosition()
        {
            if (invincibleEffect == null)
            {
                return ;
            }
            invincibleEffect.transform.position = transform.position;
        }

        public bool IsInvincible()
        {
            return ! invincibleTimer.IsFinished();
        }

        public void StartInvincible()
        {
            StartInvincible(GetInvincibleTime());
        }

        /// <summary>
        /// Ten seconds, or 15 for characters with skill id 2.
        /// </summary>
        public float GetInvincibleTime()
        {
            float t = 10f;
            if (GetSkillId() == 2)
            {
                return t * 1.5f;
            }
            return t;
        }

        /// <summary>
        /// Swaps the music for the invincibility track and starts the effect; when the timer ends,
        /// EndInvincible restores the stage music.
        /// </summary>
        public void StartInvincible(float seconds)
        {
            Singleton<SoundManager>.Instance.PlayBgm("sound/se_nodamage", true);
            StartInvincibleEffect();
            invincibleTimer.InitRealTime(seconds, delegate ()
            {
                EndInvincible();
            });
		}

		/// <summary>
		/// Restores effect and music at once, then finishes the timer with false.
		/// </summary>
		public void StopInvincible()
		{
			EndInvincible();
			invincibleTimer.Finish(false);
		}

		void EndInvincible()
		{
			StopInvincibleEffect();
            Singleton<SoundManager>.Instance.PlayBgm(GameStatus.bgmId, true);
		}

		/// <summary>
		/// Loads the prefab and creates the particle instance only once, then plays the existing
		/// one.
		/// </summary>
		public void StartInvincibleEffect()
        {
            if (invincibleEffectPrefab == null)
            {
                invincibleEffectPrefab = ResourceManager.GetPrefab("prefabs/effect/Invincible");
            }
            if (invincibleEffect == null)
            {
                var gameObject = Instantiate(invincibleEffectPrefab);
                invincibleEffect = gameObject.GetComponent<ParticleSystem>();
                invincibleEffect.transform.position = transform.position;
            }
            invincibleEffect.Play();
        }

        public void StopInvincibleEffect()
        {
            if (invincibleEffect == null)
            {
                return ;
            }
            invincibleEffect.Stop();
        }
        #endregion

        #region 点滅
        public bool IsGorogoro
        {
            get
            {
                return isGorogoro;
            }
        }

        /// <summary>
        /// IsBlink is true while this timer has not finished; SetBlink starts it and FinishBlink
        /// ends it.
        /// </summary>
        Timer blinkTimer = Timer.Create();
        int blinkInterval = 3; // 何フレームに一回点滅させるか
        /// <summary>
        /// Toggles renderer visibility every blinkInterval frames while the timer runs; a true
        /// result from blinkTimer.Update() skips the frame.
        /// </summary>
        void UpdateBlink()
        {
            if (blinkTimer.Update())
            {
				return ;
			}
            if (MeshRenderer == null)
            {
                return ;
            }
            // With blinkInterval 3, blinkCount cycles 1, 2, 0, so visibility flips on every third
            // frame.
            blinkCount = (blinkCount + 1) % blinkInterval;
            if (blinkCount == 0)
            {
                meshRenderer.enabled = ! meshRenderer.enabled;
            }
        }

        public bool IsBlink()
        {
            return ! blinkTimer.IsFinished();
        }

        /// <summary>
        /// The finish callback re-enables the renderer, so the model is visible once blinking ends.
        /// </summary>
        public void SetBlink(float time)
        {
            blinkTimer.InitRealTime(time, delegate ()
            {
                meshRenderer.enabled = true;
            });
        }

        /// <summary>
        /// Called from EnterGoal so the player no longer blinks during the celebration.
        /// </summary>
        public void FinishBlink()
        {
            blinkTimer.Finish(true);
        }
        #endregion

        #region beta
        IEnumerator StartBlink(float waitTime)
        {  // 点滅処理
            float endTime = Time.time + waitTime;
            while (Time.time < endTime)
            {
                meshRenderer.enabled = false;
                yield return new WaitForSeconds(0.2f);
                meshRenderer.enabled = true;
                yield return new WaitForSeconds(0.2f);
            }
        }
        #endregion

        #region ゴールまでの進捗
        public ReactiveProperty<float> ProgressToGoal
        {
            get
            {
                return progressToGoal;
            }
        }

        /// <summary>
        /// Without a goal line nothing changes. Start 0, goal 50 and z 20 give 40; the result is
        /// clamped to 0 to GaugeMax, and a length of zero or less is skipped.
        /// </summary>
        void UpdateProgressToGoal()
        {
            if (! GameStatus.hasGoalLine)
            {
                return ;
            }

			var length = GameStatus.goalLineY - GameStatus.startY;
			var progress = transform.position.z - GameStatus.startY;
            if (length <= 0)
            {
                return ;
            }
			var progressRate = (progress / length) * GaugeMax;
			progressToGoal.Value = Mathf.Clamp(progressRate, 0, GaugeMax);
        }
        #endregion

        #region スコア
        /// <summary>
        /// スコアを取得する
        /// </summary>
        /// <returns>The score.</returns>
        public int GetScore()
        {
            // Distance travelled from the start in z, rounded and never negative: start 5 and z
            // 17.4 give 12, and z 3 gives 0.
            float currentPosZ = transform.position.z;
            if (GameStatus.hasStart)
            {
                currentPosZ -= GameStatus.startY;
            }
            return Math.Max(Mathf.RoundToInt(currentPosZ), 0);
        }

		/// <summary>
		/// Passes the current score for this character to SaveUtil and returns its result, which
		/// EnterGameOver treats as a new high score.
		/// </summary>
		public bool UpdateTopScore()
		{
			return SaveUtil.UpdateTopScore(charId, GetScore(), true);
		}
        #endregion

        #region スキル
        /// <summary>
        /// Two seconds, or three for skill id 1; used after surviving a hit.
        /// </summary>
        float GetShortBlinkTime()
        {
            return GetShortBlinkTime(charId);
        }

        float GetShortBlinkTime(int charId)
        {
            float t = 2f;
            if (GetSkillId(charId) == 1)
            {
                return t = t * 1.5f;
            }
            return t;
        }

        /// <summary>
        /// Four seconds, or six for skill id 1; used after a continue or an endless revive.
        /// </summary>
        float GetLongBlinkTime()
        {
            return GetLongBlinkTime(charId);
        }

        float GetLongBlinkTime(int charId)
        {
            float t = 4f;
            if (GetSkillId(charId) == 1)
            {
                return t = t * 1.5f;
            }
            return t;
        }

        public int GetSkillId()
        {
            return GetSkillId(charId);
        }

        /// <summary>
        /// Reads the skill id from the character data in OdsData.
        /// </summary>
        public int GetSkillId(int charId)
		{
            var charData = OdsData.GetChar(charId);
            return charData.SkillId;
		}
        #endregion

        #region デバッグ
        void PauseTest()
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                Pauser.Toggle();
            }
        }
        #endregion

        #region 状態
        /// <summary>
        /// Each call creates new State objects and a new StateManager that starts at idle, so Init
        /// resets everything.
        /// </summary>
        void InitStates()
        {
            idolState = new State(InitIdle);
            damageState = new State(InitDamage);
            movingState = new State(InitMoving);
            goalState = new State(InitGoal);
            goingOutState = new State(InitGoingOut);
            gameOverState = new State(InitGameOver);
            gameEndState = new State(InitGameEnd);
            reviveState = new State(InitRevive);
            states = new StateManager(idolState);
        }

        /// <summary>
        /// False before Init has built the states.
        /// </summary>
        public bool IsGameOver()
        {
            if (states == null)
            {
                return false;
            }
            return states.Current == gameOverState;
        }

        /// <summary>
        /// Changes only when not already in game over, so EnterGameOver does not run twice.
        /// </summary>
        public void ChangeGameOver()
        {
            if (states.Current == gameOverState)
            {
                return ;
            }
            states.Change(gameOverState);
        }

        /// <summary>
        /// Only five states have names here; game over, game end and revive all return "unkown".
        /// </summary>
        public string GetCurrentStateName()
        {
            if (states.Current == idolState)
            {
                return "idol";
            }
            if (states.Current == damageState)
            {
                return "damage";
            }
            if (states.Current == movingState)
            {
                return "moving";
            }
            if (states.Current == goalState)
            {
                return "goal";
            }
            if (states.Current == goingOutState)
            {
                return "goingout";
            }
            return "unkown";
        }
        #endregion

    }
}
