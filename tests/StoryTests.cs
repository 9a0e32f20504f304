using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using ZenmeVo;
using Xunit;
using Event = ZenmeVo.Event;

namespace Tests
{
	/// <summary>
	/// Story mode. A stage is chosen in StoryMode, played in Game with taps and flicks,
	/// and its result is kept when the way leads back.
	/// </summary>
	public class StoryTests
	{
		/// <summary>Runs host commands and keeps all they printed, which is checked for exceptions.</summary>
		sealed class Driver
		{
			readonly Play play;
			public readonly StringBuilder Log = new StringBuilder();

			public Driver(Play play)
			{
				this.play = play;
			}

			public string Run(params string[] commands)
			{
				var text = play.Run(commands);
				Log.Append(text);
				return text;
			}

			/// <summary>One tap on the world per tile forward, each move given time to land.</summary>
			public void Up(int tiles)
			{
				for (int i = 0; i < tiles; i++)
				{
					Run("tap 320 568", "wait 20");
				}
			}

			public void Flick(string direction, int times = 1)
			{
				for (int i = 0; i < times; i++)
				{
					Run("flick " + direction, "wait 20");
				}
			}

			/// <summary>Pages through a story tutorial dialog (it ignores taps for its first half second).</summary>
			public void Tutorial(int pages)
			{
				for (int i = 0; i < pages; i++)
				{
					Run("wait 40", "click tutorial");
				}
				Run("wait 40");
			}

			public string Scene()
			{
				return Run("scene").Trim();
			}

			/// <summary>
			/// The continue countdown (PauseResumer) counts the device's clock, not game frames, so
			/// its frames are run at the device's pace until it is gone.
			/// </summary>
			public void WaitForCountdown()
			{
				var clock = Stopwatch.StartNew();
				while (UnityEngine.Object.FindObjectOfType<PauseResumer>() != null && clock.Elapsed.TotalSeconds < 8)
				{
					EngineHost.RunFrames(1);
					Thread.Sleep(16);
				}
				Assert.Null(UnityEngine.Object.FindObjectOfType<PauseResumer>());
			}
		}

		static PlayerController Player()
		{
			return Util.GetPlayerController();
		}

		/// <summary>The tile the player stands on, (x, z).</summary>
		static (int, int) Tile()
		{
			var p = Player().transform.position;
			return (Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.z));
		}

		/// <summary>A save past the story tutorials with world 0's comics read and the given EASY
		/// stages of world 0 cleared, their rewards taken.</summary>
		static string SaveWithEasyCleared(params int[] stageIds)
		{
			using (var play = new Play("Logo"))
			{
				var data = SaveManager.Instance.Data;
				data.SetProgress(1, 3);
				data.SetProgress(200, 3);
				foreach (var stageId in stageIds)
				{
					data.SetProgress(100, data.GetProgress(100) | 1 << stageId);
					data.SetProgress(1000 + stageId, 2);
				}
				SaveManager.Instance.Save();
				return play.DataPath;
			}
		}

		/// <summary>Stage 1-4 (map 3), started from StoryMode after EASY 1-3.</summary>
		static Play StartStage4()
		{
			var play = new Play("StoryMode", SaveWithEasyCleared(0, 1, 2));
			play.Run("wait 120", "click Stage_3", "wait 20", "click icon_start", "wait 120");
			return play;
		}

