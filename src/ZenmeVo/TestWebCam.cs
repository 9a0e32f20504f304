/*
 * Test screen for the webcam wrapper. Start forces landscape, builds the UI, then opens device 0.
 * The UI has a preview RawImage that receives the camera feed and a photo RawImage for saved
 * shots. A button column in the lower right switches devices, opens a file browser on the image
 * folder, and saves full or cropped PNGs. Update passes each frame on to the webcam, and OnGUI
 * prints the device count and texture details.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	public class TestWebCam : MonoBehaviour
	{
		/// <summary>
		/// This object exists from construction, so the Dispose at the top of InitWebCam has an
		/// object to call even on the first run.
		/// </summary>
		WebCam webCam = new WebCam();

		/// <summary>表示用のRawImage</summary>
		RawImage	webcamView;

		/// <summary>撮影用のRawImage</summary>
		RawImage	photo;

		Button		button;

		void Start()
		{
			Util.SetLandscape();

			// InitUi has to run before InitWebCam, which connects the feed to webcamView, and
			// webcamView is only assigned in InitUi.
			InitUi();

			InitWebCam(0);
		}

		void InitUi()
		{
			Util.GetMainCanvas();

			// 1. カメラのワイプを配置
			var builder = new RawImageBuilder();
			builder.SetOrigin(TextAnchor.MiddleCenter);
			builder.SetPosition(0, 100);
			webcamView = builder.Show<RawImage>();

			// 2. 撮影したイメージを表示するRawImageを配置
			builder = new RawImageBuilder();
			builder.SetOrigin(TextAnchor.LowerCenter);
			builder.SetSize(256, 256);
			photo = builder.Show<RawImage>();


			// 3
			ButtonBuilder.SetDefaultSize(100, 100);
			ButtonBuilder buttonBuilder;

			var groupBuilder = new LayoutGroupBuilder(LayoutGroupType.Vertical);
			groupBuilder.SetPosition(-5, -20);
			groupBuilder.SetOrigin(TextAnchor.LowerRight);
			groupBuilder.SetChildAlignment(TextAnchor.LowerLeft);
			groupBuilder.SetFitMode(ContentSizeFitter.FitMode.PreferredSize, ContentSizeFitter.FitMode.PreferredSize);
			var vertical = groupBuilder.Show();

			buttonBuilder = new ButtonBuilder();
			buttonBuilder.SetParent(vertical);
			buttonBuilder.SetLabel("Change\nDevice");
			buttonBuilder.SetAction(()=>
			                        {
											// Lists the device names, and choosing one reopens the
											// camera at that index through InitWebCam.
											UIUtil.OpenTextList(WebCam.GetDeviceNames(), (index, label)=>
			                            	{
												InitWebCam(index);
											}, 1, true);
			                        });
			buttonBuilder.Show();

			buttonBuilder.SetLabel("Filer");
			buttonBuilder.SetAction(()=>
	        {
                Singleton<Filer>.Instance.Open(AppPath.GetImageDirectory(), null);
	        });
			buttonBuilder.Show();

			buttonBuilder.SetLabel("Shot");
			buttonBuilder.SetAction(()=>
			{
				// The millisecond timestamp in the name keeps repeated shots from overwriting each
				// other.
				string path = AppPath.GetImagePath("photo" + TimeUtil.NowToString("yyyyMMddHHmmssfff")+".png");
				// The photo view is reloaded from disk only when the save reports success.
				if(webCam.SaveToPng(path))
				{
					photo.texture = FileUtil.LoadPng(path);
				}
			});
			buttonBuilder.Show();

			buttonBuilder.SetLabel("Shot2");
			buttonBuilder.SetAction(()=>
			{
				// This always writes the same file, so each Shot2 replaces the previous crop.
				string path = AppPath.GetImagePath("100x100.png");
				if(webCam.SaveToPng(path, 10, 80, 400, 200))
				{
					photo.texture = FileUtil.LoadPng(path);
					TextureUtil.ResizeToTextureSize(photo);
				}
			});
			buttonBuilder.Show();
		}

		void InitWebCam(int index)
		{
			// Order matters here: dispose the current camera, then init, connect and play the
			// chosen device.
			webCam.Dispose();
			webCam.Init(index);
			webCam.ConnectImage(webcamView);
			webCam.Play();
		}

		void Update()
		{
			webCam.Update();
		}

		void OnGUI()
		{
			var drawer		= LinearLayoutDrawer.Create(1f, 1f);
			drawer.DrawStringf("devices:{0}", WebCamTexture.devices.Length);

			// Rotation, mirroring and size lines appear only once the camera reports
			// initialization, while the block below needs only a non-null texture.
			if(webCam.IsInitialized())
			{
				LinearLayoutDrawer.SetColor(Color.green);

				drawer.DrawString("videoRotationAngle:"	+ webCam.Texture.videoRotationAngle);
				drawer.DrawString("videoVerticalMirroed:"	+ webCam.Texture.videoVerticallyMirrored);
				drawer.DrawString("wh:" + webCam.Texture.width + "," + webCam.Texture.height);
				drawer.DrawString("request wh:"+ webCam.Texture.requestedWidth + ","+ webCam.Texture.requestedHeight);
			}

			if(webCam.Texture != null)
			{
				var t = webCam.Texture;

				drawer.DrawStringf("webcamTexture:{0}", t);
				drawer.DrawStringf("webcamTexture dev:{0}", t.deviceName);
				drawer.DrawStringf("webcamTexture size:{0}, {1}", t.width, t.height);
				drawer.DrawStringf("webcamTexture req size:{0}, {1}", t.requestedWidth, t.requestedHeight);
			}
		}

	}
}
