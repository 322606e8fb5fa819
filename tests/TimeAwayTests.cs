/*
 * Tests what greets the player after time away, which depends on how long they were gone. The game
 * shows a wake-up dialog that pays part of the idle earnings, a union dialog that starts a boost,
 * or a bankruptcy dialog. Pausing schedules reminders and resuming cancels them. Each test seeds
 * levels, boost start times and the time away in the setup callback of Play.Game. It then compares
 * DataManager's sleeping capital with income times seconds away times the rate.
 */
using System;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimeAwayTests {

	/// <summary>
	/// Allows a small drift: an expected 10,000 accepts 9,989 to 10,021.
	/// </summary>
	private static void AssertAbout(double expected, ulong actual) {
		Assert.InRange(actual, expected * 0.999 - 1, expected * 1.002 + 1);
	}

	[Fact]
	public void BackWithinADayTheWakeUpDialogPaysFivePercentOfTheIdleEarnings() {
		Play.Game(() => {
			Play.SetLevel(1, 10);
			Play.SleptFor(TimeSpan.FromHours(2));
		});
		double income = IncremeterManager.Instance.income;
		ulong earned = DataManager.GetSleepingCapital();
		// Two hours is 7200 s paid at 5% of income, so an income of 10 per second gives 3,600.
		AssertAbout(income * 7200 * 0.05, earned);
		var dialog = Play.Find("wakeupPopUp").GetComponent<WakeUpPopUpDialog>();
		Assert.Equal(string.Format("{0:#,0}", earned) + "C", dialog.message.text);
		// The second label shows the idle earnings before the 5% cut, which is earned divided by
		// 0.05. A payout of 3,600 therefore reads as 72,000C.
		Assert.Equal(string.Format("{0:#,0}", earned * (1.0f / 0.05f)) + "C", dialog.IdleIncomeText.text);

		var capital = IncremeterManager.Instance.capital;
		Play.Do("press wakeupPopUp ClickOK");
		Assert.Equal(capital + earned, IncremeterManager.Instance.capital);
		// The floating tap text shows the collected amount with two decimals. Collecting also
		// resets the stored sleeping capital to zero.
		Assert.Equal("+" + string.Format("{0:#,0.00}", earned) + "C", Play.Text("TapTextPrefab(Clone)"));
		Assert.Equal(0UL, DataManager.GetSleepingCapital());
	}

	[Fact]
	public void EarningsLeftUncollectedStayWholeWhenTheAppSleepsAgain() {
		Play.Game(() => {
			Play.SetLevel(1, 10);
			Play.SleptFor(TimeSpan.FromHours(2));
		});
		double income = IncremeterManager.Instance.income;
		ulong earned = DataManager.GetSleepingCapital();
		Play.Do("pause");
		Play.SleptFor(TimeSpan.FromHours(1));
		Play.Do("resume");
		// Uncollected earnings are kept, and the extra hour adds income × 3600 × 5% on top of
		// them.
		AssertAbout(earned + income * 3600 * 0.05, DataManager.GetSleepingCapital());
		var capital = IncremeterManager.Instance.capital;
		var total = DataManager.GetSleepingCapital();
		Play.Do("press wakeupPopUp ClickOK");
		Assert.Equal(capital + total, IncremeterManager.Instance.capital);
	}

	[Fact]
	public void TheCameraSharesAndBoostsEndingWhileAwayCountInTheirSpans() {
		Play.Game(() => {
			Play.SetLevel(1, 10);
			PlayerPrefs.SetString("isCameraTime", (DateTime.Now - TimeSpan.FromHours(1)).Ticks.ToString());
			PlayerPrefs.SetFloat("cameraPower", 0.5f);
			Play.SleptFor(TimeSpan.FromHours(2));
		});
		double income = IncremeterManager.Instance.income;
		// With camera power 0.5, the two hours pay income × 7200 × 0.5 instead of 5%, and the
		// idle-income label stays empty.
		AssertAbout(income * 7200 * 0.5, DataManager.GetSleepingCapital());
		Assert.Equal("", Play.Find("wakeupPopUp").GetComponent<WakeUpPopUpDialog>().IdleIncomeText.text);

		Play.Game(() => {
			Play.SetLevel(1, 10);
			PlayerPrefs.SetString("isBoost400", (DateTime.Now - TimeSpan.FromHours(73)).Ticks.ToString());
			PlayerPrefs.SetFloat("boost400Power", 0.1f);
			Play.SleptFor(TimeSpan.FromHours(2));
		});
		// The level matches the first game, so its income is reused here. The expected sum is one
		// hour at 1.1× plus one hour at 1×, each at 5%.
		AssertAbout(income * 3600 * (1.1 + 1) * 0.05, DataManager.GetSleepingCapital());
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(3.5, true)]
	public void BackAfterDaysTheUnionDialogStartsTheUnionBoostWhichOutlastsARestart(double days, bool alert) {
		Play.Game(() => {
			Play.SetLevel(1, 10);
			Play.SleptFor(TimeSpan.FromDays(days));
		});
		var dialog = Play.Find("popUp").GetComponent<UnionPopUpDialog>();
		Assert.Equal(alert, dialog.AlertTex.activeSelf);
		// The union path pays no sleeping capital.
		Assert.Equal(0UL, DataManager.GetSleepingCapital());
		Play.Do("press popUp ClickOK", "wait 0.1");
		Assert.True(DataManager.IsActiveUnionBoost());
		Assert.NotNull(Play.Find("B_Uni"));
		Assert.Equal(Color.red, Play.Find("IncomeTx").GetComponent<Text>().color);
		var before = IncremeterManager.Instance.capital;
		Play.Do("wait 10");
		// Over 10 s the union boost must add between 0.9 and 1 times income × 10 × 1.05.
		Assert.InRange(IncremeterManager.Instance.capital - before, IncremeterManager.Instance.income * 10 * 1.05 * 0.9, IncremeterManager.Instance.income * 10 * 1.05);

		// The union boost must survive a restart without turning into the 2000 boost.
		Play.Restart();
		Assert.True(DataManager.IsActiveUnionBoost());
		Assert.False(DataManager.IsActive2000Boost());
	}

	[Fact]
	public void BackAfterFourDaysTheCompanyIsBankruptAndRestartsFromNothing() {
		Play.Game(() => {
			Play.SetLevel(1, 10);
			DataManager.SetCapital(5000);
			// Being away 4.5 days with 5,000 capital counts one bankruptcy.
			Play.SleptFor(TimeSpan.FromDays(4.5));
		});
		Assert.NotNull(Play.Find("popUp").GetComponent<BankruptPopUpDialog>());
		Assert.Equal(1, DataManager.GetBankruptCount());
		Assert.True(DataManager.IsBankrupt());
		// Restarting sets capital to 0 but keeps item 1 at level 10, and it unlocks the bankrupt
		// achievement locally. The count stays at 1 after a relaunch.
		Play.Do("press popUp ClickRestart");
		Assert.Equal(0UL, IncremeterManager.Instance.capital);
		Assert.Equal(10, DataManager.GetNormalItemLevel(1));
		Assert.False(DataManager.IsBankrupt());
		Assert.True(DataManager.GetIsAcievementLocal(AchieveManager.AchievementID_Android[(int)AchivementIndex.bankrupt]));
		Play.Restart();
		Assert.Equal(1, DataManager.GetBankruptCount());
	}

	[Fact]
	public void LeavingSchedulesTheRemindersAndComingBackCancelsThem() {
		Play.Game(() => Play.SetLevel(1, 10));
		Play.Do("pause");
		// Pausing schedules reminders with IDs 2 to 8, and ID 6 fires after 95 hours.
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8 }, AndroidNotifications.scheduled.Keys.ToArray());
		Assert.Equal(TimeSpan.FromHours(95), AndroidNotifications.scheduled[6].delay);
		Play.Do("resume");
		Assert.Empty(AndroidNotifications.scheduled);

		Play.Game(() => {
			Play.SetLevel(1, 10);
			// A camera time of now drops reminder 2 from the set.
			PlayerPrefs.SetString("isCameraTime", DateTime.Now.Ticks.ToString());
		});
		Play.Do("pause");
		Assert.Equal(new[] { 3, 4, 5, 6, 7, 8 }, AndroidNotifications.scheduled.Keys.ToArray());

		// With notifications disabled, pausing schedules nothing.
		Play.Game(() => DataManager.SetNotificationEnabled(false));
		Play.Do("pause");
		Assert.Empty(AndroidNotifications.scheduled);
	}

	[Fact]
	public void ClosingTheInvestListWithIncomeAsksForNotificationsUntilAgreed() {
		Play.Game(() => Play.SetLevel(1, 10));
		// Opening and closing the invest list while earning income brings up the notification
		// request. Once the player agrees, the same open and close no longer shows it.
		Play.Do("press NormalItemView ClickNormalItemBtn", "wait 0.5", "press NormalItemView ClickNormalItemBtn");
		Assert.NotNull(Play.Find("Notification"));
		Play.Do("press Notification ClickOK");
		Assert.True(DataManager.CheckIsAgree());
		Play.Do("wait 0.5", "press NormalItemView ClickNormalItemBtn", "wait 0.5", "press NormalItemView ClickNormalItemBtn");
		Assert.Null(Play.Find("Notification"));
	}
}
