/*
 * Runs a camera screen for making a sticker from a photo. It forces landscape orientation, builds
 * the on-screen message, a coloured frame, the live camera image, a hidden photo preview and the
 * capture and back buttons, and starts the camera last. Each frame Update handles Escape and
 * refits the frame whenever the camera view size changes. A capture saves a PNG to the sticker
 * path and asks for confirmation; accepting releases the camera and moves on. While tutorial
 * progress is 1, a guiding finger is shown and leaving through the back button is blocked.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class OriginalStickerMakingScene : MonoBehaviour
    {
        // カメラ
        private WebCam webCam;
        
        // Webカメラ
        private RawImage webCamView;

        // 写真
        private RawImage photo;

        // Webカメラ描画場所
        private Image webCamViewFrame;

        // 最終更新時のサイズ
        private Vector2 lastWebCamViewSize;

        /// <summary>
        /// Awake runs before Start, so orientation is already landscape when the UI is laid out.
        /// </summary>
        private void Awake()
        {
            Util.SetLandscape();
        }

        // Use this for initialization
        void Start()
        {
            // BGM再生
            Singleton<SoundManager>.Instance.PlayBgm("sound/bgm_edit");

            // 「枠内にあわせて撮影してください」を表示
            var message = new TextBuilder((string)null);
            message.SetText("枠内にあわせて撮影してください");
            message.SetOrigin(TextAnchor.UpperCenter);
            message.SetAlinment(TextAnchor.UpperCenter);
            message.SetPosition(0f, -48f);
            message.SetFontSize(32);
            message.Show();

            // Webカメラ描画場所を表示
            var webCamViewFrameBuilder = new ImageBuilder((GameObject)null);
            webCamViewFrameBuilder.SetColor(Util.GetColor(250, 210, 225, 255));
            webCamViewFrameBuilder.SetOrigin(TextAnchor.MiddleCenter);
            webCamViewFrameBuilder.SetPosition(0f, 0f);
            webCamViewFrameBuilder.SetSize(2f, 2f);
            // The x anchors span 0 to 1, so the frame's width follows its parent; UpdateWebcam
            // later sets only its height and position.
            webCamViewFrameBuilder.SetAnchorMin(0f, -1f);
            webCamViewFrameBuilder.SetAnchorMax(1f, -1f);
            webCamViewFrame = webCamViewFrameBuilder.Show<Image>();

            var rect = webCamViewFrame.transform as RectTransform;

            // Webカメラを表示
            var webCamViewBuilder = new RawImageBuilder((GameObject)null);
            webCamViewBuilder.SetOrigin(TextAnchor.MiddleCenter);
            webCamViewBuilder.SetPosition(0f, 0f);
            webCamViewBuilder.SetSize(2f, 2f);
            // This RawImage is created before InitWebCam, which binds the camera to it, so Start
            // must build it first.
            webCamView = webCamViewBuilder.Show<RawImage>();

            // 写真描画場所を表示
            var photoBuilder = new RawImageBuilder((GameObject)null);
            photoBuilder.SetOrigin(TextAnchor.MiddleCenter);
            photoBuilder.SetPosition(0f, 128f);
            photoBuilder.SetSize(256f, 256f);
            photo = photoBuilder.Show<RawImage>();
            // The preview stays hidden until a capture succeeds.
            photo.gameObject.SetActive(false);

            var buttonBuilder = new ButtonBuilder();
            buttonBuilder.SetImage("2d/image/system/icon_satsuei_00");
            buttonBuilder.SetSizeBySprite();
            buttonBuilder.SetOrigin(TextAnchor.LowerRight);
            buttonBuilder.SetPosition(-10, 10);
            buttonBuilder.SetSound("sound/se_satuei");
            buttonBuilder.SetAction(() =>
                {
                    // 指を消す
                    var finger = GameObject.Find("finger");
                    // The finger is hidden while the dialog is open; the same reference is
                    // captured by the No and cancel handlers so they can show it again.
                    if (finger != null)
                    {
                        finger.SetActive(false);
                    }

                    // The PNG is saved to this path and then loaded back from the same file to
                    // fill the preview.
                    var path = AppPath.GetOriginalStickerPath();

                    // 写真を撮る
                    if (webCam.SaveToPng(path))
                    {
                        // 写真を描画
                        photo.texture = FileUtil.LoadPng(path);

                        // ダイアログ表示
                        var dlg = new DialogBuilder(DialogType.YesNo);
                        dlg.SetText("この写真をステッカーにしますか？");
                        dlg.SetBg(new Color(0f, 0f, 0f, 0.8f), true);
                        dlg.SetPosition(0f, -128f);
                        // Yes shows a completion dialog, and all follow-up work waits until that
                        // dialog is destroyed.
                        dlg.SetButtonListener(0, () =>
                        {
                            var dlg2 = new DialogBuilder(DialogType.Ok);
                            dlg2.SetText("ステッカーを作成しました。");
                            dlg2.SetBg(new Color(0f, 0f, 0f, 0.8f), true);
                            dlg2.SetPosition(0f, -128f);
                            dlg2.SetOnDestroy(() =>
                            {
                                // パネル生成（ボタン無効化用）
                                var pb = new PanelBuilder();
                                // The dark panel blocks input to the buttons while the scene is
                                // left; Update's Escape handling destroys it if it is found by
                                // name.
                                pb.SetColor(new Color(0f, 0f, 0f, 0.8f));
                                pb.Show();
                                
                                photo.gameObject.SetActive(false);

                                // Releasing the camera here sets webCam to null, which makes
                                // UpdateWebcam return early from then on.
                                Dispose();

                                // チュートリアル中の場合はダイアログ表示
                                if (Event.GetTutorialProgress() == 1)
                                {
                                    // In the tutorial the next scene is loaded only from this
                                    // dialog's cancel callback, so it waits for the player to
                                    // dismiss it.
                                    var dlg3 = new DialogBuilder(DialogType.NoButton);
                                    dlg3.SetText("オリジナルステッカーができました！\n次はステージを作成しましょう！");
                                    dlg3.SetOnCancel(() =>
                                    {
                                        // 次の画面へ遷移
                                        GoNextScene();
                                    });
                                    dlg3.Show();
                                }
                                else
                                {
                                    // 次の画面へ遷移
                                    GoNextScene();
                                }
                            });
                            dlg2.Show();

                            // ダイアログを最前面にする
                            photo.rectTransform.SetAsLastSibling();
                        });
                        // No and cancel both hide the preview and bring the finger back; the
                        // camera keeps running, so another photo can be taken.
                        dlg.SetButtonListener(1, () =>
                        {
                            photo.gameObject.SetActive(false);

                            // 指を出す
                            if (finger != null)
                            {
                                finger.SetActive(true);
                            }
                        });
                        dlg.SetOnCancel(() => {
                            photo.gameObject.SetActive(false);

                            // 指を出す
                            if (finger != null)
                            {
                                finger.SetActive(true);
                            }
                        });
                        dlg.Show();

                        // ダイアログを最前面にする
                        photo.rectTransform.SetAsLastSibling();

                        // The preview is shown only after the dialog exists and the preview has
                        // been moved to the end of the sibling order.
                        photo.gameObject.SetActive(true);
                    }
                });
            // The returned object is kept so the tutorial finger can be placed relative to the
            // capture button.
            var buttonGameObject = buttonBuilder.Show();

            // 戻るボタンを表示
            buttonBuilder = new ButtonBuilder();
            buttonBuilder.SetImage("2d/image/system/icon_back");
            buttonBuilder.SetSizeBySprite();
            buttonBuilder.SetOrigin(TextAnchor.LowerLeft);
            buttonBuilder.SetPosition(10, 10);
            buttonBuilder.SetAction(() =>
                {
                    BackScene();
                });
            buttonBuilder.Show();

            // チュートリアル表示
            if (Event.GetTutorialProgress() == 1)
            {
                var pos = new Vector2(0f, -10f);
                var pivot = new Vector2(0.5f, 1f);
                // The finger sits 10 units below the capture button, with a top-centre pivot and a
                // 180-degree turn.
                UIUtil.ShowFinger(pos, pivot, 180f, buttonGameObject.transform);
            }

            // Webカメラを描画
            InitWebCam();
        }

        /// <summary>
        /// Webカメラを描画
        /// </summary>
        private void InitWebCam()
        {
            // カメラを初期化
            webCam = new WebCam();
            // The camera is initialised, bound to webCamView and then played; UpdateWebcam does
            // nothing until IsInitialized reports true.
            webCam.Init(0);
            webCam.ConnectImage(webCamView);
            webCam.Play();
        }

        // Update is called once per frame
        void Update()
        {
            // キーが押された場合
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // When an object named BlackPanel(Clone) is found, Escape only destroys it and
                // stays on this scene; otherwise it goes through BackScene, which in the tutorial
                // shows a dialog instead.
                Singleton<SoundManager>.Instance.PlaySe("sound/se_cancel");

                // 写真が描画されていたら消す
                if (photo != null)
                {
                    photo.gameObject.SetActive(false);
                }

                // パネルが生成されている場合は戻るボタン禁止
                var panel = GameObject.Find("BlackPanel(Clone)");
                if (panel != null)
                {
                    // パネルを削除
                    Destroy(panel);
                }
                else
                {
                    // シーン遷移
                    BackScene();
                }
            }

            // Webカメラ更新
            UpdateWebcam();
        }

        /// <summary>
        /// Webカメラ更新
        /// </summary>
        private void UpdateWebcam()
        {
            // webCam is null before InitWebCam runs and after Dispose.
            if (webCam == null)
            {
                return;
            }

            if (!webCam.IsInitialized())
            {
                return;
            }

            webCam.Update();

            // Because lastWebCamViewSize starts at zero, the first non-zero size always triggers a
            // layout. For example, a view height of 480 gives a frame height of 544, placed at the
            // view's local x and y.
            var size = webCam.GetViewSize();

            // サイズが変わった場合再計算
            if (size != this.lastWebCamViewSize)
            {
                // 枠サイズを計算
                UIUtil.SetUiSize(webCamViewFrame, -1f, webCam.GetViewHeight() + 64f);

                // 枠の座標を計算
                UIUtil.SetUiLocalPosition(webCamViewFrame, webCam.GetViewLocalX(), webCam.GetViewLocalY());
            }

            // The stored size comes from a fresh GetViewSize call made after this frame's camera
            // update.
            this.lastWebCamViewSize = webCam.GetViewSize();
        }

        /// <summary>
        /// 前の画面へ戻る
        /// </summary>
        private void BackScene()
        {
            // In the tutorial the back action does not leave the scene; it hides the finger, shows
            // a hint and restores the finger when the hint is destroyed.
            if (Event.GetTutorialProgress() == 1)
            {
                // 指を消す
                var finger = GameObject.Find("finger");
                if (finger != null)
                {
                    finger.SetActive(false);
                }

                var dlg = new DialogBuilder(DialogType.NoButton);
                dlg.SetText("今回は試しに写真を撮って\nステッカーを作ってみましょう！");
                dlg.SetOnDestroy(() =>
                    {
                        // 指を出す
                        if (finger != null)
                        {
                            finger.SetActive(true);
                        }
                    });
                dlg.Show();
            }
            else
            {
                // パネル生成（ボタン無効化用）
                var pb = new PanelBuilder();
                pb.SetColor(new Color(0f, 0f, 0f, 0.8f));
                pb.Show();

                // The camera is released before the scene load is requested.
                Dispose();

                Singleton<SceneLoader>.Instance.LoadScene(UnityScene.StageEditMode, 0.15f);
            }
        }

        /// <summary>
        /// 次の画面へ遷移
        /// </summary>
        private void GoNextScene()
        {
            // LoadNextScene returns false when it does not load a scene, and the edit game scene
            // is used in that case.
            if (!Singleton<SceneLoader>.Instance.LoadNextScene())
            {
                Singleton<SceneLoader>.Instance.LoadScene(UnityScene.EditGame);
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        private void Dispose()
        {
            // The null check and the reset below make repeated calls harmless. Dispose is reached
            // both from the sticker-complete path and from BackScene.
            if (webCam == null)
            {
                return;
            }

            webCam.Dispose();
            webCam = null;
        }
    }
}
