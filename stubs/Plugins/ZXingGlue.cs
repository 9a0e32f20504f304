// Stand-in for the engine-flavoured forms of ZXing that the game calls (the Unity build of ZXing.Net):
// a generic-named writer and a reader decoding Color32 pixels. ZXing.Net from NuGet does the work.
using UnityEngine;

namespace ZXing
{
    /// <summary>The writer as the game names it; Encode(string) comes from ZXing.Net's BarcodeWriterGeneric.</summary>
    public class BarcodeWriterGeneric<TOutput> : BarcodeWriterGeneric { }

    public class BarcodeReader : BarcodeReaderGeneric
    {
        /// <summary>Decodes width x height pixels, row by row; null when no code is found.</summary>
        public Result Decode(Color32[] pixels, int width, int height)
        {
            var bytes = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                bytes[i * 4] = pixels[i].r;
                bytes[i * 4 + 1] = pixels[i].g;
                bytes[i * 4 + 2] = pixels[i].b;
                bytes[i * 4 + 3] = pixels[i].a;
            }
            return Decode(bytes, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
