/*
 * Drives stage editing end to end through the scripted Play host. A first Play at Loading creates
 * a data directory, and a second Play in StageEditMode reuses it so that saved progress carries
 * over. Run commands (wait, click, tap, drag, dump) work the UI, and the tests check the text
 * those commands return along with static state: SaveUtil item counts, the active scene and the
 * StickerSetter singleton. Each test saves the stage, decodes the written PNG with QRCodeReader
 * and compares the imported QrStageData with what the editor held.
 */
using System;
using System.IO;
using System.Linq;
using com.valmeto.lib.core;
using UnityEngine;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Stage edit: create a stage (EditGame, from the player's cubes), place stickers (StickerEdit),
	/// save it as a QR stage image.
	/// </summary>
	public class StageEditTests
	{
		/// <summary>
		/// Image the fake webcam returns. It is read from the Resources folder next to the test
		/// binaries.
		/// </summary>
		static readonly string Card = Path.Combine(AppContext.BaseDirectory, "Resources", "Readable", "QrStage", "000.png");

		[Fact]
		public void ANewUsersStageWithItsPhotoStickerIsSavedAsAnImageThatDecodesBackToIt()
		{
			// Points the webcam at the card image so the photo step captures it. The finally block
			// clears the variable so later tests start without it.
			Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", Card);
			try
			{
				string dataPath;
				using (var play = new Play("Loading"))
				{
					// Kept so the second Play opens the same save that Loading prepared.
					dataPath = play.DataPath;
					play.Run("wait 400");
				}
				using (var play = new Play("StageEditMode", dataPath))
				{
					// The edit tutorial gives 10 cubes, then asks for an original sticker photo.
					play.Run("wait 60");
					// Capped at 20 rounds. Each round pages a tutorial dialog or presses create.
					// If the photo prompt never shows, the cube-count assertion below fails.
					for (int i = 0; i < 20; i++)
					{
						var shown = play.Run("dump");
						if (shown.Contains("オリジナルステッカーを撮影しますか？"))
						{
							break;
						}
						play.Run(shown.Contains("(tutorial)") ? "click tutorial" : "click icon_create", "wait 80");
					}
					// Ids 0 to 5 are summed as the cube kinds, and the tutorial's gift totals 10.
					Assert.Equal(10, Enumerable.Range(0, 6).Sum(id => SaveUtil.GetItemCount(id)));
					play.Run("click icon_yes", "wait 200");
					Assert.Equal("OriginalStickerMaking", EngineHost.ActiveScene);
					play.Run("click icon_satsuei_00", "wait 30", "click icon_yes", "wait 30", "click icon_yes", "wait 60");
					var log = play.Run("click ステージを作成しましょう！", "wait 200");
					Assert.Contains("scene: EditGame", log);
					Assert.Equal("StickerEdit", EngineHost.ActiveScene);
					Assert.True(FileUtil.OriginalStickerExists());
					// Kept for the final comparison with the decoded image. The owned array
					// records cube counts before saving spends them.
					var stage = GameStatus.QrStageData;
					var owned = Enumerable.Range(0, 6).Select(id => SaveUtil.GetItemCount(id)).ToArray();

					// EditGame moved the tutorial on: the photo sticker is placed, then the tutorial ends.
					Assert.Contains("ステージが生成されました！", play.Run("dump"));
					log += play.Run("wait 40", "click tutorial", "wait 40", "click tutorial", "wait 40", "click tutorial", "wait 40", "click tutorial", "wait 40", "click tutorial");
					// The button label includes its trailing space, which must match exactly.
					log += play.Run("wait 40", "click icon_sticker", "wait 40", "click tutorial", "wait 30", "click Toggle_2", "wait 30", "click ∞ ");
					log += play.Run("wait 40", "click tutorial", "wait 40", "click tutorial", "wait 30", "tap 320 700", "wait 30");
					log += play.Run("wait 80", "click tutorial", "wait 80", "click tutorial", "wait 80", "click tutorial", "wait 80", "click tutorial", "wait 80", "dump");
					Assert.Contains("エディットモードのチュートリアルは\\nこれで終わりです\\nステッカーをプレゼント！", log);
					Assert.DoesNotContain("exception", log);
					// A progress of 3 marks the edit tutorial as done. The second test sets that
					// value directly to skip the tutorial.
					Assert.Equal(3, Event.GetTutorialProgress(UnityScene.StageEditMode));

					// The five presented stickers are in the normal tab at once, two of each.
					var normal = play.Run("click tutorial", "wait 30", "click icon_sticker", "wait 30", "click Toggle_0", "wait 30", "dump");
					// Each sticker row of the dump starts with its count, so five rows reading
					// "number 2 (" means five kinds with two of each.
					Assert.Equal(5, normal.Split('\n').Count(l => l.StartsWith("number 2 (")));

					// Three photo stickers on the floor, then one peeled off again.
					play.Run("click Toggle_2", "wait 30", "click ∞ ", "wait 30");
					play.Run("tap 200 400", "wait 30", "tap 440 900", "wait 30");
					// One photo sticker was placed during the tutorial, plus these two taps, which
					// makes three.
					Assert.Equal(3, Singleton<StickerSetter>.Instance.Count(100000));
					// Peel mode: tapping the spot used above removes that sticker.
					play.Run("click icon_close01", "wait 30", "click icon_hagasu", "wait 30", "tap 200 400", "wait 30");
					Assert.Equal(2, Singleton<StickerSetter>.Instance.Count(100000));

					play.Run("click icon_close01", "wait 30", "click icon_close01", "wait 30", "click icon_menu", "wait 30");
					play.Run("click icon_save", "wait 30", "click icon_yes", "wait 30", "click 保存しました", "wait 120");
					Assert.Equal("StageEditMode", EngineHost.ActiveScene);

					// The name 001.png is expected because Loading already put the built-in stage
					// at 000.png.
					var saved = FileUtil.LoadPng(Path.Combine(AppPath.GetPrivateQrDirectory(), "001.png"));
					Assert.Equal(856, saved.width);
					Assert.Equal(676, saved.height);
					var back = new QrStageData();
					Assert.True(back.ImportFromBase64(QRCodeReader.ReadString(saved, true)));
					// Equal exports mean every stage field survived the round trip through the QR
					// image.
					Assert.Equal(stage.Export(), back.Export());
					Assert.True(back.HasOriginalSticker);
					Assert.Equal(new[] { 100000, 100000 }, back.stickerId);
					// Three rows of one owned cube each, each used up once.
					Assert.Equal(new[] { 1, 1, 1 }, back.stageCubes.Select(r => r.Length));
					var after = Enumerable.Range(0, 6).Select(id => SaveUtil.GetItemCount(id)).ToArray();
					// Worked example: 10 cubes owned minus 3 used gives 7.
					Assert.Equal(7, after.Sum());
					// For each kind, the count left plus the rows that use it equals the count
					// owned before saving.
					Assert.Equal(owned, Enumerable.Range(0, 6).Select(id => after[id] + back.stageCubes.Count(r => r[0] == id)));
					// Saving consumes the photo file.
					Assert.False(FileUtil.OriginalStickerExists());
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", null);
			}
		}

		[Fact]
		public void TooFewCubesAreRefusedAndWithoutAPhotoPlacedAndMovedStickersAreSaved()
		{
			string dataPath;
			using (var play = new Play("Loading"))
			{
				dataPath = play.DataPath;
				play.Run("wait 400");
				// Marks the edit tutorial as done, so StageEditMode opens without its dialogs.
				Event.SetTutorialProgress(UnityScene.StageEditMode, 3);
				// Two cubes of a single kind, which StageEditMode refuses as too few.
				SaveUtil.AddItem(0, 2, true);
				SaveUtil.AddItem(101000, 2, true);
			}
			using (var play = new Play("StageEditMode", dataPath))
			{
				Assert.Contains("キューブが足りません", play.Run("wait 60", "click icon_create", "wait 30", "dump"));
				play.Run("click icon_yes", "wait 30");
				// A third cube, of another kind, is enough to go on to StickerEdit.
				SaveUtil.AddItem(1, 1, true);
				// Declining the photo prompt creates the stage without an original sticker.
				play.Run("click icon_create", "wait 30", "click icon_no", "wait 200");
				Assert.Equal("StickerEdit", EngineHost.ActiveScene);

				play.Run("click icon_sticker", "wait 30", "click Toggle_0", "wait 30", "click ×", "wait 30", "tap 320 700", "wait 30");
				var stickers = Singleton<StickerSetter>.Instance;
				Assert.Equal(1, stickers.Count(101000));
				// Rounded because the saved stickerY is compared as an integer.
				var placed = Mathf.RoundToInt(stickers.GetY(0));

				// Pressed on the sticker, held and released on the ground further up the screen.
				play.Run("click icon_close01", "wait 30", "click icon_sticker", "wait 30", "click icon_ido", "wait 30", "drag 320 700 320 900", "wait 30");
				var moved = Mathf.RoundToInt(stickers.GetY(0));
				Assert.True(moved > placed);
				// The sticker greyed while it was held is drawn normally again.
				Assert.Equal(Color.white, stickers.EnumPlacedStickers().Single().GetComponent<SpriteRenderer>().color);
				play.Run("click icon_close01", "wait 30", "click icon_close01", "wait 30", "click icon_menu", "wait 30");
				play.Run("click icon_save", "wait 30", "click icon_yes", "wait 30", "click 保存しました", "wait 120");
				Assert.Equal("StageEditMode", EngineHost.ActiveScene);
				var back = new QrStageData();
				Assert.True(back.ImportFromBase64(QRCodeReader.ReadString(FileUtil.LoadPng(Path.Combine(AppPath.GetPrivateQrDirectory(), "001.png")), true)));
				Assert.Equal(new[] { 101000 }, back.stickerId);
				Assert.Equal(new[] { moved }, back.stickerY);
				// The built-in 000.png plus the new 001.png.
				Assert.Equal(2, Directory.GetFiles(AppPath.GetPrivateQrDirectory()).Length);
				// One of the two stickers is spent by placing it, and both cubes of kind 0 are
				// used.
				Assert.Equal(1, SaveUtil.GetItemCount(101000));
				Assert.Equal(0, SaveUtil.GetItemCount(0));

				// The shown stage is shared as its image; a delete leaves the other, which stays.
				Assert.Contains("share: text=#ころこれ url= image=" + Path.Combine(AppPath.GetPrivateQrDirectory(), "000.png"), play.Run("wait 30", "click icon_shere"));
				// The delete removes 001.png, and the two escapes lead back to Home.
				play.Run("click icon_delete", "wait 30", "click icon_yes", "wait 60", "key escape", "wait 30", "key escape", "wait 200");
				Assert.Equal("Home", EngineHost.ActiveScene);
				Assert.Equal(new[] { "000.png" }, Directory.GetFiles(AppPath.GetPrivateQrDirectory()).Select(Path.GetFileName));
			}
		}
	}
}
