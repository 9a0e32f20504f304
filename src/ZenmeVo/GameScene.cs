/*
 * Runs one play session as a MonoBehaviour. Start builds the top, game-over and game-end states
 * under a StateManager that begins at the top state, then deletes temporary album photo files and
 * looks up the main canvas. Update then drives that manager every frame. The top state's init
 * handler resets game status and runs the setup for the chosen mode: map, character, BGM, movement
 * limits and a finger hint. It then sets up the camera and the player, and entering the top state
 * builds the UI. The finger hints are shown and removed through UniRx observers that are tied to
 * the lifetime of a GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UniRx;
using com.valmeto.lib.core;
using ZenmeVo;

namespace ZenmeVo
{
	public class GameScene : MonoBehaviour
	{
		private ObjectDestruction releasePool = new ObjectDestruction();

		/// <summary>UI</summary>
		private Canvas canvas;

		private State topState;

		private PlayerController player;

		private EndlessMapGenerator endlessMapGenerator;

		private GameMode gameMode;

		/// <summary>
		/// Starts at 1 in InitTop, and story mode overwrites it with the stage's PositionType;
		/// InitCamera treats 2 as a fixed camera.
		/// </summary>
		private int cameraPositionType;

		/// <summary>ポーズ</summary>
		private GameObject pauseButton;

		private GameObject coinWindow;

		private GameObject hpWindow;

		private Slider[] gorogoroGauge;

		private Slider goalGauge;

		private GameObject scoreText;
		private GameObject topScoreText;

		private State gameOverState;
		private State gameEndState;

		private StateManager states;
		
		private void Start()
		{
			InitStates();

			// 一時ファイルを削除
			var tmpAlbumPhotoFileManager = FileUtil.CreateTmpAlbumPhotoFileManager();
			tmpAlbumPhotoFileManager.DeleteAll();

			canvas = Util.GetMainCanvas(true);

			// アドフリ
			var t = Singleton<AdfurikunManager>.Instance;
		}

		private void FixedUpdate()
		{
			LinearLayoutDrawer.Instance.Reset();
		}

		private void Update()
		{
			UpdateGameFlags();

			states.Update();
		}

		private void UpdateGameFlags()
		{
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			Pauser.OnApplicationPause(pauseStatus, 3);
		}

		private void InitTop(IState s)
		{
			// Registers this state's enter, update and exit handlers before the mode-specific
			// setup below runs.
			s.SetHandlers(EnterTop, UpdateTop, ExitTop);

			GameStatus.Init();
			Singleton<StageItemSetter>.Instance.Clear();

			cameraPositionType = 1;
			gameMode = GameStatus.GuessGameMode();
			// Qr and Challenge each have their own setup; any other mode falls through to story
			// setup.
			switch (gameMode) {
			case GameMode.Qr:
				InitQrMode();
				break;
			case GameMode.Challenge:
				InitChallengeMode();
				break;
			default:
				InitStoryMode();
				break;
			}
			// Runs after the mode setup, so it sees the camera position type the stage may have
			// set and fetches the player controller after the character has been changed.
			InitCamera(gameMode, cameraPositionType);
			Util.SetCameraBackground(GameStatus.WorldId);

			Singleton<SoundManager>.Instance.PlaySe("sound/se_start");
		}

		private void InitCamera(GameMode gameMode, int cameraPositionType) {
			// Story stages pick camera behaviour from ScrollType (1, 2, 3, otherwise follow
			// depth); every other mode force-scrolls with 3.
			if (gameMode == GameMode.Story) {
				var currentStageData = OdsData.GetStage(GameStatus.StageId);
				switch (currentStageData.ScrollType) {
				case 1:
					CameraUtil.ChangeSyncPlayerZ();
					break;
				case 2:
					CameraUtil.ChangeForceScroll(3);
					break;
				case 3:
					CameraUtil.ChangeFollowPlayer();
					break;
				default:
					CameraUtil.ChangeFollowPlayerDepth();
					break;
				}
			} else {
				CameraUtil.ChangeForceScroll(3);
			}
			CameraUtil.SetDefault(cameraPositionType);
			if (cameraPositionType == 2) {
				// カメラを一定位置で固定する場合
				CameraController.Get().UnfollowFixedPosition();
			}

			// InitTopUi passes this player to the HP, gauge and score widgets, so it relies on
			// this assignment having happened first.
			player = Util.GetPlayerController();
			player.Init();

			AutoScrollGuideController.ResetPositionToStart();
		}

		private void EnterTop()
		{
			InitTopUi();
			Util.CalculateFlickBaseWithCamera();
		}

		private void UpdateTop()
		{
			// Only challenge mode creates the generator, so story and QR modes skip it.
			if (endlessMapGenerator != null) {
				endlessMapGenerator.Update();
			}
		}

		private void ExitTop()
		{
			// Hands the top state to the release pool on exit; ExitGameOver does the same for its
			// own state.
			releasePool.Destroy(topState);
		}

		private void InitStoryMode()
		{
			StageData currentStageData = OdsData.GetStage(GameStatus.StageId);

			GameStatus.character = currentStageData.CharId;
			GameStatus.map = currentStageData.MapId;
			cameraPositionType = currentStageData.PositionType;
			Util.ChangePlayerCharacter(GameStatus.character);
			Util.LoadMap(GameStatus.map);
			
			var bgmId = currentStageData.BgmId;
			Singleton<SoundManager>.Instance.PlayBgm(bgmId);
			GameStatus.bgmId = bgmId;

			// No finger during the story tutorial. A stage with TapOperation 4 gets the swiping
			// finger (-1); other stages get a direction finger from PositionType, which is hidden
			// while a tutorial dialog shows, and AddTo(finger) ends that watch when the finger is
			// destroyed.
			if (!Singleton<StoryTutorial>.Instance.IsStoryTutorial) {
				GameObject finger;
				if (currentStageData.TapOperation != 4) {
					finger = SetDirFinger(currentStageData.PositionType);
				} else {
					finger = SetDirFinger(-1);
				}
				this.ObserveEveryValueChanged(_ => Singleton<StoryTutorial>.Instance.IsShowingDialog)
				.Subscribe(isShowing => {
					finger.SetActive(!isShowing);
				})
				.AddTo(finger);
			}
		}

		private void InitChallengeMode()
		{
			GameStatus.character = GameStatus.ChallengeCharId;

			Util.ChangePlayerCharacter(GameStatus.character);
			Singleton<Map>.Instance.Init();
			Singleton<Map>.Instance.TileTexture = ResourceManager.GetTileTexture();
			// 作成途中のものをリリースしてもゲーム動作への影響はないので特にリリース場所はこだわらずにする
			endlessMapGenerator = new EndlessMapGenerator();
			// The first Update right after assigning the cube-type generator builds the opening
			// stretch of the endless map.
			endlessMapGenerator.NextCubeType = NextCubeTypeGenerator.CreateGeneratorByCharId(GameStatus.character);
			endlessMapGenerator.Update();

			// プレイヤーキャラクターを横に移動させるときの左右の移動制限
			float movableX = 6f;	// カメラ位置+-movableX
			// With movableX 6, x is limited to -6..+6 and z to -0.5..0 around the camera.
			GameStatus.playerMinPos = new Vector3(-movableX, 0, -0.5f);
			GameStatus.playerMaxPos = new Vector3(+movableX, 0, +0.0f);

			var bgmId = 2;
			Singleton<SoundManager>.Instance.PlayBgm(bgmId);
			GameStatus.bgmId = bgmId;

			SetDirFinger(1);
		}

		private void InitQrMode()
		{
			Util.LoadMap(GameStatus.QrStageData);
			Util.ChangePlayerCharacter(GameStatus.character);

			// At tutorial progress 1 the auto scroll stops while the explanation dialog is up, and
			// the dialog's destroy callback restarts it.
			if (Event.GetTutorialProgress() == 1) {
				AutoScrollGuideController scroller = Util.GetAutoScrollGuideController(true);
				scroller.enabled = false;
				DialogBuilder b = new DialogBuilder(DialogType.NoButton, true);
				b.SetText("QRモードはストーリーモードと\n同じくゴールに着くとクリアです\nがんばってゴールを目指しましょう！");
				b.SetOnDestroy(() => {
					scroller.enabled = true;
				});
				b.Show();
			}

			// プレイヤーキャラクターを横に移動させるときの左右の移動制限
			float movableX = 6f;	// カメラ位置+-movableX
			GameStatus.playerMinPos = new Vector3(-movableX, 0, -0.5f);
			GameStatus.playerMaxPos = new Vector3(+movableX, 0, +0.0f);

			var bgmId = 2;
			Singleton<SoundManager>.Instance.PlayBgm(bgmId);
			GameStatus.bgmId = bgmId;

			SetDirFinger(1);
		}

		private void SetMovableRange(GameMode gameMode)
		{
			switch (gameMode) {
			case GameMode.Story:
				break;
			case GameMode.Challenge:
				break;
			case GameMode.Qr:
				break;
			}
		}

		/// <summary>
		/// A type above 0 shows a static finger offset 50 units from the anchor: 1 points up, 2
		/// points right (rot -90), and any other positive type uses (1, √3)·25 ≈ (25, 43.3), still
		/// 50 long, with rot -30. A type of 0 or less shows a finger that swipes side to side.
		/// </summary>
		private GameObject SetDirFinger(int type = 1) {
			GameObject finger;
			if (type > 0) {
				// プレイヤーに対するフリック方向を計算
				var pos = Vector2.zero;
				var anchor = new Vector2(0.5f, 0.7f);
				float rot = 0f;
				switch (type) {
				case 1:
					pos.y = 50f;
					rot = 0;
					break;
				case 2:
					pos.x = 50f;
					rot = -90;
					anchor.y = 0.5f;
					break;
				default:
					pos = new Vector2(1, Mathf.Sqrt(3)) * 25f;
					rot = -30;
					anchor.y = 0.6f;
					break;
				}
				finger = UIUtil.ShowFinger(pos, anchor, rot);
			} else {
				var b = new ImageBuilder("2d/image/system/icon_finger");
				b.SetName("finger");
				b.SetSizeBySprite();
				b.NonRaycastTarget(true);
				b.SetAnchor(0.5f, 0.6f);
				finger = b.Show();

				float movePos = 200f;
				// The finger starts at x = -200 and keeps its anchored y as the base height.
				Vector2 fingerPos = new Vector2(movePos * -1, finger.transform.localPosition.y);
				finger.transform.localPosition = fingerPos;

				// Each run moves x to movePos over one second. The update callback sets y to base
				// − cos(x/200·π/2)·50, so y dips 50 at x = 0 and returns to base at ±200. On
				// completion movePos flips sign, so the next run swipes back.
				var tween = (UnityAction)(() => {
					LeanTween.moveLocalX(finger, movePos, 1f).setEaseInQuart().setOnUpdate((Vector2 pos) => {
						float x = finger.transform.localPosition.x;
						finger.transform.localPosition =  new Vector2(x, fingerPos.y - Mathf.Cos(x / movePos * Mathf.PI / 2) * 50f);
					}).setOnComplete(() => {
						movePos *= -1;
					});
				});
				tween.Invoke();
			// Repeats the swipe every 1.5 s, half a second after each one-second tween ends;
			// AddTo(finger) stops it with the finger.
			Observable
				.Interval(TimeSpan.FromSeconds(1.5))
				.Subscribe(_ => tween())
				.AddTo(finger);
			}

			// player が動き始めていたら非表示
			var pc = Util.GetPlayerController();
			// ObserveEveryValueChanged emits the current value and then every change. Only false
			// values pass, and the first three are skipped, so if the flag starts false the finger
			// is destroyed when the third moving motion ends. The watch is tied to the player's
			// lifetime.
			this.ObserveEveryValueChanged(_ => pc.IsMovingMotionPlaying)
			.Where(isMoving => !isMoving)
			.Skip(3)
			.FirstOrDefault() // 動き始めたら破棄
			.Subscribe(_ => {
				Destroy(finger);
			})
			.AddTo(pc);
			return finger;
		}

		private void InitTopUi()
		{
			UIUtil.SetPauseButton(ref pauseButton);
			if (!Singleton<StoryTutorial>.Instance.IsStoryTutorial) {
				UIUtil.SetCoinWindow(ref coinWindow);
				UIUtil.SetHpWindow(ref hpWindow, player);
				UIUtil.SetGorogoroGaugeUi(ref gorogoroGauge, player);
				UIUtil.SetGoalGaugeUi(ref goalGauge, player.ProgressToGoal);
			} else {
				// During the tutorial, the first time the flag turns false InitTopUi runs again,
				// this time building the coin, HP and gauge windows.
				this.ObserveEveryValueChanged(_ => Singleton<StoryTutorial>.Instance.IsStoryTutorial)
				.Where(tutorial => !tutorial)
				.Take(1)
				.Subscribe(_ => {
					// チュートリアルストーリー終わった
					InitTopUi();
				});
			}

			// Only challenge mode shows a score text.
			switch (gameMode) {
			case GameMode.Challenge:
				UIUtil.SetGameScoreText(ref scoreText, player);
				break;
			}
		}

		private void InitGameOver(IState s)
		{
			s.SetHandlers(EnterGameOver, UpdateGameOver, ExitGameOver);
		}

		private void EnterGameOver()
		{
		}

		private void UpdateGameOver()
		{
		}

		private void ExitGameOver()
		{
			releasePool.Destroy(gameOverState);
		}

		private void InitGameEnd(IState s)
		{
			// There is no exit handler here, so leaving the game-end state releases nothing
			// through the pool.
			s.SetHandlers(EnterGameEnd, UpdateGameEnd, null);
		}

		private void EnterGameEnd()
		{
		}

		private void UpdateGameEnd()
		{
		}

		private void InitStates()
		{
			// Each State gets its init callback, which registers its handlers; the manager starts
			// at the top state.
			topState = new State(InitTop);
			gameOverState = new State(InitGameOver);
			gameEndState = new State(InitGameEnd);
			states = new StateManager(topState);
		}
	}
}
