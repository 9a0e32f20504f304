/*
 * Checks that coins, items, progress, top scores and a used ad ticket come back from the save file
 * when the game restarts on the same data folder, and that a first start with no save begins fresh
 * and writes one.
 */
using System.IO;
using ZenmeVo;
using Xunit;

namespace Tests
{
	public class SaveTests
	{
		[Fact]
		public void ProgressSurvivesARestart()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				SaveUtil.AddCoin(7);
				SaveManager.Instance.Data.AddItem(0, 2);
				SaveManager.Instance.Data.SetProgress(3, 4);
				SaveManager.Instance.Data.UpdateTopScore(1, 120);
				// On a fresh save the ticket found is slot 0, which the second run then checks as
				// used.
				SaveManager.Instance.Data.ConsumeAdTicket(SaveManager.Instance.Data.FindAdTicket());
				SaveManager.Instance.Save();
			}
			Assert.True(File.Exists(Path.Combine(dataPath, "savedata.dat")));
			// Same data folder, so this start loads the file written above.
			using (var play = new Play("Logo", dataPath))
			{
				var data = SaveManager.Instance.Data;
				Assert.Equal(7, data.Coin);
				Assert.Equal(2, data.GetItemCount(0));
				Assert.Equal(4, data.GetProgress(3));
				Assert.Equal(120, data.GetTopScore(1));
				// The ticket used today stays used: its time came back from the file.
				Assert.False(data.HasAdTicket(0));
				Assert.True(data.HasAdTicket(1));
			}
		}

		[Fact]
		public void AMissingSaveStartsFreshAndIsWritten()
		{
			using (var play = new Play("Logo"))
			{
				Assert.Equal(SaveDataEditor.CoinMin, SaveManager.Instance.Data.Coin);
				Assert.True(File.Exists(Path.Combine(play.DataPath, "savedata.dat")));
			}
		}
	}
}
