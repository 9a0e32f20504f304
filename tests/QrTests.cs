using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// QR mode: a stage image is read, decrypted and played; stage images come in by camera or
	/// from the device and can be deleted.
	/// </summary>
	public class QrTests
	{
		[Fact]
		public void TheBuiltInStageImageIsDecodedPlayedAndPaysItsReward()
		{
			using (var play = new Play("QrMode"))
			{
				// The QR tutorial lists a copy of Resources/Readable/QrStage/000.
				play.Run("wait 60");
				for (int i = 0; i < 7; i++)
				{
					play.Run("click tutorial", "wait 80");
				}
				play.Run("click icon_kettei", "wait 30", "click ゲームスタートです！", "wait 30", "click icon_start", "wait 120");
				Assert.Equal("Game", EngineHost.ActiveScene);
				var stage = GameStatus.QrStageData;
				Assert.Equal(101000, stage.rewardItemId);
				Assert.Equal(new[] { 1000u, 2000u, 3000u, 4000u }, new[] { stage.seedX, stage.seedY, stage.seedZ, stage.seedW });
				Assert.Equal(new[] { "0,1", "1", "2" }, stage.stageCubes.Select(r => string.Join(",", r)));
				// Start section, three 20-long rows, goal section: the goal line sits in the last 10.
				Assert.InRange(GameStatus.goalLineY, 70, 80);

				play.Run("click ゴールを目指しましょう！", "wait 30");
				var shown = WalkToGoal(play);
				Assert.Contains("キティのシール1\\nをゲットしました", shown);
				play.Run("click 異なります", "wait 60", "click 遊んでみよう！", "wait 60", "click ゲットしました", "wait 400");
				Assert.Equal("QrMode", EngineHost.ActiveScene);
				Assert.Equal(1, SaveUtil.GetItemCount(101000));
				Assert.Equal(2, Event.GetTutorialProgress(UnityScene.QrMode));
			}
		}

		/// <summary>
		/// Flicks up, side-stepping what blocks the way, until the result appears.
		/// </summary>
		static string WalkToGoal(Play play)
		{
			var player = GameObject.FindWithTag("Player");
			var side = "left";
			for (int i = 0; i < 150 && GameObject.Find("BlackPanel(Clone)") == null; i++)
			{
				var before = player.transform.position;
				play.Run("flick up", "wait 20");
				if (player.transform.position.z <= before.z + 0.5f)
				{
					play.Run("flick " + side, "wait 20");
					if (player.transform.position.x == before.x)
					{
						side = side == "left" ? "right" : "left";
					}
				}
			}
			return play.Run("wait 150", "dump");
		}

		[Fact]
		public void StageDataSurvivesTheEncryptedExportAndImport()
		{
			using (var play = new Play("Logo"))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(AppPath.GetOriginalStickerPath()));
				File.WriteAllBytes(AppPath.GetOriginalStickerPath(), new Texture2D(256, 256).EncodeToPNG());
				var data = new QrStageData();
				data.SetSeed(-1, 7, int.MaxValue, int.MinValue);
				data.rewardItemId = 101000;
				data.stageCubes = new[] { new[] { 0, 1, 2 }, new int[0], new[] { 30 } };
				data.stageCubeWeights = new[] { new[] { 1, 2, 3 }, new int[0], new[] { 9 } };
				data.stageCubeIntencities = new[] { new[] { 4 } };
				data.stickerX = new[] { -3, 0, 10 };
				data.stickerY = new[] { 12, 40, 79 };
				data.stickerId = new[] { 100000, 101000, 101000 };
				data.UpdateOriginalStickerExists();

				var text = data.ExportToBase64();
				var back = new QrStageData();
				Assert.True(back.ImportFromBase64(text));
				Assert.Equal(data.Export(), back.Export());
				Assert.Equal(uint.MaxValue, back.seedX);
				Assert.Equal(0x80000000u, back.seedW);
				Assert.True(back.HasOriginalSticker);
				Assert.Equal(new[] { "0,1,2", "", "30" }, back.stageCubes.Select(r => string.Join(",", r)));
				Assert.Equal(new[] { "1,2,3", "", "9" }, back.stageCubeWeights.Select(r => string.Join(",", r)));
				Assert.Equal(new[] { 12, 40, 79 }, back.stickerY);
				Assert.Equal(new[] { 100000, 101000, 101000 }, back.stickerId);
				Assert.Equal(80, back.CalcHeight());

				// The stage id is kept, and the key and IV are fixed, so the same stage always
				// gives the same QR text; what the QR holds is not the plain binary.
				Assert.Equal(text, data.ExportToBase64());
				var cipher = Convert.FromBase64String(text);
				Assert.NotEqual(data.Export(), cipher);
				Assert.Equal(0, cipher.Length % 16);

				// Text made with another key does not come in as a stage.
				AesCrypt.AesKey = AesCrypt.GenerateAesKeyString();
				AesCrypt.AesIV = AesCrypt.GenerateAesIVString();
				var foreign = Convert.ToBase64String(AesCrypt.Encrypt(data.Export()));
				var refused = new QrStageData();
				bool imported;
				try
				{
					imported = refused.ImportFromBase64(foreign);
				}
				catch (CryptographicException)
				{
					imported = false;
				}
				Assert.False(imported);

				// A cut-off binary is refused instead of read short.
				var bytes = data.Export();
				Assert.False(new QrStageData().Import(bytes.Take(bytes.Length - 3).ToArray()));
			}
		}

		[Fact]
		public void StageImagesComeInByCameraAndPickerOnlyWithAQrAndDeletesRenumber()
		{
			var card = Path.Combine(AppContext.BaseDirectory, "Resources", "Readable", "QrStage", "000.png");
			var dir = Path.Combine(Path.GetTempPath(), "zenmevo-qr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var frame = Path.Combine(dir, "frame.png");
			var plain = Path.Combine(dir, "plain.png");
			var notStage = Path.Combine(dir, "text.png");
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				File.WriteAllBytes(frame, CameraFrame(FileUtil.LoadPng(card)));
				var noQr = new Texture2D(800, 600);
				noQr.SetPixels32(Enumerable.Range(0, 800 * 600).Select(i => new Color32((byte)(i % 800 / 4), 90, (byte)(i / 800 / 3), 255)).ToArray());
				File.WriteAllBytes(plain, noQr.EncodeToPNG());
				var textQr = new Texture2D(856, 676);
				QRCodeWriter.WriteToTexture("https://example.com/", textQr);
				File.WriteAllBytes(notStage, CameraFrame(textQr));
				// QR tutorial done: the photo and device buttons work.
				Event.SetTutorialProgress(UnityScene.QrMode, 2);
			}
			try
			{
				// Camera: a frame without a QR, or with a QR that is not a stage, keeps the shot button off.
				foreach (var file in new[] { plain, notStage })
				{
					Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", file);
					using (var play = new Play("QrStageImport", dataPath))
					{
						var shown = play.Run("wait 30", "dump");
						Assert.DoesNotContain("exception", shown);
						Assert.Contains("(DefaultButton(Clone)) [not interactable]", shown.Split('\n').First(l => l.Contains("icon_satsuei_00")));
					}
				}
				Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", frame);
				using (var play = new Play("QrMode", dataPath))
				{
					play.Run("wait 30", "click photoButton", "wait 60");
					Assert.Equal("QrStageImport", EngineHost.ActiveScene);
					play.Run("click icon_satsuei_00", "wait 10", "click icon_yes", "wait 200");
					Assert.Equal("QrMode", EngineHost.ActiveScene);
					var saved = FileUtil.LoadPng(Path.Combine(AppPath.GetExternalQrDirectory(), "000.png"));
					Assert.Equal(856, saved.width);
					Assert.Equal(676, saved.height);

					// Picker, with the external tab open: an image without a QR, or with a QR that is
					// not a stage, is refused with the game's message and nothing is added.
					play.Run("click arrow_r_01", "wait 60");
					foreach (var file in new[] { plain, notStage })
					{
						Environment.SetEnvironmentVariable("ZENMEVO_PICKER", file);
						Assert.Contains("ステージ情報を\\n上手く読み取れませんでした", play.Run("click importButton", "wait 30", "dump"));
						play.Run("click icon_yes", "wait 30");
					}
					Assert.Single(Directory.GetFiles(AppPath.GetExternalQrDirectory()));
					Environment.SetEnvironmentVariable("ZENMEVO_PICKER", frame);
					Assert.Contains("ステージ情報を\\n読み込みました", play.Run("click importButton", "wait 30", "dump"));
					play.Run("click icon_yes", "wait 30");

					// A cancelled pick renumbers the folder; the list is rebuilt from it, so the new
					// stage on page 2 is deleted with its file.
					Environment.SetEnvironmentVariable("ZENMEVO_PICKER", null);
					var shown = play.Run("click importButton", "wait 30", "click arrow_r_00", "wait 60", "click icon_delete", "wait 30", "click icon_yes", "wait 30", "click 削除しました", "wait 30");
					Assert.Single(Directory.GetFiles(AppPath.GetExternalQrDirectory()));
					// A stage imported after that delete is listed under its renumbered name, and is
					// deleted with its file.
					Environment.SetEnvironmentVariable("ZENMEVO_PICKER", frame);
					shown += play.Run("click importButton", "wait 30", "click icon_yes", "wait 30", "click arrow_r_00", "wait 60", "click icon_delete", "wait 30", "click icon_yes", "wait 30", "dump");
					Assert.DoesNotContain("exception", shown);
					Assert.Contains("number 1 (DefaultHorizontalLayoutGroup(Clone))\nnumber 1 (DefaultHorizontalLayoutGroup(Clone))", shown);
					play.Run("key escape", "wait 60", "key escape", "wait 100");
					Assert.Equal("Home", EngineHost.ActiveScene);
				}
				Assert.Equal(new[] { "000.png" }, Directory.GetFiles(Path.Combine(dataPath, "images", "qr", "external")).Select(Path.GetFileName));
			}
			finally
			{
				Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", null);
				Environment.SetEnvironmentVariable("ZENMEVO_PICKER", null);
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void AStageImportedWithTheCameraListOpenIsListedAtOnceAndPlays()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				Event.SetTutorialProgress(UnityScene.QrMode, 2);
			}
			Environment.SetEnvironmentVariable("ZENMEVO_PICKER", Path.Combine(AppContext.BaseDirectory, "Resources", "Readable", "QrStage", "000.png"));
			try
			{
				using (var play = new Play("QrMode", dataPath))
				{
					// The 撮影 list is built empty, then the import comes in while it is open.
					play.Run("wait 30", "click arrow_r_01", "wait 60", "click importButton", "wait 30", "click icon_yes", "wait 30");
					play.Run("click icon_kettei", "wait 60", "click icon_start", "wait 120");
					Assert.Equal("Game", EngineHost.ActiveScene);
					Assert.Equal(1000u, GameStatus.QrStageData.seedX);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("ZENMEVO_PICKER", null);
			}
		}

		/// <summary>
		/// A 1280x720 camera frame: grey, with the stage card shrunk into the middle.
		/// </summary>
		static byte[] CameraFrame(Texture2D card)
		{
			var src = card.GetPixels32();
			int w = 1280, h = 720, cw = 640, ch = 505, ox = (w - cw) / 2, oy = (h - ch) / 2;
			var px = new Color32[w * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					var inside = x >= ox && x < ox + cw && y >= oy && y < oy + ch;
					px[y * w + x] = inside ? src[(y - oy) * card.height / ch * card.width + (x - ox) * card.width / cw] : new Color32(120, 120, 130, 255);
				}
			}
			var tex = new Texture2D(w, h);
			tex.SetPixels32(px);
			return tex.EncodeToPNG();
		}
	}
}
