/*
 * Runs the QR mode screen as a state machine with three states: a self-made image list (or a
 * tutorial in its place), a captured or imported image list, and character selection. Each list
 * shows stored stage images from a file manager, and the texture of the image currently shown is
 * kept in a shared field. The decide button reads that texture as a QR code before moving to
 * character selection. Start reads it again to launch the game. Per-visit UI goes into a shared
 * destruction pool, and the cached list references must be nulled whenever that pool is destroyed
 * so that the next Enter rebuilds them.
 */
using System;
using System.Linq;
using Kakera;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UniRx;
using UniRx.Triggers;
using UnityEngine.SceneManagement;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class QrModeScene : MonoBehaviour
    {
		GameObject bg;
		GameObject headerUi;
		GameObject footerUi;

		/// <summary>
		/// Holds list roots, the character UI and tutorial fingers; destroying it removes all of
		/// them at once.
		/// </summary>
		ObjectDestruction releasePool = new ObjectDestruction();
		/// <summary>
		/// Texture of the list item currently in view, or null when that item has no RawImage; it
		/// enables the decide button and is read again by the start button.
		/// </summary>
		Texture2D tex;

		State privateState;
		SequentiallyNumberedFile privateQr { get; set; }
		/// <summary>
		/// Cached list root; Exit only deactivates it, so re-entering the tab reuses it until
		/// something nulls it after releasePool.Destroy.
		/// </summary>
		GameObject privateList;

		State externalState;
		SequentiallyNumberedFile externalQr { get; set; }
		GameObject externalList;

		int tutorialIndex;

		State charState;
		/// <summary>
		/// Selected character, or -1 when the character on the current page is not owned, which
		/// greys out start.
		/// </summary>
		int charId;

		StateManager states;

		void Start()
		{
			Util.SetPortrait();

			// States must exist before anything else, since Update forwards to the state manager
			// every frame.
			InitStates();

			Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_play");

			GameStatus.ClearStage();

			UIUtil.SetTiledBg(ref bg, "2d/image/system/home_bg", 1f, 1f);
			SetHeaderUi(ref headerUi);
			UIUtil.CreateOptionButton();
		}
		
		void Update()
		{
			states.Update();
		}

		void SetHeaderUi(ref GameObject go)
		{
			// Creates the UI only once; EnterChar destroys the footer and nulls the field so the
			// next list state creates it again.
			if (go != null) return;
			go = CreateHeaderUi();
		}

		GameObject CreateHeaderUi()
		{
			GameObject innerGo = UIUtil.CreateEmpty("header", 0, 0);

			UIUtil.CreateModeTitle("2d/image/system/title_qr", innerGo.transform);
			UIUtil.CreateCoinWindow(innerGo.transform);

			return innerGo;
		}

		void SetFooterUi(ref GameObject go)
		{
			if (go != null) return;
			go = CreateFooterUi();
		}

		GameObject CreateFooterUi()
		{
			GameObject innerGo = UIUtil.CreateEmpty("footer", 0, 0);

			// The second argument depends on whether tutorial progress is still below 2.
			var homeGo = UIUtil.CreateHomeButton(innerGo, Event.GetTutorialProgress() < 2);

			#region decide
			// ステージ読み込みボタン
			var gobi = new ButtonBuilder();
			gobi.SetImage("2d/image/system/icon_kettei");
			gobi.SetParent(innerGo);
			gobi.SetSizeBySprite();
			gobi.SetOrigin(TextAnchor.LowerCenter);
			gobi.SetPosition(0, 10);
			// Only clickable while a texture is held; on a successful read the pool and cached
			// lists are cleared so returning from character selection rebuilds them.
			gobi.SetAction(
				() => tex != null,
				() => {
					if (TryReadQrStageImage(tex)) {
						states.Change(charState, false, false);
						releasePool.Destroy();
						privateList = null;
						externalList = null;
					} else {
						CreateImportDialog(false);
					}
				}
			);
			var button = gobi.Show<Image>();
			// Polls tex every frame to tint the button white or grey to match the enabled
			// condition.
			button.ObserveEveryValueChanged(_ => tex != null)
				.Subscribe(active => {
					if (active) button.color = Color.white;
					else button.color = Color.grey;
				});
			#endregion

			#region head
			var collectionBuilder = new CollectionBuilder(1);
			collectionBuilder.SetPosition(0, -290);
			collectionBuilder.SetParent(innerGo);
			collectionBuilder.SetSize(500, 98);
			collectionBuilder.DisableBg(true);
			collectionBuilder.InfinityScroll(true);
			collectionBuilder.DontDragMove(true);
			collectionBuilder.SetPadding(82, 82, 0, 0);
			collectionBuilder.SetUiSpacing(164);
			var titles = new string[] { "2d/image/system/tab_zisaku", "2d/image/system/tab_satsuei" };
			for (int i = 0; i < 2; i++) {
				var builder = new ImageBuilder(titles[i], -1, false);
				builder.SetSize(336, 98);
				collectionBuilder.AppendBuilder(builder);

				// Below tutorial progress 2 only the first tab is appended, so the external tab
				// cannot be reached by swiping.
				if (Event.GetTutorialProgress() < 2) break;
			}
			// Opens on the tab of the current state: index 0 for private, 1 for external.
			ScrollController sc = collectionBuilder.Show(states.Current == privateState ? 0 : 1).GetComponentInChildren<ScrollController>();

			// 非表示でスワイプすると表示中のものが変わるように
			var page = 0;
			var next = new [] { privateState, externalState };
			// sc.page is 1-based, so page 1 maps to next[0] and page 2 to next[1]. The check waits
			// until the content is back at its origin, which gives the state change once per
			// finished swipe. page starts at 0, so the first settled page always passes the
			// filter, but it changes state only if that page differs from the current state.
			sc.UpdateAsObservable()
				.Where(_ => sc.page != page && sc.content.localPosition == Vector3.zero)
				.Subscribe(_ => {
					page = sc.page;
					if (states.Current != next[page - 1])
						states.Change(next[page - 1], false, false);
				});
			#endregion

			return innerGo;
		}

		/// <summary>
		/// Builds a scrolling list of the manager's files under a root in releasePool. minCount is
		/// the number of files the delete button must leave behind: 1 for private, 0 for external.
		/// </summary>
		GameObject CreateList(SequentiallyNumberedFile snf, int minCount)
		{
			var center = UIUtil.CreateEmpty("center", 0, 0);
			releasePool.Add(center);

			var cb = new CollectionBuilder(0);
			cb.SetParent(center);
			cb.SetSize(500, 397);
			cb.SetUiSpacing(75);
			cb.DisableBg(true);
			cb.InfinityScroll(true);
			cb.SetPosition(0, 25);
			cb.SetArrowPosition(30, 0);

			// リストの作成
			snf.RenameAll(false);
			// Each item is named after its file, and delete later passes the shown child's name to
			// snf.Delete.
			var fileInfos = snf.GetFileInfos();
			if (0 < fileInfos.Length) {
				for (var i = 0; i < fileInfos.Length; i++) {
					var rawBuilder = new RawImageBuilder(fileInfos[i].FullName, true);
					rawBuilder.SetName(fileInfos[i].Name);
					rawBuilder.SetSize(500, 397);
					cb.AppendBuilder(rawBuilder);
				}
			} else {
				// A placeholder with no RawImage, so ChangeTex sets tex to null and decide stays
				// disabled.
				var builder = new ImageBuilder("2d/image/system/image_nodata", -1, false);
				builder.SetSize(500, 397);
				cb.AppendBuilder(builder);
			}
			var collectionGo = cb.Show();
			ScrollController sc = collectionGo.GetComponentInChildren<ScrollController>();

			// 何枚目／総数
			var imgBuilder = new ImageBuilder("2d/image/system/slash_01", -1, false);
			imgBuilder.SetSize(20, 40);
			imgBuilder.SetPosition(0, -205);
			imgBuilder.SetParent(center);
			imgBuilder.Show();
			var nImgBuilder = new NumberImageBuilder(2, 1);
			nImgBuilder.SetPivot(1, 0.5f);
			nImgBuilder.SetParent(center);
			nImgBuilder.SetPosition(-30, -205);
			nImgBuilder.SetSize(50, 40);
			var pageImage = nImgBuilder.Show<NumberImageController>();
			nImgBuilder = new NumberImageBuilder(2, sc.maxPage);
			nImgBuilder.SetPivot(0, 0.5f);
			nImgBuilder.SetParent(center);
			nImgBuilder.SetPosition(30, -205);
			nImgBuilder.SetSize(50, 40);
			var maxPageImage = nImgBuilder.Show<NumberImageController>();

			// 表示中の画像が切り替わったら保持し, 表示中の番号を更新する
			sc.content.ObserveEveryValueChanged(content => content.GetChild(0))
				.TakeUntilDestroy(center)
				.Subscribe(child => {
					pageImage.Number = Mathf.Max(sc.page, 1);
					maxPageImage.Number = Mathf.Max(sc.maxPage, 1);
					ChangeTex(child);
				});
			center.OnDestroyAsObservable()
				.Subscribe(_ => {
					snf.RenameAll(false);
				});

			// 撮影で追加
			var gameObject = new ButtonBuilder();
			gameObject.SetName("photoButton");
			gameObject.SetParent(center);
			gameObject.SetImage("2d/image/system/icon_satsuei_01");
			gameObject.SetSizeBySprite();
			gameObject.SetPosition(-150, 285);
			// Before tutorial progress 2 the capture button gets no action and is only greyed.
			if (Event.GetTutorialProgress() >= 2) gameObject.SetAction(() => {
				if (!FileUtil.CanImportExternalQrImage()) {
					CreateExternalImageFullDialog();
					return;
				}

				Singleton<SceneLoader>.Instance.LoadScene(UnityScene.QrStageImport, 0.15f, 0.15f);
			});
			else gameObject.SetColor(Color.grey);
			gameObject.Show();

			// 端末から追加
			gameObject = new ButtonBuilder();
			gameObject.SetName("importButton");
			gameObject.SetParent(center);
			gameObject.SetImage("2d/image/system/icon_tanmatsu");
			gameObject.SetSizeBySprite();
			gameObject.SetPosition(0, 285);
			if (Event.GetTutorialProgress() >= 2) gameObject.SetAction(() =>  {
				if (!FileUtil.CanImportExternalQrImage()) {
					CreateExternalImageFullDialog();
					return;
				}

				OpenImagePicker();
			});
			else gameObject.SetColor(Color.grey);
			gameObject.Show();

			// ステージの削除
			Image button = null;
			gameObject = new ButtonBuilder();
			gameObject.SetParent(center);
			gameObject.SetImage("2d/image/system/icon_delete");
			gameObject.SetSizeBySprite();
			gameObject.SetPosition(150, 285);
			// Initial tint only; later tinting happens in the delete handler, and clicks stay
			// blocked by the condition below.
			if (snf.GetFileCount() <= minCount) gameObject.SetColor(Color.grey);
			gameObject.SetAction(
				() => snf.GetFileCount() > minCount,
				delegate() {
					var builder = new DialogBuilder(DialogType.YesNo);
					builder.SetText("ステージを削除しますか?");
					builder.SetButtonListener(DialogBuilder.YES, () => {
						var dialog = new DialogBuilder(DialogType.NoButton);
						dialog.SetText("削除しました");
						dialog.Show();

						// Removes the shown file and then the builder at page-1, because pages are
						// 1-based. Example: private with 2 files, delete one, count becomes 1,
						// which is not above minCount 1, so the button greys. Deleting the last
						// external file leaves count 0, and the no-data image is added directly
						// into the content.
						snf.Delete(sc.content.GetChild(0).name);
						cb.RemoveBuilder(sc.page - 1);
						if (snf.GetFileCount() <= minCount) button.color = Color.grey;
						if (snf.GetFileCount() <= 0) {
							var nodataBuilder = new ImageBuilder("2d/image/system/image_nodata", -1, false);
							nodataBuilder.SetSize(500, 397);
							nodataBuilder.SetParent(sc.content);
							nodataBuilder.SetOrigin(TextAnchor.UpperLeft);
							nodataBuilder.Show();
						}
					});
					builder.Show();
				});
			// The delete handler captures button; it is assigned here, after Show, so it is set by
			// the time any confirmation runs.
			button = gameObject.Show<Image>();

			return center;
		}

		void ChangeTex(UnityEngine.Transform child)
		{
			var raw = child.GetComponent<RawImage>();
			// A RawImage whose texture is not a Texture2D also yields null.
			if (raw != null) tex = raw.texture as Texture2D;
			else tex = null;
		}

		void OpenImagePicker()
		{
			// The picker is added to this object and reports back by object name and method names.
			// Both callbacks then remove it.
			var unimgpicker = gameObject.AddComponent<Unimgpicker>();
			unimgpicker.SetListener(unimgpicker.gameObject.name, "OnComplete", "OnFailure");
			// Exiting the state, destroying the pool and re-entering rebuilds the list, so a newly
			// added file appears. The dialog then reports whether the import worked.
			unimgpicker.Completed += path => {
				bool isComplete = ImportExternalQrImage(path);
				var nowState = states.Current;
				nowState.Exit();
				releasePool.Destroy();
				privateList = null;
				externalList = null;
				nowState.Enter();

				Destroy(GetComponent<Unimgpicker>());
				CreateImportDialog(isComplete);
			};
			// On failure the list is rebuilt the same way, but no dialog is shown.
			unimgpicker.Failed += message => {
				var nowState = states.Current;
				nowState.Exit();
				releasePool.Destroy();
				privateList = null;
				externalList = null;
				nowState.Enter();

				Destroy(GetComponent<Unimgpicker>());
			};
			string savepath = AppPath.GetCachePath("stage.png");
			unimgpicker.Show("画像を選択", savepath, 1024);
		}

		/// <summary>
		/// Returns false at the first failing step: unreadable PNG, importer rejection, empty
		/// encoding, or the external manager refusing to append. The local tex hides the field of
		/// the same name.
		/// </summary>
		bool ImportExternalQrImage(string path)
		{
			var tex = FileUtil.LoadPng(path);
			if (tex == null) {
				return false;
			}

			var importer = new QrStageImageImporter();
			importer.SetScaleSize(856, 676);
			importer.SetOriginalSize(tex.width, tex.height);
			importer.SetCrop(32);
			importer.Set(tex.GetPixels32());
			importer.Adjust();
			// The importer scales to 856x676, crops 32, adjusts and tests; only then is CanImport
			// meaningful.
			importer.Test();

			if (!importer.CanImport()) return false;

			var bytes = importer.GetTexture().EncodeToPNG();
			if (Util.IsNullOrEmpty(bytes)) return false;
			var manager = FileUtil.CreateExternalQrFileManager();
			if (!manager.AddFileToLast(bytes)) return false;
			return true;
		}

		/// <summary>
		/// The optional action runs when the dialog is destroyed. Character selection uses it to
		/// step back after a failed read.
		/// </summary>
		void CreateImportDialog(bool isComplete, UnityEngine.Events.UnityAction action = null)
		{
			var builder = new DialogBuilder(DialogType.Ok);
			if (isComplete) builder.SetText("ステージ情報を\n読み込みました");
			else builder.SetText("ステージ情報を\n上手く読み取れませんでした");
			if (action != null) {
				builder.SetOnDestroy(() => {
					action();
				});
			}
			builder.Show();
		}

		void CreateExternalImageFullDialog()
		{
			var builder = new DialogBuilder(DialogType.Ok);
			builder.SetText("QR画像が一杯です…");
			builder.Show();
		}

		void EnterPrivate()
		{
			privateQr = privateQr ?? FileUtil.CreatePrivateQrFileManager();
			if (privateList != null) {
				privateList.SetActive(true);
				// A reused list keeps its scroll position, but tex may still hold the other tab's
				// image, so it is refreshed from the item in view.
				ChangeTex(privateList.GetComponentInChildren<ScrollController>().content.GetChild(0));
			}
			else {
				privateList = CreateList(privateQr, 1);
			}

			SetFooterUi(ref footerUi);
		}

		void UpdatePrivate()
		{
			// Escape first closes an open "BlackPanel(Clone)" overlay; only without one does it
			// return to the Home scene.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");

				// リザルトかどうか
				var blackPanel = GameObject.Find("BlackPanel(Clone)");
				if (blackPanel != null) {
					Destroy(blackPanel);
					return;
				}

				Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f);
			}
		}

		void ExitPrivate()
		{
			if (privateList != null) {
				privateList.SetActive(false);
			}
		}

		void EnterExternal()
		{
			externalQr = externalQr ?? FileUtil.CreateExternalQrFileManager();
			if (externalList != null) {
				externalList.SetActive(true);
				ChangeTex(externalList.GetComponentInChildren<ScrollController>().content.GetChild(0));
			}
			else {
				externalList = CreateList(externalQr, 0);
			}

			SetFooterUi(ref footerUi);
		}

		void UpdateExternal()
		{
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");

				// リザルトかどうか
				var blackPanel = GameObject.Find("BlackPanel(Clone)");
				if (blackPanel != null) {
					Destroy(blackPanel);
					return;
				}

				Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Home, 0.15f);
			}
		}

		void ExitExternal()
		{
			if (externalList != null) {
				externalList.SetActive(false);
			}
		}

		void EnterTutorial()
		{
			// Keeps an existing privateQr; otherwise it uses the temporary album manager. The
			// manager is reset to a single bundled stage image so the tutorial always shows the
			// same data.
			privateQr = privateQr ?? FileUtil.CreateTmpAlbumPhotoFileManager();
			if (privateQr.GetFileCount() != 0) {
				privateQr.DeleteAll();
			}
			privateQr.AddFileToLast(ResourceManager.GetTexture("Readable/QrStage/000").EncodeToPNG());
			privateQr.RenameAll(false);

			// The result is not stored in privateList; the root is still released through
			// releasePool.
			CreateList(privateQr, 1);
			SetFooterUi(ref footerUi);

			// At progress 0 the explanation dialog runs; at other values below 2 only the finger
			// on the decide button is shown.
			if (Event.GetTutorialProgress() == 0) {
				tutorialIndex = 0;
				TutorialEvent();
			}
			else {
				ShowEnterFinger();
			}
		}

		void UpdateTutorial()
		{
			// Unlike the other states, Escape here never leaves the scene.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");
				var blackPanel = GameObject.Find("BlackPanel(Clone)");
				if (blackPanel != null) {
					Destroy(blackPanel);
				}
			}
		}

		void ExitTutorial()
		{
			// Deletion is delayed by one frame.
			RxUtil.DoNextFrame(() => {
				FileUtil.CreateTmpAlbumPhotoFileManager().DeleteAll();
			});
		}

		void TutorialEvent()
		{
			// text and fingerPos are aligned by index. fingerPos[i] is shown after text[i] has
			// been read, while the dialog is hidden.
			var text = new[] {
				"QRモードはエディットモードで\n作成したステージが遊べるモードです",
				"エディットステージを遊ぶには\n<color=orange>ステージデータ画像</color>が必要になります",
				"<color=orange>ステージデータ画像</color>とは\n中央のこの画像のことです",
				"画像にはステージ情報が載っています",
				"ステージデータ画像は\n<color=orange>撮影ボタン</color>で直接カメラで撮影するか\n<color=orange>端末ボタン</color>で端末内の画像を取り込む\nことでゲーム内に表示されます",
				"今回は用意してある\nこのステージで遊んでみましょう！",
				"決定ボタンをタップしましょう",
			};
			var fingerPos = new Vector2[][] {
				null,
				null,
				new Vector2[] { new Vector2(0, -185 + 30) },
				null,
				new Vector2[] {
					new Vector2(-185f + 40f, 185f + 65f),
					new Vector2(0, 185f + 65f),
				},
				new Vector2[] { new Vector2(0, -185 + 30) },
				null,
			};

			GameObject dialog = null;
			var builder = new DialogBuilder(DialogType.NoButton);
			builder.SetName("tutorial");
			builder.SetText(text[tutorialIndex]);
			builder.SetBg(PanelBuilder.DefaultColor);
			// Each tap shows text[tutorialIndex]. Trace: first display text[0], index 1; the third
			// tap shows text[3] and plays fingerPos[2] on the centre image; after text[6], index
			// is 7 and the next tap removes the dialog.
			builder.SetOnCancel(() => {
				var image = dialog.GetComponent<Image>();
				// A clear background means the finger pause is running, so taps are ignored until
				// it ends.
				if (image.color == Color.clear) return;

				if (tutorialIndex < text.Length) {

					dialog.GetComponentInChildren<Text>().text = text[tutorialIndex];

					if (fingerPos[tutorialIndex - 1] != null) {
						// ダイアログを隠し, 指をしばらく表示する
						var child = dialog.transform.GetChild(0).gameObject;
						child.SetActive(false);
						image.color = Color.clear;
						var emptyParent = UIUtil.CreateEmpty();

						for (int i = 0; i < fingerPos[tutorialIndex - 1].Length; i++) {
							UIUtil.ShowFinger(fingerPos[tutorialIndex - 1][i], emptyParent.transform);
						}
						Image[] buttons = null;
						// Step 4 points at the capture and import buttons, so they are lit white
						// for the pause and greyed again afterwards.
						if (tutorialIndex - 1 == 4) {
							buttons = new Image[2];
							buttons[0] = GameObject.Find("photoButton").GetComponent<Image>();
							buttons[1] = GameObject.Find("importButton").GetComponent<Image>();
							foreach (var button in buttons) button.color = Color.white;
						}

						// After one second the dialog background and content come back, and the
						// fingers are destroyed.
						RxUtil.DoAfter(1f, () => {
							image.color = PanelBuilder.DefaultColor;
							child.SetActive(true);
							Destroy(emptyParent);
							if (buttons != null) {
								foreach (var button in buttons) button.color = Color.grey;
							}
						});
					}

					tutorialIndex++;
				}
				else {
					ShowEnterFinger();
					Destroy(dialog);
				}

			});

			dialog = builder.Show();

			// Advances past text[0], which the builder already shows.
			tutorialIndex++;
		}

		void ShowEnterFinger()
		{
			// Points at the decide/start button position and goes into releasePool, so it
			// disappears with the lists or the character UI.
			releasePool.Add(UIUtil.ShowFinger(new Vector2(0, 110), new Vector2(0.5f, 0), 180));
		}

		void EnterChar()
		{
			// Removing the footer and nulling the field lets SetFooterUi rebuild it when a list
			// state is entered again.
			Destroy(footerUi);
			footerUi = null;
			
			var go = UIUtil.CreateEmpty("charUi", 0, 0);
			releasePool.Add(go);

			var gameObject = new ButtonBuilder();
			gameObject.SetImage("2d/image/system/icon_modoru01");
			gameObject.SetSizeBySprite();
			gameObject.SetParent(go);
			gameObject.SetOrigin(TextAnchor.LowerLeft);
			gameObject.SetPosition(10, 10);
			gameObject.SetAction(() => {
				states.Back();
			});
			gameObject.Show();

			gameObject = new ButtonBuilder();
			gameObject.SetImage("2d/image/system/icon_start");
			gameObject.SetSizeBySprite();
			gameObject.SetParent(go);
			gameObject.SetOrigin(TextAnchor.LowerCenter);
			gameObject.SetPosition(0, 10);
			// tex is decoded again here to obtain the stage data. On failure a dialog is shown,
			// and closing it steps back to the list.
			gameObject.SetAction(
				() => charId >= 0,
				() => {
					QrStageData data = null;
					if (TryReadQrStageImage(tex, ref data)) {
						GameStatus.ReadyToQrGameMode(data, charId, tex);
						Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Game, 0.15f);
					}
					else {
						CreateImportDialog(false, () => states.Back());
					}
				}
			);
			var button = gameObject.Show<Image>();
			button.ObserveEveryValueChanged(_ => charId >= 0)
				.Subscribe(active => {
					if (active) button.color = Color.white;
					else button.color = Color.grey;
				});

			var scrollController = UIUtil.CreateSelectCharList(0, go.transform);
			ScrollController sc = scrollController.GetComponentInChildren<ScrollController>();

			var page = 0;
			// Same settled-page filter as the tabs. A character id counts only if
			// SaveUtil.HasItem(..., 1) holds for its item; otherwise charId is -1.
			sc.UpdateAsObservable()
				.Where(_ => sc.page != page && sc.content.localPosition == Vector3.zero)
				.Subscribe(_ => {
					page = sc.page;
					var id = OdsData.GetCharIds()[sc.page - 1];
					if (SaveUtil.HasItem(Event.CharIdToItemId(id), 1)) charId = id;
					else charId = -1;
				});

			// At progress 0 closing this dialog advances the tutorial and shows the finger; at
			// progress 1 the finger is shown directly.
			if (Event.GetTutorialProgress() == 0) {
				var builder = new DialogBuilder(DialogType.NoButton);
				builder.SetText("キャラクターを選んで\nスタートボタンをおしたら\nゲームスタートです！");
				builder.SetOnDestroy(() => {
					Event.AdvanceTutorialProgress();
					ShowEnterFinger();
				});
				builder.Show();
			}
			else if (Event.GetTutorialProgress() == 1) {
				ShowEnterFinger();
			}
		}

		void UpdateChar()
		{
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");

				// リザルトかどうか
				var blackPanel = GameObject.Find("BlackPanel(Clone)");
				if (blackPanel != null) {
					Destroy(blackPanel);
					return;
				}

				states.Back();
			}
		}

		void ExitChar()
		{
			releasePool.Destroy();
		}

		bool TryReadQrStageImage(Texture2D tex)
		{
			QrStageData data = null;
			return TryReadQrStageImage(tex, ref data);
		}
		/// <summary>
		/// First tries the whole texture. Only when the size equals the importer's 856x676 output
		/// does it retry on the 512x512 region at (307,132).
		/// </summary>
		bool TryReadQrStageImage(Texture2D tex, ref QrStageData result)
		{
			if (TryReadQrStageImageOnce(tex, ref result)) return true;

			if (tex.width == 856 && tex.height == 676) {
				var newTex = TextureUtil.Crop(tex, 307, 132, 512, 512);
				if (TryReadQrStageImageOnce(newTex, ref result)) {
					return true;
				}
			}
			
			return false;
		}

		bool TryReadQrStageImageOnce(Texture2D tex, ref QrStageData data)
		{
			// data is created only after a string was read, so it stays null when no QR is found.
			// Exceptions from ImportFromBase64 are swallowed and reported as false.
			string source = QRCodeReader.ReadString(tex, true);
			if (source == null) return false;
			if (data == null) data = new QrStageData();

			try {
				if (data.ImportFromBase64(source)) {
					return true;
				}
			}
			catch { }
			return false;
		}

		void InitStates()
		{
			// The callback chooses handlers by tutorial progress: 2 or more gives the normal
			// private list, anything lower gives the tutorial flow.
			privateState = new State((s) => {
				if (Event.GetTutorialProgress() >= 2) {
					s.SetHandlers(EnterPrivate, UpdatePrivate, ExitPrivate);
				}
				else {
					s.SetHandlers(EnterTutorial, UpdateTutorial, ExitTutorial);
				}
			});
			externalState = new State((s) => {
				s.SetHandlers(EnterExternal, UpdateExternal, ExitExternal);
			});

			charState = new State((s) => {
				s.SetHandlers(EnterChar, UpdateChar, ExitChar);
			});

			// The manager starts in the private state.
			states = new StateManager(privateState);
		}
	}
}
