/*
 * Plays the special-item shop, the gacha that draws a power for each paid item, and the rescue
 * dialogs that follow a long sleep, through Play and the Store class's answersPaid switch.
 * Play.Fresh resets answersPaid to false, so a test that needs a paid purchase sets it after
 * Play.Game and before pressing buy. Stored times are DateTime ticks, so moving them back counts
 * as time already passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests {

	[Fact]
	public void TheSpecialListShowsTheOfferWithItsHoursAndSoldOutBoosts() {
		Play.Game(() => PlayerPrefs.SetString("itemOfferStartTime", (DateTime.Now - TimeSpan.FromHours(1.5)).Ticks.ToString()));
		Play.Do("press NormalItemView ClickSpecialItemBtn");
		Assert.Equal(ItemManager.SPECIAL_ITEM_NAME[0], Play.Text("ItemNode_0", "ItemNameTx"));
		Assert.Equal("残り22時間", Play.Text("ItemNode_0", "timerTx"));
		Assert.Equal("120円", Play.Text("ItemNode_1", "ItemCostTx"));
		Assert.False(Play.Find("ItemNode_1").transform.FindChild("TimerBatch").gameObject.activeSelf);
		Assert.Equal("480円", Play.Text("ItemNode_2", "ItemCostTx"));
		Assert.True(Play.CanPress("ItemNode_2"));
		Assert.Null(Play.Find("ItemNode_4"));

		Play.Game(() => PlayerPrefs.SetString("isBoost400", (DateTime.Now - TimeSpan.FromHours(1.5)).Ticks.ToString()));
		Play.Do("press NormalItemView ClickSpecialItemBtn");
		Assert.Null(Play.Find("ItemNode_0"));
		Assert.Equal("品切れ中", Play.Text("ItemNode_1", "ItemCostTx"));
		// The magazine boost started 1.5 hours ago; of its 72 hours, 70.5 are left and shown as
		// 70. Its row reads sold out and refuses a press.
		Assert.Equal("残り70時間", Play.Text("ItemNode_1", "timerTx"));
		Assert.Contains("refused", Play.Do("press ItemNode_1 ClickSelf"));
	}

	[Fact]
	public void AnUnpaidPurchaseLeavesTheDialogOpenAndChangesNothing() {
		Play.Game();
		Play.Do("press NormalItemView ClickSpecialItemBtn", "press ItemNode_2 ClickSelf");
		var dialog = Play.Find("popUp").GetComponent<BuySpecialItemPopUpDialog>();
		Assert.Equal(ItemManager.SPECIAL_ITEM_NAME[2], dialog.ItemName.text);
		var printed = Play.Do("press popUp BuyItem");
		Assert.Contains("store: tvcm not paid", printed);
		// When unpaid, the same dialog stays open, and no boost, purchase flag or shop connection
		// is left set.
		Assert.Same(dialog, Play.Find("popUp").GetComponent<BuySpecialItemPopUpDialog>());
		Assert.False(DataManager.IsActive2000Boost());
		Assert.False(DataManager.IsPurchaseItem);
		Assert.False(PopUpManager.IsConnectingShop);
	}

	[Theory]
	[InlineData(1, "雑誌に広告を出稿！", "72時間、自動売上が", "B_4b")]
	[InlineData(2, "テレビCMをうつ！", "24時間、自動売上が", "B_20b")]
	[InlineData(3, "監視カメラを購入！", "72時間、スリープ時", "B_Cam")]
	public void APaidItemStartsAndTheGachaRevealsItsPowerNameAndHours(int slot, string name, string value, string badge) {
		Play.Game();
		Store.answersPaid = true;
		Play.Do("press NormalItemView ClickSpecialItemBtn", "press ItemNode_" + slot + " ClickSelf", "press popUp BuyItem");
		var gacha = Play.Find("popUp").GetComponent<GachaPopUpDialog>();
		Assert.Equal(name, gacha.Title.text);
		// The value stays empty until the reveal; after 2.5 seconds it starts with the hours line
		// and repeats the drawn percent.
		Assert.Equal("", gacha.Value.text);
		Play.Do("wait 2.5");
		Assert.StartsWith(value, gacha.Value.text);
		Assert.Matches(@"^\d+%$", gacha.message.text);
		Assert.Contains(gacha.message.text.TrimEnd('%') + "%", gacha.Value.text);
		Assert.NotNull(Play.Find(badge));
		Assert.True(DataManager.IsPurchaseItem);
		// Only the two boosts turn the income label red; the camera in slot 3 does not.
		Assert.Equal(slot != 3, Play.Find("IncomeTx").GetComponent<Text>().color.Equals(Color.red));
	}

	[Fact]
	public void EveryPowerInTheTablesCanBeDrawn() {
		Play.Game();
		Store.answersPaid = true;
		var tables = new[] {
			Tuple.Create(1, "boost400Power", ItemManager.BOOST_400_AFFECT),
			Tuple.Create(2, "boost2000Power", ItemManager.BOOST_2000_AFFECT),
			Tuple.Create(3, "cameraPower", ItemManager.CAMERA_AFFECT)
		};
		foreach (var table in tables) {
			var drawn = new SortedSet<float>();
			// With the seed fixed by Play.Fresh, 200 buys give the same draws each run. The drawn
			// set must equal the sorted table, so every power comes up at least once and nothing
			// else does; a table matches only if its entries are distinct.
			for (int i = 0; i < 200; i++) {
				AppPurchaseManager.Instance.BuyItem(table.Item1);
				drawn.Add(PlayerPrefs.GetFloat(table.Item2, 0));
			}
			Assert.Equal(table.Item3.OrderBy(power => power), drawn);
		}
	}

	[Fact]
	public void TheStarterSetStartsTheCameraAndTheMagazineBoost() {
		Play.Game();
		Store.answersPaid = true;
		Play.Do("press NormalItemView ClickSpecialItemBtn", "press ItemNode_0 ClickSelf", "press popUp BuyItem");
		Assert.True(DataManager.IsActiveCamera());
		Assert.True(DataManager.IsActive400Boost());
		Assert.False(DataManager.IsActive2000Boost());
	}

	[Fact]
	public void AnUnpaidRescueLeavesTheBankruptDialogUntilTheRestart() {
		Play.Game(() => {
			DataManager.SetCapital(1000);
			// Five days asleep with capital 1000 brings the bankrupt dialog at start. When unpaid,
			// the dialog stays and IsKsk stays false.
			Play.SleptFor(TimeSpan.FromDays(5));
		});
		Assert.Contains("store: wairo not paid", Play.Do("press popUp ClickBuyItem"));
		Assert.NotNull(Play.Find("popUp").GetComponent<BankruptPopUpDialog>());
		Assert.True(DataManager.IsBankrupt());
		Assert.False(DataManager.IsKsk());
		// Restarting from the dialog empties capital to "0C" and clears the bankrupt state.
		Play.Do("press popUp ClickRestart");
		Assert.Equal("0C", Play.Text("CapitalTx"));
		Assert.False(DataManager.IsBankrupt());
	}

	[Fact]
	public void TheBankruptAndWakeUpDialogsBuyPoliticsAndTheCamera() {
		Play.Game(() => Play.SleptFor(TimeSpan.FromDays(5)));
		Store.answersPaid = true;
		Assert.NotNull(Play.Find("popUp").GetComponent<BankruptPopUpDialog>());
		var printed = Play.Do("press popUp ClickBuyItem");
		Assert.Contains("store: wairo paid", printed);
		Assert.Contains("analytics screen: SaveBankruptPopUp", printed);
		Assert.True(DataManager.IsKsk());
		Assert.False(DataManager.IsBankrupt());

		Play.Game(() => {
			Play.SetLevel(1, 10);
			// Two hours asleep with item 1 at level 10 brings the wake-up dialog instead, and its
			// paid camera purchase starts the camera.
			Play.SleptFor(TimeSpan.FromHours(2));
		});
		Store.answersPaid = true;
		Assert.Contains("store: instantcamera paid", Play.Do("press wakeupPopUp ClickBuyCamera"));
		Assert.True(DataManager.IsActiveCamera());
	}
}
