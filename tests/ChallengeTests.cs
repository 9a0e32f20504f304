using System.IO;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Challenge mode: the character carousel, the endless map run to game over, the top
	/// score per character, retry and back, the step-count achievements.
	/// </summary>
	public class ChallengeTests
	{
		/// <summary>
		/// The map and the photo spots draw from the game's generators, which are seeded from the
		/// clock; a fixed seed makes a run repeatable.
		/// </summary>
		static void Seed(int seed)
		{
			Util.GetRandom(0).SetSeed((ulong)seed);
			Util.GetRandom(1).SetSeed((ulong)seed + 1);
		}

		/// <summary>Reads the four tutorial messages of tutorial id 2 away.</summary>
		static void SkipTutorial(Play play)
		{
			play.Run("wait 30", "click tutorialDialog", "click tutorialDialog", "click tutorialDialog", "click tutorialDialog", "wait 5");
		}

		/// <summary>
		/// Steps forward until the player is out of lives (hit, drowned or left behind by the
		/// scroll), then stands still if it is stuck; returns the score then shown.
		/// </summary>
		static int RunToGameOver(Play play)
		{
			for (int i = 0; i < 300 && !Util.GetPlayerController().IsGameOver(); i++)
			{
				play.Run("flick up", "wait 20");
			}
			for (int i = 0; i < 100 && !Util.GetPlayerController().IsGameOver(); i++)
			{
				play.Run("wait 60");
			}
			Assert.True(Util.GetPlayerController().IsGameOver(), "no game over");
			play.Run("wait 120");
			return Util.GetPlayerController().GetScore();
		}

		[Fact]
		public void ARunToGameOverKeepsTheTopScoreThroughRetryAndBack()
		{
			int record;
			string dataPath;
			using (var play = new Play("ChallengeMode"))
			{
				dataPath = play.DataPath;
				SkipTutorial(play);
				Assert.Equal(1, Event.GetTutorialProgress(UnityScene.ChallengeMode));
				var top = play.Run("dump");
				Assert.Contains("所持数 1 / 8", top);

				// The next card is locked: START does nothing.
				play.Run("click arrow_r_00", "wait 60", "click icon_start", "wait 60");
				Assert.Equal("ChallengeMode", play.Run("scene").Trim());

				Seed(3);
				Assert.Contains("scene: Game", play.Run("click arrow_l_00", "wait 60", "click icon_start", "wait 60"));
				var score = RunToGameOver(play);
				var result = play.Run("dump");
				Assert.Contains("RESULT", result);
				Assert.Contains("TOPスコア", result);
				Assert.Contains("icon_retry", result);
				Assert.True(score > 0);
				Assert.Equal(score, SaveUtil.GetTopScore(0));

				// Retry reloads the game from the start; the record stays until it is beaten.
				Seed(5);
				Assert.Contains("scene: Game", play.Run("click icon_retry", "wait 60"));
				Assert.Equal(0, Util.GetPlayerController().GetScore());
				Assert.Equal(score, SaveUtil.GetTopScore(0));

				var second = RunToGameOver(play);
				record = System.Math.Max(score, second);
				Assert.Equal(record, SaveUtil.GetTopScore(0));
				Assert.Contains("scene: ChallengeMode", play.Run("click icon_modoru", "wait 60"));
			}
			using (var play = new Play("Logo", dataPath))
			{
				Assert.Equal(record, SaveManager.Instance.Data.GetTopScore(0));
			}
		}

		[Fact]
		public void AnOwnedSecondCharacterStartsAndKeepsItsOwnTopScore()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				Event.SetTutorialProgress(UnityScene.ChallengeMode, 1);
				SaveUtil.AddItem(Event.CharIdToItemId(1), 1);
				SaveUtil.UpdateTopScore(0, 5);
			}
			using (var play = new Play("ChallengeMode", dataPath))
			{
				Assert.Contains("所持数 2 / 8", play.Run("wait 30", "dump"));
				// Character 1 is the second card.
				Seed(9);
				Assert.Contains("scene: Game", play.Run("click arrow_r_00", "wait 60", "click icon_start", "wait 60"));
				Assert.Equal(1, GameStatus.character);
				var score = RunToGameOver(play);
				Assert.Equal(score, SaveUtil.GetTopScore(1));
				Assert.Equal(5, SaveUtil.GetTopScore(0));
			}
			using (var play = new Play("Logo", dataPath))
			{
				Assert.Equal(5, SaveManager.Instance.Data.GetTopScore(0));
				Assert.True(SaveManager.Instance.Data.GetTopScore(1) > 0);
			}
		}

		[Fact]
		public void StepMissionsPayOnceAndOnlyAboveTheirCount()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				Event.SetTutorialProgress(UnityScene.ChallengeMode, 1);
				SaveUtil.UpdateTopScore(2, 50);
			}
			using (var play = new Play("ChallengeMode", dataPath))
			{
				// 50 steps passes the 10-step mission (1 coin) only: the 50-step one needs more than 50.
				Assert.Contains("10歩到達！", play.Run("wait 30", "dump"));
				Assert.Equal(1, SaveManager.Instance.Data.Coin);
				Assert.Equal(2, SaveManager.Instance.Data.GetProgress(1000 + 400));
				play.Run("click icon_close", "wait 30");
				Assert.DoesNotContain("歩到達", play.Run("dump"));
			}
			using (var play = new Play("ChallengeMode", dataPath))
			{
				Assert.DoesNotContain("歩到達", play.Run("wait 30", "dump"));
				Assert.Equal(1, SaveManager.Instance.Data.Coin);
				SaveUtil.UpdateTopScore(2, 51);
			}
			using (var play = new Play("ChallengeMode", dataPath))
			{
				Assert.Contains("50歩到達！", play.Run("wait 30", "dump"));
				Assert.Equal(6, SaveManager.Instance.Data.Coin);
			}
		}
	}
}
