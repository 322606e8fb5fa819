/*
 * DataManager keeps the game's persistent state in Unity PlayerPrefs behind static methods, and
 * the rest of the game reads and writes progress, boosts, sleep state and settings through it.
 * Large counters such as capital, tap count and maximum income speed are stored as decimal
 * strings, because PlayerPrefs only offers 32-bit int, float and string. Timed effects (item
 * offer, union, ad, 2000, 400 and camera boosts) store their start moment as DateTime.Now.Ticks
 * strings, where an empty string means not started. Init copies these ticks and the boost powers
 * into static fields, Buy/Start methods write the key and then reload the field, and the IsActive
 * checks compare the fields against fixed durations. The sleep moment is stored the same way, and
 * CalculateConditoinBySleep turns the time since then into a WAKEUP_CONDITION.
 */
using UnityEngine;
using System;

/// <summary>
/// 復帰時の状態。スリープしていた時間で決まる。
/// </summary>
public enum WAKEUP_CONDITION {
	/// <summary>
	/// Stored as its int value by SetSleepingCondition, so member order is part of the saved data.
	/// NO_TROUBLE is 0, which GetSleepingCondition also returns when nothing was saved.
	/// </summary>
	NO_TROUBLE,
	UNION,
	UNION_WITH_ALERT,
	BANKRUPT
}

/// <summary>
/// Every member is static, so all callers share one set of fields and the PlayerPrefs store.
/// </summary>
public class DataManager {
	
	/// <summary>
	/// ワールドの合計数。
	/// </summary>
	private const int WORLD_SUM = 2;
	
	/// <summary>
	/// ワールド番号（ローカルに保存する先の名前）。
	/// </summary>
	private const string PP_WORLD_NUMBER = "worldNomber";
	
	/// <summary>
	/// 利用規約確認スキップフラグ（ローカルに保存する先の名前）。
	/// </summary>
	private const string PP_IS_AGREE = "isAgree";
		
	/// <summary>
	/// ローカルに保存する、IAPで購入したかどうか。
	/// </summary>
	private const string PP_IS_PURCHASE_ITEM = "isPurchaseItem";

	/// <summary>
	/// IAP購入したかどうか。
	/// </summary>
	public static bool IsPurchaseItem;

	/// <summary>
	/// アイテムオファー開始時刻。
	/// </summary>
	public static long itemOfferStartTime;
	/// <summary>
	/// アイテムオファー持続時間（秒）。
	/// </summary>
	private const long ITEM_OFFER_DURATION = 86400L;
	/// <summary>
	/// アイテムオファーのクールタイム（秒）。
	/// </summary>
	private const long ITEM_OFFER_COOL_TIME =  86400L * 4;
	/// <summary>
	/// ローカルに保存する、アイテムオファー時刻（の名前）。
	/// </summary>
	private const string PP_ITEM_OFFER_START_TIME = "itemOfferStartTime";
	//======================================================
	
	public static long boostUnionStartTime;
	/// <summary>
	/// GetUnionBoostPower returns this multiplier unchanged. The union boost lasts 1800 seconds (30
	/// minutes) from StartUnionBoost.
	/// </summary>
	private const float BOOST_UNION_POWER = 1.05f;
	private const long BOOST_UNION_DURATION = 60L * 30;

	//========================================================
	
	private const string PP_BOOST_UNION_START_TIME = "isBoostUnion";
	//========================================================

	private const string PP_IS_SLEEPING_CONDITION = "isSleepingCondition";
	/// <summary>
	/// Sleep thresholds in seconds: 1 day for UNION, 3 days for UNION_WITH_ALERT and 4 days for
	/// BANKRUPT. CalculateConditoinBySleep tests them from the largest down.
	/// </summary>
	private const long UNION_DURATION = 60L * 60 * 24;
	private const long UNION_ALERT_DURATION = 60L * 60 * 24 * 3;
	private const long BANKRUPT_DURATION = 60L * 60 * 24 * 4;
	
	private const string PP_BANKRUPT_COUNT = "bankruptCOunt";
	private const string PP_IS_BANKRUPT = "isBankrupt";
	
	private const string PP_IS_KSK = "isKsk";
	private const string PP_WATCHED_AD = "watchedAd";

	/// <summary>
	/// A public constant that nothing in this class reads.
	/// </summary>
	public const long BOOST_AD_GAME_STARTING_IDLE_TIME = 45L;
	
	/// <summary>
	/// アドブースターアイドリング期間。
	/// </summary>
	private const long BOOST_AD_IDLE_TIME = 180L;

	/// <summary>
	/// アドブースター持続時間。
	/// </summary>
	private const long BOOST_AD_DURATION = 30L;
	/// <summary>
	/// アドブースターパワー。
	/// </summary>
	private const float BOOST_AD_POWER = 3f;
	
