/*
 * Reads QR codes from a webcam. Start finds named UI components and plays the webcam into the view
 * image, and each Update decodes the current webcam texture into a text field. The button decodes
 * a pixel snapshot; if that yields a string, it saves the snapshot as PNG, reloads it into the
 * capture image and decodes the loaded texture into a second field.
 */
using UnityEngine;
using UnityEngine.UI;

using Game = ZenmeVo;

namespace ZenmeVo {

	public class TestQrWebCam : MonoBehaviour {

		private WebCam webCam;
		private RawImage webcamView;
		private InputField inputField;
		private Button button;

		private InputField captureInputField;
		private RawImage captureImage;


		// Use this for initialization
		void Start() {
			// Looked up by these GameObject names, so the scene must contain objects named this
			// way.
			webcamView = Util.FindComponent<RawImage>("WebcamView");
			inputField = Util.FindComponent<InputField>("InputField");
			button = Util.FindComponent<Button>("Button");

			captureInputField = Util.FindComponent<InputField>("CaptureInputField");
			captureImage = Util.FindComponent<RawImage>("CaptureImage");

			InitWebCam();

			button.onClick.AddListener(() => {
				// The snapshot's pixels, width and height feed both decoding and PNG encoding;
				// SetPixels32 needs the pixel count to equal w × h.
				var colors = webCam.GetPixels();
				var w = webCam.GetWitdh();
				var h = webCam.GetHeight();
				var s = QRCodeReader.ReadString(colors, w, h);
				if(s != null) {
					// Every successful capture overwrites the same photo.png.
					var path = AppPath.GetImagePath("photo.png");
					var data = this.Color32ToPng(colors, w, h);
					System.IO.File.WriteAllBytes(path, data);
					captureImage.texture = FileUtil.LoadPng(path);
					captureInputField.text = QRCodeReader.ReadString(captureImage.texture as Texture2D);
				}
			});
		}//Start
		/// <summary>
		/// Builds an ARGB32 texture without mipmaps, uploads it with Apply, then encodes it as PNG.
		/// </summary>
		byte[] Color32ToPng(Color32[] colors, int w, int h) {
			var tex = new Texture2D(w, h, TextureFormat.ARGB32, false);
			tex.SetPixels32(colors);
			tex.Apply();
			return tex.EncodeToPNG();
		}

		void InitWebCam() {
			this.webCam = new WebCam();
			this.webCam.Init();
			this.webCam.ConnectImage(webcamView);
			this.webCam.Play();
		}//InitWebCam

		// Update is called once per frame
		void Update() {
			this.webCam.Update();

			// Decodes on every frame, and the field is overwritten with whatever string the reader
			// returns.
			var s = QRCodeReader.ReadString(this.webCam.Texture);
			this.inputField.text = s;
		}//Update

		void OnGUI() {
			var drawer = LinearLayoutDrawer.Create(1f, 1f);

			if(webCam.IsInitialized()) {
				LinearLayoutDrawer.SetColor(Color.green);
				drawer.DrawString("videoRotationAngle:" + this.webCam.Texture.videoRotationAngle);
				drawer.DrawString("videoVerticalMirroed:" + this.webCam.Texture.videoVerticallyMirrored);
				drawer.DrawString("wh:" + this.webCam.Texture.width + "," + this.webCam.Texture.height);
				drawer.DrawString("request wh:" + this.webCam.Texture.requestedWidth + "," + this.webCam.Texture.requestedHeight);
			}
		}

	}//TestQrWebCam

}//ZenmeVo
