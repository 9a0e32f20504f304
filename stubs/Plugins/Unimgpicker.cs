// Stand-in for the Unimgpicker plugin (Kakera; the phone's photo picker): Show "picks" the image file
// named by the setting ZENMEVO_PICKER, copies it to the output path (a picture larger than maxSize as a
// PNG scaled down to fit maxSize on its longer side, keeping its aspect) and reports Completed(outputPath);
// with no setting or no such file it reports Failed(message). Results go, as on the device, by method
// name to the listener GameObject given to SetListener.
using System;
using System.IO;
using UnityEngine;

namespace Kakera
{
    public class Unimgpicker : MonoBehaviour, IPicker
    {
        public event Action<string> Completed;
        public event Action<string> Failed;

        string listener, onCompleteMethod, onFailureMethod;

        public void SetListener(string listenerGameObject, string onCompleteMethod, string onFailureMethod)
        {
            listener = listenerGameObject;
            this.onCompleteMethod = onCompleteMethod;
            this.onFailureMethod = onFailureMethod;
        }

        public void Show(string title, string outputFilePath, int maxSize)
        {
            var target = gameObject.name == listener ? gameObject : GameObject.Find(listener ?? "");
            if (target == null) return;
            string picked = Environment.GetEnvironmentVariable("ZENMEVO_PICKER");
            if (string.IsNullOrEmpty(picked) || !File.Exists(picked))
            {
                target.SendMessage(onFailureMethod, "Failed to pick the image");
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputFilePath)));
            var tex = new Texture2D(2, 2);
            int longer = tex.LoadImage(File.ReadAllBytes(picked)) ? Math.Max(tex.width, tex.height) : 0;
            if (longer <= maxSize)
                File.Copy(picked, outputFilePath, true);
            else
                File.WriteAllBytes(outputFilePath, Scaled(tex, Math.Max(1, tex.width * maxSize / longer), Math.Max(1, tex.height * maxSize / longer)).EncodeToPNG());
            target.SendMessage(onCompleteMethod, outputFilePath);
        }

        // Nearest-neighbour copy of src at w x h.
        static Texture2D Scaled(Texture2D src, int w, int h)
        {
            var from = src.GetPixels32();
            var to = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    to[y * w + x] = from[y * src.height / h * src.width + x * src.width / w];
            var tex = new Texture2D(w, h);
            tex.SetPixels32(to);
            return tex;
        }

        void OnComplete(string path)
        {
            Completed?.Invoke(path);
        }

        void OnFailure(string message)
        {
            Failed?.Invoke(message);
        }
    }
}