	/// <summary>
	/// A single start tick drives both the 30-second ad boost and its 180-second idle window.
	/// </summary>
	public static long boostAdStartTime;
	private const string PP_BOOST_AD_START_TIME = "BoostAdStartTime";
	private const string PP_BOOST_AD_COUNT = "boostAdcount";
	
	private const long BOOST2000_DURATION = 60L * 60 * 24;
	private const string PP_BOOST_2000_POWER = "boost2000Power";
	private const string PP_BOOST_2000_START_TIME = "isBoost2000";
	private const string PP_BOOST_2000_COUNT = "boost2000count";
	/// <summary>
	/// Holds the random bonus fraction drawn at purchase. Get2000BoostPower adds 1 to it, so the
	/// value is not a multiplier by itself.
	/// </summary>
	private static float boost2000Power;
	public static long boost2000StartTime;

	private const long BOOST400_DURATION = 60L * 60 * 24 * 3;
	private const string PP_BOOST_400_POWER = "boost400Power";
	private const string PP_BOOST_400_START_TIME = "isBoost400";
	private const string PP_BOOST_400_COUNT = "boost400count";
	private static float boost400Power;
	public static long boost400StartTime;

	private const long CAMERA_DURATION = 60L * 60 * 24 * 3;
	private const string PP_CAMERA_POWER = "cameraPower";
	private const string PP_CAMERA_START_TIME = "isCameraTime";
	private const string PP_CAMERA_COUNT = "cameraCount";
	private static float cameraPower;
	public static long cameraStartTime;
	/// <summary>
	/// Returned unchanged by GetSleepingPower.
	/// </summary>
	private const float SLEEPING_CAPITAL_RATIO = .05f;
	
	private const string PP_BUY_WORLD_COUNT = "buyWorldCount";
	private const string PP_ALL_CAPITAL_IN_GAME = "allCapitalInGame";
	/// <summary>
	/// This is an in-memory copy that Init loads. It reaches PlayerPrefs only through
	/// SetAllCapitalInGame.
	/// </summary>
	public static ulong AllCapitalInGame;
	private const string PP_MAX_INCOME_SPEED = "maxSpeed";
	public static double MaxIncomeSpeed;
	private const string PP_TOTAL_TAP = "totalTap";
	private const string PP_TOTAL_CAPITAL = "totalCapital";
	private const string PP_SLEEPING_CAPITAL = "sleepingCapital";
	private const string PP_GAME_SLEEP_TIME = "gameSleepTime";
	/// <summary>
	/// Key prefix for item levels, combined with the item index, so item 3 is stored under
	/// "normalItemLevel_3".
	/// </summary>
	private const string PP_NORMAL_ITEM_LEVEL = "normalItemLevel_";
	private const string PP_APP_INTO_SLEEP_TIME = "appIntoSleepTime";
	
	/// <summary>
	/// A DateTime tick is 100 nanoseconds, so one second is 10,000,000 ticks.
	/// </summary>
	private const int TICKS_PER_SECOND = 10000000;

	private const string PP_BGM_ENABLED = "bgmEnabled"; 
	private const string PP_SE_ENABLED = "seEnabled"; 
	private const string PP_NOTIFICATION_ENABLED = "notificationEnabled"; 


	/// <summary>
	/// Must run before any IsActive or power query, because those read the static fields that this
	/// method fills from PlayerPrefs. A missing or empty start key loads as 0, which every check
	/// treats as inactive.
	/// </summary>
	public static void Init() {
		IsPurchaseItem = CheckIsPurchaseItemInRestore();

		itemOfferStartTime = GetBoostStartTime(PP_ITEM_OFFER_START_TIME);
		boostAdStartTime = GetBoostStartTime(PP_BOOST_AD_START_TIME);
		boost2000StartTime = GetBoostStartTime(PP_BOOST_2000_START_TIME);	
		boost400StartTime = GetBoostStartTime(PP_BOOST_400_START_TIME);
		cameraStartTime = GetBoostStartTime(PP_CAMERA_START_TIME);
		boostUnionStartTime = GetBoostStartTime(PP_BOOST_UNION_START_TIME);
		boost2000Power = PlayerPrefs.GetFloat(PP_BOOST_2000_POWER, 0);
		boost400Power = PlayerPrefs.GetFloat(PP_BOOST_400_POWER, 0);
		cameraPower = PlayerPrefs.GetFloat(PP_CAMERA_POWER, 0);	
		AllCapitalInGame = GetAllCapitalInGame();
		MaxIncomeSpeed = GetIncomeSpeed();
	}
	/// <summary>
	/// Shows the update popup at most once per version string. The first call finds no
	/// "Pop"+Version flag, sets it and returns true. Every later call for that version returns
	/// false.
	/// </summary>
	public static bool IsAblePopUpdatePopUp(string Version) {
		bool isPopedUp = IntToBool(PlayerPrefs.GetInt("Pop" + Version, 0)); 
		if (isPopedUp) {
			return false;
		}
		PlayerPrefs.SetInt("Pop" + Version, 1);
		return true;
	}
	
