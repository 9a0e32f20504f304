/*
 * A Unity test screen that moves between three states. State 0 browses saved PNG images, decodes
 * the QR text in the current one, and offers share, delete, list and paging buttons. State 1 shows
 * a live webcam preview and marks each frame by whether a QR code can be read from it. State 2
 * asks whether to save the frame. StateManager runs each state's Enter/Update/Exit handlers, and
 * OnGUI draws per-state debug text. The states share releasePool for their UI objects, the webcam
 * frame fields for handing a frame from state 1 to the save dialog, and imageFileInfos with page
 * to choose the image shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using System.Linq;
using System;
using System.IO;
using Anchan828;
using ZeroFormatter;

namespace ZenmeVo {
	public class TestQrPhotoShare : MonoBehaviour {

		/// <summary>
		/// Zero-based index into imageFileInfos, clamped by ClipPage after every directory rescan.
		/// </summary>
		int page = 0;//表示番号
		RawImage qrImage = null;
		Text footerText = null;
		Text qrDataInfo = null;
		FileInfo currentFileInfo = null;
		RawImage cameraViewImage = null;
		/// <summary>
		/// Gathers every UI object created in Enter0 or Enter1 so that Exit0 or Exit1 can destroy
		/// them all with one call.
		/// </summary>
		ObjectDestruction releasePool = new ObjectDestruction();
		WebCam webCam = null;
		Text webCamState = null;
		/// <summary>
		/// Latest webcam frame and its size, written by Update1 each frame and read by the capture
		/// button and the save dialog.
		/// </summary>
		Color32[] webCamColors = null;
		int webCamWidth = 0;
		int webCamHeight = 0;
		FileInfo[] imageFileInfos = null;
		StateManager states = null;
		State state0 = null;
		State state1 = null;
		State state2 = null;

		void Start() {
			InitStates();
		}
		void Update() {
			states.Update();
		}
		void OnGUI() {
			if(states.Current == state0) {
				OnGui0();
			} else if(states.Current == state1) {
				OnGui1();
			}
		}
		void Enter0() {
			FileUtil.CreateImageFileDirectory();

			UpdateImageFileInfos();

			footerText = new TextBuilder("Load File Path")
				.SetOrigin(TextAnchor.LowerRight)
				.SetColor(Color.green)
				.SetFontSize(12)
				.SetAlinment(TextAnchor.MiddleRight)
				.Show<Text>();

			releasePool.Add(footerText);

			qrDataInfo = new TextBuilder("data")
				.SetOrigin(TextAnchor.LowerCenter)
				.SetPosition(0, 50)
				.SetSize(300f, 150)
				.SetColor(Color.white)
				.SetFontSize(20)
				.SetAlinment(TextAnchor.MiddleCenter)
				.Show<Text>();

			// Truncate plus Wrap keeps long decoded QR text inside the 300x150 box.
			qrDataInfo.verticalOverflow = VerticalWrapMode.Truncate;
			qrDataInfo.horizontalOverflow = HorizontalWrapMode.Wrap;

			releasePool.Add(qrDataInfo);

			qrImage = new RawImageBuilder().SetSize(400f, 400f).Show<RawImage>();
			// If the builder gives no image, the state is entered without buttons or an initial
			// image load.
			if(qrImage == null) {
				return;
			}
			releasePool.Add(qrImage);

			// Buttons are offset from the upper-right corner. Tracing px/py gives 撮影 (-10,-10),
			// シェア (-10,-120), 削除 (-120,-120), 画像一覧 (-10,-230), ← (-120,-340) and → (-10,-340).
			int px = -10;
			int py = -10;
			
			var button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.UpperRight);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("撮影");
			button.SetAction(() => {
				states.Change(state1);
			});

			releasePool.Add(button.Show());

			py -= 110;

			button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.UpperRight);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("シェア");
			button.SetAction(() => {
				var path = GetCurrentImagePath();
				if (path != null) {
					SocialConnector.Share("Share Image", null, path);
				}
			});

			releasePool.Add(button.Show());

			px -= 110;

			button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.UpperRight);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("削除");
			button.SetAction(() => {
				// After a successful delete, the rescan clamps page to the shorter list and the
				// image at that page is reloaded.
				if (FileUtil.DeleteFile(GetCurrentImagePath())) {
					UpdateImageFileInfos();
					UpdateImage();
				}
			});

			releasePool.Add(button.Show());

			px = -10;
			py -= 110;

			button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.UpperRight);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("画像一覧");
			button.SetAction(() => {
				// Lists one entry per file index and labels each with its index and file name.
				// Picking an index shows that image only if the index is still valid.
				UIUtil.OpenDebugNumberList(Enumerable.Range(0, imageFileInfos.Length).ToArray(), (int i, int value) => {
					if (Util.IsValidIndex(imageFileInfos, i)) {
						page = i;
						UpdateImage(i);
					}

					return true;
				}, (int i, int value) => {
					return string.Format("{0} - {1}", i, imageFileInfos[i].Name);
				});
			});

			releasePool.Add(button.Show());

			px -= 110;
			py -= (100 + 10);

			button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.UpperRight);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("←");
			button.SetAutoClickByPress();

			button.SetAction(() => {
				// Stepping is bounded to 0..Length-1, the valid indices of the current list.
				page = Util.Decr(page, 0, imageFileInfos.Length - 1) ;
				UpdateImage(page);
			});
			releasePool.Add(button.Show());

			px += 110;

			button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.UpperRight);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("→");
			button.SetAutoClickByPress();

			button.SetAction(() => {
				page = Util.Incr(page, 0, imageFileInfos.Length-1);
				UpdateImage(page);
			});
			releasePool.Add(button.Show());

			UpdateImage();
		}
		void Update0() {
		}
		void Exit0() {
			// The pooled objects, including the image, are destroyed, so qrImage is cleared rather
			// than left pointing at a destroyed object.
			releasePool.Destroy();
			qrImage = null;
		}
		void OnGui0() {
			var layout = LinearLayoutDrawer.Create();
			// page is zero-based, so with 3 files the last image shows as "page:2/3".
			layout.DrawStringf("page:{0}/{1}", page, GetImageFileNumber());

			if(qrImage != null && qrImage.texture != null) {
				layout.DrawStringf("image size:{0},{1}", 
					qrImage.texture.width,
					qrImage.texture.height
				);
			}

			if(qrDataInfo != null && qrDataInfo.text != null) {
				layout.DrawStringf("qr data length:{0}", 
					qrDataInfo.text.Length
				);
			}

			if(currentFileInfo != null) {
				layout.DrawStringf("file size:{0}k ({1})", 
					currentFileInfo.Length/1024, currentFileInfo.Length
				);
				layout.DrawStringf("file creation time:{0}", 
					currentFileInfo.CreationTime.ToString("yyyy/MM/dd HH:mm:ss")
				);

			}
		}

		bool UpdateImage() {
			return UpdateImage(page);
		}

		/// <summary>
		/// Returns false and leaves the UI as it is when the list is empty, id is past the end, or
		/// the file no longer exists on disk.
		/// </summary>
		bool UpdateImage(int id) {
			if(imageFileInfos.Length <= 0) {
				return false;
			}
			
			if(imageFileInfos.Length <= id) {
				return false;
			}

			var fileInfo = imageFileInfos[id];
			if(!fileInfo.Exists) {
				return false;
			}

			var texture = FileUtil.LoadPng(fileInfo.FullName);
			// The previous texture is destroyed before the newly loaded one replaces it, so old
			// textures do not pile up while paging.
			if(qrImage.texture != null) {
				Destroy(qrImage.texture);
			}
			qrImage.texture = texture;
			// The decoded string is shown as is, including the case where no QR code is found in
			// the image.
			string text = QRCodeReader.ReadString(texture);
			qrDataInfo.text = text;
			footerText.text = fileInfo.FullName;
			currentFileInfo = fileInfo;

			return true;
		}

		/// <summary>
		/// Returns null when the list is empty or page is past the end. The share button checks for
		/// this; the delete button passes the result straight to DeleteFile.
		/// </summary>
		string GetCurrentImagePath() {
			var id = page;
			if (imageFileInfos.Length <= id) {
				return null;
			}
			return imageFileInfos[id].FullName;
		}

		void Enter1() {
			int px = -10;
			int py = -10;

			cameraViewImage = new RawImageBuilder().SetSize(640f, 640f).Show<RawImage>();
			releasePool.Add(cameraViewImage);

			webCam = new WebCam();
			webCam.Init();
			webCam.ConnectImage(cameraViewImage);
			webCam.Play();

			var button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.LowerLeft);
			button.SetPosition(px, py);
			button.SetSize(100, 100);
			button.SetLabel("戻る");
			button.SetAction(() => {
				states.Change(state0);
			});

			releasePool.Add(button.Show());

			button = new ButtonBuilder();
			button.SetOrigin(TextAnchor.LowerCenter);
			button.SetPosition(px, py);
			button.SetSize(200, 100);
			button.SetLabel("撮影");
			button.SetAction(() => {});

			var imageButton = button.Show<Button>();
			// The capture works on pointer down, not through the button's empty click action. It
			// decodes the latest frame again, so the dialog opens only if that frame holds a
			// readable QR code.
			imageButton
				.OnPointerDownAsObservable()
				.Subscribe(_ => {
					if(!CanTakeQrPhoto(webCamColors, webCamWidth, webCamHeight)) {
						return;
					}
					states.Change(state2, true);
				});

			releasePool.Add(imageButton);

			// Status label that Update1 rewrites every frame.
			webCamState = new TextBuilder().SetText(string.Empty).SetFontSize(32).SetOrigin(TextAnchor.UpperCenter).SetAlinment(TextAnchor.UpperCenter).Show<Text>();
			releasePool.Add(webCamState);
		}

		bool CanTakeQrPhoto(Color32[] colors, int w, int h) {
			string text = QRCodeReader.ReadString(colors, w, h);
			return text != null;
		}

		bool TakeQrPhoto(Color32[] colors, int w, int h) {
			// The name carries a timestamp down to milliseconds, so each save gets its own file
			// unless two fall in the same millisecond.
			string path = AppPath.GetImagePath("qr" + TimeUtil.NowToString("yyyyMMddHHmmssfff") + ".png");
			var pngBytes = Color32ToPng(colors, w, h);
			// Returns true unconditionally; a failed write surfaces as an exception from
			// File.WriteAllBytes.
			File.WriteAllBytes(path, pngBytes);
			return true;
		}

		byte[] Color32ToPng(Color32[] colors, int w, int h) {
			// colors must hold w*h pixels in the order SetPixels32 expects; Apply must run before
			// encoding so the pixels are uploaded.
			var texture = new Texture2D(w, h, TextureFormat.ARGB32, false);
			texture.SetPixels32(colors);
			texture.Apply();
			return texture.EncodeToPNG();
		}

		void Update1() {
			// Until the camera is ready the frame fields keep their previous values, which start
			// as null and 0.
			if(!webCam.IsInitialized()) {
				return;
			}
			webCam.Update();
			
			webCamColors = webCam.GetPixels();
			webCamWidth = webCam.GetWitdh();
			webCamHeight = webCam.GetHeight();
			
			// QR decoding runs on every frame while this state is active, to drive the OK / NOT OK
			// label.
			if(CanTakeQrPhoto(webCamColors, webCamWidth, webCamHeight)) {
				webCamState.text = "OK";
				webCamState.color = Color.red;
			} else {
				webCamState.text = "NOT OK";
				webCamState.color = Color.gray;
			}

		}
		void Exit1() {
			// The camera is released before the UI that displays it is destroyed.
			webCam.Dispose();
			releasePool.Destroy();
		}

		void OnGui1() {

			// Camera texture properties are drawn only once the camera reports it is initialized.
			var layout = LinearLayoutDrawer.Create(1f, 1f);
			if(webCam.IsInitialized()) {
				LinearLayoutDrawer.SetColor(Color.green);
				layout.DrawString("videoRotationAngle:" + webCam.Texture.videoRotationAngle);
				layout.DrawString("videoVerticalMirroed:" + webCam.Texture.videoVerticallyMirrored);
				layout.DrawString("wh:" + webCam.Texture.width + "," + webCam.Texture.height);
				layout.DrawString("request wh:" + webCam.Texture.requestedWidth + "," + webCam.Texture.requestedHeight);

			}
		}

		void Enter2() {
			// The yes listener at index 0 saves the shared frame fields as a PNG; the no listener
			// at index 1 does nothing.
			var builder = new DialogBuilder(DialogType.YesNo, true);
			builder.SetText("QRコードを保存しますか？");
			builder.SetButtonListener(0, () => {
				TakeQrPhoto(webCamColors, webCamWidth, webCamHeight);
			});

			builder.SetButtonListener(1, () => {});

			var go = builder.Show();
			// Whichever button closes the dialog, destroying its object switches back to the
			// camera state.
			go.OnDestroyAsObservable()
				.Subscribe(_ => {
					states.Change(state1, false, true);
				});
		}
		void Update2() {
		}
		void Exit2() {
		}

		/// <summary>
		/// Returns 0 before the first directory scan has filled the list.
		/// </summary>
		int GetImageFileNumber() {
			if(imageFileInfos == null) {
				return 0;
			}
			return imageFileInfos.Length;
		}

		void ClipPage() {
			page = Util.Clip(page, 0, imageFileInfos.Length-1);
		}

		/// <summary>
		/// Rescans the image directory for PNGs, then clamps page to the new count.
		/// </summary>
		void UpdateImageFileInfos() {
			imageFileInfos = FileUtil.GetFileInfos(AppPath.GetImageDirectory(), "*.png");
			ClipPage();
		}

		/// <summary>
		/// Called from Start. It binds each state to its handler trio, and the manager starts in
		/// state 0.
		/// </summary>
		public void InitStates() {
			state0 = new State(
				(IState s) => {
					s.SetHandlers(Enter0, Update0, Exit0);
				}
			);
			state1 = new State(
				(IState s) => {
					s.SetHandlers(Enter1, Update1, Exit1);
				}
			);
			state2 = new State(
				(IState s) => {
					s.SetHandlers(Enter2, Update2, Exit2);
				}
			);
			states = new StateManager(state0);

		}
	}
}
