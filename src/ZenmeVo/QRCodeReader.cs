/*
 * Decodes a barcode from a texture's pixels with ZXing's BarcodeReader and returns its text, or
 * null when the input is null or nothing is decoded; ReadByteArray treats that text as Base64.
 */
using UnityEngine;
using ZXing;
using System;

namespace ZenmeVo
{
    public class QRCodeReader
    {
        public QRCodeReader() { }

        public static string ReadString(Texture2D tex, bool safely = false)
        {
            if (tex == null)
            {
                return null;
            }

            return ReadString(tex.GetPixels32(), tex.width, tex.height, safely);
        }

        public static string ReadString(WebCamTexture tex, bool safely = false)
        {
            if (tex == null)
            {
                return null;
            }
            return ReadString(tex.GetPixels32(), tex.width, tex.height, safely);
        }

        public static string ReadString(Color32[] color, int width, int height, bool safely = false)
        {
            if (color == null)
            {
                return null;
            }

            var barcodeReader = new BarcodeReader();

            // With safely set, ZXing also tries the colour-inverted image and rotated
            // orientations.
            if(safely)
            {
                barcodeReader.TryInverted = true;
                barcodeReader.AutoRotate = true;
            }

            var result = barcodeReader.Decode(color, width, height);
            if (result == null)
            {
                return null;
            }

            return result.Text;
        }


        public static byte[] ReadByteArray(Texture2D tex)
        {
            // When no code is decoded, ReadString returns null and Convert.FromBase64String throws
            // ArgumentNullException. Text that is not valid Base64 throws FormatException.
            return Convert.FromBase64String(ReadString(tex));
        }

        public static byte[] ReadByteArray(WebCamTexture tex)
        {
            return Convert.FromBase64String(ReadString(tex));
        }
    }
}