	public static int GetWorldNumber() {
		return PlayerPrefs.GetInt(PP_WORLD_NUMBER, 0);
	}
	
	public static void SetWorldNumber(int i) {
		PlayerPrefs.SetInt(PP_WORLD_NUMBER, i);
	}
	/// <summary>
	/// Cycles the world index and wraps at WORLD_SUM, so with 2 worlds the value goes 0, 1, 0.
	/// </summary>
	public static void IncrementWorldNumber() {
		int i = GetWorldNumber();
		i++;
		if (i >= WORLD_SUM) {
			i = 0;
		}
		SetWorldNumber(i);
	}

	public static ulong GetAllCapitalInGame() {
		return Convert.ToUInt64(PlayerPrefs.GetString(PP_ALL_CAPITAL_IN_GAME, "0"));
	}
	
	//gamestartのみ呼んで良い
	public static void SetAllCapitalInGame() {
		PlayerPrefs.SetString(PP_ALL_CAPITAL_IN_GAME, DataManager.AllCapitalInGame.ToString());
	}
		
	/// <summary>
	/// Writes only when income beats the in-memory maximum and also beats the stored one. If the
	/// stored maximum is already higher, only the memory copy catches up. Example: memory 100,
	/// stored 150, income 120 gives a memory value of 150 and nothing is written.
	/// </summary>
	public static void SetIncomeSpeed(double income) {
		if (MaxIncomeSpeed < income) {
			if (GetIncomeSpeed () < income) {
				MaxIncomeSpeed = income;
				PlayerPrefs.SetString(PP_MAX_INCOME_SPEED, MaxIncomeSpeed.ToString());	
			}
			else {
				MaxIncomeSpeed = GetIncomeSpeed();	
			}	
		}	
	}

	public static double GetIncomeSpeed() {
		return Convert.ToDouble(PlayerPrefs.GetString(PP_MAX_INCOME_SPEED, "0"));
	}


	/// <summary>
	/// Resets capital and every item index below ItemManager.NORMAL_ITEM_SUM.
	/// </summary>
	public static void ClearAllLevelAndCapital() {
		SetCapital(0);
		for (int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
			ClearItemLevel(i);
		}
	}
	/// <summary>
	/// Same as ClearAllLevelAndCapital, but only items 0 to 11 are reset, so stored levels from
	/// index 12 upward survive.
	/// </summary>
	public static void ClearItemsLevelAndCapitalWithoutPlanetPt() {
		SetCapital(0);
		for (int i = 0; i < 12; i++) {
			ClearItemLevel(i);
		}
	}
	/// <summary>
	/// Raises items 0 to 11 by one level each.
	/// </summary>
	public static void DebugAllItemsAddLevel1() {
		for (int i = 0; i < 12; i++) {
			UpdataNormalItemLevel(i);
		}
	}

	public static ulong GetCapital() {
		return Convert.ToUInt64(PlayerPrefs.GetString(PP_TOTAL_CAPITAL, "0"));
	}
	
	public static void SetCapital(ulong capital) {
		PlayerPrefs.SetString(PP_TOTAL_CAPITAL, capital.ToString());
	}
	
	public static ulong GetTapCount(){
		return Convert.ToUInt64(PlayerPrefs.GetString(PP_TOTAL_TAP, "0"));
	}
	
	public static void SetTapCount(ulong count){
		PlayerPrefs.SetString(PP_TOTAL_TAP, count.ToString());
	}
	
	public static ulong GetSleepingCapital() {
		return Convert.ToUInt64(PlayerPrefs.GetString(PP_SLEEPING_CAPITAL, "0"));
	}
	
	public static void SetSleepingCapital(ulong capital) {
		PlayerPrefs.SetString(PP_SLEEPING_CAPITAL, capital.ToString());
	}
	
	public static void ClearSleepingCapital() {
		SetSleepingCapital(0L);
	}
	
