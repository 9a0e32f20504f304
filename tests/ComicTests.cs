using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The comic screen (scene ComicScene, played by TestComicScene).
	/// </summary>
	public class ComicTests
	{
		/// <summary>The scenes loaded, in order, from the lines the program printed.</summary>
		static string[] Scenes(string output)
		{
			return output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		/// <summary>Whether the comic shows its "tap next" prompt (the end of the comic).</summary>
		static bool TapNextShown()
		{
			return UnityEngine.Object.FindObjectsOfType<Image>().Any(i => i.isActiveAndEnabled && i.sprite != null && i.sprite.name == "txt_tap_next");
		}

		/// <summary>A save of a player past the story tutorial, with comic progress in world 0.</summary>
		static string SaveWith(int stagesCleared, int comicProgress)
		{
			using (var play = new Play("Logo"))
			{
				ZenmeVo.Event.SetTutorialProgress(UnityScene.StoryMode, 1);
				for (int i = 0; i < stagesCleared; i++)
				{
					ZenmeVo.Event.SetStageCompletion(0, i);
				}
				ZenmeVo.Event.SetWorldComicProgress(0, comicProgress);
				return play.DataPath;
			}
		}

		[Fact]
		public void TheComicsBeforeAndAfterTheFourthStagePlayAndLeadOnToTheGameAndBackToStoryMode()
		{
			// Stages 1-3 cleared and comic 1 read: the fourth stage comes with comic 2.
			using (var play = new Play("StoryMode", SaveWith(3, 1)))
			{
				// The rewards for the cleared stages come first.
				play.Run("wait 150", "click icon_close", "wait 60", "click icon_close", "wait 60", "click icon_close", "wait 60");
				var toComic = play.Run("click Stage_3", "wait 30", "click icon_start", "wait 60");
				Assert.Equal(new[] { "ComicScene" }, Scenes(toComic));
				Assert.Equal(0, TestComicScene.worldId);
				Assert.Equal(2, TestComicScene.comicId);

				// An unread comic plays to its end, and only then does a tap go on, to the stage.
				Assert.Empty(Scenes(play.Run("tap 320 568", "wait 60")));
				Assert.False(TapNextShown());
				play.Run("wait 2340");
				Assert.True(TapNextShown());
				var toGame = play.Run("tap 320 568", "wait 60");
				Assert.DoesNotContain("exception", toGame);
				Assert.Equal(new[] { "Game" }, Scenes(toGame));
				Assert.Equal(2, ZenmeVo.Event.GetWorldComicProgress(0));
				Assert.Equal(3, GameStatus.StageIndex);

				// The stage is played elsewhere; here the player is put past the goal line.
				var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
				var p = player.transform.position;
				player.transform.position = new Vector3(p.x, p.y, GameStatus.goalLineY + 1);
				play.Run("wait 180");
				Assert.Equal("goal", player.GetCurrentStateName());

				// Closing the result: comic 3, and after it story mode.
				var toComic3 = play.Run("click BlackPanel(Clone)", "wait 120");
				Assert.Equal(new[] { "ComicScene" }, Scenes(toComic3));
				Assert.Equal(3, TestComicScene.comicId);
				play.Run("wait 1800");
				Assert.True(TapNextShown());
				var back = play.Run("tap 320 568", "wait 60");
				Assert.DoesNotContain("exception", back);
				Assert.Equal(new[] { "StoryMode" }, Scenes(back));
				Assert.Equal(3, ZenmeVo.Event.GetWorldComicProgress(0));
			}
		}

		[Fact]
		public void TheStorybookReplaysAReadComicWhichATapSkipsAndReturnsToStoryMode()
		{
			using (var play = new Play("StoryMode", SaveWith(0, 1)))
			{
				var book = play.Run("wait 150", "click icon_story_book", "wait 30", "dump");
				Assert.Contains("\"おつかい\"", book);
				// Comics not read yet are not offered.
				Assert.DoesNotContain("\"りんごの森\"", book);

				var toComic = play.Run("click おつかい", "wait 30", "click icon_yes", "wait 60");
				Assert.Equal(new[] { "ComicScene" }, Scenes(toComic));
				Assert.Equal(1, TestComicScene.comicId);

				Assert.False(TapNextShown());
				Assert.Empty(Scenes(play.Run("tap 320 568", "wait 10")));
				Assert.True(TapNextShown());
				var back = play.Run("tap 320 568", "wait 60");
				Assert.DoesNotContain("exception", back);
				Assert.Equal(new[] { "StoryMode" }, Scenes(back));
				Assert.Equal(1, ZenmeVo.Event.GetWorldComicProgress(0));
			}
		}
	}
}
