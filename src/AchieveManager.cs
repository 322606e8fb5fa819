/*
 * Records achievements and reports them through Unity's Social API. The Check methods compare item
 * levels, worlds bought, total capital and taps with fixed border tables. They call
 * ReportAchivement for each border reached, which shows a popup only the first time and retries
 * the server report until it succeeds. The ID, title and message tables are indexed by
 * AchivementIndex value, so the enum order, the border arrays and MakeTable's output must stay in
 * step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 実績の番号。0〜11 はアイテム 0〜11 のレベル1、12〜23 は最大レベル、24〜28 は総販売台数、
/// 29〜33 はタップ数。
/// </summary>
public enum AchivementIndex {
	item0_lv1, item1_lv1, item2_lv1, item3_lv1, item4_lv1, item5_lv1,
	item6_lv1, item7_lv1, item8_lv1, item9_lv1, item10_lv1, item11_lv1,
	item0_max, item1_max, item2_max, item3_max, item4_max, item5_max,
	item6_max, item7_max, item8_max, item9_max, item10_max, item11_max,
	capital_1, capital_2, capital_3, capital_4, capital_5,
	tap_1, tap_2, tap_3, tap_4, tap_5,
	/// <summary>
	/// These twelve follow the order of the others arrays given to MakeTable; adding a member
	/// anywhere shifts every later index.
	/// </summary>
	monitoring,
	madeinheven,
	tvcm,
	tvcm_3,
	magazinead,
	magazinead_3,
	watch_movie,
	world_start,
	world_7,
	world_100,
	world_1000,
	bankrupt
}

/// <summary>
/// 実績の記録とサインインサービスへの報告。記録はローカル（PlayerPrefs）が先。
/// </summary>
public class AchieveManager : SingletonMonoBehaviour<AchieveManager> {

	/// <summary>実績のあるアイテムの数（世界を除く）</summary>
	private const int ITEM_ACHIEVEMENT_SUM = 12;

	/// <summary>
	/// Index i reports capital_1 + i; ulong is needed because 10000000000 and 1000000000000 do not
	/// fit in int or uint.
	/// </summary>
	private static readonly ulong[] CAPITAL_BORDER = {10000, 1000000, 100000000, 10000000000, 1000000000000};
	private static readonly ulong[] TAP_BORDER = {100, 1000, 10000, 50000, 100000};
	private static readonly int[] WORLD_BORDER = {1, 7, 100, 1000};

	public Sprite[] SquareIcon;
	public Sprite[] LongIcon;

	/// <summary>実績ID。PlayerPrefs のキーにもなる。</summary>
	public static readonly string[] AchievementID_Android = Array.ConvertAll(Enum.GetNames(typeof(AchivementIndex)), name => "achievement_" + name);

	/// <summary>
	/// Must stay below CAPITAL_BORDER and TAP_BORDER: static initialisers run in textual order, and
	/// MakeTable would otherwise read null arrays.
	/// </summary>
	public static readonly string[] AcieveTitle = MakeTable("{0}", "{0}を極めた", "{0:#,0}台突破", "{0:#,0}タップ", new string[]{
		"監視社会", "政治献金", "テレビCM", "テレビCM常連", "雑誌広告", "雑誌広告常連",
		"動画を見た", "新世界へ", "7つの世界", "100の世界", "1000の世界", "倒産"});

	public static readonly string[] AcieveMessage = MakeTable("「{0}」を初めて達成！", "「{0}」を最大レベルまで達成！", "総販売台数が{0:#,0}台を突破！", "タップ数が{0:#,0}回を突破！", new string[]{
		"監視カメラを購入した！", "政治献金で破産を防いだ！", "テレビCMをうった！", "テレビCMを3回うった！",
		"雑誌に広告を出した！", "雑誌に広告を3回出した！", "動画を見てブーストした！", "世界を支配し新天地へ！",
		"7つの世界を支配した！", "100の世界を支配した！", "1000の世界を支配した！", "会社が倒産した…"});

	/// <summary>
	/// Gives 46 entries in enum order: 12 first-level and 12 max-level item names, 5 capital and 5
	/// tap borders, then the 12 others.
	/// </summary>
	private static string[] MakeTable(string first, string max, string capital, string tap, string[] others) {
		var table = new List<string>();
		for (int i = 0; i < ITEM_ACHIEVEMENT_SUM; i++) {
			table.Add(string.Format(first, ItemManager.NORMAL_ITEM_NAME[i]));
		}
		for (int i = 0; i < ITEM_ACHIEVEMENT_SUM; i++) {
			table.Add(string.Format(max, ItemManager.NORMAL_ITEM_NAME[i]));
		}
		foreach (var border in CAPITAL_BORDER) {
			table.Add(string.Format(capital, border));
		}
		foreach (var border in TAP_BORDER) {
			table.Add(string.Format(tap, border));
		}
		table.AddRange(others);
		return table.ToArray();
	}

	/// <summary>
	/// 初めての実績はローカルに記録してポップアップを出す。サーバーに未登録ならサインインサービスに報告し、
	/// 受け付けられたら登録済みにする。
	/// </summary>
	public static void ReportAchivement(AchivementIndex index, float progress) {
		string id = AchievementID_Android[(int)index];
		// Popup and report are gated separately, so a failed report is retried on the next call
		// without repeating the popup.
		if (!DataManager.GetIsAcievementLocal(id)) {
			DataManager.RegistAchivementLocal(id);
			SingletonMonoBehaviour<PopUpManager>.Instance.PopAchievePopUpWithNoCaution((int)index);
		}
		if (!DataManager.GetIsAchievementRegistedServer(id)) {
			// ReportProgress takes a percentage, so the callers' 1f becomes 100.
			Social.ReportProgress(id, progress * 100, success => {
				if (success) {
					DataManager.RegistAchivementServer(id);
				}
			});
		}
	}

	/// <summary>
	/// アイテム 0〜11 はレベル1と最大レベル、世界（アイテム12）は世界を買った回数で判定する
	/// </summary>
	public static void CheckItemLevelAchievement(int itemNo, int level) {
		// Items from 12 up are the world and ignore level. With 150 worlds bought, world_start,
		// world_7 and world_100 are reported, and ReportAchivement does nothing for ones already
		// recorded both locally and on the server.
		if (itemNo >= ITEM_ACHIEVEMENT_SUM) {
			int count = DataManager.GetBuyWorldCount();
			for (int i = 0; i < WORLD_BORDER.Length; i++) {
				if (count >= WORLD_BORDER[i]) {
					ReportAchivement(AchivementIndex.world_start + i, 1f);
				}
			}
			return;
		}
		if (level >= 1) {
			ReportAchivement((AchivementIndex)itemNo, 1f);
		}
		// Max-level entries sit 12 later, e.g. item 3 gives 15, item3_max.
		if (level >= ItemManager.NORMAL_ITEM_MAX_LEVEL[itemNo]) {
			ReportAchivement((AchivementIndex)(itemNo + ITEM_ACHIEVEMENT_SUM), 1f);
		}
	}

	public static void CheckCapitalAchievement() {
		for (int i = 0; i < CAPITAL_BORDER.Length; i++) {
			if (DataManager.AllCapitalInGame >= CAPITAL_BORDER[i]) {
				ReportAchivement(AchivementIndex.capital_1 + i, 1f);
			}
		}
	}

	public static void CheckTapCountAchievement() {
		for (int i = 0; i < TAP_BORDER.Length; i++) {
			if (IncremeterManager.Instance.tapCount >= TAP_BORDER[i]) {
				ReportAchivement(AchivementIndex.tap_1 + i, 1f);
			}
		}
	}

	public static void ShowAchievementsUI() {
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// アイコンの番号：アイテムはそのアイテム、ブーストやカメラはスペシャルアイテムと同じ
	/// </summary>
	public static int GetIconIndexByAchievementIndex(int index) {
		// 0 to 23 are item achievements; % 12 gives the item for both ranges, e.g. 15 gives icon
		// 3.
		if (index < (int)AchivementIndex.capital_1) {
			return index % ITEM_ACHIEVEMENT_SUM;
		}
		switch ((AchivementIndex)index) {
		case AchivementIndex.monitoring:
			return ItemManager.GetSpecialIconIndexByID(SPECIAL_ITEM_INDEX.CAMERA);
		case AchivementIndex.madeinheven:
			return ItemManager.GetSpecialIconIndexByID(SPECIAL_ITEM_INDEX.KSK);
		case AchivementIndex.tvcm:
		case AchivementIndex.tvcm_3:
			return ItemManager.GetSpecialIconIndexByID(SPECIAL_ITEM_INDEX.BOOST_2000);
		case AchivementIndex.magazinead:
		case AchivementIndex.magazinead_3:
			return ItemManager.GetSpecialIconIndexByID(SPECIAL_ITEM_INDEX.BOOST_400);
		case AchivementIndex.world_start:
		case AchivementIndex.world_7:
		case AchivementIndex.world_100:
		case AchivementIndex.world_1000:
			return ItemManager.NORMAL_ITEM_SUM - 1;
		case AchivementIndex.watch_movie:
			return 19;
		case AchivementIndex.bankrupt:
			return 20;
		}
		// Reached for capital indices 24 to 28, giving 17, and for tap indices 29 to 33 or any
		// index past the enum, giving 18.
		return index < (int)AchivementIndex.tap_1 ? 17 : 18;
	}

	/// <summary>
	/// アイテムの実績だけリボンにレベルを出す。空ならリボンは隠される。
	/// </summary>
	public static string GetRibonMessageByAchievementIndex(int index) {
		if (index < ITEM_ACHIEVEMENT_SUM) {
			return "Lv.1";
		} else if (index < ITEM_ACHIEVEMENT_SUM * 2) {
			return "MAX";
		}
		return "";
	}
}
