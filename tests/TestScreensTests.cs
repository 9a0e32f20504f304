/*
 * Drives each developer test screen through a Play session. A test opens the screen by name, sends
 * it scripted commands such as wait, type, click, drag, scene and dump, then checks the returned
 * text dump or live scene objects. Every Play sits in a using block, so each test, or each table
 * in the loop, gets its own session. Tests that need an outside image first point an environment
 * variable at a temporary PNG, then clear the variable and delete the file in finally. Input,
 * Inputs and Seeds pull field text and seed numbers out of a dump with regular expressions.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The developers' test screens (UnityTestScene), each started by its name as the start program
	/// does, and the ones that compute something driven to their result.
	/// </summary>
	public class TestScreensTests
	{
		/// <summary>
		/// Builds one case from each UnityTestScene name, so a new enum member becomes a new case
		/// without touching this test.
		/// </summary>
		public static TheoryData<string> Names()
		{
			var names = new TheoryData<string>();
			foreach (var name in Enum.GetNames(typeof(UnityTestScene)))
			{
				names.Add(name);
			}
			return names;
		}

		[Theory]
		[MemberData(nameof(Names))]
		public void EveryTestScreenStartsByNameAndRuns(string name)
		{
			using (var play = new Play(name))
			{
				var output = play.Run("wait 120", "scene", "dump");
				Assert.False(output.Contains("exception"), output);
				// The scene command's line comes first in the output, so this checks that after
				// the wait the session is still on the screen it was started with.
				Assert.StartsWith("scene: " + name, output);
			}
		}

		/// <summary>The text of a dumped input field of that name.</summary>
		static string Input(string dump, string name)
		{
			// Dot does not cross line breaks, so the capture stays on the field's own dump line;
			// Unescape turns the dump's backslash escapes, such as \n, back into real characters.
			var m = Regex.Match(dump, "input \"(.*)\" \\(" + Regex.Escape(name) + "\\)");
			Assert.True(m.Success, name + " not in the dump");
			return Regex.Unescape(m.Groups[1].Value);
		}

		[Fact]
		public void CryptographyRoundTripsTypedTextAndFollowsANewKey()
		{
			using (var play = new Play("TestCryptography"))
			{
				var dump = play.Run("wait 2", "type InputData secret message 12345", "wait 2", "dump");
				var crypted = Input(dump, "CryptedData");
				Assert.Equal("secret message 12345", Input(dump, "DecryptedData"));
				// The 20-character text gives a ciphertext that Base64-decodes to 32 bytes.
				Assert.Equal(32, Convert.FromBase64String(crypted).Length);
				// The dump writes line breaks as a literal backslash-n, so this looks for the
				// label followed by the decrypted length of 20.
				Assert.Contains("decrypted:\\n20", dump);

				// A new key re-encrypts the same text to other bytes that still decrypt.
				dump = play.Run("click Gen Key", "wait 2", "dump");
				Assert.NotEqual(crypted, Input(dump, "CryptedData"));
				Assert.Equal("secret message 12345", Input(dump, "DecryptedData"));
			}
		}

		[Fact]
		public void QrTextIsWrittenAndReadBack()
		{
			using (var play = new Play("TestQr"))
			{
				// The text is 9 + 300 = 309 characters, which the slider and the parsed length
				// must both show.
				var text = "Hello QR " + new string('x', 300);
				var dump = play.Run("wait 2", "type InputField " + text, "wait 2", "dump");
				Assert.Contains("slider value=" + text.Length + " ", dump);
				Assert.Contains("Parsed QR Data Length:\\n" + text.Length + "\"", dump);
				// The first 20 characters are "Hello QR " (9 characters) plus 11 x's.
				Assert.Contains("Result Head 20 Char:\\nHello QR xxxxxxxxxxx\"", dump);
				Assert.True(File.Exists(Path.Combine(play.DataPath, "cache", "qr.png")));
			}
		}

		[Fact]
		public void QrBinaryCarriesAPickedPngThroughAQrCode()
		{
			// The GUID in "N" format gives each run its own temporary file name.
			var picked = Path.Combine(Path.GetTempPath(), "zenmevo-test-pick-" + Guid.NewGuid().ToString("N") + ".png");
			var source = new Texture2D(12, 10);
			for (int y = 0; y < 10; y++)
			{
				for (int x = 0; x < 12; x++)
				{
					// Red follows x and green follows y, so a pixel that lands in the wrong place
					// changes the comparison below.
					source.SetPixel(x, y, new Color(x / 12f, y / 10f, 0.5f, 1f));
				}
			}
			File.WriteAllBytes(picked, source.EncodeToPNG());
			Environment.SetEnvironmentVariable("ZENMEVO_PICKER", picked);
			try
			{
				using (var play = new Play("TestQrBinary"))
				{
					var output = play.Run("wait 2", "click インポート", "wait 2", "dump");
					Assert.DoesNotContain("exception", output);
					// The textures are read straight from the scene objects, not from the dump.
					var input = GameObject.Find("InputImage").GetComponent<RawImage>().texture as Texture2D;
					var decoded = GameObject.Find("OutputImage").GetComponent<RawImage>().texture as Texture2D;
					Assert.NotNull(decoded);
					Assert.Equal(12, decoded.width);
					Assert.Equal(10, decoded.height);
					// Each pixel is reduced to r + g * 256; for example r = 10 and g = 3 give 778.
					// Blue and alpha are not compared.
					Assert.Equal(input.GetPixels32().Select(c => c.r + c.g * 256), decoded.GetPixels32().Select(c => c.r + c.g * 256));
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("ZENMEVO_PICKER", null);
				File.Delete(picked);
			}
		}

		[Fact]
		public void QrWebCamReadsTheCodeTheCameraSees()
		{
			var frame = Path.Combine(Path.GetTempPath(), "zenmevo-test-cam-" + Guid.NewGuid().ToString("N") + ".png");
			File.WriteAllBytes(frame, ZenmeVo.QRCodeWriter.CreateTexture("seen by the camera", 256).EncodeToPNG());
			Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", frame);
			try
			{
				using (var play = new Play("TestQrWebCam"))
				{
					var dump = play.Run("wait 5", "dump");
					Assert.Equal("seen by the camera", Input(dump, "InputField"));
					// Before the button is clicked, nothing has been captured, so the capture
					// field is still empty.
					Assert.Equal("", Input(dump, "CaptureInputField"));

					// The shot is saved as a PNG and read again from the file.
					dump = play.Run("click Button", "wait 2", "dump");
					Assert.Equal("seen by the camera", Input(dump, "CaptureInputField"));
					Assert.True(File.Exists(Path.Combine(play.DataPath, "images", "photo.png")));
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("ZENMEVO_WEBCAM", null);
				File.Delete(frame);
			}
		}

		[Fact]
		public void StageQrRenderedOffscreenDecodesToTheSampleStage()
		{
			using (var play = new Play("TestStageQrRendering"))
			{
				// The sample stage is rendered into an 856 x 676 image and saved; decode reads that file.
				var dump = play.Run("wait 5", "click デコード", "wait 2", "dump");
				// The first input field holds the decoded stage as JSON.
				var json = Inputs(dump)[0];
				Assert.Equal("1 2 3 4", Seeds(json));
				// The pattern allows any whitespace but requires stageCubes to begin with [[1, 2],
				// [3].
				Assert.Matches("\"stageCubes\": \\[\\s*\\[\\s*1,\\s*2\\s*\\],\\s*\\[\\s*3\\s*\\]", json);

				Assert.Contains("scene: Game", play.Run("click プレイ", "wait 120"));
				Assert.DoesNotContain("exception", play.Run("wait 300", "dump"));
			}
		}

		[Fact]
		public void LoadDataScreenShowsAnEntryOfEveryTable()
		{
			// Each table gets a fresh session, so the list shown comes only from that table's
			// button.
			foreach (var table in new[] { "キャラクター", "オブジェクト", "地形", "ステージ", "ワールド", "アイテム" })
			{
				using (var play = new Play("TestLoadDataCsv"))
				{
					var list = play.Run("wait 2", "click " + table, "wait 2", "dump");
					// Takes the first list button, whose label has the form "id - name".
					var entry = Regex.Match(list, "button \"(\\d+) - ([^\"]*)\" \\(DefaultButton");
					Assert.True(entry.Success, table + " lists no entry");
					var id = entry.Groups[1].Value;
					var dump = play.Run("click " + id + " - " + entry.Groups[2].Value, "wait 2", "dump");
					Assert.Contains("text \"" + table + "/" + id + ":", dump);
					Assert.Contains("\"id\": " + id, Inputs(dump)[0]);
				}
			}
		}

		[Fact]
		public void SaveScreenCoinsLastAcrossARestart()
		{
			string dataPath;
			using (var play = new Play("TestSave"))
			{
				dataPath = play.DataPath;
				// Three +1 clicks and one -1 click leave the coin count at 2.
				var dump = play.Run("wait 2", "click Coin +1", "wait 1", "click Coin +1", "wait 1", "click Coin +1", "wait 1", "click Coin -1", "wait 1", "dump");
				Assert.Contains("gui \"Coin:2\"", dump);
				// The saved JSON appears in the dump with its quotes escaped.
				Assert.Contains("\\\"Coin\\\":2", dump);
			}
			// The second session reuses the first one's data path, so the coin value must come
			// from the saved file.
			using (var play = new Play("TestSave", dataPath))
			{
				Assert.Contains("gui \"Coin:2\"", play.Run("wait 2", "dump"));
			}
		}

		[Fact]
		public void QrStageDataExportsAndImportsItsSeeds()
		{
			using (var play = new Play("TestQrStageData"))
			{
				// The two fields: the stage data as JSON, the exported Base64.
				var dump = play.Run("wait 2", "click 乱数シード", "wait 1", "click ランダム", "wait 1", "click -> UI", "wait 2", "dump");
				var fields = Inputs(dump);
				var seeds = Seeds(fields[0]);
				// Clicking ランダム must leave at least one seed that is not zero.
				Assert.NotEqual("0 0 0 0", seeds);
				Assert.NotEmpty(Convert.FromBase64String(fields[1]));

				dump = play.Run("click クリア", "wait 2", "dump");
				// Clearing resets every seed to zero.
				Assert.Equal("0 0 0 0", Seeds(Inputs(dump)[0]));

				// Importing from the Base64 field must bring back the seeds exported earlier.
				dump = play.Run("click -> Variable", "wait 2", "dump");
				Assert.Equal(seeds, Seeds(Inputs(dump)[0]));
				Assert.DoesNotContain("exception", dump);
			}
		}

		[Fact]
		public void RiverCubesOfTheLaterSetsLayWaterNotRail()
		{
			using (var play = new Play("TestMapCube"))
			{
				// _010_4 is the river of the set whose rail is terrain 93 and water terrain 94.
				play.Run("wait 2", "click キューブ切替", "wait 1", "drag 320 300 320 1000", "wait 60", "click 59 - _010_4", "wait 2");
				// Scans x from 0 to 20 and y from -20 to 19, 21 × 40 = 840 cells in all.
				var terrains = Enumerable.Range(0, 21).SelectMany(x => Enumerable.Range(-20, 40).Select(y => ZenmeVo.Map.Instance.GetTerrainId(x, y))).ToArray();
				Assert.DoesNotContain(93, terrains);
				Assert.Contains(94, terrains);
			}
		}

		static string[] Inputs(string dump)
		{
			// Returns the text of every input field, in the order the dump lists them.
			return Regex.Matches(dump, "input \"(.*)\" \\(").Select(m => Regex.Unescape(m.Groups[1].Value)).ToArray();
		}

		static string Seeds(string json)
		{
			// Joins the seedX, seedY, seedZ and seedW values with spaces, for example "1 2 3 4"; a
			// seed that is missing adds an empty part.
			return string.Join(" ", "XYZW".Select(c => Regex.Match(json, "\"seed" + c + "\": (\\d+)").Groups[1].Value));
		}

		[Fact]
		public void NumberedFilesAreAddedInSequence()
		{
			using (var play = new Play("TestSequentiallyNumberdFile"))
			{
				play.Run("wait 2", "click 追加", "wait 1", "click 追加", "wait 1", "click 追加", "wait 1");
				var dir = Path.Combine(play.DataPath, "images", "qr", "private");
				// The names are sorted with an ordinal comparison, so the check does not depend on
				// the order GetFiles returns them in.
				Assert.Equal(new[] { "000.txt", "001.txt", "002.txt" },
					Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal));
			}
		}
	}
}
