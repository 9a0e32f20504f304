/*
 * Builds a test scene that generates one map cube, places it on the map and lets the player walk
 * on it. Start sets up the player, UI, map and camera, then calls Reset, which reinitialises the
 * player and then regenerates the map. The on-screen buttons pick a single cube type or a weighted
 * preset mix, zoom the camera, regenerate, or toggle a loop that regenerates every frame until a
 * generation fails. While a menu is open, the isRunningMenu flag stops Update from reading input.
 */
using UnityEngine;
using System;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	/// <summary>
	/// マップキューブの生成をテスト
	/// </summary>
	public class TestMapCube : MonoBehaviour
	{

		/// <summary>
		/// Emptied by Destroy at the start of every ResetPosition.
		/// </summary>
		ObjectDestruction releasePool = new ObjectDestruction ();
		/// <summary>
		/// Index into MeshId.all shown on label1; only LoadObject changes it.
		/// </summary>
		int currentMeshId = 0;
		/// <summary>
		/// Set when a menu opens; cleared by CloseMenu or by the number-list callback.
		/// </summary>
		bool isRunningMenu = false;

		PlayerController player;

		int generateCount = 0;
		/// <summary>
		/// When true, Update regenerates once per frame; a failed Generate turns it off.
		/// </summary>
		bool autoReset = false;

		bool didSuccess = false;
	
		/// <summary>
		/// Weights aligned by index with currentCubeTypes, read only when more than one type is
		/// set; the single-type picker leaves them unchanged.
		/// </summary>
		int[] currentWeights;

		MapCubeType [] currentCubeTypes;

		UnityEngine.UI.Text label1;
		UnityEngine.UI.Slider [] gorogoroGauge;

		/// <summary>
		///  Use this for initialization
		/// </summary>
		void Start ()
		{

			// A single type, so the first ResetMap uses the single-type MapCube constructor.
			currentCubeTypes = new MapCubeType [] {
				MapCubeType._007_5_Darkness
			};

			// The player must be fetched before InitUi, which passes it to the gauge UI, and
			// before Reset, which calls Init on it.
			player = Util.GetPlayerController ();

			player.EndlessContinue = true;

			InitUi ();

			Map.Instance.Init ();

			Map.Instance.TileTexture = ResourceManager.GetTileTexture ();

			CameraUtil.ChangeFollowPlayer ();

			CameraUtil.SetDefault (1);

			Util.SetCameraBackground (GameStatus.WorldId);

			Util.ChangePlayerCharacter (0);

			Reset ();
		}


		void ResetMap ()
		{
			Map.Instance.Init ();

			MapCube mapCube;

			// With several types, the weights pick between them; the preset River:Train:Car:River
			// with 2:1:1:2 lists River twice, giving it 4 of 6 weight units.
			if (currentCubeTypes.Length == 1) {
				mapCube = new MapCube (currentCubeTypes [0], 21, 20);
			} else {
				mapCube = new MapCube (currentCubeTypes, currentWeights, 21, 20);
			}

			// A failure stops auto-reset, but the failed cube is still placed and meshed below so
			// it can be inspected.
			didSuccess = mapCube.Generate ();
			if (!didSuccess) {
				autoReset = false;
			}
		

			Map.Instance.SetCube (0, 0, mapCube, 0, 0.5f);

			// The mesh and objects are rebuilt only after SetCube, so they reflect the new cube.
			Map.Instance.UpdateMesh ();

			Map.Instance.UpdateObject ();

			// Counts every attempt, failed ones included; OnGUI displays it.
			generateCount++;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update ()
		{

			if (label1 != null) {
				label1.text = MeshId.all [currentMeshId];
			}

			// Menus block zoom, auto-reset and the R key, but the label above still updates.
			if (this.isRunningMenu) {
				return;
			}

			if (GameInput.Instance.IsPinching ()) {
				// A pinch delta of 10 reduces orthographicSize by 0.3, the same step as the zoom
				// buttons.
				float amount = GameInput.Instance.GetDeltaPinchMagnitude () * 0.03f;
				Camera.main.orthographicSize -= amount;
			} else if (GameInput.Instance.IsButton (0)) {
			}

			// Returning here means R is ignored while auto-reset runs.
			if (autoReset) {
				Reset ();
				return;
			}

			// GetKey is true every frame the key is held, so holding R regenerates continuously.
			if (Input.GetKey (KeyCode.R)) {
				Reset ();
			}
		}

		void OnGUI ()
		{
			var d = LinearLayoutDrawer.Create ();

			d.Draw ();

			// Both branches show only the first type, so a mixed cube displays just its first
			// entry.
			if (currentCubeTypes.Length == 1) {
				d.DrawStringf ("Cube Type:{0}", currentCubeTypes [0]);
			} else {
				d.DrawStringf ("Cube Type:{0}", currentCubeTypes [0]);
			}
			d.DrawStringf ("Map Generate Count:{0}", generateCount);
			if (player != null) {
				d.DrawStringf ("position:{0}", player.transform.position);
			}
			d.DrawStringf ("orthographicSize:{0}", Camera.main.orthographicSize);

			d.Draw ();

			if (player != null) {
				var meshFilter = player.GetComponentInChildren<MeshFilter> ();
				if (meshFilter != null) {
				}
			}

		}

		/// <summary>
		/// UIの初期化
		/// </summary>
		void InitUi ()
		{
			// Buttons are anchored to the top-right corner and stack downward in 100-pixel steps;
			// x moves only for the side-by-side zoom pair.
			float x = 0;
			float y = 0;

			{
				var builder = new ButtonBuilder ();
				builder.SetLabel ("キューブ切替");
				builder.SetAnchor (1, 1);
				builder.SetPivot (1, 1);
				builder.SetPosition (x, y);
				builder.SetSize (100, 100);
				builder.SetAction (() => {
					isRunningMenu = true;
					var types = System.Enum.GetValues (typeof(MapCubeType));

					// The callback clears isRunningMenu before checking i, so a negative index
					// (treated as cancel) also reopens input.
					UIUtil.OpenDebugNumberList (0, types.Length, (i, v) => {
						isRunningMenu = false;
						if (i < 0) {
							return true;
						}
						var t = (MapCubeType)types.GetValue (i);
						// Replacing with a one-element array switches ResetMap back to the
						// single-type constructor.
						currentCubeTypes = new MapCubeType [] {
							t
						};
						Reset ();

						return true;
					}, (i, v) => {
						return String.Format ("{0} - {1}", i, types.GetValue (i));
					}, 2);
				});
				builder.Show ();
				y -= 100;
			}
			{
				// 合成キューブ
				var builder = new ButtonBuilder ();
				builder.SetLabel ("合成キューブ例");
				builder.SetAnchor (1, 1);
				builder.SetPivot (1, 1);
				builder.SetPosition (x, y);
				builder.SetSize (100, 100);
				builder.SetAction (() => {
					isRunningMenu = true;
					var panelBuilder = new PanelBuilder ();
					var panel = panelBuilder.Show ();
					var listBuilder = new GridListBuilder (1);
					listBuilder.SetParent (panel.transform);
					listBuilder.SetColumn (2);
					listBuilder.SetSize (600, 900);
					listBuilder.SetBarSize (70);
					listBuilder.AppendButton ("--- 終了 ---", () => {
						CloseMenu (panel);
					});
					listBuilder.AppendButton ("--- 終了 ---", () => {
						CloseMenu (panel);
					});
					// Each preset replaces types and weights together, then resets and closes the
					// panel through CloseMenu so input resumes.
					listBuilder.AppendButton ("Tree:FlowerBed\n1:1", () => {
						this.currentCubeTypes = new MapCubeType [] {
							MapCubeType._000_0_Tree,
							MapCubeType._000_1_FlowerBed
						};
						this.currentWeights = new int [] {
							1,
							1
						};
						Reset ();
						CloseMenu (panel);
					});
					listBuilder.AppendButton ("Train:Car\n1:1", () => {
						this.currentCubeTypes = new MapCubeType [] {
							MapCubeType._000_3_Train,
							MapCubeType._000_2_Car
						};
						this.currentWeights = new int [] {
							1,
							1
						};
						Reset ();
						CloseMenu (panel);
					});
					listBuilder.AppendButton ("River:Train:Car:River\n2:1:1:2", () => {
						this.currentCubeTypes = new MapCubeType [] {
							MapCubeType._000_4_River,
							MapCubeType._000_3_Train,
							MapCubeType._000_2_Car,
							MapCubeType._000_4_River
						};
					
						this.currentWeights = new int [] {
							2,
							1,
							1,
							2
						};
						Reset ();
						CloseMenu (panel);
					});

					listBuilder.Show ();
				});
				builder.Show ();

				// Zoom-out sits at x -100 and zoom-in at x 0 on the same row.
				x = -100;
				y -= 100;
			}
			{
				var builder = new ButtonBuilder ();
				builder.SetLabel ("ズームアウト");
				builder.SetAnchor (1, 1);
				builder.SetPivot (1, 1);
				builder.SetPosition (x, y);
				builder.SetSize (100, 100);
				builder.SetAction (() => {
					Camera.main.orthographicSize += 0.3f;
				});
				builder.Show ();
				x += 100;


				// The same builder is reused; each setter overwrites the previous button's
				// settings before the second Show.
				builder.SetLabel ("ズームイン");
				builder.SetAnchor (1, 1);
				builder.SetPivot (1, 1);
				builder.SetPosition (x, y);
				builder.SetSize (100, 100);
				builder.SetAction (() => {
					Camera.main.orthographicSize -= 0.3f;
				});
				builder.Show ();


			}
			{
				x = 0;
				y -= 100;

				var builder = new ButtonBuilder ();
				builder.SetLabel ("リセット");
				builder.SetAnchor (1, 1);
				builder.SetPivot (1, 1);
				builder.SetPosition (x, y);
				builder.SetSize (100, 100);
				builder.SetAction (() => {
					Reset ();
				});
				builder.Show ();


			}
			{
				x = 0;
				y -= 100;

				var builder = new ButtonBuilder ();
				builder.SetLabel ("テスト");
				builder.SetAnchor (1, 1);
				builder.SetPivot (1, 1);
				builder.SetPosition (x, y);
				builder.SetSize (100, 100);
				builder.SetAction (() => {
					// Only this toggle and a failed generation change autoReset.
					autoReset = !autoReset;
				});
				builder.Show ();


			}



			{
				var builder = new TextBuilder ();
				builder.SetAnchor (1, 0);
				builder.SetPivot (1, 0);
				builder.SetPosition (-5, 10);
				builder.SetColor (Color.white);
				builder.SetAlinment (TextAnchor.LowerRight);
				builder.SetFontSize (20);
				builder.SetText ("path/to/file");
				var go = builder.Show ();

				label1 = go.GetComponent<UnityEngine.UI.Text> ();

			}

				
			// Passed by ref so the helper fills gorogoroGauge.
			UIUtil.SetGorogoroGaugeUi (ref gorogoroGauge, player);

		}

		/// <summary>
		/// リセット
		/// </summary>
		void Reset ()
		{
			// The player is reinitialised before the map is rebuilt.
			ResetPosition ();
			ResetMap ();
		}

		/// <summary>
		/// プレイヤーのポジション等をリセット
		/// </summary>
		void ResetPosition ()
		{
			this.releasePool.Destroy ();
			var player = this.player.GetComponent<PlayerController> ();
			player.Init ();
			// After Init, the player is moved one unit toward negative z.
			player.transform.position += new Vector3 (0, 0, -1);
		}

		/// <summary>
		/// Loads the object.
		/// </summary>
		/// <returns><c>true</c>, if object was loaded, <c>false</c> otherwise.</returns>
		/// <param name="oid">Oid.</param>
		bool LoadObject (int oid)
		{

			// Returns false without touching the player when it or the prefab is missing.
			GameObject playerGo = Util.GetPlayer ();
			if (playerGo == null) {
				return false;
			}
			var listUrl = MeshId.all [oid];
			var prefab = ResourceManager.GetPrefab (listUrl);
			if (prefab == null) {
				return false;
			}




			// Removes every existing child so that only the new model and axes stay under the
			// player.
			foreach (Transform t in playerGo.transform) {
				GameObject.Destroy (t.gameObject);
			}

			var o = GameObject.Instantiate (prefab);
			o.transform.SetParent (playerGo.transform, false);

			var mr = o.GetComponentInChildren<MeshRenderer> ();
			// 追加処理
			mr.material.SetTexture ("_MainTex", ResourceManager.GetMeshTexture (listUrl));
			prefab = ResourceManager.GetPrefab ("prefabs/Axes");
			var axes = GameObject.Instantiate (prefab);
			axes.transform.SetParent (playerGo.transform, false);

			o.AddComponent<BoxCollider> ();
			currentMeshId = oid;
			return true;
		}

		/// <summary>
		/// メニューを閉じる
		/// </summary>
		void CloseMenu (GameObject go)
		{
			// Clears the flag before destroying the panel so Update resumes input handling.
			this.isRunningMenu = false;
			Destroy (go);
		}
	}

}
