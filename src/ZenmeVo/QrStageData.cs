/*
 * Holds a stage's layout and settings and converts them to and from a compact binary form. That
 * binary form is AES-encrypted and Base64-encoded to become the text of a QR code. Export and
 * Import must handle the same fields in the same order with the same size arguments. The static
 * helpers render the QR code, an optional original sticker and the reward item icon into an
 * Offscreen. They capture it to a Texture2D in a coroutine and pass it to a callback that saves a
 * PNG or adds it to the private QR directory.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.IO;

namespace ZenmeVo
{
	public class QrStageData
	{
		public const ushort LatestStageDataVersion = 1;

		public ushort version;
		private Guid stageId;
		public uint seedX, seedY, seedZ, seedW;

		public int rewardItemId;

		public int[][] stageCubes;
		public int[][] stageCubeWeights;
		public int[][] stageCubeIntencities;
		
		public int[] stickerX;
		public int[] stickerY;
		public int[] stickerId;

		public QrStageData()
		{
			Init();
		}

		/// <summary>
		/// Keeps an existing ID unless force is set, so repeated exports of one object carry the
		/// same ID. Export calls this, so exported data never has an empty ID.
		/// </summary>
		public void GenerateStageId(bool force = false)
		{
			if(stageId != Guid.Empty && !force)
			{
				return;
			}
			stageId = Guid.NewGuid();
		}

		public void SetSeed(int seedX, int seedY, int seedZ, int seedW)
		{
			// unchecked keeps the bit pattern, so -1 is stored as 4294967295.
			this.seedX = unchecked((uint)seedX);
			this.seedY = unchecked((uint)seedY);
			this.seedZ = unchecked((uint)seedZ);
			this.seedW = unchecked((uint)seedW);
		}

		public bool HasOriginalSticker { get; private set; }

		/// <summary>
		/// Replaces the arrays with empty ones so that height, export and rendering work before
		/// anything is loaded. Seeds, ID and reward are left as they are.
		/// </summary>
		public void Init()
		{
			stageCubes = new int[0][];
			stageCubeWeights = new int[0][];
			stageCubeIntencities = new int[0][];
			stickerX = new int[0];
			stickerY = new int[0];
			stickerId = new int[0];
		}


		public int CalcWidth()
		{
			return 21;
		}

		public int CalcHeight()
		{
			// One extra 20-unit row is added above the cube rows: three cube rows give (1 + 3) *
			// 20 = 80.
			return (1 + stageCubes.Length) * 20;
		}

		/// <summary>
		/// Returns false for null or empty input and for truncated data, because an end-of-stream
		/// error is an IOException; other exceptions propagate. Fields are assigned as they are
		/// read, so a failed import can leave the object partly overwritten.
		/// </summary>
		public bool Import(byte[] bytes)
		{
			if(Util.IsNullOrEmpty(bytes))
			{
				return false;
			}

			using(var ms = new MemoryStream(bytes))
			using(var reader = new BinaryReader(ms))
			{
				try
				{
					version = reader.ReadUInt16();

					stageId = reader.ReadGuid();
					seedX = reader.ReadUInt32();
					seedY = reader.ReadUInt32();
					seedZ = reader.ReadUInt32();
					seedW = reader.ReadUInt32();

					rewardItemId = reader.ReadInt32();
					HasOriginalSticker = reader.ReadBool();

					// These size arguments must match the ones passed to the matching Write calls
					// in Export.
					stageCubes = reader.ReadJaggedArrayToIntArray(4, 2);
					stageCubeWeights = reader.ReadJaggedArrayToIntArray(1, 2);
					stageCubeIntencities = reader.ReadJaggedArrayToIntArray(1, 2);

					stickerX = reader.ReadArrayToIntArray(4, 4);
					stickerY = reader.ReadArrayToIntArray(4, 4);
					stickerId = reader.ReadArrayToIntArray(4, 4);
				}
				catch(IOException)
				{
					return false;
				}
			}

			return true;
		}

		public byte[] Export()
		{
			GenerateStageId();

			using(var ms = new MemoryStream())
			using(var writer = new BinaryWriter(ms))
			{
				// Writes the current format version, not the version field that Import filled in.
				writer.Write(LatestStageDataVersion);
				writer.WriteGuid(stageId);
				writer.Write(seedX);
				writer.Write(seedY);
				writer.Write(seedZ);
				writer.Write(seedW);

				writer.Write(rewardItemId);
				writer.WriteBool(HasOriginalSticker);

				writer.WriteJaggedIntArray(stageCubes, 4, 2);
				writer.WriteJaggedIntArray(stageCubeWeights, 1, 2);
				writer.WriteJaggedIntArray(stageCubeIntencities, 1, 2);

				writer.WriteIntArray(stickerX, 4, 4);
				writer.WriteIntArray(stickerY, 4, 4);
				writer.WriteIntArray(stickerId, 4, 4);
				return ms.ToArray();
			}
		}

		public bool ImportFromBase64(string data)
		{
			// AesCrypt keeps its IV and key in static state, so both are set before every call.
			// Decoding runs Base64, then decryption, then parsing; invalid Base64 throws here
			// rather than returning false.
			AesCrypt.AesIV = IV;
			AesCrypt.AesKey = Key;
			return Import(AesCrypt.Decrypt(Convert.FromBase64String(data)));
		}

		public string ExportToBase64()
		{
			AesCrypt.AesIV = IV;
			AesCrypt.AesKey = Key;
			return Convert.ToBase64String(AesCrypt.Encrypt(Export()));
		}

		public void ExportQrToRawImage(RawImage image)
		{
			string base64 = ExportToBase64();
			if(string.IsNullOrEmpty(base64))
			{
				return;
			}
			QRCodeWriter.WriteToImage(base64, image, 512);
		}

		public void ExportToOffscreen(Offscreen offscreen)
		{	
			RenderStageDataToOffscreen(this, offscreen);
		}

        public void ExportToPng(string filePath, MonoBehaviour monoBehaviour = null)
		{
			ExportStageDataToPng(this, filePath, monoBehaviour);
		}

		public void ExportToPrivateQrDirectory(MonoBehaviour monoBehaviour = null)
		{
			ExportStageData(this, (Texture2D tex) =>
			{
				ExportToPrivateQrDirectory(tex);
			}, monoBehaviour);
		}

		public void Export(UnityAction<Texture2D> action, MonoBehaviour monoBehaviour = null)
		{
			ExportStageData(this, (Texture2D tex) =>
			{
				if(action != null)
				{
					action(tex);
				}
			}, monoBehaviour);
		}

		public void UpdateOriginalStickerExists()
		{
			HasOriginalSticker = FileUtil.OriginalStickerExists();
		}
		

        public static void RenderStageDataToOffscreen(QrStageData stageData, Offscreen offscreen)
        {
            // Refreshes the sticker flag first so the encoded payload and the sticker drawn below
            // agree.
            stageData.UpdateOriginalStickerExists();

            string base64Str = stageData.ExportToBase64();
            var qrTexture = QRCodeWriter.CreateTexture(base64Str, 512);
            if(qrTexture == null)
            {
                return;
            }
            var image = new ImageBuilder("2d/image/system/qr_image", -1, false);
            offscreen.BecomeParent(image);
            image.SetSize(GameConst.StageQrImageSize);
            var qrImage = image.Show();

            // Point filtering keeps the edges of each QR module sharp when the texture is scaled.
            qrTexture.filterMode = FilterMode.Point;

            var rawImage = new RawImageBuilder((GameObject)null);
            offscreen.BecomeParent(rawImage);
            rawImage.SetPosition(+138, +50);
            rawImage.SetOrigin(TextAnchor.MiddleCenter);
            rawImage.SetTexture(qrTexture);
            rawImage.SetSize(512, 512);
            rawImage.Show();

            if(stageData.HasOriginalSticker)
            {
                rawImage = new RawImageBuilder((GameObject)null);
                offscreen.BecomeParent(rawImage);
                rawImage.SetPosition(33, -32);
                // The qrTexture variable is reused for the sticker; the QR texture has already
                // been handed to the earlier raw image.
                qrTexture = FileUtil.LoadOriginalSticker();
                rawImage.SetTexture(qrTexture);
                rawImage.SetParent(qrImage);
                rawImage.SetOrigin(TextAnchor.UpperLeft);
                rawImage.SetSize(256, 256);
                rawImage.Show();
			}

            var tblImage = OdsData.GetItem(stageData.rewardItemId).ImagePath;
			image = new ImageBuilder(tblImage, -1, false);
            offscreen.BecomeParent(image);
            image.SetPosition(-270, -160);
            image.SetSize(192, 192);
            image.Show();
		}

		public static void ExportStageData(QrStageData stageData, UnityAction<Texture2D> action, MonoBehaviour monoBehaviour = null)
		{
			// Falls back to the main MonoBehaviour to run the coroutine. If there is none, nothing
			// is rendered and action is never called.
			if(monoBehaviour == null)
			{
				monoBehaviour = Util.GetMain<MonoBehaviour>();
				if(monoBehaviour == null)
				{
					return;
				}
			}
            
			var offscreen = new Offscreen(OffscreenWidth, OffscreenHeight, 24);
			// An orthographic size of half the 676-pixel height makes one world unit match one
			// output pixel vertically.
			offscreen.OrthographicSize = 338f;
            stageData.ExportToOffscreen(offscreen);
            monoBehaviour.StartCoroutine(offscreen.CraeteTexture2dCoroutine(tex =>
            {
				// The offscreen is disposed before action runs, so callbacks receive only the
				// finished texture.
				offscreen.Dispose();
				if(action != null)
				{
					action(tex);
				}
			}, TextureFormat.ARGB32));
		}

		public static void ExportStageDataToPng(QrStageData stageData, string filePath, MonoBehaviour monoBehaviour = null)
		{
			QrStageData.ExportStageData(stageData, tex =>
			{
				TextureUtil.SaveToPngFile(tex, filePath);
			}, monoBehaviour);
		}

		/// <summary>
		/// Null textures are ignored. Otherwise the PNG bytes are appended as the last file, and
		/// then the directory's files are renamed.
		/// </summary>
		public static void ExportToPrivateQrDirectory(Texture2D tex)
		{
			if(tex == null)
			{
				return;
			}
			var fileManager = FileUtil.CreatePrivateQrFileManager();
			fileManager.AddFileToLast(ImageConversion.EncodeToPNG(tex), null);
			fileManager.RenameAll(false);
		}
		
		private const string IV = "KIw0MxVYxF/azfEPCJZJdw==";

		private const string Key = "CtA+fE9v1lhW+IKsaTHyKnj9rli5joLnvGkRRxSHZnU=";

		private const bool EnableEncrypt = true;
		private const int OffscreenWidth = 856;
		private const int OffscreenHeight = 676;
	}
}