		[Fact]
		public void TheTutorialStageIsPlayedFromStoryModeToTheGoalAndItsResultIsKept()
		{
			string dataPath;
			string log;
			using (var play = new Play("StoryMode"))
			{
				dataPath = play.DataPath;
				var d = new Driver(play);

				Assert.Contains("ステージ1のアイコンをタップしてね", d.Run("wait 60", "dump"));
				d.Run("click tutorial", "wait 10", "click Stage_0", "wait 10");
				Assert.Contains("toggle [2d/image/system/icon_normal_01] on (Toggle_0)", d.Run("dump"));
				// START plays the world's first comic once; taps page through it to the stage.
				d.Run("click icon_start", "wait 120");
				Assert.Equal("ComicScene", d.Scene());
				for (int i = 0; i < 80 && d.Scene() == "ComicScene"; i++)
				{
					d.Run("tap 320 568", "wait 60");
				}
				d.Run("wait 120");
				Assert.Equal("Game", d.Scene());
				Assert.Equal(1, Event.GetWorldComicProgress(0));
				Assert.Equal((0, 2), Tile());

				// The tutorial speaks at z 24, 32 and 49; a flick goes round the obstacles.
				d.Up(22);
				d.Tutorial(2);
				d.Up(8);
				d.Tutorial(1);
				d.Up(3);
				d.Flick("right");
				d.Up(7);
				d.Flick("left");
				d.Up(7);
				d.Tutorial(1);
				d.Up(8);
				d.Flick("right");
				d.Up(5);
				// At z 62 it shows the item at (0, 65); its second page waits for the camera.
				d.Run("wait 70", "click tutorial", "wait 100", "click tutorial", "wait 30");
				Assert.True(StoryTutorial.Instance.IsStoryTutorial);
				d.Flick("left");
				d.Up(3);
				Assert.Equal((0, 65), Tile());
				d.Run("wait 60");
				d.Tutorial(2);
				d.Up(12);
				d.Flick("right");
				d.Up(14);
				d.Run("wait 30");
				d.Tutorial(3);
				Assert.False(StoryTutorial.Instance.IsStoryTutorial);
				Assert.Equal(1, Event.GetTutorialProgress(UnityScene.StoryMode));

				d.Up(4);
				var result = d.Run("wait 200", "dump");
				Assert.Contains("STAGE1", result);
				Assert.True(Event.IsStageCompleted(0, 0));

				// A tap on the result goes back to StoryMode, which pays the stage-clear reward.
				d.Run("click BlackPanel(Clone)", "wait 300");
				Assert.Equal("StoryMode", d.Scene());
				var story = d.Run("dump");
				Assert.Contains("ステージクリア報酬！", story);
				log = d.Log.ToString();
			}
			Assert.DoesNotContain("exception", log);

			using (var play = new Play("Logo", dataPath))
			{
				Assert.True(Event.IsStageCompleted(0, 0));
				Assert.Equal(1, Event.GetWorldStageProgress(0));
				Assert.Equal(1, Event.GetTutorialProgress(UnityScene.StoryMode));
				Assert.Equal(3, SaveManager.Instance.Data.Coin);
				Assert.Equal(2, SaveManager.Instance.Data.GetProgress(1000));
			}
		}

		[Fact]
		public void ObstaclesAndTheMapEdgeStopAMove()
		{
			// Stage 1-4 (map 3): walls across z 7, 11 and 15 with gaps, the map's side walls at x ±5.
			using (var play = StartStage4())
			{
				var d = new Driver(play);
				d.Run("wait 30");
				Assert.Equal((0, 2), Tile());
				d.Up(12);
				Assert.Equal((0, 10), Tile());
				d.Flick("left", 6);
				Assert.Equal((-4, 10), Tile());
				d.Flick("right", 5);
				Assert.Equal((1, 10), Tile());
				d.Up(6);
				Assert.Equal((1, 14), Tile());
				d.Flick("down", 7);
				Assert.Equal((1, 8), Tile());
				Assert.Equal(3, Player().Hp);
				Assert.DoesNotContain("exception", d.Log.ToString());
			}
		}

