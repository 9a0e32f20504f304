/*
 * Runs a map test scene: builds a small map, puts the camera on follow, picks background 0 and
 * character 0, and resets the player and light. Update zooms the camera on pinch, reloads the
 * scene on R, and moves the player three steps per J/K/H/L press unless a picker is open. OnGUI
 * prints light, position and camera values while the main canvas is visible. A top-right panel
 * opens a closable menu for zoom, light intensity and item collection, and a picker for camera
 * backgrounds. Two looping tween sequences can dim and restore the main light and the ambient
 * light.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

namespace ZenmeVo
{
	public class TestMapBg : MonoBehaviour
	{
		private bool isRunningMenu = false;
		private PlayerController player = null;
		private Light light = null;
		/// <summary>
		/// Released by ResetPosition via Destroy.
		/// </summary>
		private ObjectDestruction releasePool = new ObjectDestruction();
		//メインライトが明るさで点灯している時間（秒）
		private float brightTime = 1.0f;
		//メインライトが暗くなるように点灯している時間（秒）
		private float darkTime = 2.0f;
		//変化の時間（秒）
		private float tweenTime = 3.0f;
		//初期化済みか
		private bool initalized = false;

		void Start()
		{
			// Fetched first because the UI actions and ResetPosition use player and light.
			player = Util.GetPlayerController();
			player.EndlessContinue = true;
			light = Util.GetLight();

			InitUi();
			CreateMap();
			// Runs after CreateMap so the camera follows a player placed on the built map.
			CameraUtil.ChangeFollowPlayer();
			CameraUtil.SetDefault(1);
			CameraUtil.SetDefault(2);

			Util.SetCameraBackground(0);
			Util.ChangePlayerCharacter(0);
			// Runs last, after the character change, so Init applies to the chosen character.
			ResetPosition();
		}

		/** メインライトを暗くする */
		private void StartMainLightToDark()
		{
			// Starts from the current intensity and returns to it. One cycle holds 1 s, eases to 0
			// over 3 s, holds 2 s, rises back over 3 s (9 s in all), then calls itself to loop.
			float val = light.intensity;
			System.Action<float> act = (float f) => {
				light.intensity = f;
			};
			LTSeq s = LeanTween.sequence(true);
			s.append(brightTime);
			s.append(LeanTween.value(val, 0.0f, tweenTime).setOnUpdate(act).setEaseInCubic());
			s.append(darkTime);
			s.append(LeanTween.value(0.0f, val, tweenTime).setOnUpdate(act));
			s.append(()=>{
				StartMainLightToDark();
			});
		}

		/** アンビエントライトを暗くする */
		private void StartAmbientLightToDark()
		{
			Color c1 = RenderSettings.ambientLight;
			// Dims toward dark grey 0.2 and restores the captured colour, with the same timing and
			// self-restart as the main light cycle.
			Color c2 = new Color(0.2f, 0.2f, 0.2f);
			System.Action<Color> act = (Color c) => {
				RenderSettings.ambientLight = c;
			};
			LTSeq s = LeanTween.sequence(true);
			s.append(brightTime);
			s.append(LeanTween.value(this.gameObject, act, c1, c2, tweenTime).setEaseInCubic());
			s.append(darkTime);
			s.append(LeanTween.value(this.gameObject, act, c2, c1, tweenTime));
			s.append(()=>{
				StartAmbientLightToDark();
			});
		}

		/** Unity Update */
		void Update()
		{
			if (isRunningMenu)
			{
				return;
			}

			if (GameInput.Instance.IsPinching())
			{
				//スワイプズーム
				float m = GameInput.Instance.GetDeltaPinchMagnitude() * 0.03f;
				Camera.main.orthographicSize -= m;
			}
			else if (GameInput.Instance.IsButton(0))
			{
			}

			if (Input.GetKeyDown(KeyCode.R))
			{
				SceneLoader.Instance.Reload();
			}

			//移動
			if (Input.GetKeyDown(KeyCode.J))
			{
				player.StartMultipleMoving(Arrow.Down, 3);
			}
			if (Input.GetKeyDown(KeyCode.K))
			{
				player.StartMultipleMoving(Arrow.Up, 3);
			}
			if (Input.GetKeyDown(KeyCode.H))
			{
				player.StartMultipleMoving(Arrow.Left, 3);
			}
			if (Input.GetKeyDown(KeyCode.L))
			{
				player.StartMultipleMoving(Arrow.Right, 3);
			}
		}

		private void OnGUI()
		{
			// Hides the debug text whenever the main canvas is hidden.
			if ( ! Util.IsVisibleMainCanvas() )
			{
				return;
			}

			LinearLayoutDrawer d = LinearLayoutDrawer.Create();
			d.Draw();
			d.Draw();
			if (light != null)
			{
				d.DrawStringf("light intensity:{0}", light.intensity);
			}

			if (player != null)
			{
				d.DrawStringf("position:{0}", player.transform.position);
				d.DrawStringf("local position:{0}", player.transform.localPosition);
			}

			d.DrawStringf("orthographicSize:{0}", Camera.main.orthographicSize);
			d.Draw();
		}

		private void InitUi()
		{
			ButtonBuilder.SetDefaultSize(100.0f, 100.0f);

			GameObject buttonsPanel = new LayoutGroupBuilder(LayoutGroupType.Vertical)
						.SetPosition(-10.0f, -10.0f)
						.SetSpace(5.0f)
						.SetOrigin(TextAnchor.UpperRight)
						.SetChildAlignment(TextAnchor.UpperRight)
						.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize)
						.Show();
			ButtonBuilder bb = new ButtonBuilder();
			bb.SetParent(buttonsPanel);
			bb.SetLabel("メニュー").SetAction(() => {
				CreateMenu();
			}).Show();

			bb.SetLabel("背景切替").SetAction(() => {
				isRunningMenu = true;
				// Passes 0 and 7 as the list bounds; the picked number goes straight to
				// SetCameraBackground.
				UIUtil.OpenNumberList(0, 7, (int i) => {
					isRunningMenu = false;
					Util.SetCameraBackground(i);
				});
			}).Show();
		}

		private void CreateMenu()
		{
			PanelBuilder pb = new PanelBuilder();
			// A click on the panel destroys it; the close button destroys it explicitly as well.
			pb.WillDestroyOnClick(true);
			GameObject panel = pb.Show();
			ButtonBuilder.SetDefaultSize(100.0f, 100.0f);

			GameObject buttonsPanel = new LayoutGroupBuilder(LayoutGroupType.Vertical)
						.SetParent(panel)
						.SetPosition(-10.0f, -10.0f)
						.SetSpace(5.0f)
						.SetOrigin(TextAnchor.UpperRight)
						.SetChildAlignment(TextAnchor.UpperRight)
						.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize)
						.Show();

			ButtonBuilder bb = new ButtonBuilder();
			bb.SetParent(buttonsPanel);
			bb.SetLabel("閉じる").SetAction(() => {
				Destroy(panel);
			}).Show();

			GameObject panel2 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
				.SetParent(buttonsPanel)
				.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize)
				.Show();
			// Re-parenting the shared builder puts the next two buttons side by side in a
			// horizontal row.
			bb.SetParent(panel2);
			bb.SetLabel("ズームアウト").SetAction(() => {
				Camera.main.orthographicSize += 0.3f;
			}).Show();
			bb.SetLabel("ズームイン").SetAction(() => {
				Camera.main.orthographicSize -= 0.3f;
			}).Show();

			GameObject panel3 = new LayoutGroupBuilder(LayoutGroupType.Horizontal)
				.SetParent(buttonsPanel)
				.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize)
				.Show();
			bb.SetParent(panel3);
			bb.SetLabel("光-").SetAction(() => {
				// Steps intensity by 0.05 per press; no bound is applied here.
				light.intensity -= 0.05f;
			}).Show();
			bb.SetLabel("光+").SetAction(() => {
				light.intensity += 0.05f;
			}).Show();


			bb.SetParent(buttonsPanel);
			bb.SetLabel("アイテム回収").SetAction(() => {
				// Passes true to SaveAquiredItems for all items placed on the stage.
				StageItemSetter.Instance.SaveAquiredItems(true);
			}).Show();
		}

		/** 位置関係リセット */
		private void ResetPosition()
		{
			releasePool.Destroy();

			if (light)
			{
				light.intensity = 0.5f;
			}

			// player is already a PlayerController; this fetches the same component type again
			// from its game object.
			PlayerController pc = player.GetComponent<PlayerController>();
			pc.Init();
		}

		private void CreateMap()
		{
			// Items are cleared before the map is reinitialized so no earlier placements remain.
			StageItemSetter.Instance.Clear();

			Map map = ZenmeVo.Map.Instance;
			map.Init();
			map.TileTexture = ResourceManager.GetTileTexture();
			// Terrain 1 is the default; the calls below set terrain 1 on five cells whose second
			// coordinate runs 0, 5, 10, 15, 20.
			map.DefaultTerrainId = 1;

			map.SetTerrain(0, 0, 1);
			map.SetTerrain(0, 5, 1);
			map.SetTerrain(0, 10, 1);
			map.SetTerrain(0, 15, 1);
			map.SetTerrain(0, 20, 1);

			// The mesh is rebuilt first, then the objects, after all terrain changes are made.
			map.UpdateMesh();
			map.UpdateObject();
		}
	}
}
