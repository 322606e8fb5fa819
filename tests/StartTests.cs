/*
 * Play-through tests that drive the app by pressing named buttons, waiting and restarting. After
 * each step they check the app sequence, which screen objects exist, button sprites, scheduled
 * notifications and the printed output. Play.Game must land in the GAME sequence, optionally after
 * a setup callback, while Play.Fresh followed by Play.Boot lands on the title. Several tests
 * restart part-way to check what survives a relaunch.
 */
using System;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests {

	[Fact]
	public void TheTitleOpensWithMusicAndTheUpdateNoticeOnlyTheFirstTime() {
		Play.Fresh();
		var printed = Play.Boot();
		Assert.Equal(AppManager.SEQUENCE.TITLE, AppManager.sequence);
		Assert.Contains("TitleManager {TitleManager}", Play.Do("show"));
		// The first boot logs the update notice screen to analytics and shows the "update" object,
		// and the restart below must not show that object again.
		Assert.Contains("analytics screen: v3.0PopUp", printed);
		Assert.NotNull(Play.Find("update"));
		Assert.True(SoundManager.Instance.GameBgm.isPlaying);

		Play.Restart();
		Assert.NotNull(Play.Find("TitleManager"));
		Assert.Null(Play.Find("update"));
	}

	[Fact]
	public void ScreensOpenFromEachOtherWhileTheManagersStay() {
		Play.Game();
		var app = AppManager.Instance;
		Assert.Equal(AppManager.SEQUENCE.GAME, AppManager.sequence);
		Assert.Null(Play.Find("TitleManager"));

		// Each screen change logs its analytics screen name, and opening settings logs "Setting".
		Assert.Contains("analytics screen: Setting", Play.Do("press GameManager ClickSettingBtn"));
		Assert.NotNull(Play.Find("SettingManager"));
		Play.Do("press SettingManager ClickBackButton");
		Assert.NotNull(Play.Find("GameManager"));
		Play.Do("press GameManager ClickArchiveBtn");
		Assert.Equal(AppManager.SEQUENCE.ARCHIVE, AppManager.sequence);
		Assert.NotNull(Play.Find("ArchiveManager"));
		Play.Do("press ArchiveManager ClickBackButton");
		Assert.NotNull(Play.Find("GameManager"));
		Play.Do("press GameManager ClickSettingBtn", "press SettingManager ClickBackTitleButton");
		Assert.NotNull(Play.Find("TitleManager"));
		// After the round trip through settings, archive and title, the app manager is still the
		// same instance.
		Assert.Same(app, AppManager.Instance);
	}

	/// <summary>
	/// The on and off states of a button are told apart by the sprite name on its Image.
	/// </summary>
	private static string Sprite(string button) {
		return Play.Find(button).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void SettingsToggleTheirSpriteAndStaySoAfterARestart() {
		Play.Game();
		Play.Do("press GameManager ClickSettingBtn");
		Assert.Equal("OnSprite", Sprite("BgmBtn"));
		Play.Do("press SettingManager ClickBgmButton", "press SettingManager ClickSeButton");
		Assert.Equal("OffSprite", Sprite("BgmBtn"));
		Assert.Equal("OffSprite", Sprite("SeBtn"));
		Assert.False(SoundManager.Instance.GameBgm.isPlaying);
		// Reminders are scheduled first so that turning notifications off can be seen to clear
		// them.
		NotificationManager.SetNotificationAtSleep();
		Assert.NotEmpty(AndroidNotifications.scheduled);
		Play.Do("press SettingManager ClickNotificationButton");
		Assert.Empty(AndroidNotifications.scheduled);
		Assert.Equal("OffSprite", Sprite("NotiBtn"));

		// Muted music, off sprites and off notifications must all hold after the restart, and
		// turning music back on must start the BGM.
		Play.Restart();
		Assert.False(SoundManager.Instance.GameBgm.isPlaying);
		Play.Do("press TitleManager GoToGame", "press GameManager ClickSettingBtn");
		Assert.Equal("OffSprite", Sprite("BgmBtn"));
		Assert.Equal("OffSprite", Sprite("SeBtn"));
		Assert.Equal("OffSprite", Sprite("NotiBtn"));
		Play.Do("press SettingManager ClickBgmButton");
		Assert.Equal("OnSprite", Sprite("BgmBtn"));
		Assert.True(SoundManager.Instance.GameBgm.isPlaying);
	}

	[Fact]
	public void TheOtherGamesListOpensClosesAndLinksToTheStore() {
		Play.Fresh();
		Play.Boot();
		// Booting must create ten other-game buttons.
		Assert.Equal(10, Play.Count("GameBtnPrefab(Clone)"));
		var tween = Play.Find("Tween").GetComponent<EasyTween>();
		Assert.Contains("analytics screen: AppList", Play.Do("press GameListView ClickChariBtn"));
		Assert.True(tween.open);
		Assert.NotNull(Play.Find("CloseScrollViewArea"));
		// A close pressed right after opening leaves the list open. The same press works only
		// after half a second, and it also removes the close area.
		Play.Do("press GameListView ClickCloseBtn");
		Assert.True(tween.open);
		Play.Do("wait 0.5", "press GameListView ClickCloseBtn");
		Assert.False(tween.open);
		Assert.Null(Play.Find("CloseScrollViewArea"));
		Play.Do("wait 0.5", "press GameListView ClickChariBtn", "wait 0.5", "press GameListView CloseScrollView");
		Assert.False(tween.open);

		var printed = Play.Do("press GameBtnPrefab(Clone)#2 Click");
		Assert.Contains("open market://details?id=" + CharisoLinkManager.Android_Link[1], printed);
	}

	[Fact]
	public void AfterFortyFiveSecondsTheAdOfferOpensAndAWatchedAdTriplesTaps() {
		Play.Game();
		// The offer is absent at 44 s and present at 45.1 s, which pins its timer to 45 s.
		Play.Do("wait 44");
		Assert.Null(Play.Find("popUp"));
		Play.Do("wait 1.1");
		Assert.NotNull(Play.Find("popUp").GetComponent<AdPopUpDialog>());
		// Closing logs a cancel and grants no boost, and a further 46 s wait brings the offer
		// back.
		Assert.Contains("RewardAd / Cancel", Play.Do("press popUp Close"));
		Assert.False(DataManager.IsActiveAdBoost());

		Play.Do("wait 46");
		var printed = Play.Do("press popUp ClickStartAd", "wait 0.1");
		Assert.Contains("RewardAd / WatchMovie", printed);
		Assert.Contains("analytics screen: AdFinishPopUp", printed);
		Assert.True(DataManager.IsActiveAdBoost());
		Assert.NotNull(Play.Find("B_Ad"));
		var before = IncremeterManager.Instance.capital;
		// While the ad boost is active, one tap adds 3 to capital.
		Play.Do("press GameManager TapCount");
		Assert.Equal(before + 3, IncremeterManager.Instance.capital);
	}

	[Fact]
	public void SharingFromTheGameCarriesTheTotalSales() {
		Play.Game(() => PlayerPrefs.SetString("allCapitalInGame", "1234567"));
		var printed = Play.Do("press GameManager ClickShareBtn");
		Assert.Contains("open https://", printed);
		// A total of 1234567 must appear in the shared text as 1,234,567, URL-escaped inside the
		// opened https link.
		Assert.Contains(Uri.EscapeDataString("総販売台数：1,234,567台！"), printed);
	}
}
