/*
 * Shows a live camera feed in landscape and feeds each camera frame to a QrStageImageImporter
 * until a save dialog opens. The shot button is enabled only while the importer reports it can
 * import. Pressing it opens a yes/no dialog showing the importer's texture. Yes stores that
 * texture as a PNG in the external sequentially numbered file store, then returns to the QR mode
 * scene. Guide corner marks are rebuilt whenever the camera's view size changes. Every exit path
 * (back button, Escape, saving) disposes the camera.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;

namespace ZenmeVo
{
  public class QrStageImportScene : MonoBehaviour
  {
    /// <summary>
    /// Set to null by Dispose; every per-frame method checks for null first, so Update stays
    /// harmless after the camera is released.
    /// </summary>
    WebCam webCam;
    RawImage webCamView;
    RawImage photo;
    Vector2 lastWebCamViewSize;
    Image webCamViewFrame;
    SequentiallyNumberedFile snf;
    /// <summary>
    /// True from the moment the save dialog opens until it is destroyed; TestImport skips while it
    /// is set, so the importer gets no new frames behind the dialog.
    /// </summary>
    bool isRunningSaveDialog = false;
    QrStageImageImporter importer = new QrStageImageImporter();
    GameObject guideImage;
    void Awake () {
      Util.SetLandscape();
    }
    void Start () {
      SoundManager.Instance.PlayBgm("sound/bgm_play", true);
      snf = FileUtil.CreateExternalQrFileManager();
      importer.SetScaleSize(856, 676);
      InitUi();
      InitWebCam();
    }
    void InitUi () {
      new TextBuilder()
        .SetText("ステッカーとQRコードを枠内にあわせてください")
        .SetOrigin(TextAnchor.UpperCenter)
        .SetAlinment(TextAnchor.UpperCenter)
        .SetPosition(0, -48)
        .SetFontSize(32)
        .Show();

      // Starts as a 2x2 stretched bar; UpdateWebcam and CreateGuideImage resize it to the view
      // height plus 64, leaving a 32-unit border above and below the centred camera view.
      webCamViewFrame = new ImageBuilder()
        .SetColor("#FAD2E1".ToColor())
        .SetOrigin(TextAnchor.MiddleCenter)
        .SetPosition(0, 0)
        .SetSize(2, 2)
        .SetAnchorMin(0f, -1f)
        .SetAnchorMax(1f, -1f)
        .Show<Image>();

      webCamView = new RawImageBuilder()
        .SetOrigin(TextAnchor.MiddleCenter)
        .SetPosition(0f, 0f)
        .Show<RawImage>();

      photo = new RawImageBuilder()
        .SetOrigin(TextAnchor.MiddleCenter)
        .SetPosition(0f, 128f)
        .SetSize(256, 256)
        .Show<RawImage>();
      photo.gameObject.SetActive(false);

      var shotButton = new ButtonBuilder()
        .SetImage("2d/image/system/icon_satsuei_00")
        .SetSizeBySprite()
        .SetOrigin(TextAnchor.LowerRight)
        .SetPosition(-10, 10)
        .SetSound("sound/se_satuei")
        .SetPressAction((i, time) => {
          CreateSaveDialog();
        })
        .SetAction(() => {})
        .Show<Button>();

      // Polls CanImport every frame, so the button follows the importer's state without explicit
      // notifications.
      shotButton
        .ObserveEveryValueChanged(_ => importer.CanImport())
        .Subscribe(canImport => {
          shotButton.interactable = canImport;
        });

      new ButtonBuilder()
        .SetImage("2d/image/system/icon_back")
        .SetSizeBySprite()
        .SetOrigin(TextAnchor.LowerLeft)
        .SetPosition(10, 10)
        .SetAction(() => {
          SceneLoader.Instance.LoadScene(UnityScene.QrMode);
          // Releases the camera after the scene load is requested.
          Dispose();
        })
        .Show();
    }

    GameObject CreateSaveDialog () {
      SoundManager.Instance.PlaySe("sound/se_satuei");
      // Captured once; the Yes listener encodes this same texture, not a later frame.
      var tex = importer.GetTexture();
      var image = new RawImageBuilder()
        .SetTexture(tex)
        .SetSizeByTexture(300, 300)
        .SetPosition(0, 200);

      isRunningSaveDialog = true;

      return new DialogBuilder(DialogType.YesNo)
        .SetPosition(0, -64)
        .SetText("保存しますか？")
        .SetBg(new Color(0f, 0f, 0f, 0.8f))
        .SetChild(image)
        .SetButtonListener(0, () => {
          // Appends the PNG as the last file, then calls RenameAll on the store before leaving.
          snf.AddFileToLast(tex.EncodeToPNG());
          snf.RenameAll();
          SceneLoader.Instance.LoadScene(UnityScene.QrMode);
          Dispose();
        })
        .SetOnDestroy(() => {
          isRunningSaveDialog = false;
        })
        .Show();
    }

    void InitWebCam () {
      webCam = new WebCam();
      webCam.Init(0);
      webCam.ConnectImage(webCamView);
      webCam.Play();
    }

    void Update () {
      if (Input.GetKeyDown(KeyCode.Escape)) {
        SoundManager.Instance.PlaySe("sound/se_cancel");
        // Escape first closes an open dialog, found by its clone name; only when none is open does
        // it leave the scene.
        var dialog = GameObject.Find("BlackPanel(Clone)");
        if (dialog != null) {
          Destroy(dialog);
        } else {
          SceneLoader.Instance.LoadScene(UnityScene.QrMode);
          Dispose();
        }
      }

      // UpdateWebcam runs before UpdateGuideImage, so a view-size change destroys the old guide
      // and a new one is built in the same frame.
      UpdateWebcam();
      UpdateGuideImage();
      TestImport();
    }

    void UpdateWebcam () {
      if (webCam == null) {
        return;
      }

      if (!webCam.IsInitialized()) {
        return;
      }

      webCam.Update();
      var viewSize = webCam.GetViewSize();
      // Compared against the previous frame's size; on a change the frame is moved and resized,
      // and the guide is dropped so it is rebuilt at the new size.
      if (viewSize != lastWebCamViewSize) {
        UIUtil.SetUiSize(webCamViewFrame, -1f, webCam.GetViewHeight() + 64);
        UIUtil.SetUiLocalPosition(webCamViewFrame, webCam.GetViewLocalX(), webCam.GetViewLocalY());
        DisposeGuidImage();
      }
      lastWebCamViewSize = webCam.GetViewSize();
    }

    void UpdateGuideImage () {
      if (webCam == null) {
        return;
      }

      if (!webCam.IsInitialized()) {
        return;
      }

      if (guideImage != null) {
        return;
      }

      guideImage = CreateGuideImage();
    }

    void DisposeGuidImage () {
      if (guideImage == null) {
        return;
      }

      Destroy(guideImage);
      guideImage = null;
    }

    /// <summary>
    /// Sets the importer's crop, then fits GameConst.StageQrImageSize inside the view minus the
    /// crop. Example: texture width 1280 and view width 640 give 32*1280/640 = 64, subtracted from
    /// the view's shorter side.
    /// </summary>
    GameObject CreateGuideImage () {
      importer.SetOriginalSize(webCam.Texture.width, webCam.Texture.height);
      importer.SetCrop(32);

      var cropPixelSize = 32 * webCam.Texture.width / webCam.GetViewWidth();
      var displaySize = new Vector2(webCam.GetViewWidth(), webCam.GetViewHeight());
      if (displaySize.x < displaySize.y) {
        displaySize.x -= cropPixelSize;
      } else {
        displaySize.y -= cropPixelSize;
      }

      var imageSizeAspect = Util.CalcInscribedSize(GameConst.StageQrImageSize, displaySize);

      var parent = new EmptyBuilder()
        .SetSize(imageSizeAspect.x, imageSizeAspect.y)
        .SetPosition(webCam.GetViewLocalX(), webCam.GetViewLocalY())
        .Show();
      // One builder is reused for all four corner marks; each Show creates another copy with the
      // current origin, scale and position.
      var builder = new ImageBuilder("2d/image/system/shojun", -1, false)
        .SetParent(parent)
        .SetSizeBySprite()
        .SetOrigin(TextAnchor.LowerLeft)
        .SetScale(1f, 1f);
      builder.Show();

      // A negative scale mirrors the sprite, and the offset by the sprite width or height keeps
      // the mirrored copy inside its corner.
      builder
        .SetOrigin(TextAnchor.LowerRight)
        .SetScale(-1, 1)
        .SetPosition(-builder.GetWidth(), 0);
      builder.Show();

      builder
        .SetOrigin(TextAnchor.UpperLeft)
        .SetScale(1, -1)
        .SetPosition(0, builder.GetHeight());
      builder.Show();

      builder
        .SetOrigin(TextAnchor.UpperRight)
        .SetScale(-1, -1)
        .SetPosition(-builder.GetWidth(), builder.GetHeight());
      builder.Show();

      // With its horizontal anchors spread from 0 to 1, a zero width delta makes the frame span
      // the full parent width.
      var frameTransform = webCamViewFrame.transform as RectTransform;
      if (frameTransform != null) {
        frameTransform.sizeDelta = new Vector2(0f, webCam.GetViewHeight() + 64);
      }

      return parent;
    }

    void TestImport () {
      if (webCam == null) {
        return;      
      }

      if (!webCam.IsInitialized()) {
        return;
      }

      if (isRunningSaveDialog) {
        return;      
      }

      // Skips frames until the camera texture reports a positive width.
      if (webCam.Texture.width <= 0) {
        return;
      }

      // Set, Adjust and Test are called in this order on every eligible frame.
      importer.Set(webCam.Texture.GetPixels32());
      importer.Adjust();
      importer.Test();
    }

    /// <summary>
    /// Safe to call repeatedly; only the first call disposes the camera.
    /// </summary>
    void Dispose () {
      if (webCam == null) {
        return;
      }

      webCam.Dispose();
      webCam = null;
    }
  }
}
