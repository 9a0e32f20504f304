using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZenmeVo;
using Xunit;
using ZeroFormatter;
using Event = ZenmeVo.Event;
using Object = UnityEngine.Object;

namespace Tests
{
	/// <summary>
	/// The home hub: its states through the footer, the collection, album, menu (terms, help,
	/// options, links), the coin shop, Escape walking back, the ad ticket and the login bonus.
	/// </summary>
	public class HomeTests
	{
		/// <summary>A player who agreed to the terms and finished the story tutorial, at the title, then tapping to Home.</summary>
		static string ToHome(Play play)
		{
			PlayerPrefs.SetInt("kiyakuAgree", 1);
			Event.SetTutorialProgress(UnityScene.StoryMode, 1);
			return play.Run("wait 400", "tap 320 568", "wait 60");
		}

		[Fact]
		public void EveryHomeStateOpensFromTheFooterAndAnAdTicketPaysThreeCoins()
		{
			string dataPath;
			using (var play = new Play("Logo"))
			{
				dataPath = play.DataPath;
				var output = ToHome(play);
				Assert.Contains("scene: Title", output);
				Assert.EndsWith("scene: Home\n", output.Replace("\r", ""));

				var dump = play.Run("dump");
				Assert.Contains("[2d/image/system/mode_story]", dump);
				Assert.Contains("(AdButton)", dump);
				// Today lies outside the bonus window (2017-12-01 .. 2018-03-01): no bonus, no claim.
				Assert.Null(GameObject.Find("LoginBonus"));
				Assert.Equal(0, SaveManager.Instance.Data.GetLoginBonusDay(false));
				Assert.Equal(0, SaveManager.Instance.Data.Coin);

				dump = play.Run("click icon_shop", "dump");
				Assert.Contains("[2d/image/system/mode_tsundecube]", dump);
				dump = play.Run("click shop_coin_title", "dump");
				Assert.Contains("(DefaultIAPButton(Clone))", dump);

				dump = play.Run("click icon_collection", "wait 2", "dump");
				Assert.Contains("toggle [2d/image/system/collection_character_tab] on", dump);
				Assert.Contains("(Collection_500)", dump);
				dump = play.Run("click Collection_500", "dump");
				Assert.Contains(OdsData.GetItem(500).Info, dump);
				dump = play.Run("key escape", "click collection_cube_tab", "wait 2", "dump");
				Assert.Contains("toggle [2d/image/system/collection_cube_tab] on", dump);
				Assert.Contains("(Collection_" + OdsData.GetItemIds(ItemData.TypeStage)[0] + ")", dump);

				dump = play.Run("click icon_album", "dump");
				Assert.Contains("保存数", dump);

				dump = play.Run("click icon_menu", "wait 2", "click icon_riyokiyaku", "dump");
				Assert.True(dump.Replace("\\n", "\n").Contains(Kiyaku.Text.Substring(0, 20)), dump);
				output = play.Run("key escape", "click icon_hkw", "click icon_option_l", "wait 1");
				Assert.Contains("OpenURL: http", output);
				var sliders = Object.FindObjectsOfType<Slider>();
				Assert.Equal(2, sliders.Length);
				// A drag on the upper slider (BGM) from its middle to a quarter of its length.
				var c = new Vector3[4];
				((RectTransform)sliders.OrderByDescending(s => s.transform.position.y).First().transform).GetWorldCorners(c);
				var mid = (c[0] + c[2]) / 2;
				play.Run(FormattableString.Invariant($"drag {mid.x} {mid.y} {c[0].x + (c[2].x - c[0].x) / 4} {mid.y}"));
				Assert.Equal(0.25f, SoundSettings.BgmVolume);
				play.Run("wait 1");
				Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip.name.EndsWith("bgm_home") && a.volume == 0.25f);

				dump = play.Run("key escape", "click icon_help", "wait 5", "dump");
				foreach (var id in OdsData.GetHelpIds())
				{
					var help = OdsData.GetHelp(id);
					if (help.Type == 0 || help.Type == 1 || help.Type == 3)
					{
						Assert.Contains(help.Contents.Replace("\n", "\\n"), dump);
					}
				}

				// Closed sections take only their heading: the last one is in view and opens its fold on a click.
				var ids = OdsData.GetHelpIds();
				var last = Array.FindLastIndex(ids, id => OdsData.GetHelp(id).Type == 0);
				var row = OdsData.GetHelp(ids[last + 1]);
				var fold = Object.FindObjectsOfType<Text>().First(t => t.text == row.Contents).GetComponentInParent<RectMask2D>().rectTransform;
				Assert.Equal(0f, fold.sizeDelta.y);
				output = play.Run("click " + OdsData.GetHelp(ids[last]).Contents, "wait 70");
				Assert.True(fold.sizeDelta.y > 0, output);

				// Escape goes back through the history: help, menu, album, collection, coin shop, shop, top.
				dump = play.Run("key escape", "key escape", "key escape", "key escape", "key escape", "key escape", "dump");
				Assert.Contains("[2d/image/system/mode_story]", dump);

				dump = play.Run("click AdButton", "click icon_yes", "wait 2", "dump");
				Assert.Contains("広告視聴報酬", dump);
				Assert.Contains("text \"3\"", dump);
				Assert.Equal(3, SaveManager.Instance.Data.Coin);
				Assert.Equal(1, SaveManager.Instance.Data.FindAdTicket());

				output = play.Run("click icon_close", "click mode_story", "wait 60");
				Assert.Contains("scene: StoryMode", output);
				Assert.DoesNotContain("exception", output);
			}
			using (var play = new Play("Logo", dataPath))
			{
				// The volume and the used ticket outlast a restart.
				Assert.Equal(0.25f, SoundSettings.BgmVolume);
				Assert.Equal(1, SaveManager.Instance.Data.FindAdTicket());
			}
		}

