/*
 * Edits QR stage parameters: four seeds, a reward item id, and three columns each of cube ids,
 * weights and intensities. It converts them to and from a QrStageData and drives a three-state
 * StateManager. State 0 builds the editing UI and dumps stageData as JSON every frame; its buttons
 * export to Base64 and a QR image, import back into the fields, or go to state 1. State 1 builds
 * the map and stickers from stageData and offers QR export and scene loads. State 2 edits stickers
 * and writes them back into stageData on exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using Newtonsoft.Json;

using com.valmeto.lib.core;

using Game = ZenmeVo;

namespace ZenmeVo {

	public class TestQrStageData : MonoBehaviour {

		public int version = 1;

		/// <summary>
		/// Collects the UI objects a state's Enter creates so that its Exit can destroy them
		/// together; Exit0, Exit1 and Exit2 each call Destroy on it before the next state's Enter
		/// adds to it.
		/// </summary>
		private ObjectDestruction releasePool = new ObjectDestruction();


		/// <summary>
		/// The seeds go as-is to QrStageData.SetSeed in UpdateQrStageData and come back with int
		/// casts in SetQrStageEditData; Clear resets them to 1000, 2000, 3000 and 4000.
		/// </summary>
		public int seedX;
		public int seedY;
		public int seedZ;
		public int seedW;
		public int rewardId;

		/// <summary>
		/// Editable columns: index y is the row and the suffix 0–2 is the column;
		/// CreateStageDataArrayFromArrays zips the three arrays of a kind into QrStageData's row
		/// arrays.
		/// </summary>
		public int[] stageCubes0;
		public int[] stageCubes1;
		public int[] stageCubes2;

		public int[] stageCubeWeights0;
		public int[] stageCubeWeights1;
		public int[] stageCubeWeights2;

		public int[] stageCubeIntencities0;
		public int[] stageCubeIntencities1;
		public int[] stageCubeIntencities2;

		/// <summary>
		/// Working data; it takes the field values only through UpdateQrStageData, Clear replaces
		/// it, and it is passed to GameStatus, StickerSetter and the exporters.
		/// </summary>
		private QrStageData stageData = new QrStageData();

		/// <summary>
		/// Kept as a field so Update0 can refresh it each frame; Exit0 nulls it after the pool
		/// destroys it. The qrImage field belongs to state 1 and is separate from Enter0's local of
		/// the same name.
		/// </summary>
		InputField qrStageDataDump;
		RawImage qrImage;

		void Start() {
			InitStates();
		}

		void Update() {
			UpdateStates();
		}//Update

		/// <summary>
		/// State 1 has no GUI handler, so OnGUI draws nothing there.
		/// </summary>
		void OnGUI() {

			if(states.Current == state0) {
				OnGui0();
			} else if(states.Current == state2) {
				OnGui2();
			}

		}//OnGUI
		#region state0
		//0----------------------------
		// 規定値クリア
		//0----------------------------

		void Enter0() {

			// Locals captured by the dump and import buttons below; this qrImage shadows the
			// field, so state 0's QR goes into the image created here.
			InputField exportedBase64;
			RawImage qrImage;

			//ダンプを表示するエリア
			{
				var b = new InputFieldBuilder();
				b.SetOrigin(TextAnchor.UpperCenter);
				b.SetSize(400f, 250f);
				b.SetPosition(0f, 0f);
				// Top field, which Update0 overwrites every frame with stageData's JSON.
				qrStageDataDump = b.Show<InputField>();
				releasePool.Add(qrStageDataDump);
			}


			{
				var b = new InputFieldBuilder();
				b.SetOrigin(TextAnchor.UpperCenter);
				b.SetSize(400f, 250f);
				b.SetPosition(0f, -260f);
				// Second field holding Base64 text: the dump button writes it and the import
				// button reads it.
				exportedBase64 = b.Show<InputField>();
				releasePool.Add(exportedBase64);
			}

			//QR表示
			{
				var b = new RawImageBuilder();
				b.SetOrigin(TextAnchor.LowerCenter);
				b.SetSize(400f, 400f);
				b.SetPosition(0f, 0f);
				qrImage = b.Show<RawImage>();
				releasePool.Add(qrImage);
			}


			//--- ボタン ---
			ButtonBuilder.SetDefaultSize(100f, 100f);

			//左上
			{
				var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
				lb.SetPosition(10, -10f);
				lb.SetSpace(10f);
				lb.SetOrigin(TextAnchor.UpperLeft);
				lb.SetChildAlignment(TextAnchor.UpperLeft);
				lb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				GameObject panel = lb.Show();

				// One builder is reused: each SetLabel/SetAction followed by Show makes a separate
				// button, so both must be set before every Show.
				var bb = new ButtonBuilder();
				bb.SetParent(panel);

				bb.SetLabel("報酬アイテム");
				bb.SetAction(() => {
					// Only the picker's second argument is kept, as the reward id.
					UIUtil.OpenItemList((i, itemId) => {
						rewardId = itemId;
					});
				});
				releasePool.Add(bb.Show());

				bb.SetLabel("乱数シード");
				bb.SetAction(() => {
					// Shows five entries, indices 0–4, labelled by GetSeedLabel. A negative index
					// returns false; index 4 randomizes all four seeds and returns true; indices
					// 0–3 open a number box and return false.
					UIUtil.OpenDebugNumberList(0, 5, (i, v) => {
						if(i < 0) {
							return false; 
						}
						if(i == 4) {
							seedX = Util.RandomInt();
							seedY = Util.RandomInt();
							seedZ = Util.RandomInt();
							seedW = Util.RandomInt();
							return true;
						}
						// The chosen number is stored only when status is 0; any other status
						// leaves the seeds unchanged.
						UIUtil.OpenNumberBox((status, n, s) => {
							if(status != 0) {
								return;
							}
							switch(i) {
							case 0:seedX = n;break;
							case 1: seedY = n; break;
							case 2: seedZ = n; break;
							case 3: seedW = n; break;
							}
						});
						return false;
					}, (i, v) => {
						// Labels read the live seed fields, e.g. index 1 with seedY 2000 shows
						// "Y\n2000".
						return GetSeedLabel(i);
					}, 2);
				});

				releasePool.Add(bb.Show());

				bb.SetLabel("キューブ");
				bb.SetAction(() => {
					OpenCubeSettings();
				});
				releasePool.Add(bb.Show());
			}

			//右上
			{
				var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
				lb.SetPosition(-10f, -10f);
				lb.SetSpace(10f);
				lb.SetOrigin(TextAnchor.UpperRight);
				lb.SetChildAlignment(TextAnchor.UpperRight);
				lb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				GameObject panel = lb.Show();

				var bb = new ButtonBuilder();
				bb.SetParent(panel);

				//ダンプボタン
				bb.SetLabel("Variable\n-> UI");
				// The same Base64 string goes to the text field and into the QR image, so both
				// show one export.
				bb.SetAction(() => {
					UpdateQrStageData(stageData);/*ダンプする前にデータ更新*/
					string strExportToBase64 = stageData.ExportToBase64();
					exportedBase64.text = strExportToBase64;
					QRCodeWriter.WriteToImage(strExportToBase64, qrImage);
				});
				releasePool.Add(bb.Show());

				//読込みボタン
				bb.SetLabel("UI\n-> Variable");
				bb.SetAction(() => {
					// The fields are refilled from stageData only when the import reports success.
					if(stageData.ImportFromBase64(exportedBase64.text)) {
						SetQrStageEditData(stageData);
					}
				});
				releasePool.Add(bb.Show());

				//マップ生成
				bb.SetLabel("マップ生成");
				bb.SetAction(() => {
					states.Change(state1);
				});
				releasePool.Add(bb.Show());

				//クリア
				bb.SetLabel("クリア");
				bb.SetAction(() => {
					// Clear swaps in an empty QrStageData, so the dump shows defaults; the Base64
					// field keeps its old text.
					Clear();
				});
				releasePool.Add(bb.Show());
			}

		}//Enter0

		/// <summary>
		/// Index 0–3 gives the axis letter over that seed, 4 the randomize label, and any other
		/// index an empty string.
		/// </summary>
		string GetSeedLabel(int i) {

			switch(i) {
			case 0: return string.Format("X\n{0}", seedX);
			case 1: return string.Format("Y\n{0}", seedY);
			case 2: return string.Format("Z\n{0}", seedZ);
			case 3: return string.Format("W\n{0}", seedW);
			case 4: return string.Format("ランダム");
			}

			return string.Empty;
		}//GetSeedLabel

		void Update0() {
			//Dump
			if(qrStageDataDump) {
				qrStageDataDump.text = Util.ToJson(stageData);
			}
		}//Update0

		void Exit0() {
			this.releasePool.Destroy();
			qrStageDataDump = null;
		}

		void OnGui0() {
		}

		/// <summary>
		/// Opens a grid panel of three columns. Its first row is three close buttons that destroy
		/// the panel; then come 30 cell buttons for rows 0–9 and columns 0–2. The panel is not in
		/// releasePool, so only those close buttons remove it.
		/// </summary>
		void OpenCubeSettings() {
			var pb = new PanelBuilder();
			var panel = pb.Show();
			var glb = new GridListBuilder(1);

			int column = 3, row = 10;
			glb.SetParent(panel);
			glb.SetColumn(column);
			glb.SetSize(600f, 900f);
			glb.SetBarSize(70);

			//先頭１行は解放ボタンにしておく

			for(int i = 0; i < column; ++i) {
				glb.AppendButton("--- 終了 ---", () => {
					Destroy(panel);
				});
			}

			// Cell i maps to row y = i / 3 and column x = i % 3; e.g. i = 7 gives label "2,1" and
			// edits stageCubes1[2].
			for(int i = 0; i < column * row; ++i) {
				var y = i / column;
				var x = i % column;
				string baseLabel = string.Format("{0},{1}", y, x);
				var label = baseLabel;

				switch(x) {
				case 0:
					// The label shows the cell's current id only when that column array holds an
					// entry at y.
					if(stageCubes0.TryGetValue(y, out int v)) {
						label += string.Format("\n{0}", v);
					}

					break;
				case 1:
					if(stageCubes1.TryGetValue(y, out  v)) {
						label += string.Format("\n{0}", v);
					}
					break;
				case 2:
					if(stageCubes2.TryGetValue(y, out v)) {
						label += string.Format("\n{0}", v);
					}
					break;
				}

				// y, x and baseLabel are per-iteration locals, so each button's lambda keeps its
				// own cell; a picked item relabels the button and is written at index y of that
				// column's array.
				glb.AppendButton(label, (Button button) => {
					UIUtil.OpenItemList((_, v) => {
						UIUtil.SetButtonText(button, string.Format("{0}\n{1}", baseLabel, v));
						switch(x) {
						case 0:
							Util.SetToArray(ref stageCubes0, y, v, true);
							break;
						case 1:
							Util.SetToArray(ref stageCubes1, y, v, true);
							break;
						case 2:
							Util.SetToArray(ref stageCubes2, y, v, true);
							break;
						}
					});
				});
			}

			glb.Show();

		}//OpenCubeSettings

		/// <summary>
		/// Default values; all nine column arrays become null.
		/// </summary>
		void Clear() {
			seedX = 1000;
			seedY = 2000;
			seedZ = 3000;
			seedW = 4000;
			stageData = new QrStageData();
			rewardId = 0;
			stageCubes0 = stageCubes1 = stageCubes2 =
			stageCubeWeights0 = stageCubeWeights1 = stageCubeWeights2 =
				stageCubeIntencities0 = stageCubeIntencities1 = stageCubeIntencities2 = null;
		}

		/// <summary>
		/// Inverse of UpdateQrStageData: splits each row array into its three columns; a null
		/// argument leaves everything unchanged.
		/// </summary>
		void SetQrStageEditData(QrStageData sd) {
			if(sd == null) {
				return;
			}
			seedX = (int)sd.seedX;
			seedY = (int)sd.seedY;
			seedZ = (int)sd.seedZ;
			seedW = (int)sd.seedW;
			rewardId = sd.rewardItemId;

			stageCubes0 = CreateArrayFromStageDataArray(sd.stageCubes, 0);
			stageCubes1 = CreateArrayFromStageDataArray(sd.stageCubes, 1);
			stageCubes2 = CreateArrayFromStageDataArray(sd.stageCubes, 2);

			stageCubeWeights0 = CreateArrayFromStageDataArray(sd.stageCubeWeights, 0);
			stageCubeWeights1 = CreateArrayFromStageDataArray(sd.stageCubeWeights, 1);
			stageCubeWeights2 = CreateArrayFromStageDataArray(sd.stageCubeWeights, 2);

			stageCubeIntencities0 = CreateArrayFromStageDataArray(sd.stageCubeIntencities, 0);
			stageCubeIntencities1 = CreateArrayFromStageDataArray(sd.stageCubeIntencities, 1);
			stageCubeIntencities2 = CreateArrayFromStageDataArray(sd.stageCubeIntencities, 2);
		}//SetQrStageEditData

		/// <summary>
		/// Rebuilds stageData's row arrays from the columns after setting seeds and reward;
		/// UpdateOriginalStickerExists runs last, after the cube arrays are set.
		/// </summary>
		void UpdateQrStageData(QrStageData sd) {
			sd.SetSeed(seedX, seedY, seedZ, seedW);
			sd.rewardItemId = rewardId;

			sd.stageCubes = CreateStageDataArrayFromArrays(stageCubes0, stageCubes1, stageCubes2);
			sd.stageCubeWeights = CreateStageDataArrayFromArrays(stageCubeWeights0, stageCubeWeights1, stageCubeWeights2);
			sd.stageCubeIntencities = CreateStageDataArrayFromArrays(stageCubeIntencities0, stageCubeIntencities1, stageCubeIntencities2);
			sd.UpdateOriginalStickerExists();
		}//UpdateQrStageData

		/// <summary>
		/// Row count is the longest column; row y takes each column's value at y in column order,
		/// skipping columns too short. E.g. {5,6}, {7}, {} gives {{5,7},{6}}, and {5}, {}, {9}
		/// gives {{5,9}}, so a gap shifts later columns down an index.
		/// </summary>
		int[][] CreateStageDataArrayFromArrays(params int[][] args) {

			int cubeRow = Util.MaxLengthOfArrays(args);
			int[][] result = new int[cubeRow][];

			for(int y = 0; y < cubeRow; ++y) {
				var valueList = new System.Collections.Generic.List<int>();
				foreach(var arr in args) {
					if(arr.IsValidIndex(y)) {
						valueList.Add(arr[y]);
					}
				}

				result[y] = valueList.ToArray();
			}

			return result;
		}

		/// <summary>
		/// Collects element x of every row long enough to have one, so the result can be shorter
		/// than sd; e.g. {{5,7},{6}} with x = 1 gives {7}.
		/// </summary>
		int[] CreateArrayFromStageDataArray(int[][] sd, int x) {
			var valueList = new System.Collections.Generic.List<int>();
			for(int y = 0; y < sd.Length; ++y) {
				if(sd[y].IsValidIndex(x)) {
					valueList.Add(sd[y][x]);
				}
			}

			return valueList.ToArray();
		}

		#endregion

		//==============================


		#region state1
		//1----------------------------
		// シーン遷移
		//1----------------------------

		void Enter1() {

			// State 1's QR image stays hidden until the QR button shows it; it is not added to
			// releasePool.
			var rib = new RawImageBuilder();
			rib.SetOrigin(TextAnchor.MiddleCenter);
			rib.SetPosition(0f, 128f);
			rib.SetSize(256f, 256f);
			this.qrImage = rib.Show<RawImage>();
			this.qrImage.gameObject.SetActive(false);

			ButtonBuilder.SetDefaultSize(100f, 100f);


			//--- 右上 ---
			{
				var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
				lb.SetPosition(-5f, -5f);
				lb.SetOrigin(TextAnchor.UpperRight);
				lb.SetChildAlignment(TextAnchor.UpperRight);
				lb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				GameObject panel = lb.Show();
				// Buttons below are children of this panel, so destroying the pooled panel removes
				// them too.
				this.releasePool.Add(panel);

				var bb = new ButtonBuilder();
				bb.SetParent(panel);

				bb.SetLabel("戻る");
				bb.SetAction(() => {
					states.Change(state0);
				});
				bb.Show();


				bb.SetLabel("このマップで\nゲーム開始");
				bb.SetAction(() => {
					// stageData is handed to GameStatus before the scene load starts.
					GameStatus.ReadyToQrGameMode(stageData);
					SceneLoader.Instance.LoadScene(UnityScene.Game, 0.2f);
				});
				bb.Show();

				bb.SetLabel("ステッカー編集\nシーンへ遷移");
				bb.SetAction(() => {
					GameStatus.ReadyToQrGameMode(stageData);
					SceneLoader.Instance.LoadScene(UnityScene.StickerEdit, 0.2f);
				});
				bb.Show();

				bb.SetLabel("ステッカー編集");
				bb.SetAction(() => {
					states.Change(state2);
				});
				bb.Show();

				bb.SetLabel("QR作成");
				bb.SetAction(() => {
					// Writes the QR into the image, brings it to the front and shows it while a
					// windowless OK dialog is open; destroying the dialog hides it again.
					stageData.ExportQrToRawImage(this.qrImage);
					var db = new DialogBuilder(DialogType.Ok, true);
					db.DisableWindow();
					db.SetOnDestroy(() => {
						this.qrImage.gameObject.SetActive(false);
					});
					db.Show();
					this.qrImage.rectTransform.SetAsLastSibling();
					this.qrImage.gameObject.SetActive(true);
				});
				bb.Show();


				bb.SetLabel("QR作成2");
				bb.SetAction(() => {
					// Each press makes a new image, sized from CalcSameRatioSizeByMax(856, 676,
					// 512) and hidden until Export's callback supplies the texture; the dialog's
					// first button saves that texture, and closing the dialog destroys the image.
					rib = new RawImageBuilder();
					rib.SetOrigin(TextAnchor.MiddleCenter);
					rib.SetPosition(0f, 192f);
					var size = Util.CalcSameRatioSizeByMax(856, 676, 512);

					rib.SetSize(size.x, size.y);
					var ri = rib.Show<RawImage>();
					ri.gameObject.SetActive(false);

					
					stageData.Export((Texture2D tex) => {
						ri.texture = tex;
						ri.rectTransform.SetAsLastSibling();
						ri.gameObject.SetActive(true);
					});



					DialogBuilder db = new DialogBuilder(DialogType.YesNo);
					db.SetPosition(0f, -150f);
					db.SetText("保存しますか？");
					db.SetButtonListener(0, () => {
						QrStageData.ExportToPrivateQrDirectory(ri.texture as Texture2D);
					});

					db.SetOnDestroy(() => {
						Destroy(ri.gameObject);
					});
					
					db.Show();
					
				});
				bb.Show();
			}

			// Map, camera and stickers are built only when arriving from state 0; returning from
			// state 2 keeps the existing map.
			if(states.Before == state0) {
				//ハードコートで作成した時のデータに変更
				UpdateQrStageData(stageData);
				//マップを生成
				Util.LoadMap(stageData);
				//カメラのセット(アイテム情報も必要データセットが終わってから)
				CameraUtil.ChangeViewMode();
				CameraUtil.SetPositionClipForMapView(stageData.CalcWidth(), stageData.CalcHeight());
				CameraUtil.SetDefault(1);
				CameraUtil.SetCameraOffset(3f, 10, 3f);
				Camera.main.transform.position = new Vector3(0f, 10, 0f);
				Camera.main.orthographicSize = 8f;
				RenderSettings.ambientLight = new Color(1f, 1f, 1f);



				// Stickers are placed from stageData after the map has been loaded.
				Singleton<StickerSetter>.Instance.Set(stageData);
			}
		}//Enter1

		void Update1() {
		}//Update1

		void Exit1() {

			// The map and stickers are released only when returning to state 0, matching Enter1's
			// build; going to state 2 keeps them for editing.
			if(states.Next == state0) {
				Singleton<Map>.Instance.ReleaseMap();
				Singleton<StickerSetter>.Instance.RemoveAll();
			}

			DisposeOffscreen();

			releasePool.Destroy();
		}//Exit1

		/// <summary>
		/// Does nothing when offscreen is null; it nulls the field after Dispose, so a second call
		/// does nothing.
		/// </summary>
		void DisposeOffscreen() {
			if(this.offscreen == null) {
				return;
			}

			this.offscreen.Dispose();
			this.offscreen = null;
		}

		#endregion

		//==============================

		#region state2
		//2----------------------------
		// ステッカー編集
		//2----------------------------

		void Enter2() {

			ButtonBuilder.SetDefaultSize(100f, 100f);


			//--- 右上 ---
			{
				var lb = new LayoutGroupBuilder(LayoutGroupType.Vertical);
				lb.SetPosition(-5f, -5f);
				lb.SetOrigin(TextAnchor.UpperRight);
				lb.SetChildAlignment(TextAnchor.UpperRight);
				lb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				GameObject panel = lb.Show();
				this.releasePool.Add(panel);

				var bb = new ButtonBuilder();
				bb.SetParent(panel);

				bb.SetLabel("戻る");
				bb.SetAction(() => {
					states.Change(state1);
				});
				bb.Show();

				bb.SetLabel("ステッカー選択");
				bb.SetAction(() => {
					UIUtil.OpenStickerList((i, v) => {
						stickerEditOperation.ItemId = v;
					}, 1);
				});
				bb.Show();

				var horLb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
				horLb.SetParent(panel);
				horLb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				var horPanel = horLb.Show();
				// Re-parenting the shared builder sends the following buttons into this horizontal
				// row.
				bb.SetParent(horPanel);

				bb.SetLabel("設置モード");
				bb.SetAction(() => {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.Set;
				});
				bb.Show();

				bb.SetLabel("移動モード");
				bb.SetAction(() => {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.Move;
				});
				bb.Show();

				bb.SetLabel("削除モード");
				bb.SetAction(() => {
					stickerEditOperation.Mode = StickerEditOperation.OperationMode.Remove;
				});
				bb.Show();

				horLb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
				horLb.SetParent(panel);
				horLb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				horPanel = horLb.Show();
				bb.SetParent(horPanel);

				bb.SetLabel("全消し");
				bb.SetAction(() => {
					stickerEditOperation.DoRemoveAllCommand();
				});
				bb.Show();

				bb.SetLabel("Undo");
				bb.SetAction(() => {
					stickerEditOperation.Undo();
				});
				bb.Show();

				horLb = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
				horLb.SetParent(panel);
				horLb.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
				horPanel = horLb.Show();
				bb.SetParent(horPanel);


				bb.SetLabel("オリジナル\nステッカー\n撮影");
				bb.SetAction(() => {
					// SetNextSceneToCurrent is called before the sticker-making scene is loaded.
					SceneLoader.Instance.SetNextSceneToCurrent();
					SceneLoader.Instance.LoadScene(UnityScene.OriginalStickerMaking, 0.15f);
				});
				bb.Show();
				
				bb.SetLabel("オリジナル\nステッカー\n削除");
				bb.SetAction(() => {
					FileUtil.DeleteOriginalSticker();
				});
				bb.Show();
			}


			// Created after the buttons above, which only use it when pressed. It starts in Set
			// mode with the first item id from OdsData.IterItemIds(1), or the default if that
			// yields none.
			stickerEditOperation = new StickerEditOperation(CameraController.Get());
			stickerEditOperation.Mode = StickerEditOperation.OperationMode.Set;

			foreach(var itemId in OdsData.IterItemIds(1)) {
				this.stickerEditOperation.ItemId = itemId;
				break;
			}

			releasePool.Add(UIUtil.CreateStickerNumberLabelUi());
		}

		void Update2() {
			stickerEditOperation.Update();
		}

		/// <summary>
		/// Writes the edited stickers into stageData, so state 1's exports and game start include
		/// them.
		/// </summary>
		void Exit2() {
			releasePool.Destroy();
			Singleton<StickerSetter>.Instance.Export(this.stageData);
		}

		/// <summary>
		/// The three empty Draw calls come before the mode and item id lines; the null check covers
		/// the time before Enter2 creates the operation.
		/// </summary>
		void OnGui2() {
			var drawer = LinearLayoutDrawer.Create();
			drawer.Draw();
			drawer.Draw();
			drawer.Draw();
			if(stickerEditOperation != null) {
				drawer.DrawStringf("編集モード:{0}", stickerEditOperation.Mode);
				drawer.DrawStringf("アイテムID:{0}", stickerEditOperation.ItemId);
			}

		}

		#endregion






		/// <summary>
		/// state0's setup lambda calls Clear alongside registering its handlers; the manager starts
		/// in state0.
		/// </summary>
		void InitStates() {

			state0 = new State(s => {
				s.SetHandlers(Enter0, Update0, Exit0);

				//規定値にクリア
				Clear();
			});

			state1 = new State(s => {
				s.SetHandlers(Enter1, Update1, Exit1);
			});

			state2 = new State(s => {
				s.SetHandlers(Enter2, Update2, Exit2);
			});

			states = new StateManager(state0);
		}//InitStates

		void UpdateStates() {
			states.Update();
		}//UpdateStates

		/// <summary>
		/// Null until Start runs InitStates.
		/// </summary>
		StateManager states = null;

		State state0;
		State state1;
		State state2;

		private StickerEditOperation stickerEditOperation;
		private Offscreen offscreen;
	}//TestQrStageData

}//ZenmeVo
