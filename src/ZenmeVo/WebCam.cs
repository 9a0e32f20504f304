/*
 * Wraps one camera device's WebCamTexture and displays it through a UI RawImage, fitting it to
 * part of the main canvas and correcting for the camera's reported rotation and mirroring. The
 * expected order is Init (or the index constructor) to create the texture, ConnectImage to bind
 * the RawImage, Play to start capture, then Update every frame to resize and orient the view.
 * Pixel reads and PNG saves turn the data left by 90 degrees when the camera reports a 90-degree
 * rotation, and the width and height getters swap to match. Dispose stops capture, detaches the
 * image and destroys the texture.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
    class WebCam
    {
        //webcamTextureオブジェクト
        private WebCamTexture webcamTexture = null;
        //カメラの映像を映す板
        private RawImage image = null;

        private int width = 640;
        private int height = 480;
        private int fps = 15;

        public WebCam() { }
        public WebCam(int index)
        {
            Init(index);
        }

        public WebCamTexture Texture { get { return webcamTexture; } }

        public int RotationAngle { get
            {
                if (!IsInitialized()) return 0;
                return webcamTexture.videoRotationAngle; }}

        public void Init(int index = 0)
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            // With no devices the texture stays null, so IsInitialized is false and the other
            // methods return early.
            if (devices.Length <= 0) return;

            webcamTexture = new WebCamTexture(
                GetDeviceName(index)
                );
        }

        //デバイスがなければNULLを返す
        public static string GetDeviceName(int index = 0)
        {
            // A negative index counts back from the end: with three devices, -1 becomes 2;
            // anything still out of range yields null.
            if (index < 0) index = WebCamTexture.devices.Length + index;
            
            if (!Util.IsValidIndex(WebCamTexture.devices, index))
                return null;

            return WebCamTexture.devices[index].name;
        }

        public static string[] GetDeviceNames()
        {
            List<string> ret = new List<string>();
            for(int i = 0; i < WebCamTexture.devices.Length; ++i)
            {
                ret.Add(WebCamTexture.devices[i].name);
            }
            return ret.ToArray();
        }

        //webcamTextureをRawImageで受けるように設定する
        public bool ConnectImage(RawImage ri)
        {
            if (!IsInitialized()) return false;

            image = ri;
            //rawImageのtextureにwebcamTextureを指定することで、委譲先のrawImageに out put してくれる
            image.texture = webcamTexture;

            return true;
        }

        //カメラの表示をいい感じに調節します。
        public bool ResizeViewImage()
        {
            if (!IsInitialized()) return false;

            // ゲームオブジェクトを拡大縮小して大きさを調整
            if (image == null) return false;

            // Fails until capture has started, so Update simply retries on later frames.
            if (!webcamTexture.isPlaying) return false;

            Vector2 canvasSize = Util.GetMainCanvasSize();

            // The target area depends on canvas shape: portrait keeps full width and half height,
            // landscape half width and full height, square 60% of each; a 1080x1920 canvas gives
            // 1080x960.
            if(canvasSize.x < canvasSize.y)
            {
                canvasSize = new Vector2(canvasSize.x, canvasSize.y * 0.5f);
            }
            else if(canvasSize.y < canvasSize.x)
            {
                canvasSize = new Vector2(canvasSize.x * 0.5f, canvasSize.y);
            }
            else
            {
                canvasSize = new Vector2(canvasSize.x * 0.6f, canvasSize.y * 0.6f);
            }

            RectTransform urect = image.transform as RectTransform;
            urect.sizeDelta = Util.CalcInscribedSize(new Vector2(webcamTexture.width, webcamTexture.height), canvasSize);
            return true;
        }

        public void Update()
        {
            if (!IsInitialized()) return;

            if (image == null) return;

            ResizeViewImage();

            // The view is turned against the reported rotation; a mirrored feed adds 180, e.g. 90
            // mirrored becomes -90 + 180 = 90.
            int angle = -RotationAngle;
            //左右反転  videoRotationAngle が 90/270 の時は上下反転も必要
            if (webcamTexture.videoVerticallyMirrored) angle += 180;
            image.rectTransform.localEulerAngles = new Vector3(0, 0, angle);

            // Flipping U with a negative width mirrors left-right; together with the extra
            // 180-degree turn above this amounts to a vertical flip.
            if (webcamTexture.videoVerticallyMirrored)
                image.uvRect = new Rect(1, 0, -1, 1);
            else
                image.uvRect = new Rect(0, 0, 1, 1);
        }

        public void Play()
        {
            if (!IsInitialized()) return;

            if (webcamTexture.isPlaying) return;

            webcamTexture.Play();
        }

        public void Stop()
        {
            if (!IsInitialized()) return;
            if (!webcamTexture.isPlaying) return;

            webcamTexture.Stop();
        }

        private void DisConnectImage()
        {
            if (image == null) return;

            // The texture is cleared only if the RawImage still shows this camera, so an image
            // reassigned to another texture keeps it.
            if (image.texture == webcamTexture) image.texture = null;
            image = null;
        }

        public void Dispose()
        {
            if(webcamTexture == null) return;

            // Stop and DisConnectImage run before the field is nulled, because both depend on
            // webcamTexture.
            Stop();
            DisConnectImage();
            GameObject.Destroy(webcamTexture);
            webcamTexture = null;
        }

        public bool IsInitialized()
        {
            return webcamTexture != null;
        }

        public bool SaveToPng(string path)
        {
            if (image == null)
                return false;

            // Dimensions come from the RawImage's texture, which ConnectImage set to
            // webcamTexture, so they describe the array read below.
            int w = image.texture.width;
            int h = image.texture.height;
            Color32[] data = webcamTexture.GetPixels32();

            if(RotationAngle == 90)
            {
                data = RotateLeft90(data, w);
                // The left turn exchanges the dimensions, e.g. 640x480 pixels become a 480x640
                // image.
                Swap(ref w, ref h);
            }

            Texture2D tex = TextureUtil.Create(w, h, TextureFormat.ARGB32);
            tex.SetPixels32(data);
            tex.Apply();
            byte[] bytes = tex.EncodeToPNG();
            GameObject.Destroy(tex);

            File.WriteAllBytes(path, bytes);
            return true;
        }

        public bool SaveToPng(string path, int x, int y, int w, int h)
        {
            if (image == null)
                return false;
            
            // Only the w by h region starting at x, y is read, and its rotation uses the region
            // width, not the full frame width.
            Color[] data = webcamTexture.GetPixels(x, y, w, h);

            if (RotationAngle == 90)
            {
                data = RotateLeft90(data, w);
                Swap(ref w, ref h);
            }

            Texture2D tex = TextureUtil.Create(w, h, TextureFormat.ARGB32);
            tex.SetPixels(data);
            tex.Apply();

            byte[] bytes = tex.EncodeToPNG();
            GameObject.Destroy(tex);
            File.WriteAllBytes(path, bytes);

            return true;
        }

        public Color32[] GetPixels()
        {
            if (!IsInitialized()) return null;

            Color32[] ret = webcamTexture.GetPixels32();

            if (RotationAngle == 90)
            {
                // The row width comes from the camera texture the pixels were read from.
                ret = RotateLeft90(ret, webcamTexture.width);
            }

            return ret;
        }
        public Color[] GetPixels(int x, int y, int w, int h)
        {
            if (!IsInitialized()) return null;

            Color[] ret = webcamTexture.GetPixels(x, y, w, h);

            if (RotationAngle == 90)
            {
                // After the turn the array holds h values per row and w rows.
                ret = RotateLeft90(ret, w);
            }

            return ret;
        }

        /// <summary>
        /// Reports the width of the array GetPixels returns: under a 90-degree rotation the rows
        /// become columns, so the texture height is returned.
        /// </summary>
        public int GetWitdh()
        {
            if (image == null) return 0;

            if (RotationAngle == 90)
                return image.texture.height;

            return image.texture.width;
        }
        public int GetHeight()
        {
            if (image == null) return 0;

            if (RotationAngle == 90)
                return image.texture.width;

            return image.texture.height;
        }

        public float GetViewLocalX()
        {
            if (image == null) return 0.0f;

            RectTransform rt = image.transform as RectTransform;
            if (rt == null) return 0.0f;
            return rt.localPosition.x;
        }
        public float GetViewLocalY()
        {
            if (image == null) return 0.0f;

            RectTransform rt = image.transform as RectTransform;
            if (rt == null) return 0.0f;
            return rt.localPosition.y;
        }

        public float GetViewWidth()
        {
            if (image == null) return 0.0f;

            RectTransform rt = image.transform as RectTransform;
            if (rt == null) return 0.0f;
            return rt.sizeDelta.x;
        }
        public float GetViewHeight()
        {
            if (image == null) return 0.0f;

            RectTransform rt = image.transform as RectTransform;
            if (rt == null) return 0.0f;
            return rt.sizeDelta.y;
        }

        public Vector2 GetViewSize()
        {
            if (image == null) return Vector2.zero;

            RectTransform rt = image.transform as RectTransform;
            if (rt == null) return Vector2.zero;
            return rt.sizeDelta;
        }

        public Color32[] Rotate(Color32[] a, int w)
        {
            return a;
        }
        /// <summary>
        /// Moves pixel (x, y) of a w-wide image to (h - 1 - y, x) in an h-wide result; for 10x5
        /// input, pixel (0, 0) lands at index 4. The length must be a whole multiple of w, and w
        /// must be nonzero.
        /// </summary>
        public Color32[] Rotate90(Color32[] a, int w)
        {
            int h = a.Length / w;

            Color32[] ret = new Color32[a.Length];

            for (int i = 0; i < a.Length; ++i)
            {
                int x = i % w;
                int y = i / w;

                int x2 = h - 1 - y;
                int y2 = x;

                ret[x2 + y2 * h] = a[i];
            }

            return ret;
        }

        /// <summary>
        /// The opposite turn of Rotate90: pixel (x, y) goes to (y, w - 1 - x) in an h-wide result,
        /// so for 10x5 input index 0 ends up at 0 + 9 * 5 = 45 and index 9 at 0. Same precondition
        /// on length and w.
        /// </summary>
        public Color32[] RotateLeft90(Color32[] a, int w)
        {
            int h = a.Length / w;

            Color32[] ret = new Color32[a.Length];

            for (int i = 0; i < a.Length; ++i)
            {
                //10x5
                //50
                //w = 10
                //h = 5

                int x = i % w; //0   % 10 = 0
                int y = i / w; //0/10 = 0

                int x2 = y;     //y = 0 
                int y2 = w - 1 - x; //w = 10  10 - 1 - 0 = 9
                ret[x2 + y2 * h] = a[i];
            }

            return ret;
        }
        /// <summary>
        /// Same mapping as the Color32 overload, for the float Color arrays that the region reads
        /// return.
        /// </summary>
        public Color[] RotateLeft90(Color[] a, int w)
        {
            int h = a.Length / w;

            Color[] ret = new Color[a.Length];

            for (int i = 0; i < a.Length; ++i)
            {
                //10x5
                //50
                //w = 10
                //h = 5

                int x = i % w; //0   % 10 = 0
                int y = i / w; //0/10 = 0

                int x2 = y;     //y = 0 
                int y2 = w - 1 - x; //w = 10  10 - 1 - 0 = 9
                ret[x2 + y2 * h] = a[i];
            }

            return ret;
        }

        public static void Swap<T>(ref T lhs, ref T rhs)
        {
            T tmp = lhs;
            lhs = rhs;
            rhs = tmp;
        }
    }
}
