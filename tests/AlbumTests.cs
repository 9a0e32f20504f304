using System.IO;
using System.Linq;
using UnityEngine;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Album photos: taken at the photo spots of a stage, offered at the goal, bought for
	/// a coin, listed, shown, shared and deleted in Home's album.
	/// </summary>
	public class AlbumTests
	{
		static string TmpDir(Play play) { return Path.Combine(play.DataPath, "images", "tmp"); }
		static string PhotoDir(Play play) { return Path.Combine(play.DataPath, "images", "photo"); }

		static string[] Pngs(string dir)
		{
			return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.png").Select(Path.GetFileName).OrderBy(n => n).ToArray() : new string[0];
		}

		/// <summary>Width and height from a PNG header.</summary>
		static (int, int) PngSize(string path)
		{
			var b = File.ReadAllBytes(path);
			return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
		}

		static byte[] Png(int width, int height, Color32 colour)
		{
			var tex = new Texture2D(width, height);
			tex.SetPixels32(Enumerable.Repeat(colour, width * height).ToArray());
			return tex.EncodeToPNG();
		}

		[Fact]
		public void APhotoTakenInAStageIsBoughtListedAndShared()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				// A player past the story tutorial who has cleared EASY 1-1 and 1-2 (rewards taken)
				// and holds one coin.
				dataPath = play.DataPath;
				var data = SaveManager.Instance.Data;
				data.SetProgress(1, 1);
				data.SetProgress(100, 3);
				data.SetProgress(200, 1);
				data.SetProgress(1000, 2);
				data.SetProgress(1001, 2);
				SaveManager.Instance.Save();
				SaveUtil.AddCoin(1);
			}
			using (var play = new Play("StoryMode", dataPath))
			{
				// EASY 1-3 (map 001) has photo spots two tiles ahead of the start and on the left lane.
				Assert.Contains("scene: Game", play.Run("wait 60", "click Stage_2", "wait 10", "click icon_start", "wait 60"));
				play.Run("flick up", "wait 20", "flick up", "wait 20");
				for (int i = 0; i < 4; i++)
				{
					play.Run("flick left", "wait 20");
				}
				for (int i = 0; i < 55; i++)
				{
					play.Run("flick up", "wait 20");
				}
				var result = play.Run("wait 200", "dump");
				Assert.Contains("GETしたステッカー", result);

				Assert.Equal(new[] { "000.png", "001.png" }, Pngs(TmpDir(play)));
				Assert.Equal((246, 164), PngSize(Path.Combine(TmpDir(play), "000.png")));
				Assert.Equal(2, result.Split('\n').Count(l => l.Contains("collection_base_00")));

				Assert.Contains("写真を購入しますか？", play.Run("click collection_base_00", "wait 10", "dump"));
				Assert.Contains("写真を購入しました", play.Run("click icon_yes", "wait 10", "dump"));
				Assert.Equal(0, SaveManager.Instance.Data.Coin);
				Assert.Equal(new[] { "000.png" }, Pngs(PhotoDir(play)));
				Assert.Equal(File.ReadAllBytes(Path.Combine(TmpDir(play), "000.png")), File.ReadAllBytes(Path.Combine(PhotoDir(play), "000.png")));

				// The bought photo is sold out; the other, unsold, is refused with no coin left.
				var refused = play.Run("click icon_yes", "wait 10", "click collection_base_00", "wait 10", "click icon_yes", "wait 10", "dump");
				Assert.Contains("コインが足りません…", refused);
				Assert.Single(Pngs(PhotoDir(play)));
				Assert.Equal(0, SaveManager.Instance.Data.Coin);
			}
			using (var play = new Play("Home", dataPath))
			{
				var album = play.Run("wait 60", "click icon_album", "wait 30", "dump");
				Assert.Single(album.Split('\n'), l => l.Contains("photo_window_00"));
				Assert.Contains("icon_shere", play.Run("click photo_window_00", "wait 10", "dump"));
				var share = play.Run("click icon_shere", "wait 10");
				var line = share.Split('\n').Single(l => l.StartsWith("share: "));
				var posted = line.Substring(line.IndexOf("image=") + "image=".Length).Trim();
				Assert.True(File.Exists(posted), posted);
			}
		}

		[Fact]
		public void AFullAlbumRefusesAPurchaseWithoutTakingACoin()
		{
			using (var play = new Play("StoryMode"))
			{
				// A player past the story tutorial starts EASY 1-1.
				ZenmeVo.Event.SetTutorialProgress(UnityScene.StoryMode, 1);
				ZenmeVo.Event.SetWorldComicProgress(0, 1);
				Assert.Contains("scene: Game", play.Run("wait 60", "click Stage_0", "wait 10", "click icon_start", "wait 60"));
				Directory.CreateDirectory(TmpDir(play));
				Directory.CreateDirectory(PhotoDir(play));
				var png = Png(246, 164, new Color32(10, 20, 30, 255));
				File.WriteAllBytes(Path.Combine(TmpDir(play), "000.png"), png);
				for (int i = 0; i < GameConst.AlbumPhotoMax; i++)
				{
					File.WriteAllBytes(Path.Combine(PhotoDir(play), i.ToString("000") + ".png"), png);
				}
				SaveUtil.AddCoin(5);

				// With a photo of this play, the player is put past the goal line: the result offers it.
				var player = Util.GetPlayerController();
				var p = player.transform.position;
				player.transform.position = new Vector3(p.x, p.y, GameStatus.goalLineY + 1);
				var full = play.Run("wait 200", "click collection_base_00", "wait 10", "click icon_yes", "wait 10", "dump");
				Assert.Contains("アルバムが一杯です", full);
				Assert.Equal(5, SaveManager.Instance.Data.Coin);
				Assert.Equal(GameConst.AlbumPhotoMax, Pngs(PhotoDir(play)).Length);

				// One photo fewer and the same photo is bought, at the end of the album.
				File.Delete(Path.Combine(PhotoDir(play), "119.png"));
				var bought = play.Run("click icon_no", "wait 10", "click collection_base_00", "wait 10", "click icon_yes", "wait 10", "dump");
				Assert.Contains("写真を購入しました", bought);
				Assert.Equal(4, SaveManager.Instance.Data.Coin);
				Assert.Equal("119.png", Pngs(PhotoDir(play)).Last());

				// Its SOLD OUT cover takes the next press: the photo is not bought twice.
				Assert.Contains("is covered by", play.Run("click icon_yes", "wait 10", "click collection_base_00"));
				Assert.Equal(4, SaveManager.Instance.Data.Coin);
			}
		}

		[Fact]
		public void DeletingAnAlbumPhotoRenumbersTheRest()
		{
			using (var play = new Play("Home"))
			{
				Directory.CreateDirectory(PhotoDir(play));
				var photos = new byte[3][];
				for (byte i = 0; i < 3; i++)
				{
					photos[i] = Png(246, 164, new Color32((byte)(80 * i), 0, 0, 255));
					File.WriteAllBytes(Path.Combine(PhotoDir(play), "00" + i + ".png"), photos[i]);
				}
				var album = play.Run("wait 30", "click icon_album", "wait 30", "dump");
				Assert.Equal(3, album.Split('\n').Count(l => l.Contains("photo_window_00")));

				var asked = play.Run("click photo_window_00", "wait 10", "click icon_delete", "wait 10", "dump");
				Assert.Contains("この写真を削除しますか？", asked);
				Assert.Contains("削除しました", play.Run("click icon_yes", "wait 10", "dump"));
				// Whichever photo went, the other two keep their order under the first two numbers.
				Assert.Equal(new[] { "000.png", "001.png" }, Pngs(PhotoDir(play)));
				var left = Pngs(PhotoDir(play)).Select(n => File.ReadAllBytes(Path.Combine(PhotoDir(play), n))).ToArray();
				var kept = photos.Where(p => left.Any(l => l.SequenceEqual(p))).ToArray();
				Assert.Equal(2, kept.Length);
				Assert.Equal(kept, left);
			}
		}
	}
}
