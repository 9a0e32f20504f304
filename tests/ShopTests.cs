using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using ZenmeVo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The shop: the crane game (ShopGame with MiniGameBase loaded additively) and the coin shop of Home.
	/// </summary>
	public class ShopTests
	{
		/// <summary>One paid drop: play, pay a coin, FALL at once, then frames for the fall and the settle.</summary>
		static readonly string[] Drop = { "click icon_play", "wait 2", "click icon_yes", "wait 2", "click FallButton", "wait 300" };

		/// <summary>A save with the coins and the crane game's tutorial (id 4) done, made through the game's own save.</summary>
		static string SaveWithCoins(int coins)
		{
			using (var play = new Play("Logo"))
			{
				ZenmeVo.Event.SetTutorialProgress(UnityScene.ShopGame, 2, false);
				SaveUtil.AddCoin(coins);
				return play.DataPath;
			}
		}

		/// <summary>The prize table as the screen shows it: the item of each icon by its height in blocks above the ground.</summary>
		static Dictionary<int, ItemData> PrizesByHeight()
		{
			var groundY = ((RectTransform)GameObject.Find("Ground").transform).anchoredPosition.y;
			var prizes = new Dictionary<int, ItemData>();
			foreach (Transform icon in GameObject.Find("PrizeButtons").transform)
			{
				var y = ((RectTransform)icon).anchoredPosition.y;
				var height = Mathf.RoundToInt((y - groundY + MiniGameBase.BLOCK_SIZE / 2f) / MiniGameBase.BLOCK_SIZE);
				var sprite = icon.GetComponent<Image>().sprite.name;
				prizes[height] = OdsData.GetItemIds().Select(OdsData.GetItem).Single(i => i.ImagePath.EndsWith("/" + sprite));
			}
			return prizes;
		}

		static int Coins => SaveManager.Instance.Data.Coin;

		static List<int> Owned() => OdsData.GetItemIds().Where(id => SaveManager.Instance.Data.IsCollection(id)).ToList();

		[Fact]
		public void APaidPlayOfTwoStackedBlocksWinsThePrizeAtHeightTwo()
		{
			using (var play = new Play("ShopGame", SaveWithCoins(5)))
			{
				Assert.Contains("scene: MiniGameBase", play.Run("wait 5"));
				var prizes = PrizesByHeight();
				Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, prizes.Keys.OrderBy(k => k));
				var miniGame = Object.FindObjectOfType<MiniGameBase>();

				play.Run(Drop);
				play.Run(Drop);
				Assert.Equal(3, Coins);
				Assert.Equal(MiniGameBase.STATE.ready, miniGame.state);
				Assert.Equal(2, miniGame.objList.Count);
				// The second block rests on the first one, which rests on the ground.
				var ys = miniGame.objList.Select(b => ((RectTransform)b.transform).anchoredPosition.y).ToArray();
				Assert.Equal(new[] { 36f, 108f }, ys.Select(y => Mathf.Round(y)));

				play.Run("click FinishButton", "wait 2", "click icon_yes");
				var shown = play.Run("wait 120", "dump");
				var won = prizes[2];
				Assert.Contains(won.Name + "\\nをゲットしました", shown);
				Assert.True(SaveManager.Instance.Data.IsHaveItem(won.Id));
				Assert.Equal(3, Coins);

				// Closing the prize panel starts another round.
				Assert.Contains("scene: ShopGame", play.Run("click BlackPanel(Clone)", "wait 60"));
				Assert.Equal(3, Coins);
			}
		}

		[Fact]
		public void APurchaseAnsweredUnpaidAddsNothingAndOnlyTheTestsApprovalMakesOneSucceed()
		{
			using (var play = new Play("Home", SaveWithCoins(0)))
			{
				var shop = play.Run("wait 30", "click icon_shop", "wait 5", "click shop_coin_title", "wait 5", "dump");
				Assert.Contains("\"コイン100枚\" \"×100\" \"￥120\"", shop);
				Assert.Contains("\"コイン1200枚\" \"×1200\" \"￥1200\"", shop);

				var refused = play.Run("click コイン300枚", "wait 5", "dump");
				Assert.Contains("コインの購入を取り消しました。", refused);
				Assert.Equal(0, Coins);
				// The transparent panel put up by the click is gone; only the message's panel is left.
				Assert.Single(Object.FindObjectsOfType<Image>().Where(i => i.gameObject.name == "BlackPanel(Clone)"));
				play.Run("click icon_yes", "wait 5");
				Assert.Null(GameObject.Find("BlackPanel(Clone)"));

				IAPButton.IAPButtonStoreManager.ApprovePurchaseForTest();
				var bought = play.Run("click コイン300枚", "wait 5", "dump");
				Assert.Contains("コインを購入しました。", bought);
				Assert.Equal(300, Coins);
				play.Run("click icon_yes", "wait 5");

				// The approval was for one purchase only.
				Assert.Contains("コインの購入を取り消しました。", play.Run("click コイン300枚", "wait 5", "dump"));
				Assert.Equal(300, Coins);
			}
		}

		[Fact]
		public void WithNoCoinsThePlayIsRefusedAndTheBackButtonGoesHome()
		{
			using (var play = new Play("ShopGame", SaveWithCoins(0)))
			{
				play.Run("wait 5");
				var refused = play.Run("click icon_play", "wait 2", "click icon_yes", "wait 2", "dump");
				Assert.Contains("コインが足りません…", refused);
				Assert.Equal(MiniGameBase.STATE.ready, Object.FindObjectOfType<MiniGameBase>().state);
				Assert.Empty(Object.FindObjectOfType<MiniGameBase>().objList);
				Assert.Equal(0, Coins);

				var left = play.Run("click BlackPanel(Clone)", "wait 2", "click icon_back", "wait 60", "dump");
				Assert.Contains("scene: Home", left);
				// Home opens on its shop state when coming back from the crane game.
				Assert.Contains("mode_tsundecube", left);
			}
		}

		[Fact]
		public void StackingToTheTopLineEndsAtOnceAndUnlocksTheCharacterThere()
		{
			using (var play = new Play("ShopGame", SaveWithCoins(7)))
			{
				play.Run("wait 5");
				var top = PrizesByHeight()[7];
				Assert.Equal(2, top.GetItemType());
				Assert.False(SaveManager.Instance.Data.IsHaveItem(top.Id));
				for (var i = 0; i < 6; i++)
				{
					play.Run(Drop);
				}
				Assert.Equal(MiniGameBase.STATE.ready, Object.FindObjectOfType<MiniGameBase>().state);
				play.Run(Drop);
				// The seventh block reaches the top line: no finish button is needed.
				Assert.Equal(MiniGameBase.STATE.finish, Object.FindObjectOfType<MiniGameBase>().state);
				Assert.Equal(0, Coins);
				var shown = play.Run("wait 120", "dump");
				Assert.Contains("ストーリーモードで\\n" + top.Name + "が\\n遊べるようになりました！", shown);
				Assert.True(SaveManager.Instance.Data.IsHaveItem(top.Id));

				// Once owned, the character is no longer offered.
				play.Run("click BlackPanel(Clone)", "wait 60");
				Assert.DoesNotContain(top.Id, PrizesByHeight().Values.Select(i => i.Id));
			}
		}

		[Fact]
		public void BelowTheLowestLineTheFinishGivesAFewOfAnItemOffTheTable()
		{
			using (var play = new Play("ShopGame", SaveWithCoins(1)))
			{
				play.Run("wait 5");
				var table = PrizesByHeight().Values.Select(i => i.Id).ToList();
				var before = Owned();
				play.Run(Drop);
				play.Run("click FinishButton", "wait 2", "click icon_yes", "wait 120");
				var got = Owned().Except(before).Single();
				var item = OdsData.GetItem(got);
				Assert.DoesNotContain(got, table);
				Assert.False(item.IsRare());
				Assert.NotEqual(2, item.GetItemType());
				Assert.InRange(SaveManager.Instance.Data.GetItemCount(got), 1, 3);
			}
		}
	}
}
