using System;
using System.IO;
using System.Linq;
using UnityEngine;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start of the game (Logo, Loading, Title) and the terms of use.
	/// </summary>
	public class StartTests
	{
		/// <summary>The scenes loaded, in order, from the lines the program printed.</summary>
		static string[] Scenes(string output)
		{
			return output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Substring(7).Trim()).ToArray();
		}

		static string QrDir(string dataPath) => Path.Combine(dataPath, "images", "qr", "private");
		static string TmpDir(string dataPath) => Path.Combine(dataPath, "images", "tmp");

		[Fact]
		public void ANewUserPassesLogoLoadingAndTitleAgreesToTheTermsAndComesBackToStoryMode()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				// A photo left over from the last run, which Loading throws away.
				Directory.CreateDirectory(TmpDir(dataPath));
				File.WriteAllBytes(Path.Combine(TmpDir(dataPath), "000.png"), new byte[] { 1, 2, 3 });

				var start = play.Run("wait 300");
				Assert.DoesNotContain("exception", start);
				Assert.Equal(new[] { "Logo", "Loading", "Title" }, Scenes(start));

				// Loading copied the built-in QR stage (a real image) and cleared the temporary photos.
				var copied = new Texture2D(2, 2);
				Assert.True(copied.LoadImage(File.ReadAllBytes(Path.Combine(QrDir(dataPath), "000.png"))));
				Assert.Equal(856, copied.width);
				Assert.Equal(676, copied.height);
				Assert.Empty(Directory.GetFiles(TmpDir(dataPath)));

				Assert.Contains("text \"Ver. " + Application.version + "\"", play.Run("dump"));
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip != null && a.clip.name == "bgm_title");

				var terms = play.Run("tap 320 568", "wait 60");
				Assert.Equal(new[] { "KiyakuScene" }, Scenes(terms));
				var screen = play.Run("dump");
				Assert.Contains("利用規約", screen);
				Assert.Contains("[2d/image/system/doui_yes]", screen);
				Assert.Contains("[2d/image/system/doui_no]", screen);

				Assert.Equal(new[] { "StoryMode" }, Scenes(play.Run("click doui_yes", "wait 60")));
				Assert.Equal(1, PlayerPrefs.GetInt(KiyakuScene.KiyakuKey, 0));
			}

			// The next start remembers the agreement: the title goes on to the unfinished story tutorial.
			using (var play = new Play("Logo", dataPath))
			{
				var again = play.Run("wait 300", "tap 320 568", "wait 60");
				Assert.DoesNotContain("exception", again);
				Assert.Equal(new[] { "Logo", "Loading", "Title", "StoryMode" }, Scenes(again));
			}
		}

		[Fact]
		public void DecliningTheTermsGoesBackToTheLogoStoresNothingAndAsksAgain()
		{
			using (var play = new Play("KiyakuScene"))
			{
				Assert.Equal(new[] { "KiyakuScene", "Logo" }, Scenes(play.Run("wait 10", "click doui_no", "wait 60")));
				Assert.Equal(0, PlayerPrefs.GetInt(KiyakuScene.KiyakuKey, 0));
				Assert.False(File.Exists(Path.Combine(play.DataPath, "PlayerPrefs.txt")));
				Assert.Equal(new[] { "Loading", "Title", "KiyakuScene" }, Scenes(play.Run("wait 300", "tap 320 568", "wait 60")));
			}
		}

		[Theory]
		[InlineData(1, "Home")]
		public void OnceAgreedTheTitleTapGoesToTheStoryTutorialUntilItIsDone(int tutorial, string next)
		{
			// Started at Loading, as every run is, so that Home finds the collection.
			using (var play = new Play("Loading"))
			{
				Assert.Equal(new[] { "Loading", "Title" }, Scenes(play.Run("wait 120")));
				PlayerPrefs.SetInt(KiyakuScene.KiyakuKey, 1);
				ZenmeVo.Event.SetTutorialProgress(UnityScene.StoryMode, tutorial);
				var output = play.Run("tap 320 568", "wait 60");
				Assert.DoesNotContain("exception", output);
				Assert.Equal(new[] { next }, Scenes(output));
			}
		}

		[Fact]
		public void LoadingKeepsTheQrStagesAPlayerSaved()
		{
			var dataPath = Path.Combine(Path.GetTempPath(), "zenmevo-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(QrDir(dataPath));
			var saved = new Texture2D(4, 4).EncodeToPNG();
			File.WriteAllBytes(Path.Combine(QrDir(dataPath), "000.png"), saved);
			using (var play = new Play("Loading", dataPath))
			{
				Assert.Equal(new[] { "Loading", "Title" }, Scenes(play.Run("wait 120")));
				var files = Directory.GetFiles(QrDir(dataPath));
				Assert.Single(files);
				Assert.Equal(saved, File.ReadAllBytes(files[0]));
			}
		}

		[Fact]
		public void TheLogoIgnoresATapWhileFadingInAndMovesOnAtATapAfterwards()
		{
			using (var play = new Play("Logo"))
			{
				// A tap during the 0.7 s fade-in: still on the logo when a taken tap would have left.
				Assert.Equal(new[] { "Logo" }, Scenes(play.Run("wait 10", "tap 320 568", "wait 60")));
				// A tap after it: Loading comes well before the 2 s timer would bring it.
				Assert.Equal(new[] { "Loading" }, Scenes(play.Run("tap 320 568", "wait 50")));
			}
		}
	}
}
