/*
 * A test scene for stage QR codes. Fixed sample stage data is rendered into an offscreen texture
 * of 856×676. The texture is shown on screen and saved as a PNG in the cache. Buttons read a QR
 * string back from the saved PNG or a chosen file, decode it into stage data, and either show it
 * as JSON or start a game with it. A single-state `StateManager` drives setup, and leaving that
 * state destroys what `releasePool` holds.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using com.valmeto.lib.core;


namespace ZenmeVo
{
    public class TestStageQrRendering : MonoBehaviour
    {
        RawImage stageQrImage;
        Offscreen offscreen;
        readonly ObjectDestruction releasePool = new ObjectDestruction();
		/// <summary>
		/// Sample stage data that `ExportToOffscreen` renders into the QR image.
		/// </summary>
		QrStageData stageData = new QrStageData();
		/// <summary>
		/// The PNG that the decode and play buttons read. Image load replaces it with the chosen
		/// file's path.
		/// </summary>
		string pngPath;
		/// <summary>
		/// Offscreen pixel size. It also sets the on-screen image's aspect ratio and the offscreen
		/// orthographic size.
		/// </summary>
		int offscreenWidth = 856;
		int offscreenHeight = 676;
		
        void Start()
        {
            InitStates();
        }

        void Update()
        {
            UpdateStates();
        }

        void OnGUI()
        {
            if (states.Current == state0)
            {
                OnGui0();
            }
        }
        
        #region State states
        StateManager states;
        State state0;

        /// <summary>
        /// A single state, so `Enter0` runs once when the manager is created and `Exit0` runs on
        /// leaving it.
        /// </summary>
        void InitStates()
        {
            state0 = new State(s =>
            {
                s.SetHandlers(Enter0, Update0, Exit0);
            });

            states = new StateManager(state0);
        }

        void UpdateStates()
        {
            states.Update();
        }
        #endregion

        #region State0
        void Enter0()
        {
			pngPath = AppPath.GetCachePath("stage_qr.png");
			// Two cube groups whose weight arrays have the same shapes, {1,2} with {1,1} and {3}
			// with {1}.
			stageData.stageCubes = new int[][] { new int[] {1,2}, new int[] {3}};
			stageData.stageCubeWeights = new int[][] { new int[] {1,1}, new int[] {1}};
			stageData.SetSeed(1, 2, 3, 4);
            // The UI is built first because the offscreen callback writes into `stageQrImage`.
            InitUi();
			InitOffscreen();
        }
        void InitOffscreen()
        {
            // Any earlier offscreen is disposed first. The new one is built on the next frame.
            DisposeOffscreen();
            RxUtil.DoNextFrame(() =>
            {
                 offscreen = new Offscreen(offscreenWidth, offscreenHeight);

				  // Integer division gives half the pixel height, 338 for 676.
				  offscreen.OrthographicSize = offscreenHeight / 2;
				  stageData.ExportToOffscreen(offscreen);

				StartCoroutine(offscreen.CraeteTexture2dCoroutine(tex =>
				{
					stageQrImage.texture = tex;

					// The rendered texture is both displayed and written to `pngPath`, so the
					// decode and play buttons read this fresh image.
					TextureUtil.SaveToPngFile(tex, pngPath);
				}));
            });
        }

        void InitUi()
        {
            // Fits the 856×676 ratio within a maximum of 512 to size the preview image.
            var sizeToKeepRatioInfo = Util.CalcSameRatioSizeByMax(offscreenWidth, offscreenHeight, 512);
			stageQrImage = new RawImageBuilder()
			.SetOrigin(TextAnchor.MiddleLeft)
			.SetPosition(0, 200)
			.SetSize(sizeToKeepRatioInfo.x, sizeToKeepRatioInfo.y)
			.Show<RawImage>();
            
            var input = new InputFieldBuilder()
            .SetOrigin(TextAnchor.MiddleCenter)
            .SetPosition(0, -200)
            .SetSize(500, 300)
            .Show<InputField>();

            ButtonBuilder.SetDefaultSize(100, 100);

            var linear = new LayoutGroupBuilder(LayoutGroupType.Vertical)
                .SetPosition(-5, -5)
                .SetOrigin(TextAnchor.UpperRight)
                .SetChildAlignment(TextAnchor.UpperRight)
                .SetFitMode(ContentSizeFitter.FitMode.PreferredSize)
                .Show();
                
            var btnBuilder = new ButtonBuilder();

            btnBuilder.SetParent(linear);
            
            btnBuilder.SetLabel("更新")
            .SetAction(() =>
            {
                // Re-renders the current offscreen into the preview without saving a new PNG.
                StartCoroutine(offscreen.CraeteTexture2dCoroutine(tex =>
				{
					stageQrImage.texture = tex;
				}));
            })
            .Show();

            btnBuilder.SetLabel("オリジナル\nステッカー\n撮影")
            .SetAction(() =>
            {
                Singleton<SceneLoader>.Instance.SetNextSceneToCurrent();
                Singleton<SceneLoader>.Instance.LoadScene(UnityScene.OriginalStickerMaking);
            })
            .Show();
            
            btnBuilder.SetLabel("オリジナル\nステッカー\n削除")
            .SetAction(() =>
            {
               FileUtil.DeleteOriginalSticker();
            })
            .Show();

            btnBuilder.SetLabel("デコード")
            .SetAction(() =>
            {

				var tex = FileUtil.LoadPng(pngPath);
				var s = QRCodeReader.ReadString(tex, safely: false);

                if (s == null)
                {
					// A null result means no QR string was read from the image.
					input.text = "<error>";
                    return;
                }
                
                var stageJson = new QrStageData();
                stageJson.ImportFromBase64(s);
                input.text = Util.ToJson(stageJson);
            })
            .Show();

            btnBuilder.SetLabel("プレイ")
            .SetAction(() =>
            {

				var tex = FileUtil.LoadPng(pngPath);
                var s = QRCodeReader.ReadString(tex, safely: false);

                var sd = new QrStageData();
                sd.ImportFromBase64(s);
                GameStatus.ReadyToQrGameMode(sd);
                Singleton<SceneLoader>.Instance.LoadScene(UnityScene.Game);
            })
            .Show();

			btnBuilder.SetLabel("画像ロード")
            .SetAction(() => {
			 	// The chosen file becomes the new `pngPath`, so later decode and play presses use
			 	// it too.
			 	Singleton<Filer>.Instance.Open(new Color(0,0,0,0.9f), null, (path) =>
			 		{
						pngPath = path;

			 			var tex = FileUtil.LoadPng(pngPath);
			 			stageQrImage.texture = tex;

                       var s = QRCodeReader.ReadString(tex, safely: false);

		                if (s == null)
		                {
							input.text = "<error>";
		                    return;
		                }
		                
		                var stageJson = new QrStageData();
						
						try
						{
		                	stageJson.ImportFromBase64(s);
						}
						catch(System.Security.Cryptography.CryptographicException e)
						{
							input.text = "<decrypt error>:" + e.Message;
							return;
						}

		                input.text = Util.ToJson(stageJson);
			 		});
            })
            .Show();

			var text = new TextBuilder("LoadFilePath")
			.SetOrigin(TextAnchor.LowerRight)
			.SetColor(Color.green)
			.SetFontSize(12)
			.SetAlinment(TextAnchor.MiddleRight)
			.Show<Text>();

            // Refreshes the label every frame, so it always shows the current `pngPath`.
            text.gameObject.UpdateAsObservable().Subscribe(_ =>
            {
                text.text = pngPath;
            });
        }

        void Update0()
        {
        }

        void Exit0()
        {
            releasePool.Destroy();
        }
        
        void OnGui0()
        {
        }

        /// <summary>
        /// Nulls the field after disposing, so a repeat call does nothing.
        /// </summary>
        void DisposeOffscreen()
        {
            if(offscreen == null)
                return;

            offscreen.Dispose();
            offscreen = null;
        }

        #endregion
    }
}
