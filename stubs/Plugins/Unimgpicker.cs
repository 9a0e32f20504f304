// Stand-in for the Unimgpicker plugin (Kakera; the phone's photo picker): Show "picks" the image file
// named by the setting ZENMEVO_PICKER, copies it to the output path and reports Completed(outputPath);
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
            File.Copy(picked, outputFilePath, true);
            target.SendMessage(onCompleteMethod, outputFilePath);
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