	/// <summary>
	/// Total income per item is the sum of GetItemIncomeByLevel over levels 0 to level-1. Item 0 is
	/// skipped because its level feeds GetTapIncomeByLevel, and item 12 is skipped as well.
	/// Example: an item at level 2 with base value v adds v + v*1.015.
	/// </summary>
	public static double GetIncome() {
		double income = 0;
		for (int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {

			if (i == 0 || i == 12 ) continue;

			int itemLevel = PlayerPrefs.GetInt(PP_NORMAL_ITEM_LEVEL + i, 0);
				for (int j = 0; j < itemLevel; j++) {
					income += GetItemIncomeByLevel(i, j);
				}
		}
		return income;
	}
	
	public static double GetTapIncomeByLevel() {
		int tapLevel = GetNormalItemLevel(0);
		// Combines a flat 1, a share of the current IncremeterManager income and half the tap
		// level, using float division. Example: tap level 10 with income 1000 gives 1 +
		// 0.0035*10*1000 + 5 = 41.
		double incomeTc = 1.0 + .0035 * tapLevel * SingletonMonoBehaviour<IncremeterManager>.Instance.income + tapLevel / 2f;
		
		return incomeTc;
	}
	
	public static bool CheckIsBuyWorld() {
		// Buying a world depends only on the level of item 11 reaching
		// ItemManager.NEED_COUNTRY_LEVEL_BUYING_WORLD.
		if (GetNormalItemLevel(11) >= ItemManager.NEED_COUNTRY_LEVEL_BUYING_WORLD) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Compounds the base value by 1.015 once per level, so level 2 yields base*1.015². The factor
	/// is a float literal, which makes it differ slightly from an exact 1.015.
	/// </summary>
	public static double GetItemIncomeByLevel(int itemNo, int itemLv) {
		double i = ItemManager.NORMAL_ITEM_DEFAULT_VALUE[itemNo];
		for (int j = 0; j < itemLv; j++) {
			i *= 1.015f;
		}
		return i;
	}

	public static int UpdataNormalItemLevel(int itemNo) {
		// Increments the stored level and returns the new value. An unset item goes from 0 to 1.
		int result = PlayerPrefs.GetInt(PP_NORMAL_ITEM_LEVEL + itemNo, 0) + 1;
		PlayerPrefs.SetInt(PP_NORMAL_ITEM_LEVEL + itemNo, result);
		return result;
	}

	public static void ClearItemLevel(int itemNo) {
		PlayerPrefs.SetInt(PP_NORMAL_ITEM_LEVEL + itemNo, 0);
	}

	/// <summary>
	/// Each level step multiplies the cost by 1.12, and every nonzero multiple of
	/// ITEM_COST_JUMP_UP_LEVEL applies the jump ratio as well. Example: with a jump level of 10,
	/// level 11 loops j = 0 to 10 and gives base * 1.12^11 * ratio.
	/// </summary>
	public static double GetItemCostByLevel(int itemNo, int itemLv) {
		double i = ItemManager.NORMAL_ITEM_DEFAULT_COST[itemNo];
		for (int j = 0; j < itemLv; j++) {
			i *= 1.12f;
			if (j != 0 && j%ItemManager.ITEM_COST_JUMP_UP_LEVEL == 0) {
				i *= ItemManager.ITEM_COST_RATIO_BY_JUMP_UP_LEVEL;
			}
		}
		return i;
	}
	
	/// <summary>
	/// Adds the cost of every level bought, stopping at the first item whose level is 0. Items
	/// after that one are not counted. The cast to ulong drops the fractional part.
	/// </summary>
	public static ulong GetUsedCapitalInGame() {
		double cost = 0;
		for (int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
			int itemLevel = GetNormalItemLevel(i);
			if (itemLevel == 0) {
				break;
			}
			for (int j = 0; j < itemLevel; j++) {
				cost += GetItemCostByLevel(i, j);
			}
		}
		
		return (ulong) cost;
	}
	
	/// <summary>
	/// Returns the index of the first item still at level 0, or NORMAL_ITEM_SUM when every item has
	/// a level.
	/// </summary>
	public static int GetUnlockItemNomber() {
		for (int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++) {
			if (GetNormalItemLevel(i) == 0) {
				return i;
			}
		}
		return ItemManager.NORMAL_ITEM_SUM;
	}
	
	public static int GetNormalItemLevel(int itemNo) {
		return PlayerPrefs.GetInt(PP_NORMAL_ITEM_LEVEL + itemNo, 0);
	}
	
	public static int GetBuyWorldCount() {
		return PlayerPrefs.GetInt(PP_BUY_WORLD_COUNT, 0);
	}
	
	public static int UpdataBuyWorldCount() {
		int result = GetBuyWorldCount() + 1;
		PlayerPrefs.SetInt(PP_BUY_WORLD_COUNT, result);
		return result;
	}
	
	public static bool CheckIsAgree() {
		return IntToBool(PlayerPrefs.GetInt(PP_IS_AGREE, 0));
	}
	
	public static void Agree() {
		PlayerPrefs.SetInt(PP_IS_AGREE, 1);
	}
	
	public static bool CheckIsPurchaseItemInRestore() {
		return IntToBool(PlayerPrefs.GetInt(PP_IS_PURCHASE_ITEM, 0));
	}
	
	/// <summary>
	/// Grants both purchases, so two gacha popups appear, each with its own random power.
	/// </summary>
	public static void BuyStarterSet() {
		BuyCamera();
		Buy400Boost();
	}
	
	/// <summary>
	/// Buying while a camera is active restarts its 3-day timer and replaces the power.
	/// Random.Range with int arguments excludes the upper bound, so every CAMERA_AFFECT entry can
	/// be picked. The purchase count rises on every call.
	/// </summary>
	public static void BuyCamera() {
		PlayerPrefs.SetString(PP_CAMERA_START_TIME, System.DateTime.Now.Ticks.ToString());
		cameraStartTime = GetBoostStartTime(PP_CAMERA_START_TIME);
		AchieveManager.ReportAchivement(AchivementIndex.monitoring, 1);	

		float power = ItemManager.CAMERA_AFFECT[UnityEngine.Random.Range(0, ItemManager.CAMERA_AFFECT.Length)];
		cameraPower = power;
		PlayerPrefs.SetFloat(PP_CAMERA_POWER, power);
		SingletonMonoBehaviour<PopUpManager>.Instance.PopGachaPopUp (SPECIAL_ITEM_INDEX.CAMERA, power);
		int result = GetBuyCameraCount() + 1;
		PlayerPrefs.SetInt(PP_CAMERA_COUNT, result);
	}
	
	public static void ClearCamera() {
		// An empty string marks the camera as unused, and GetBoostStartTime reads that as 0.
		PlayerPrefs.SetString(PP_CAMERA_START_TIME, String.Empty);
		cameraStartTime = 0L;
	}
	
	/// <summary>
	/// Clears the bankrupt flag and sets a permanent KSK flag before reporting the achievement and
	/// showing the popup.
	/// </summary>
	public static void BuyKSK() {
		ClearBankrupt();
		PlayerPrefs.SetInt(PP_IS_KSK, 1);
		AchieveManager.ReportAchivement(AchivementIndex.madeinheven, 1);
		SingletonMonoBehaviour<PopUpManager>.Instance.PopSaveBankruptPopUp();
	}

	public static bool IsKsk() {
		return IntToBool(PlayerPrefs.GetInt(PP_IS_KSK, 0));
	}
	public static float GetUnionBoostPower() {
		return BOOST_UNION_POWER;
	}
	
	public static float Get400BoostPower() {
		// The stored bonus is a fraction, so a draw of 0.5 returns 1.5.
		return 1f + boost400Power;
	}
	
	public static float Get2000BoostPower() {
		return 1f + boost2000Power;
	}
	
	/// <summary>
	/// Unlike the 400 and 2000 boosts, the camera power is returned without adding 1.
	/// </summary>
	public static float GetSleepingWithCameraPower() {
		return cameraPower;
	}
	
	public static float GetSleepingPower() {
		return SLEEPING_CAPITAL_RATIO;
	}
	
	public static string GetPowerPercentage(float ratio) {
		// Rounds up, so 0.123 shows as "13%"; in decimal, so 0.3 shows as "30%" despite its float error.
		return Math.Ceiling((decimal)ratio * 100).ToString() + "%";	
	}
	
	public static float GetAdBoostPower() {
		return BOOST_AD_POWER;
	}
	
	//ブーストスタート時刻を一般化。
	public static long GetBoostStartTime(string Key) {
		string time = PlayerPrefs.GetString(Key, String.Empty);
		if (time == String.Empty) {
			return 0L;
		}
		return Convert.ToInt64(time);
	}

	public static void Clear2000Boost() {
		PlayerPrefs.SetString(PP_BOOST_2000_START_TIME, String.Empty);
		boost2000StartTime = 0L;
	}

	public static void Clear400Boost() {
		PlayerPrefs.SetString(PP_BOOST_400_START_TIME, String.Empty);
		boost400StartTime = 0L;
	}
	public static void ClearAdBoost() {
		PlayerPrefs.SetString(PP_BOOST_AD_START_TIME, String.Empty);
		boostAdStartTime = 0L;
	}
	
	public static void ClearUnionBoost() {
		PlayerPrefs.SetString(PP_BOOST_UNION_START_TIME, String.Empty);
		boostUnionStartTime = 0L;
	}

	public static bool IsActiveUnionBoost() {
		return IsActiveBoost(boostUnionStartTime, BOOST_UNION_DURATION);
	}
	
	public static bool IsActive2000Boost() {
		return IsActiveBoost(boost2000StartTime, BOOST2000_DURATION);
	}
	/// <summary>
	/// The offer counts as active only while neither the 400 boost nor the camera is active, and
	/// only within its one-day window.
	/// </summary>
	public static bool IsActiveItemOfferTime() {
		if (IsActive400Boost() || IsActiveCamera()) {
			return false;
		}
		return IsActiveBoost(itemOfferStartTime, ITEM_OFFER_DURATION);
	}
	/// <summary>
	/// Returns true if the offer was never started. Otherwise the offer and its cooldown together
	/// span 5 days (432,000 seconds) from the start.
	/// </summary>
	public static bool IsEndItemOfferCoolTime() {
		if (itemOfferStartTime == 0) {
			return true;
		}
		double pass = GetPastSeconds(itemOfferStartTime);
		if (pass > ITEM_OFFER_DURATION + ITEM_OFFER_COOL_TIME) {
			return true;
		}
		return false;
	}
	public static bool IsActive400Boost() {
		return IsActiveBoost(boost400StartTime, BOOST400_DURATION);
	}
	
	public static bool IsActiveAdBoost() {
		return IsActiveBoost(boostAdStartTime, BOOST_AD_DURATION);
	}
	
	/// <summary>
	/// Both this and IsActiveAdBoost measure from boostAdStartTime, so idling is true for the first
	/// 180 seconds, including the 30 active ones.
	/// </summary>
	public static bool IsIdlingAdBoost() {
		return IsActiveBoost(boostAdStartTime, BOOST_AD_IDLE_TIME);
	}
	
	public static bool IsActiveCamera() {
		return IsActiveBoost(cameraStartTime, CAMERA_DURATION);
	}
	
	/// <summary>
	/// Uses the same strict 4-day test as the BANKRUPT branch of CalculateConditoinBySleep.
	/// </summary>
	public static bool CalculateBankrupt() {
		double past = GetPastSecondsFromSleep();
		if (past > BANKRUPT_DURATION) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Comparisons are strict, so exactly 86,400 seconds still gives NO_TROUBLE, and 2 days gives
	/// UNION. With no sleep time stored, the elapsed time is 0 and the result is NO_TROUBLE.
	/// </summary>
	public static WAKEUP_CONDITION CalculateConditoinBySleep() {
		double past = GetPastSecondsFromSleep();
		if (past > BANKRUPT_DURATION) {
			return WAKEUP_CONDITION.BANKRUPT;
		} else if (past > UNION_ALERT_DURATION) {
			return WAKEUP_CONDITION.UNION_WITH_ALERT;
		} else if (past > UNION_DURATION) {
			return WAKEUP_CONDITION.UNION;
		} else {
			return WAKEUP_CONDITION.NO_TROUBLE;
		}
	}
	
	public static void SetSleepingCondition(WAKEUP_CONDITION condtion) {
		PlayerPrefs.SetInt(PP_IS_SLEEPING_CONDITION, ((int) condtion));
	}
	
	public static int GetSleepingCondition() {
		return PlayerPrefs.GetInt(PP_IS_SLEEPING_CONDITION, 0);
	}
	public static void ClearSleepingCondition() {
		SetSleepingCondition (WAKEUP_CONDITION.NO_TROUBLE);
	}
	
	/// <summary>
	/// A start of 0 yields 0 elapsed seconds and is treated as inactive. Otherwise the effect is
	/// active while the elapsed time is at most the duration.
	/// </summary>
	private static bool IsActiveBoost(long time, long duration) {
		double pastSec = GetPastSeconds(time);
		if (pastSec == 0 || pastSec > duration) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Returns whole hours left. Long division truncates before the float conversion, so 5,399
	/// seconds left shows as "1".
	/// </summary>
	public static string GetRestActivatedTime (long time, long duration) {
		double pastSec = GetPastSeconds(time);
		long restSec = duration - (long)pastSec;
		return Mathf.FloorToInt((float)(restSec / 3600L)).ToString();
	}
	public static string GetItemOfferTimeString() {
		return GetRestActivatedTime(itemOfferStartTime, ITEM_OFFER_DURATION);
	}
	public static string Get2000BoostTimeString() {
		return GetRestActivatedTime(boost2000StartTime, BOOST2000_DURATION);
	}
	public static string Get400BoostTimeString() {
		return GetRestActivatedTime(boost400StartTime, BOOST400_DURATION);
	}
	public static string GetCameraTimeString() {
		return GetRestActivatedTime(cameraStartTime, CAMERA_DURATION);
	}
	public static double Get2000BoostActivedTimeFromSleep() {
		return GetBoostActivedTimeFromSleep(PP_BOOST_2000_START_TIME, BOOST2000_DURATION);
	}
	public static double Get400BoostActivedTimeFromSleep() {
		return GetBoostActivedTimeFromSleep(PP_BOOST_400_START_TIME, BOOST400_DURATION);
	}
	public static double GetCameraActivedTimeFromSleep() {
		return GetBoostActivedTimeFromSleep(PP_CAMERA_START_TIME, CAMERA_DURATION);
	}
	/// <summary>
	/// Computes the end tick as start plus duration, then returns the seconds from the stored sleep
	/// moment to that end. Example: a 2000 boost started one hour before sleep returns 86,400 -
	/// 3,600 = 82,800.
	/// </summary>
	private static double GetBoostActivedTimeFromSleep(string Key, long duration) {
		long end = duration * TICKS_PER_SECOND + GetBoostStartTime(Key);
		Debug.Log("end:" + end + " sleep:" + GetAppIntoSleepTimeLong());
		return (end - GetAppIntoSleepTimeLong()) / (double) DataManager.TICKS_PER_SECOND;
	}
	
	public static void StartItemOffer() {
		PlayerPrefs.SetString(PP_ITEM_OFFER_START_TIME, System.DateTime.Now.Ticks.ToString());
		itemOfferStartTime = GetBoostStartTime(PP_ITEM_OFFER_START_TIME);
	}
	public static void StartUnionBoost() {
		PlayerPrefs.SetString(PP_BOOST_UNION_START_TIME, System.DateTime.Now.Ticks.ToString());
		boostUnionStartTime = GetBoostStartTime(PP_BOOST_UNION_START_TIME);
	}
	/// <summary>
	/// Restarts the timer and redraws the power on every purchase. The tvcm_3 achievement is
	/// reported on the third purchase and again on every later one.
	/// </summary>
	public static void Buy2000Boost () {
		PlayerPrefs.SetString(PP_BOOST_2000_START_TIME, System.DateTime.Now.Ticks.ToString());
		boost2000StartTime = GetBoostStartTime(PP_BOOST_2000_START_TIME);

		
		AchieveManager.ReportAchivement(AchivementIndex.tvcm, 1);	
		float power = ItemManager.BOOST_2000_AFFECT[UnityEngine.Random.Range(0, ItemManager.BOOST_2000_AFFECT.Length)];
		boost2000Power = power;
		PlayerPrefs.SetFloat(PP_BOOST_2000_POWER, power);
		SingletonMonoBehaviour<PopUpManager>.Instance.PopGachaPopUp (SPECIAL_ITEM_INDEX.BOOST_2000, power);
		int result = GetBuy2000BoostCount() + 1;
		if (result >= 3) {
			AchieveManager.ReportAchivement(AchivementIndex.tvcm_3, 1);
		}
		PlayerPrefs.SetInt(PP_BOOST_2000_COUNT, result);
	}
	
	public static void Buy400Boost () {
		PlayerPrefs.SetString(PP_BOOST_400_START_TIME, System.DateTime.Now.Ticks.ToString());
		boost400StartTime = GetBoostStartTime(PP_BOOST_400_START_TIME);

		
		float power = ItemManager.BOOST_400_AFFECT[UnityEngine.Random.Range(0, ItemManager.BOOST_400_AFFECT.Length)];
		boost400Power = power;
		PlayerPrefs.SetFloat(PP_BOOST_400_POWER, power);
		SingletonMonoBehaviour<PopUpManager>.Instance.PopGachaPopUp (SPECIAL_ITEM_INDEX.BOOST_400, power);
		AchieveManager.ReportAchivement(AchivementIndex.magazinead, 1);	
		int result = GetBuy400BoostCount() + 1;
		if (result >= 3) {
			AchieveManager.ReportAchivement(AchivementIndex.magazinead_3, 1);
		}
		PlayerPrefs.SetInt(PP_BOOST_400_COUNT, result);
	}
	
	/// <summary>
	/// Marks that an ad was watched. StartAdBoost consumes this flag when it starts the 30-second
	/// boost.
	/// </summary>
	public static void ReadyAdBoost () {
		PlayerPrefs.SetInt(PP_WATCHED_AD, 1);
	}
	public static bool CheckReadyAdBoost() {
		return IntToBool(PlayerPrefs.GetInt(PP_WATCHED_AD, 0));
	}
	public static void StartAdBoost () {
		PlayerPrefs.SetInt(PP_WATCHED_AD, 0);
		PlayerPrefs.SetString(PP_BOOST_AD_START_TIME, System.DateTime.Now.Ticks.ToString());
		boostAdStartTime = GetBoostStartTime(PP_BOOST_AD_START_TIME);
		AchieveManager.ReportAchivement(AchivementIndex.watch_movie, 1);	
		int result = GetAdBoostCount() + 1;
		PlayerPrefs.SetInt(PP_BOOST_AD_COUNT, result);		
	}
	
	public static int GetBuyCameraCount() {
		return PlayerPrefs.GetInt(PP_CAMERA_COUNT, 0);
	}
	
	public static int GetBuy2000BoostCount() {
		return PlayerPrefs.GetInt(PP_BOOST_2000_COUNT, 0);
	}
	
	public static int GetBuy400BoostCount() {
		return PlayerPrefs.GetInt(PP_BOOST_400_COUNT, 0);
	}
	
	public static int GetAdBoostCount() {
		return PlayerPrefs.GetInt(PP_BOOST_AD_COUNT, 0);
	}
	
	/// <summary>
	/// Sets both the memory flag and the stored flag, and Init reads the stored one back on the
	/// next launch.
	/// </summary>
	public static void PuchaseItem() {
		Debug.Log("buy item!!!!!");
		IsPurchaseItem = true;
		PlayerPrefs.SetInt(PP_IS_PURCHASE_ITEM, 1);
	}
	
	/// <summary>
	/// Records the moment the app goes to sleep. Every sleep-based calculation measures from this
	/// value until ClearAppIntoSleepTime empties it.
	/// </summary>
	public static void SetAppIntoSleepTime() {
		PlayerPrefs.SetString(PP_APP_INTO_SLEEP_TIME, System.DateTime.Now.Ticks.ToString());
	}
	
	public static void ClearAppIntoSleepTime() {
		PlayerPrefs.SetString(PP_APP_INTO_SLEEP_TIME, String.Empty);
	}
	
	public static string GetAppIntoSleepTime() {
		return PlayerPrefs.GetString(PP_APP_INTO_SLEEP_TIME, String.Empty);
	}
	
	private static long GetAppIntoSleepTimeLong() {
		return Convert.ToInt64(GetAppIntoSleepTime());
	}

	public static double GetPastSecondsFromSleep() {
		return GetPastSeconds(PP_APP_INTO_SLEEP_TIME);
	}
	
	/// <summary>
	/// An empty key gives 0 seconds, which downstream code reads as no sleep at all.
	/// </summary>
	private static double GetPastSeconds(string Key) {
		string then = PlayerPrefs.GetString(Key, String.Empty);
		if (then == String.Empty) {
			return 0f;
		}
		long ticks = Convert.ToInt64(then);
		return GetPastSeconds(ticks);
	}
	
	/// <summary>
	/// second 秒。
	/// </summary>
	private static double GetPastSeconds(long time) {
		// A time of 0 means never started and returns 0. IsActiveBoost depends on this to report
		// inactive.
		if (time == 0L) {
			return 0;
		}
		long nowTicks = DateTime.Now.Ticks;
		// Dividing the tick difference by 10^7 gives seconds, so 15,000,000 ticks is 1.5 seconds.
		double distanceTicks = nowTicks - time;
		return distanceTicks / TICKS_PER_SECOND;//c*10^-7
	}

	/// <summary>
	/// Returns the same fixed text whatever the state.
	/// </summary>
	public static string GetTimeOfTicketSupply() {
		return "あとすこし";
	}
	

	
	//##################################### 実績 #####################################
	public static bool GetIsAcievementLocal(string ID) {
		// The local flag is stored under the ID itself. The server flag uses ID + "_GameCenter",
		// so each of the two is tracked separately.
		return IntToBool(PlayerPrefs.GetInt(ID, 0));
	}
	
	public static void RegistAchivementLocal(string ID) {
		Debug.Log("achieve:" + ID);
		PlayerPrefs.SetInt(ID, 1);
	}
	
	public static bool GetIsAchievementRegistedServer(string ID) {
		return IntToBool(PlayerPrefs.GetInt(ID + "_GameCenter", 0));
	}
	
	public static void RegistAchivementServer(string ID) {
		PlayerPrefs.SetInt(ID + "_GameCenter", 1);
	}

	public static int GetBankruptCount() {
		return PlayerPrefs.GetInt(PP_BANKRUPT_COUNT, 0);
	}
	
	/// <summary>
	/// Adds one to the lifetime bankrupt count and sets the flag. ClearBankrupt resets only the
	/// flag, so the count keeps growing.
	/// </summary>
	public static void Bankrupt() {
		PlayerPrefs.SetInt(PP_BANKRUPT_COUNT, GetBankruptCount() + 1);
		PlayerPrefs.SetInt(PP_IS_BANKRUPT, 1);
	}
	
	public static void ClearBankrupt() {
		PlayerPrefs.SetInt(PP_IS_BANKRUPT, 0);
	}
	
	public static bool IsBankrupt() {
		return IntToBool(PlayerPrefs.GetInt(PP_IS_BANKRUPT, 0));
	}
	
	//##################################### 設定 #####################################
	public static void SaveData(){
		// Writes pending PlayerPrefs changes to disk.
		PlayerPrefs.Save();
	}
	
	public static bool LoadBgmEnabled() {
		// The default is 1, so BGM, SE and notifications count as enabled until the player turns
		// them off.
		return IntToBool(PlayerPrefs.GetInt(PP_BGM_ENABLED, 1));
	}
	public static bool LoadSeEnabled() {
		return IntToBool(PlayerPrefs.GetInt(PP_SE_ENABLED, 1));
	}
	public static void SetBgmEnabled(bool bo) {
		PlayerPrefs.SetInt(PP_BGM_ENABLED, BoolToInt(bo));
	}
	public static void SetSeEnabled(bool bo) {
		PlayerPrefs.SetInt(PP_SE_ENABLED, BoolToInt(bo));
	}
	public static bool LoadNotificationEnabled() {
		return IntToBool(PlayerPrefs.GetInt(PP_NOTIFICATION_ENABLED, 1));
	}
	public static void SetNotificationEnabled(bool bo) {
		PlayerPrefs.SetInt(PP_NOTIFICATION_ENABLED, BoolToInt(bo));
	}
	
	
	// bool <-> int 相互変換メソッド
	public static int BoolToInt(bool bo){
		return bo ? 1 : 0;
	}
	
	public static bool IntToBool(int i){
		// Any nonzero value reads as true, not just 1.
		return i == 0 ? false : true;
	}
	
}