		/// <summary>Replaces the save with a fresh one changed by the action, as a file an earlier run left.</summary>
		static void WriteSave(Action<SaveData> change)
		{
			var data = SaveDataEditor.CreateInitalSaveData();
			change(data);
			SaveManager.Instance.SaveBytes(ZeroFormatterSerializer.Serialize(data), AppPath.GetSaveDataFilePath("savedata.dat"));
			SaveManager.Instance.Load(true);
		}

		[Fact]
		public void AdTicketsAreThreeADayAndComeBackAfterMidnight()
		{
			var today = DateTime.Now.Date;
			using (var play = new Play("Logo"))
			{
				Assert.True(SaveUtil.UseAdTicket());
				Assert.True(SaveUtil.UseAdTicket());
				Assert.True(SaveUtil.UseAdTicket());
				Assert.False(SaveUtil.HasAdTicket());
				Assert.False(SaveUtil.UseAdTicket());

				// A ticket used late yesterday is back today; one used just after midnight is not.
				WriteSave(d => d.LastViewedTimeForAd = new[] { today.AddSeconds(1), today.AddSeconds(-1), DateTime.Now });
				Assert.Equal(1, SaveManager.Instance.Data.FindAdTicket());
				WriteSave(d => d.LastViewedTimeForAd = new[] { today.AddSeconds(1), today.AddHours(12), DateTime.Now });
				Assert.False(SaveUtil.HasAdTicket());
			}

			// Home with every ticket used today shows no ad button.
			using (var play = new Play("Logo"))
			{
				WriteSave(d => d.LastViewedTimeForAd = new[] { DateTime.Now, DateTime.Now, DateTime.Now });
				ToHome(play);
				Assert.DoesNotContain("(AdButton)", play.Run("dump"));
			}

			// With the last ticket of the day the ad pays, then its button goes.
			using (var play = new Play("Logo"))
			{
				WriteSave(d => d.LastViewedTimeForAd = new[] { DateTime.Now, today.AddDays(-1), DateTime.Now });
				ToHome(play);
				var dump = play.Run("click AdButton", "click icon_yes", "wait 2", "dump");
				Assert.Equal(3, SaveManager.Instance.Data.Coin);
				Assert.False(SaveUtil.HasAdTicket());
				Assert.DoesNotContain("(AdButton)", dump);
			}
		}

		/// <summary>The "found n / total" numbers of the open collection tab.</summary>
		static int[] Counts()
		{
			var list = GameObject.Find("Collection").GetComponentInChildren<ScrollController>().transform.parent;
			return list.GetComponentsInChildren<NumberImageController>()
				.Where(n => n.transform.parent == list)
				.OrderBy(n => n.transform.localPosition.x)
				.Select(n => n.Number)
				.ToArray();
		}

		[Fact]
		public void TheCollectionCountsEveryItemEverFoundPerTab()
		{
			using (var play = new Play("Logo"))
			{
				var cube = OdsData.GetItemIds(ItemData.TypeStage);
				var sticker = OdsData.GetItemIds(ItemData.TypeSticker);
				var rareSticker = sticker.First(id => OdsData.GetItem(id).IsRare());
				WriteSave(d =>
				{
					d.Item[501] = 1;
					d.Item[cube[0]] = 2;
					// Used up: a cube found once stays found.
					d.Item[cube[1]] = 0;
					d.Item[rareSticker] = 1;
				});
				ToHome(play);

				play.Run("click icon_collection", "wait 2");
				// Characters: the default 500 and 501.
				Assert.Equal(new[] { 2, OdsData.GetItemCount(ItemData.TypeCharacter) }, Counts());
				play.Run("click collection_cube_tab", "wait 2");
				Assert.Equal(new[] { 2, cube.Length }, Counts());
				play.Run("click collection_sticker_tab", "wait 2");
				Assert.Equal(new[] { 1, sticker.Length }, Counts());

				// The detail carousel of each tab holds the found entries only.
				var home = GameObject.FindWithTag("Main").GetComponent<HomeScene>();
				Assert.Equal(2, home.cb[ItemData.TypeCharacter].GetBuilderCount());
				Assert.Equal(2, home.cb[ItemData.TypeStage].GetBuilderCount());
				Assert.Equal(1, home.cb[ItemData.TypeSticker].GetBuilderCount());

				// A locked entry shows how to find it; a found one its detail.
				var locked = sticker.First(id => id != rareSticker);
				var dump = play.Run("click Collection_" + locked, "dump");
				Assert.Contains(OdsData.GetItem(locked).Condition, dump);
				dump = play.Run("key escape", "click Collection_" + rareSticker, "wait 2", "dump");
				Assert.Contains(OdsData.GetItem(rareSticker).Info, dump);
			}
		}
	}
}