		[Fact]
		public void FallsCostHpAndEachKindOfContinueIsLimitedToThree()
		{
			using (var play = StartStage4())
			{
				var d = new Driver(play);
				SaveUtil.AddCoin(5);
				// To the holes at (-1, 19) and (0, 19) of stage 1-4, through the gaps of its walls.
				d.Run("wait 30");
				d.Up(8);
				d.Flick("right");
				d.Up(4);
				d.Flick("right", 3);
				d.Up(4);
				d.Flick("left", 4);
				Assert.Equal((0, 18), Tile());

				for (int life = 0; ; life++)
				{
					// Each fall costs one HP and puts the player back before the hole.
					for (int hp = 3; 0 < hp; hp--)
					{
						Assert.Equal(hp, Player().Hp);
						d.Up(1);
						d.Run("wait 180");
					}
					Assert.Equal(0, Player().Hp);
					var dialog = d.Run("dump");
					Assert.Contains("[2d/image/system/icon_continue_01]", dialog);
					if (life == 3)
					{
						break;
					}
					// A continue for a coin: the coin is paid, full HP back after the countdown.
					d.Run("click icon_continue_00", "wait 10", "click icon_yes", "wait 5");
					Assert.Equal(5 - life - 1, SaveManager.Instance.Data.Coin);
					d.WaitForCountdown();
					d.Run("wait 5");
					Assert.Equal(3, Player().Hp);
					Assert.Equal((0, 18), Tile());
					d.Run("wait 240");
				}

				// The fourth time the coin button is off although two coins are left; the video
				// continue still is on. Quitting ends the game and leads back to StoryMode.
				Assert.Contains("no button: icon_continue_00", d.Run("click icon_continue_00"));
				Assert.Equal(2, SaveManager.Instance.Data.Coin);
				d.Run("click icon_continue_02", "wait 10", "click icon_yes", "wait 30");
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Image>(), i => i.sprite != null && i.sprite.name == "txt_game_over");
				d.Run("wait 300");
				Assert.Equal("StoryMode", d.Scene());
				Assert.False(Event.IsStageCompleted(0, 3));
				Assert.DoesNotContain("exception", d.Log.ToString());
			}
		}

		/// <summary>Stage 1-3 (map 1) from its start to the goal line at z 55.</summary>
		static void PlayStage3ToTheGoal(Driver d)
		{
			d.Run("wait 120");
			Assert.Equal("Game", d.Scene());
			d.Up(5);
			d.Flick("left", 2);
			d.Up(8);
			d.Flick("left", 2);
			d.Up(40);
			Assert.Contains("STAGE3", d.Run("wait 200", "dump"));
			d.Run("click BlackPanel(Clone)", "wait 300");
			Assert.Equal("StoryMode", d.Scene());
		}

		/// <summary>Closes the achievement popups StoryMode shows on entry (the world clear banner
		/// has no close button: a tap on it goes on).</summary>
		static void CloseAchievements(Driver d)
		{
			for (int i = 0; i < 10 && d.Run("wait 60", "dump").Contains("(achievement)"); i++)
			{
				if (d.Run("click icon_close").Contains("no button"))
				{
					d.Run("click achievement");
				}
			}
		}

		[Fact]
		public void OnlyEasyClearsCountTowardsOpeningTheNextWorld()
		{
			using (var play = new Play("StoryMode", SaveWithEasyCleared(0, 1, 3)))
			{
				Assert.Equal(3, Event.GetWorldStageProgress(0));
				Assert.False(Event.IsWorldPlayable(1));
				var d = new Driver(play);
				// HARD of stage 3 is open (an earlier stage is cleared); its clear sets HARD's flag only.
				d.Run("wait 120", "click Stage_2", "wait 20", "click Toggle_1", "wait 5", "click icon_start");
				PlayStage3ToTheGoal(d);
				Assert.True(Event.IsStageCompleted(0, 6));
				Assert.False(Event.IsStageCompleted(0, 2));
				Assert.Equal(3, Event.GetWorldStageProgress(0));
				Assert.False(Event.IsWorldPlayable(1));
				Assert.Equal(-1, Event.GetWorldStageProgress(1));
				CloseAchievements(d);

				// EASY of stage 3 completes the world: the next one opens and StoryMode says so.
				d.Run("click Stage_2", "wait 20", "click icon_start");
				PlayStage3ToTheGoal(d);
				Assert.True(Event.IsStageCompleted(0, 2));
				Assert.True(Event.IsWorldCompletion(0));
				Assert.True(Event.IsWorldPlayable(1));
				Assert.Equal(0, Event.GetWorldStageProgress(1));
				CloseAchievements(d);
				Assert.Contains("マイメロディの森が\\n遊べるようになりました", d.Run("wait 120", "dump"));
				Assert.DoesNotContain("exception", d.Log.ToString());
			}
		}
	}
}
