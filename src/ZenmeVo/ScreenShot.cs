/*
 * Saves a PNG of either the screen or a camera's view to a file path. The public entry point
 * either captures at once or waits for end of frame. The capture reads a RenderTexture, or the
 * screen when there is none, into a temporary Texture2D, encodes it and writes it. It then
 * destroys what it created and runs the callback. The MonoBehaviour given to the constructor only
 * hosts the deferred coroutine.
 */
namespace ZenmeVo
{
    using System;
    using System.Collections;
    using System.IO;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    internal class ScreenShot
    {
        private MonoBehaviour mb;

        public ScreenShot(MonoBehaviour mb)
        {
            this.mb = mb;
        }

        /// <summary>
        /// A null or empty path returns at once without calling onComplete. With no camera the
        /// capture is deferred, since it reads the screen itself; a given camera is rendered on
        /// demand, so its capture runs immediately.
        /// </summary>
        public void TakeScreenShot(string path, Camera camera = null, UnityAction onComplete = null)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (camera == null)
            {
                this.mb.StartCoroutine(this.TakeScreenShotEnum(path, camera, onComplete));
            }
            else
            {
                this.TakeScreenShotImmediately(path, camera, onComplete);
            }
        }

        private IEnumerator TakeScreenShotEnum(string path, Camera camera, UnityAction onComplete)
        {
            // ReadPixels with no active RenderTexture reads the screen, whose contents are
            // complete only after the frame has finished rendering.
            yield return new WaitForEndOfFrame();
            this.TakeScreenShotImmediately(path, camera, onComplete);
        }

        private void TakeScreenShotImmediately(string path, Camera camera = null, UnityAction onComplete = null)
        {
            bool useTempRTForPng = false;
            RenderTexture tempRTForPng = null;
            if (camera == null)
            {
                tempRTForPng = null;
            }
            else
            {
                // A camera that already draws into a texture is read directly and that texture is
                // left alone; otherwise the camera is rendered into a new screen-sized one, which
                // this method destroys.
                tempRTForPng = camera.targetTexture;
                if (tempRTForPng == null)
                {
                    int w = Screen.width;
                    int h = Screen.height;
                    tempRTForPng = this.CreateCapturedRenderTexture(camera, w, h);
                    useTempRTForPng = true;
                }
            }
            Texture2D tex = CreateTextureFromRenderTexture(tempRTForPng);
            this.SaveTextureToPng(path, tex);
            if (useTempRTForPng)
            {
                UnityEngine.Object.Destroy(tempRTForPng);
            }
            UnityEngine.Object.Destroy(tex);
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private bool SaveTextureToPng(string path, Texture2D texture)
        {
            byte[] bytes = texture.EncodeToPNG();
            File.WriteAllBytes(path, bytes);
            return true;
        }

        public static Texture2D CreateTextureFromRenderTexture(RenderTexture rt)
        {
            return CreateTextureFromRenderTexture(rt, TextureFormat.ARGB32);
        }

        /// <summary>
        /// A null rt makes ReadPixels read the screen, so the size comes from Screen; the previous
        /// active RenderTexture is restored before returning.
        /// </summary>
        public static Texture2D CreateTextureFromRenderTexture(RenderTexture rt, TextureFormat format)
        {
            int width;
            int height;
            if (rt != null)
            {
                width = rt.width;
                height = rt.height;
            }
            else
            {
                width = Screen.width;
                height = Screen.height;
            }
            Texture2D texture = TextureUtil.Create(width, height, format);
            RenderTexture currentRT = RenderTexture.active;
            RenderTexture.active = rt;
            texture.ReadPixels(new Rect(0f, 0f, (float)width, (float)height), 0, 0);
            RenderTexture.active = currentRT;
            texture.Apply();
            return texture;
        }

        /// <summary>
        /// Renders once into a new texture with a 24-bit depth buffer, then restores the camera's
        /// previous target so its normal rendering is unchanged; the caller destroys the result.
        /// </summary>
        private RenderTexture CreateCapturedRenderTexture(Camera camera, int w, int h)
        {
            RenderTexture rt = new RenderTexture(w, h, 0x18);
            RenderTexture defaultTargetTexture = camera.targetTexture;
            camera.targetTexture = rt;
            camera.Render();
            camera.targetTexture = defaultTargetTexture;
            return rt;
        }
    }
}
