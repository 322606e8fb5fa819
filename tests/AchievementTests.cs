/*
 * Plays the achievement flow through Play: purchases, taps, capital and world counts earn
 * achievements; the notice dialog NoCaution appears after a delay, except over a dialog or off the
 * game screen; and the archive screen lists the medals. Earned checks the stored local flag, not
 * only the notice. Each Play.Game starts on fresh PlayerPrefs with a seeded random source, and
 * each Do fails the test if the engine logged errors.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests {

	/// <summary>
	/// Indexes the Android ID array by the enum's value, so the enum order and the array order must
	/// match.
	/// </summary>
	private static bool Earned(AchivementIndex index) {
		return DataManager.GetIsAcievementLocal(AchieveManager.AchievementID_Android[(int)index]);
	}

	[Fact]
	public void AFirstPurchaseIsRecordedOnceAndShownTwoAndAHalfSecondsLater() {
		Play.Game(() => DataManager.SetCapital(100));
		Play.Do("press NormalItemView ClickNormalItemBtn", "wait 0.5", "press ItemNode_0 ClickSelf", "press popUp BuyItem");
		Assert.True(Earned(AchivementIndex.item0_lv1));
		// The notice is absent at 2.3 seconds and present 0.2 seconds later, so it shows between
		// 2.3 and 2.5 seconds after the purchase.
		Play.Do("wait 2.3");
		Assert.Null(Play.Find("NoCaution"));
		Play.Do("wait 0.2");
		var dialog = Play.Find("NoCaution").GetComponent<AchievePopUpDialog>();
		Assert.Equal(AchieveManager.AcieveTitle[0], dialog.Title.text);
		Assert.Equal(AchieveManager.AcieveMessage[0], dialog.message.text);

		Play.Do("press NoCaution Close");
		// An achievement that is already earned must not bring the notice back, even after 3
		// seconds.
		AchieveManager.ReportAchivement(AchivementIndex.item0_lv1, 1f);
		Play.Do("wait 3");
		Assert.Null(Play.Find("NoCaution"));
	}

	[Fact]
	public void TheNoticeIsDroppedOverADialogAndOffTheGameAndArchiveScreens() {
		Play.Game();
		AchieveManager.ReportAchivement(AchivementIndex.tap_1, 1f);
		// While a default dialog is open, the tap_1 notice is dropped, but the achievement is
		// still stored.
		PopUpManager.Instance.PopDefaultPopUp("open");
		Play.Do("wait 3");
		Assert.Null(Play.Find("NoCaution"));
		Assert.True(Earned(AchivementIndex.tap_1));

		// The settings button leaves the game screen, and a report made there shows no notice
		// either.
		Play.Do("press popUp Close", "press GameManager ClickSettingBtn");
		AchieveManager.ReportAchivement(AchivementIndex.tap_2, 1f);
		Play.Do("wait 3");
		Assert.Null(Play.Find("NoCaution"));
	}

	[Fact]
	public void ThresholdsEarnEachAchievementWhenReachedAndNobodySignedInRegistersNone() {
		Play.Game();
		// One level below the maximum earns the first-level achievement but not the maximum one;
		// reaching the maximum earns it.
		AchieveManager.CheckItemLevelAchievement(3, ItemManager.NORMAL_ITEM_MAX_LEVEL[3] - 1);
		Assert.True(Earned(AchivementIndex.item3_lv1));
		Assert.False(Earned(AchivementIndex.item3_max));
		AchieveManager.CheckItemLevelAchievement(3, ItemManager.NORMAL_ITEM_MAX_LEVEL[3]);
		Assert.True(Earned(AchivementIndex.item3_max));

		// With buyWorldCount at 7, a level check on item 12 must earn world_7 but not world_100.
		PlayerPrefs.SetInt("buyWorldCount", 7);
		AchieveManager.CheckItemLevelAchievement(12, 1);
		Assert.True(Earned(AchivementIndex.world_7));
		Assert.False(Earned(AchivementIndex.world_100));

		IncremeterManager.Instance.tapCount = 999;
		AchieveManager.CheckTapCountAchievement();
		Assert.True(Earned(AchivementIndex.tap_1));
		Assert.False(Earned(AchivementIndex.tap_2));
		DataManager.AllCapitalInGame = 1000000;
		AchieveManager.CheckCapitalAchievement();
		Assert.True(Earned(AchivementIndex.capital_2));
		Assert.False(Earned(AchivementIndex.capital_3));

		// Social.ReportProgress always answers false, so nothing is marked as registered on the
		// server; the 46 IDs must be distinct.
		Assert.False(DataManager.GetIsAchievementRegistedServer(AchieveManager.AchievementID_Android[(int)AchivementIndex.capital_2]));
		Assert.Equal(46, AchieveManager.AchievementID_Android.Distinct().Count());
	}

	/// <summary>
	/// Max speed and capital are stored as strings; the archive shows 1234.5 as "1,234.50" and
	/// 20000 as "20,000".
	/// </summary>
	private static void OpenArchive() {
		Play.Game(() => {
			Play.SetLevel(0, 1);
			PlayerPrefs.SetString("maxSpeed", "1234.5");
			PlayerPrefs.SetString("allCapitalInGame", "20000");
			PlayerPrefs.SetInt("buyWorldCount", 1);
		});
		Play.Do("press GameManager ClickArchiveBtn");
	}

	[Fact]
	public void TheArchiveListsEveryMedalAndRecordsWhatWasDeserved() {
		OpenArchive();
		Assert.Equal("1,234.50台", Play.Text("speedIncome"));
		Assert.Equal("20,000台", Play.Text("allCapital"));
		Assert.Equal(46, Enumerable.Range(0, 46).Count(i => Play.Find("ItemNode_" + i) != null));
		Assert.True(Earned(AchivementIndex.capital_1));
		Assert.True(Earned(AchivementIndex.world_start));

		var medal = Play.Find("ItemNode_0").transform;
		Assert.Equal("SquareIcon0", medal.FindChild("Icon").GetComponent<Image>().sprite.name);
		Assert.Equal("Lv.1", Play.Text("ItemNode_0", "RibonTx"));
		Assert.True(Play.CanPress("ItemNode_0"));
		Assert.NotNull(Play.Find("ItemNode_" + (int)AchivementIndex.world_start).GetComponent<AchievementMedal>().Icon.sprite);
		// An unearned medal has a button that can't be pressed, a hidden ribbon and no icon
		// sprite.
		Assert.False(Play.CanPress("ItemNode_1"));
		Assert.False(Play.Find("ItemNode_1").transform.FindChild("Ribon").gameObject.activeSelf);
		Assert.Null(Play.Find("ItemNode_1").transform.FindChild("Icon").GetComponent<Image>().sprite);
	}

	[Fact]
	public void AnEarnedMedalOpensItsDialogWhichSharesTitleAndMessage() {
		OpenArchive();
		int index = (int)AchivementIndex.capital_1;
		// Pressing an unearned medal is refused in the printed output, while the earned capital_1
		// medal opens its dialog.
		Assert.Contains("refused", Play.Do("press ItemNode_1 Click"));
		Play.Do("press ItemNode_" + index + " Click");
		var dialog = Play.Find("popUp").GetComponent<AchievePopUpDialog>();
		Assert.Equal(AchieveManager.AcieveTitle[index], dialog.Title.text);
		Assert.Equal(AchieveManager.AcieveMessage[index], dialog.message.text);
		var printed = Play.Do("press popUp ClickShare");
		// The shared text is the title in corner brackets, a newline and the message, escaped as
		// URL data.
		Assert.Contains(Uri.EscapeDataString("「" + AchieveManager.AcieveTitle[index] + "」\n" + AchieveManager.AcieveMessage[index]), printed);
	}

	[Fact]
	public void TheGameCenterButtonAsksTheSignInServiceForItsList() {
		// Without GoToGame the title screen stays up, and it has no active object named
		// GameCenterBtn.
		Play.Fresh();
		Play.Boot();
		Assert.Null(Play.Find("GameCenterBtn"));
		var printed = Play.Do("press TitleManager GoTOGameCenter");
		Assert.Contains("analytics screen: GameCenter", printed);
		Assert.Contains("social: the achievements list was asked for", printed);
	}
}
