/*
 * Shows reward popups: a queue of achievement IDs is drained one panel at a time, and each panel's
 * destruction triggers the next. A login bonus screen stamps the current day, then grants and
 * shows that day's reward. ShowAchievement(bool) reads only the head of the shared static queue
 * and picks text and rewards from the ID's range. It hands a continuation to the panel-building
 * overload, which runs it when the player closes the panel. Item ID 1000 stands for coins
 * throughout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UniRx;
using UniRx.Triggers;
using com.valmeto.lib.core;

namespace ZenmeVo
{
	public class Popup : Singleton<Popup> 
	{
		public const int InformationVersion = -1;

		private static bool didPopupInformation;

		/// <summary>
		/// Pending achievement IDs, shared by every instance. It stays null until the first
		/// ShowAchievement(bool) call, which creates it and forces a check.
		/// </summary>
		private static List<int> willShowAchievement;

		public void ShowInformation(bool checkPopupCount)
		{
			LoginBonus();
		}

		/// <summary>
		/// Shows the popup for the first queued ID and removes that ID. Closing the popup calls
		/// this again without rechecking, so queued entries appear one after another until the list
		/// is empty, when nothing is shown.
		/// </summary>
		public void ShowAchievement(bool checkAchievement = false)
		{
			if (willShowAchievement == null)
			{
				willShowAchievement = new List<int>();
				checkAchievement = true;
			}
			if (checkAchievement)
			{
				willShowAchievement.AddRange(Event.CheckAchievements());
			}

			if (willShowAchievement.Count > 0)
			{
				// IDs under 500 pick their text by hundreds band. IDs from 500 up are world
				// clears, with world id = ID - 500.
				if(willShowAchievement[0] < 500)
				{
					var item = Event.GetAchievementItem(willShowAchievement[0]);
					
					string achievementText;

					if(willShowAchievement[0] < 200)
					{
						achievementText = "ステージクリア報酬！";
					}
					else if(willShowAchievement[0] < 300)
					{
						// Within 200-299 the remainder decides the mode: 210 % 200 = 10 gives
						// EASY, and 250 % 200 = 50 gives HARD.
						if(willShowAchievement[0] % 200 < 50)
						{
							achievementText = "全ステージをEASYでクリア！";
						}
						else
						{
							achievementText = "全ステージをHARDでクリア！";
						}
					}
					else if(willShowAchievement[0] < 400)
					{
						if(willShowAchievement[0] % 300 < 50)
						{
							achievementText = "EASYでワールド全ての\nレアステッカーを集めた！";
						}
						else
						{
							achievementText = "HARDでワールド全ての\nレアステッカーを集めた！";
						}
					}
					else
					{
						// IDs 400-499 index challengeMission by their offset, so 403 uses
						// challengeMission[3].
						achievementText = Event.challengeMission[willShowAchievement[0] % 400] + "歩到達！";
					}
					ShowAchievement(
						achievementText,
						item.Key,
						item.Value,
						() => ShowAchievement()
					);
					// The reward is granted right after the popup is created, while it is still
					// open.
					Event.GetAchievementReward(willShowAchievement[0]);
				}
				else
				{
					int worldId = willShowAchievement[0] - 500;

					// Copied so the character IDs can be replaced in place with item IDs and then
					// consumed one by one by the show chain.
					var items = new List<int>(Event.WorldIdToRewardCharIds(worldId));
					for(int i=0; i<items.Count; i++)
					{
						items[i] = Event.CharIdToItemId(items[i]);
						SaveUtil.SetItem(items[i], 1, false);
					}

					// Each world owns six consecutive item IDs starting at worldId * 6; for
					// example, world 2 adds two each of items 12 to 17.
					int cube = worldId * 6;
					for(int i=0; i<6; i++)
					{
						SaveUtil.AddItem(cube + i, 2, false);
					}
					Event.SetAchievementProgress(willShowAchievement[0], 2, true);

					// Declared null first so the lambda can pass itself as the continuation. Each
					// step shows one character item with an infinite count and removes it. After
					// the last one, the chain shows the cube item with 2, then 5 coins, and
					// finally returns to the queue.
					UnityAction show = null;
					show = () =>
					{
						if(items.Count > 0)
						{
							ShowAchievement("ワールドクリア報酬！", items[0], -1, show);
							items.RemoveAt(0);
						}
						else
						{
							ShowAchievement("ワールドクリア報酬！", cube, 2, () =>
							{
								ShowAchievement("ワールドクリア報酬！", 1000, 5, () =>
								{
									ShowAchievement();
								});
								// The 5 coins are added when the cube popup closes, as the coin
								// popup opens.
								SaveUtil.AddCoin(5, true);
							});
						}
					};

					GameObject image = null, panel = null;
					panel = new PanelBuilder()
						.SetName("achievement")
						.SetAction(() =>
						{
							// Clicks are ignored until the title image has slid down to local y
							// 250, so the reward chain cannot start mid-slide. image is assigned
							// after the panel is built because this handler only runs on a later
							// click.
							if(image.transform.localPosition.y <= 250f)
							{
								show();
								UnityEngine.Object.Destroy(panel);
							}
						})
						.Show();
					
					image = new ImageBuilder("2d/image/system/txt_world_clear", -1, false)
						.SetSizeBySprite()
						.SetParent(panel)
						.SetPosition(0, Screen.height * 0.6f)
						.Show();
					LeanTween.moveLocalY(image, 250, 0.3f);

					Singleton<SoundManager>.Instance.StopSe();
					Singleton<SoundManager>.Instance.PlayMe("sound/se_clear");
				}
				// Removal happens before any panel can close, so the chained ShowAchievement()
				// call finds the next entry at the head.
				willShowAchievement.RemoveAt(0);
			}
		}

		/// <summary>
		/// Builds one closable reward panel for an item and count, and runs next when a click
		/// destroys the panel. A negative num is drawn as an infinite count.
		/// </summary>
		public void ShowAchievement(string txt, int itemId, int num, UnityAction next = null)
		{
			var panel = new PanelBuilder();
			panel.SetName("achievement");
			panel.ShowCloseButton(true);
			panel.WillDestroyOnClick(true);
			var panelObj = panel.Show();
			if(next != null)
			{
				// AddTo ties the subscription to the main object, so it is disposed along with
				// that object.
				panelObj.OnDestroyAsObservable()
					.Subscribe(_ => next())
					.AddTo(Util.GetMain());
			}


			string imagePath, name;
			string mes = "{0}\nをゲットしました！";
			bool didCookDish = false;
			float scale = 1;

			// 1000 is never looked up in the item table; it always means coins.
			if(itemId == 1000)
			{
				imagePath = "2d/image/system/coin_02";
				name = "コイン";
			}
			else
			{
				var tbl = OdsData.GetItem(itemId);
				name = tbl.Name;
				
				imagePath = tbl.ImagePath;

				// Rare items show the infinite count whatever num was passed in.
				if(tbl.IsRare())
				{
					num = -1;
				}

				switch(tbl.GetItemType())
				{
					case ItemData.TypeSticker:
					{
						name = "ステッカー\n" + name;
						break;
					}
					case ItemData.TypeCharacter:
					{
						// Characters get an unlock message in place of a count; the flag
						// suppresses the count text below.
						mes = "チャレンジモードで\n{0}が\n遊べるようになりました！";
						didCookDish = true;
						scale = 2.5f;
						break;
					}
					case ItemData.TypeStage:
					{
						scale = 9;
						break;
					}
				}
			}

			Singleton<SoundManager>.Instance.StopSe();
			Singleton<SoundManager>.Instance.PlayMe("sound/se_keihin");
			var window = new WindowBuilder();
			window.SetIcon(-1);
			window.SetImage("2d/image/system/window_info");
			window.SetSize(500, 450);
			window.SetPosition(0, +120);
			window.SetTextOffset(0, +320, 0, 0);
			window.SetFontSize(40);
			window.SetText(txt);
			window.SetParent(panelObj);
			var obj = window.Show();

			new ImageBuilder(imagePath, -1, false)
				.SetSizeBySprite()
				.SetPosition(0, -20)
				.SetScale(scale, scale)
				.SetParent(obj)
				.Show();

			if(!didCookDish)
			{
				TextBuilder numText;
				if(num < 0)
				{
					numText = new TextBuilder("× ∞ ");
				}
				else
				{
					// Two-digit zero padding: num 5 shows as ×05.
					numText = new TextBuilder(string.Format("×{0:00}", num));
				}

				numText.SetAnchor(0.5f, 0)
					.SetPivot(1, 0)
					.SetPosition(+180, +35)
					.SetParent(obj)
					.SetFontSize(35)
					.ResizeForPreffedSize()
					.Show();
			}
			window = new WindowBuilder();
			window.SetPosition(0, -230);
			window.SetImage("2d/image/system/window_info");
			window.SetSize(600, 150);
			window.NonRaycastTarget(true);
			window.SetParent(panelObj);
			window.SetText(string.Format(mes, name));
			window.SetFontSize(35);
			window.Show();
		}

		/// <summary>
		/// Reward type per login day, indexed by the saved day. 1000 means coins; any other value
		/// is passed to OdsData.GetItemIds as an item type.
		/// </summary>
		private int[] bonusType = { 0, 1, 1000, 0, 1, 1000 };

		public int bonusLength
		{
			get { return bonusType.Length; }
		}

		private readonly DateTime loginBonusLimit = new DateTime(2018, 03, 01);
		private readonly DateTime startDay = new DateTime(2017, 12, 01);
		
		/// <summary>
		/// Runs only between startDay and loginBonusLimit in local time, and only for a
		/// non-negative saved day. The day must also be below bonusLength, since it indexes
		/// bonusType directly.
		/// </summary>
		private void LoginBonus()
		{
			if(TimeUtil.IsAfter(loginBonusLimit, GetTimeOption.Local))
			{
				return;
			}

			if(!TimeUtil.IsAfter(startDay, GetTimeOption.Local))
			{
				return;
			}

			int day = SaveUtil.GetLoginBonusDay();
			if(day < 0)
			{
				return;
			}

			int bonus = 1000;
			// Days 0 to 2 give 2 of the reward; later days give 3.
			int num = (day <= 2) ? 2 : 3;

			if(bonusType[day] != 1000)
			{
				// Picks a random non-rare item of the day's type. If there are none, or every one
				// is rare, bonus stays 1000 and coins are given instead.
				foreach(int id in Util.Shuffle(OdsData.GetItemIds(bonusType[day])))
				{
					if(OdsData.GetItem(id).IsRare())
					{
						continue;
					}

					bonus = id;
					break;
				}
			}

			var pb = new PanelBuilder();

			var panel = pb.Show();

			var imageLogin = new ImageBuilder("2d/image/system/login", -1, false);
			imageLogin.SetName("LoginBonus");
			imageLogin.SetSizeBySprite();
			imageLogin.SetParent(panel);
			imageLogin.NonRaycastTarget(true);
			var loginBonus = imageLogin.Show();

			for(int i=0; i<=day; i++)
			{
				imageLogin = new ImageBuilder("2d/image/system/icon_stamp", -1, false);
				// Stamps fill a three-column grid: day 4 goes to x = (4 % 3 - 1) * 130 = 0, y = (4
				// / 3) * -160 + 120 = -40.
				imageLogin.SetPosition((i % 3 - 1) * 130, (i / 3) * -160 + 120);
				imageLogin.SetSizeBySprite();
				imageLogin.SetParent(loginBonus);
				imageLogin.NonRaycastTarget(true);
				var stamp = imageLogin.Show();

				// The current day's stamp starts hidden at double size and appears after 0.5 s. It
				// shrinks to 0.75 after a further 0.5 s, then settles at 1. Half a second later
				// the reward is shown and granted.
				if(i == day)
				{
					stamp.SetActive(false);
					stamp.transform.localScale = new Vector2(2, 2);

					RxUtil.DoAfter(0.5f, () =>
					{
						stamp.SetActive(true);
						LeanTween.scale(stamp, new Vector2(0.75f, 0.75f), 0.5f)
							.setDelay(0.5f)
							.setEaseOutCubic()
							.setOnComplete(() =>
							{
								LeanTween.scale(stamp, Vector2.one, 0.2f)
									.setOnComplete(() =>
										RxUtil.DoAfter(0.5f, () =>
										{
											ShowAchievement("ログインボーナスゲット！", bonus, num, null);
											if(bonus == 1000)
											{
												SaveUtil.AddCoin(num, true);
											}
											else
											{
												SaveUtil.AddItem(bonus, num, true);
											}
											// The panel becomes closable only now, so it cannot be
											// dismissed during the stamp animation.
											pb.WillDestroyOnClick(true);
											UIUtil.CreateCloseButton(panel, null);
										})
									);
							});
					});
				}
			}
		}
	}
}
