/*
 * Runs the loading screen. Start clears the transition, stops the music and places the cube at the
 * target's world position. It then makes sure the private QR folder holds a starter stage image
 * and removes temporary album photos and any leftover original sticker. Each frame the slider
 * mirrors CollectionLoader's progress, and once loading is complete the title scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
    /// <summary>
    /// LodingScene.
    /// </summary>
    public class LodingScene : MonoBehaviour
    {
        [SerializeField]
        Transform cube;

        [SerializeField]
        Slider slider;

        [SerializeField]
        Transform target;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            Transition.Instance.Clear();
            SoundManager.Instance.StopBgm();

            Vector3 posA;
            // target is converted from screen to world space through the main camera, and z is
            // zeroed so the cube sits on the z = 0 plane.
            posA = Camera.main.ScreenToWorldPoint(target.position);
            posA.z = 0f;
            cube.position = posA;

            // 用意しておくQR生成ステージデータの確認と生成
            var qrData = FileUtil.CreatePrivateQrFileManager();
            if (qrData.GetFileCount() == 0)
            {
                // A bundled stage image is added only when the folder is empty, so existing QR
                // data is kept.
                qrData.AddFileToLast(ResourceManager.GetTexture("Readable/QrStage/000").EncodeToPNG());
                qrData.RenameAll(false);
            }

            // 一時的なアルバム写真の削除
            var tmpAlbumPhotos = FileUtil.CreateTmpAlbumPhotoFileManager();
            if (tmpAlbumPhotos.GetFileCount() != 0)
            {
                tmpAlbumPhotos.DeleteAll();
            }

            if (FileUtil.OriginalStickerExists())
            {
                FileUtil.DeleteOriginalSticker();
            }
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
            slider.value = CollectionLoader.Instance.FinishedPercent;

            // The 0.5 second minimum keeps the screen visible briefly even when loading is already
            // finished. Approximately avoids an exact float comparison.
            if (Time.timeSinceLevelLoad > 0.5f && Mathf.Approximately(slider.value, slider.maxValue))
            {
                SceneLoader.Instance.LoadScene(UnityScene.Title, 0.3f, 0.3f);
            }
        }
    }
}
