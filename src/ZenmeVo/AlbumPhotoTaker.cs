/*
 * Photographs the player character with a dedicated camera that renders into an off-screen
 * texture. Get finds or instantiates the tagged object and calls Init, which builds the texture,
 * takes the capture camera, points it at the player and opens the temporary photo file list.
 * Callers then place the camera on an orbit around the player. The capture methods read the
 * texture, crop it to 246 by 164 and save a PNG to the temporary list, the album list or a given
 * path. Every capture method does nothing before Init.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Profiling;

namespace ZenmeVo {
    public class AlbumPhotoTaker : MonoBehaviour {
        #region static members
        public const int PhotoImageSize = 246;
        /// <summary>
        /// Set by Get after the first successful lookup; later calls return it without searching
        /// the scene.
        /// </summary>
        private static AlbumPhotoTaker instance;
        #endregion

        #region members
        /// <summary>
        /// Orbit values passed to Util.CalcAroundPos with the player position; setting them through
        /// the properties does not move the camera until SetPosition runs.
        /// </summary>
        private float angleUp;
        private float angleForward;
        private float distance;

        public float AngleUp { get { return angleUp; } set { angleUp = value; } }
        public float AngleForward { get { return angleForward; } set { angleForward = value; } }
        public float Distance { get { return distance; } set { distance = value; } }

        private ScreenShot ss;
        private CameraController camera;
        private RenderTexture renderTexture;
        public RenderTexture RenderTexture { get { return renderTexture; } }
        private PlayerController player;
        private SequentiallyNumberedFile snf;
        private bool isInitialised = false;

        public const int RegularPositionCount = 2;
        private readonly Color defaultBgColor = new Color(49f / 255f, 77f / 255f, 121f / 255f, 0f / 255f);

        /// <summary>
        /// Candidate expressions for a player photo; 0 is also the one restored after the photo.
        /// </summary>
        private readonly int[] photoExpressions = new[] { 0, 4, 2 };
        #endregion

        #region MonoBehaviour
        void Start() {
        }

        void Update() {

        }
        #endregion

        #region public setter
        public void SetBgColor(Color color) {
            camera.Camera.backgroundColor = color;
        }

        public void ResetBgColor(Color color) {
            camera.Camera.backgroundColor = defaultBgColor;
        }

        public void Init(int width, int height, RenderTextureFormat format) {
            renderTexture = new RenderTexture(width, height, 24, format);
            camera = Util.GetCaptureCamera(true, renderTexture).GetComponent<CameraController>();
            ss = new ScreenShot(this);
            player = Util.GetPlayerController();
            camera.ChangeGazeMode(player.gameObject, new Vector3(0, 1, 0));
            snf = FileUtil.CreateTmpAlbumPhotoFileManager();
            isInitialised = true;
        }

        public bool IsInitialised() {
            return isInitialised;
        }

        void SetPosition(Vector3 pos) {
            camera.transform.position = pos;
        }

        public Vector3 GetPosition() {
            return camera.transform.position;
        }

        public void SetPosition(float angleUp, float angleForward, float distance) {
            this.angleUp = angleUp;
            this.angleForward = angleForward;
            this.distance = distance;
            UpdatePosition();
        }

        void UpdatePosition() {
            camera.transform.position = Util.CalcAroundPos(player.transform.position, angleUp, angleForward, distance);
        }

        public void SetRandomRegularPosition() {
            this.SetRegularPosition(Util.RandomInt(0, RegularPositionCount - 1));
        }

        /// <summary>
        /// Type 1 uses an up angle of 320; any other value, including 0 and out-of-range numbers,
        /// uses 30; both keep a forward angle of 45 and a distance of 3.
        /// </summary>
        public void SetRegularPosition(int type) {
            switch(type){
			case 1:
				SetPosition(320, 45, 3);
				break;
			default:
				SetPosition(30, 45, 3);
				break;
            }
        }
        #endregion

        #region screenshot
        public void TakeScreenShot(string path) {
            if(!isInitialised) {
                return;
            }
            ss.TakeScreenShot(path, camera.Camera);
        }

        public void TakePhotoToTmpImage() {
            if(!isInitialised) {
                return;
            }
            Texture2D texture = TakePhotoTexture();
            // AddFileToLast then RenameAll keeps the temporary files numbered in sequence; the
            // texture is destroyed afterwards because Unity does not free texture memory by
            // itself.
            snf.AddFileToLast(texture.EncodeToPNG());
            snf.RenameAll();
            Destroy(texture);
        }

        public void TakePhotoToAlbum() {
            if(!isInitialised) {
                return;
            }
            // A new album file manager is created on each call, unlike the temporary one kept in
            // snf.
            SequentiallyNumberedFile albumSnf = FileUtil.CreateAlbumPhotoFileManager();
            Texture2D texture = TakePhotoTexture();
            albumSnf.AddFileToLast(texture.EncodeToPNG());
            albumSnf.RenameAll();
            Destroy(texture);
        }

        public void ClearTmpImage() {
            if(!isInitialised) {
                return;
            }
            snf.DeleteAll();
        }

        public Texture2D TakePhotoTexture() {
            if(!isInitialised) {
                return null;
            }
            Texture2D screenShot = ScreenShot.CreateTextureFromRenderTexture(renderTexture);
            // Copies a 246 by 164 region starting at (0, 0); with Get's default square 246
            // texture, 82 rows are left out. The caller owns the returned copy and must destroy
            // it.
            Texture2D cropped = TextureUtil.Crop(screenShot, 0, 0, PhotoImageSize, 164);
            Destroy(screenShot);
            return cropped;
        }

        public void TakePhoto(string path) {
            if(!isInitialised) {
                return;
            }
            Texture2D texture = TakePhotoTexture();
            TextureUtil.SaveToPngFile(texture, path);
            Destroy(texture);
        }
        #endregion

        #region utility
        /* この使い道は画像の作成のみなので、この近くに置いておきます */
        public void TakePlayerPhoto() {
            // The object is activated and posed first, and the capture waits 3 frames so the
            // camera has rendered the new pose and expression before the texture is read.
            this.SetActive(true);
            this.SetRandomRegularPosition();
            player.SetExpression(Util.RandomChoice(photoExpressions));

            RxUtil.DoNextFrame(3, () => {
                this.TakePhotoToTmpImage();
                this.SetActive(false);
            });

            // After 10 frames, well after the capture at frame 3, the expression returns to 0.
            RxUtil.DoNextFrame(10, () => player.SetExpression(0));
        }

        public void SetActive(bool isActive) {
            this.gameObject.SetActive(isActive);
            camera.gameObject.SetActive(isActive);
        }
        #endregion

        #region static accessor
        public static AlbumPhotoTaker Get(bool doCrate = true, int width = PhotoImageSize, int height = PhotoImageSize) {
            if(instance != null) {
                return instance;
            }
            GameObject go = GameObject.FindGameObjectWithTag("AlbumPhotoTaker");
            if(go == null) {
                if(doCrate) {
                    GameObject prefab = ResourceManager.GetPrefab("prefabs/AlbumPhotoTaker");
                    Instantiate(prefab);
                }
                // After instantiating, the lookup runs once more with creation off, so if the tag
                // still finds nothing the result is null and the recursion stops.
                return doCrate ? Get(false, width, height) : null;
            }
            AlbumPhotoTaker atc = go.GetComponent<AlbumPhotoTaker>();

            if(atc == null) {
                return null;
            }
            // width and height take effect only on the first Init; later calls with other sizes
            // get the existing texture.
            if(!atc.IsInitialised()) {
                atc.Init(width, height, RenderTextureFormat.Default);
            }
            instance = atc;
            return atc;
        }
        #endregion

    }
}
