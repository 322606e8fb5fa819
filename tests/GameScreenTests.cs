/*
 * Plays the main game screen through Play. It covers taps and owned items raising capital, the
 * invest lists with open and locked rows, purchases that level items or end a world, and
 * background walkers, cars and clouds that spawn and are destroyed. It also checks stacking boost
 * badges and the Pool and ActivateOnEnable components on their own. Capital reads the live value
 * from IncremeterManager, not the stored one. Play.Fresh seeds the random source, so spawns repeat
 * from run to run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameScreenTests {

	private static ulong Capital {
		get { return IncremeterManager.Instance.capital; }
	}

	[Fact]
	public void ATapSellsShowsItsIncomeSendsABikerAndTheHandGoesAtEighteen() {
		// Starting at 16, the first tap sells one, giving 17 and "+1.00C"; the hand hint stays
		// until the second tap reaches 18.
		Play.Game(() => DataManager.SetCapital(16));
		Assert.NotNull(Play.Find("Hand"));
		Play.Do("press GameManager TapCount");
		Assert.Equal(17UL, Capital);
		Assert.Equal("+1.00C", Play.Text("TapTextPrefab(Clone)"));
		Assert.Equal(1, Play.Count("NewBikerPrefab(Clone)"));
		Assert.NotNull(Play.Find("Hand"));
		Play.Do("press GameManager TapCount");
		Assert.Null(Play.Find("Hand"));
		// Two taps in the last second read as 2.00 a second; after 1.1 seconds with no tap the
		// rate falls to 0.00.
		Assert.Equal("秒速2.00台", Play.Text("IncomeTx"));
		Play.Do("wait 1.1");
		Assert.Equal("秒速0.00台", Play.Text("IncomeTx"));
	}

	[Fact]
	public void OwnedItemsSellEverySecondAndTheLabelsUseSeparators() {
		Play.Game(() => {
			Play.SetLevel(2, 1);
			DataManager.SetCapital(1234567);
		});
		Assert.Equal("1,234,567C", Play.Text("CapitalTx"));
		Assert.Equal("秒速2.00台", Play.Text("IncomeTx"));
		Play.Do("wait 4");
		// Item 2 at level 1 sells 2 a second, so 4 seconds add 8; the range also accepts 7, in
		// case a sale falls just past the wait.
		Assert.InRange(Capital, 1234567UL + 7, 1234567UL + 8);
		Assert.Equal(string.Format("{0:#,0}", Capital) + "C", Play.Text("CapitalTx"));
	}

	[Fact]
	public void TheInvestListShowsOpenAndLockedRowsAndTheAffordableCount() {
		Play.Game(() => {
			Play.SetLevel(0, 1);
			DataManager.SetCapital(100);
		});
		Play.Do("press NormalItemView ClickNormalItemBtn", "wait 0.5");
		Assert.NotNull(Play.Find("ItemNode_12"));
		Assert.Equal(ItemManager.NORMAL_ITEM_NAME[0], Play.Text("ItemNode_0", "ItemNameTx"));
		// With item 0 owned and capital 100, item 0's row can be pressed, item 1's row is shown
		// but can't be, and item 2 is still locked.
		Assert.Equal("1回", Play.Text("ItemNode_0", "ItemLvTx"));
		Assert.Equal("20C消費", Play.Text("ItemNode_0", "ItemCostTx"));
		Assert.True(Play.CanPress("ItemNode_0"));
		Assert.Equal("+0.5台/秒", Play.Text("ItemNode_1", "ItemValueTx"));
		Assert.False(Play.CanPress("ItemNode_1"));
		Assert.Equal("未だ選択できません", Play.Text("ItemNode_2", "ItemNameTx"));
		Assert.Equal("-----", Play.Text("ItemNode_2", "ItemCostTx"));
		Assert.False(Play.CanPress("ItemNode_2"));
		Assert.Equal("1", Play.Text("BatchText"));
		Assert.NotNull(Play.Find("Batch"));

		Play.Do("press NormalItemView ClickSpecialItemBtn", "wait 0.1");
		Assert.Null(Play.Find("ItemNode_12"));
		Assert.Equal(ItemManager.SPECIAL_ITEM_NAME[1], Play.Text("ItemNode_1", "ItemNameTx"));
		// A second press of the special button closes the list's tween and removes the close area.
		Play.Do("wait 0.5", "press NormalItemView ClickSpecialItemBtn");
		Assert.False(Play.Find("Tween").GetComponent<EasyTween>().open);
		Assert.Null(Play.Find("CloseScrollViewArea"));
	}

	[Fact]
	public void TheFirstPurchaseOfAnItemShowsItsBuildingAndUnlocksTheNext() {
		Play.Game(() => DataManager.SetCapital(100));
		Play.Do("press NormalItemView ClickNormalItemBtn", "wait 0.5", "press ItemNode_0 ClickSelf");
		// At capital 100 the first unit costs 18, so 82 is left after buying it.
		Assert.Equal("18C消費", Play.Find("popUp").GetComponent<BuyFirstItemPopUpDialog>().ItemCost.text);
		Play.Do("press popUp BuyItem");
		Assert.Equal(82UL, Capital);
		Assert.Equal(1, DataManager.GetNormalItemLevel(0));
		Assert.NotNull(Play.Find("SmokePrefab(Clone)"));
		Assert.NotNull(Play.Find("Building0"));
		Play.Do("wait 0.5", "press NormalItemView ClickNormalItemBtn", "wait 0.5");
		Assert.Equal(ItemManager.NORMAL_ITEM_NAME[1], Play.Text("ItemNode_1", "ItemNameTx"));
		Play.Do("wait 3");
		Assert.Null(Play.Find("SmokePrefab(Clone)"));
	}

	[Fact]
	public void AnOwnedItemLevelsUpStraightFromItsRow() {
		Play.Game(() => {
			Play.SetLevel(0, 1);
			Play.SetLevel(1, 1);
			DataManager.SetCapital(1000);
		});
		Play.Do("press NormalItemView ClickNormalItemBtn", "wait 0.5");
		var before = Capital;
		Play.Do("press ItemNode_1 ClickSelf");
		// Levelling item 1 from 1 to 2 must cost 144 or 145; the range allows one either way.
		Assert.InRange(Capital, before - 145, before - 144);
		Assert.Equal(2, DataManager.GetNormalItemLevel(1));
		// 1.015f is a float widened to double, so the sum is compared only to 6 decimal places.
		Assert.Equal(0.5 + 0.5 * 1.015f, IncremeterManager.Instance.income, 6);
		Assert.Equal("2人", Play.Text("ItemNode_1", "ItemLvTx"));
	}

	[Fact]
	public void BuyingTheWorldRunsTheEndingAndReloadsTheNextWorld() {
		Play.Game(() => {
			// Items 0 to 11 are owned and item 11 is at level 15, with enough capital to buy item
			// 12, the world.
			for (int i = 0; i < 12; i++) {
				Play.SetLevel(i, 1);
			}
			Play.SetLevel(11, 15);
			DataManager.SetCapital(300000000000000);
		});
		Play.Do("press NormalItemView ClickNormalItemBtn", "wait 0.5", "press ItemNode_12 ClickSelf", "press popUp BuyItem");
		Assert.NotNull(Play.Find("ending"));
		Assert.True(Play.Find("Rocket(Clone)").GetComponent<EasyTween>().open);
		Assert.Equal("Buildings", Play.Find("Rocket(Clone)").transform.parent.name);
		var panel = Play.Find("ending").GetComponent<Ending>().PanelTween;
		// The end panel is open 5.1 seconds in, with a 5-second duration; 5 seconds later the
		// ending is gone and the next world starts with capital 0.
		Play.Do("wait 5.1");
		Assert.True(panel.open);
		Assert.Equal(5f, panel.duration);

		Play.Do("wait 5");
		Assert.Null(Play.Find("ending"));
		Assert.Equal("NewWorldPopUpPrefab", Play.Find("popUp").GetComponent<DefaultPopUpDialog>().message.text);
		Assert.Equal(0UL, Capital);
		Assert.Equal(0, DataManager.GetNormalItemLevel(11));
		Assert.Equal(1, DataManager.GetNormalItemLevel(12));
		Assert.Equal(1, DataManager.GetWorldNumber());
		Assert.NotNull(Play.Find("Planet"));
		Assert.Null(Play.Find("Sun"));
	}

	[Fact]
	public void WalkersCarsAndCloudsComeAndGo() {
		Play.Game();
		Play.Do("wait 14");
		var walker = Play.Find("WalkerPrefab(Clone)");
		Assert.NotNull(walker);
		Assert.Equal("Base", walker.transform.parent.name);
		Assert.True(Play.Count("Car0(Clone)") + Play.Count("Car1(Clone)") > 0);
		Play.Do("wait 10");
		var cloud = Play.Find("Cloud0(Clone)");
		Assert.NotNull(cloud);
		Play.Do("wait 70");
		// A destroyed object compares equal to null through UnityEngine.Object's operator, so ==
		// is used here; Assert.Null would see the reference, which is still set.
		Assert.True(walker == null);
		Assert.True(cloud == null);
		Play.Do("press GameManager TapCount");
		Assert.Null(Play.Find("CoinPrefab(Clone)"));

		// With item 9 owned, the street gets bikes and no cars within 8 seconds.
		Play.Game(() => Play.SetLevel(9, 1));
		Play.Do("wait 8");
		Assert.Equal(0, Play.Count("Car0(Clone)") + Play.Count("Car1(Clone)"));
		Assert.True(Play.Count("BikePrefab(Clone)") > 0);
	}

	[Fact]
	public void BoostBadgesStackWhileTheirBoostsRun() {
		Play.Game(() => {
			PlayerPrefs.SetString("isBoost400", DateTime.Now.Ticks.ToString());
			PlayerPrefs.SetFloat("boost400Power", 0.1f);
			PlayerPrefs.SetString("isBoost2000", DateTime.Now.Ticks.ToString());
			PlayerPrefs.SetFloat("boost2000Power", 0.5f);
		});
		// Powers 0.1 and 0.5 read as 110% and 150%, and the two badges stack 100 units apart
		// downward.
		Assert.Equal("110%", Play.Text("B_4b", "Text"));
		Assert.Equal("150%", Play.Text("B_20b", "Text"));
		Assert.Equal(-25f, Play.Find("B_4b").transform.localPosition.y);
		Assert.Equal(-125f, Play.Find("B_20b").transform.localPosition.y);
	}

	[Fact]
	public void APoolHandsOutEachCopyOnceAndRemakesADestroyedOne() {
		Play.Fresh();
		Play.Boot();
		var pool = new GameObject("Pool").AddComponent<Pool>();
		// The template is made outside the scene, so it is never found or updated; the pool holds
		// a single copy.
		pool.CreatePool(new GameObject("Thing", false), 1);
		var first = pool.GetObject();
		Assert.True(first.activeSelf);
		Assert.Null(pool.GetObject());
		UnityEngine.Object.Destroy(first);
		// Destroy takes effect only at the end of a frame, so a short wait must pass before the
		// pool sees the copy gone and makes a new one.
		Play.Do("wait 0.1");
		var again = pool.GetObject();
		Assert.True(again.activeSelf);
		Assert.NotSame(first, again);
		Assert.Null(pool.GetObject());
	}

	[Fact]
	public void ActivateOnEnableStartsItsTweenAfterTheFirstFrame() {
		Play.Fresh();
		Play.Boot();
		var holder = new GameObject("Tweened");
		var tween = holder.AddComponent<EasyTween>();
		holder.AddComponent<ActivateOnEnable>().EasyTweenStart = tween;
		Assert.False(tween.open);
		// Adding the components awakes them at once, yet the tween opens only after a frame has
		// run.
		Play.Do("wait 0.03125");
		Assert.True(tween.open);
	}
}
