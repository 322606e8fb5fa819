/*
 * Keeps the player's capital and tap count in fields, adds automatic income each frame and tap
 * income on each tap, and turns time spent paused into a stored sleeping-capital amount. Pausing
 * writes capital, tap count and the sleep time through DataManager and schedules notifications.
 * Resuming cancels them and runs CountSleepingCapital, which splits the sleep into stretches paid
 * at different boost multipliers. CheckSleepingCapital then reads the stored wake-up condition and
 * sleeping capital to choose a popup, and AddSleepingCapital moves that capital into the live
 * total. Update earns nothing until Init or UpdataIncome has loaded income.
 */
using System.Collections.Generic;
using UnityEngine;

public class IncremeterManager : SingletonMonoBehaviour<IncremeterManager> {
	public ulong tapCount = 0;
	public ulong capital = 0;
	public double income = 0;
	public double tempPastSeconds = 0;
	/// <summary>
	/// CountSleepingCapital sets this false on entry and true at each of its three exits;
	/// CheckSleepingCapital sets it false again.
	/// </summary>
	public bool isCountedSleepingCapita = false;
	/// <summary>
	/// Frame time added up since the last automatic payout; reset to zero after each payout.
	/// </summary>
	float timeElapsed = 0f;
	/// <summary>
	/// Real-time stamps of taps made within the last second; Update prunes older ones, and
	/// GetIncomeSepCumma uses the count as taps per second.
	/// </summary>
	List<float> tapTimeStamps = new List<float>();

	void Start(){
		timeElapsed = 0f;
	}

	void Awake() {
		if( CheckInstance() ) { // このゲームオブジェクトがインスタンスであるかを調べる
			return;
		}
	}
		
	void OnApplicationPause(bool pauseStatus){
		
		if(pauseStatus){
			isCountedSleepingCapita = false;
			if(!DataManager.IsActive2000Boost()){
				DataManager.Clear2000Boost();
			}
			if(!DataManager.IsActive400Boost()){
				DataManager.Clear400Boost();
			}
			if(!DataManager.IsActiveCamera()){
				DataManager.ClearCamera();
			}
			if(!DataManager.IsActiveUnionBoost()){
				DataManager.ClearUnionBoost();
			}

			// Capital and tap count change only in fields during play, so these writes before
			// SaveData are what carry them across the pause.
			DataManager.SetCapital(capital);
			DataManager.SetTapCount(tapCount);
			// GetPastSecondsFromSleep measures the sleep length from this stamp on resume.
			DataManager.SetAppIntoSleepTime();
			DataManager.SetAllCapitalInGame();
			DataManager.SaveData();
			NotificationManager.SetNotificationAtSleep();

			Debug.Log("into Sleep Time:" + DataManager.GetAppIntoSleepTime());

		} else {
			NotificationManager.cancelAllNotification();
			OpenGame();
		}

	}
	
	void OpenGame() {
		AchieveManager.CheckCapitalAchievement();
		AchieveManager.CheckTapCountAchievement();
		CountSleepingCapital();			
	}

	/// <summary>
	/// Pays for the time since the stored sleep stamp, splits it between boost stretches and camera
	/// coverage, adds the result to any uncollected sleeping capital and saves it; it always clears
	/// the sleep stamp so the same sleep is not paid twice.
	/// </summary>
	public void CountSleepingCapital() {
		
			isCountedSleepingCapita = false;
			double pastSecond = DataManager.GetPastSecondsFromSleep();
			tempPastSeconds = pastSecond;
			// Under one second there is nothing to pay, so only the stamp is cleared.
			if(pastSecond < 1){
				DataManager.ClearAppIntoSleepTime();
				DataManager.SaveData();
				isCountedSleepingCapita = true;
				return;
			}

			WAKEUP_CONDITION cond = DataManager.CalculateConditoinBySleep();
			// A wake-up condition other than NO_TROUBLE stores the condition and skips earning for
			// this sleep.
			if(cond != WAKEUP_CONDITION.NO_TROUBLE ){
				DataManager.SetSleepingCondition(cond);
				DataManager.ClearAppIntoSleepTime();
				DataManager.SaveData();
				isCountedSleepingCapita = true;
				return;
			}


			// The two rates always sum to 1. Camera still active: with 1, no 0. Camera running
			// 1800 s of a 3600 s sleep: with 0.5, no 0.5.
			double noCameraRate = 1;
			double withCameraRate = 0;
			if(DataManager.IsActiveCamera()){
				withCameraRate = 1;
			} else if(DataManager.cameraStartTime != 0){
				withCameraRate = DataManager.GetCameraActivedTimeFromSleep() / pastSecond;
			}
			noCameraRate -= withCameraRate;
			// The camera and sleeping powers below apply to this sleep's amount only; sleeping
			// capital not yet collected is added after them.
			ulong tempIncome = 0;

			// Taken only when a boost has a start time but is no longer active; otherwise the
			// whole sleep is paid at the boost states as they are now.
			if( (DataManager.boost2000StartTime != 0 && !DataManager.IsActive2000Boost()) || 
				(DataManager.boost400StartTime != 0 && !DataManager.IsActive400Boost())){
				Debug.Log("boost end in sleep");
				double second2000;
				if(DataManager.boost2000StartTime == 0){
					second2000 = 0;
				}else if(DataManager.IsActive2000Boost()){
					second2000 = pastSecond;
				} else {
					second2000 = DataManager.Get2000BoostActivedTimeFromSleep();
				}
				double second400;
				if(DataManager.boost400StartTime == 0){
					second400 = 0;
				}else if(DataManager.IsActive400Boost()){
					second400 = pastSecond;
				} else {
					second400 = DataManager.Get400BoostActivedTimeFromSleep();
				}
	
				Debug.Log("past:" + pastSecond + " / 2000boost:"+ second2000 + " / 400boost:" + second400);
				if(second2000 >= 1 && second400 >= 1){
					if(second2000 > second400){
						tempIncome += GetIncomeByPastSeconds(second400,true,true,false);
						second2000 -= second400;
						pastSecond -= second400;
						Debug.Log("sec400 & 2000 tempIncome:" + tempIncome);
						second400 = 0;
					} else {
						tempIncome += GetIncomeByPastSeconds(second2000,true,true,false);
						second400 -= second2000;
						pastSecond -= second2000;
						Debug.Log("sec2000 & 400 tempIncome:" + tempIncome);
						second2000 = 0;
					}
				}
				if(pastSecond >= 1){
					if(second2000 > second400){
						tempIncome += GetIncomeByPastSeconds(second2000,true,false,false);
						pastSecond -= second2000;
						Debug.Log("sec2000 tempIncome:" + tempIncome);
					} else {
						tempIncome += GetIncomeByPastSeconds(second400,false,true,false);
						pastSecond -= second400;
						Debug.Log("sec400 tempIncome:" + tempIncome);
					}
				}
				if(pastSecond >= 1){
					tempIncome += GetIncomeByPastSeconds(pastSecond,false,false,false);
				}
				Debug.Log("total tempIncome:" + tempIncome);
	
			} else {
				Debug.Log("no special boost or boost is active");
				tempIncome += GetIncomeByPastSeconds(pastSecond);
			}
			
			// Example: tempIncome 1000, rates 0.5/0.5, sleeping power 0.5, camera power 0.8 gives
			// 250 + 400 = 650, truncated to a whole number, plus the stored sleeping capital.
			tempIncome = DataManager.GetSleepingCapital() + (ulong)(tempIncome * noCameraRate * DataManager.GetSleepingPower() + tempIncome * withCameraRate * DataManager.GetSleepingWithCameraPower());
			Debug.Log("TempIncome:" + tempIncome + "/ no " + noCameraRate + ":with " + withCameraRate);
	
			DataManager.ClearAppIntoSleepTime();
			DataManager.SetSleepingCapital(tempIncome);
			DataManager.SaveData();
			isCountedSleepingCapita = true;

	}


	void Update () {
	
		// The index steps back after RemoveAt so the element shifted into slot i is not skipped.
		for(int i = 0; i < tapTimeStamps.Count;i++){
			if(Time.realtimeSinceStartup - tapTimeStamps[i] >= 1){
				tapTimeStamps.RemoveAt(i);
				i--;
			}
		}

		if(income == 0){
			return;
		}

		timeElapsed += Time.deltaTime;

		// Pays only once at least one whole unit is due. With income 0.5 it waits about 2 s, pays
		// (ulong)(0.5 × 2 × boosts), then resets, dropping any fraction the cast cut off.
		if(income * timeElapsed >= 1){
			ulong incease = GetIncomeByPastSeconds(timeElapsed);
			capital += incease;
			DataManager.AllCapitalInGame += incease;
			
			timeElapsed = 0;
		}
	}

	/// <summary>
	/// Uses every boost state as it is at the moment of the call, including the union boost.
	/// </summary>
	ulong GetIncomeByPastSeconds(double pastSeconds){
		return GetIncomeByPastSeconds(pastSeconds, DataManager.IsActive2000Boost(),DataManager.IsActive400Boost() ,DataManager.IsActiveUnionBoost());
	}
	/// <summary>
	/// Active multipliers are multiplied together and the product is truncated to a whole number;
	/// income 10 for 3 s at power 1.5 gives 45.
	/// </summary>
	ulong GetIncomeByPastSeconds(double pastSeconds, bool isActive2000, bool isActive400 ,bool isActiveUnion){
		float powerPerSeconds = 1;
		if(isActive2000){
			powerPerSeconds *= DataManager.Get2000BoostPower();
		}
		if(isActive400){
			powerPerSeconds *= DataManager.Get400BoostPower();
		}
		if(isActiveUnion){
			powerPerSeconds *= DataManager.GetUnionBoostPower();
		}
		return (ulong)(income * pastSeconds * powerPerSeconds);
	}

	/// <summary>
	/// Returns the unrounded tap income while capital gets the truncated value.
	/// </summary>
	public double TapCapitalUp(){
        tapCount++;
		tapTimeStamps.Add(Time.realtimeSinceStartup);
		double tapIncome = DataManager.GetTapIncomeByLevel() * (DataManager.IsActiveAdBoost() ? DataManager.GetAdBoostPower() : 1);
		capital += (ulong) tapIncome;
		DataManager.AllCapitalInGame += (ulong) tapIncome;
		return tapIncome;
	}

	/// <summary>
	/// Cost is taken before the level changes, and income is reloaded only after the new level is
	/// stored, so it includes the upgrade.
	/// </summary>
	public void UpdataItemLevel(int itemId,double cost){
		DecrementCapital(cost);

		int nowLevel = DataManager.UpdataNormalItemLevel(itemId);
		AchieveManager.CheckItemLevelAchievement(itemId,nowLevel);

		DataManager.SetCapital(capital);
		UpdataIncome();
		DataManager.SaveData();

		SoundManager.SeApplause();

	}

	/// <summary>
	/// Same as UpdataItemLevel except that it deducts no capital and writes no capital.
	/// </summary>
	public void UpdataItemLevelWithEarth(int itemId,double cost){

		int nowLevel = DataManager.UpdataNormalItemLevel(itemId);
		AchieveManager.CheckItemLevelAchievement(itemId,nowLevel);

		UpdataIncome();
		DataManager.SaveData();

		SoundManager.SeApplause();

	}




	public void IncrementCapital(ulong money) {
		capital += money;
		DataManager.AllCapitalInGame += money;
	}
	
	public void DecrementCapital(double cost) {
		capital -= (ulong)cost;
	}
	
	/// <summary>
	/// "#,0" adds group separators and no decimals; 1234567 shows as 1,234,567 under a comma
	/// culture.
	/// </summary>
	public string GetCapitalSepCumma(){
		return string.Format("{0:#,0}",capital);
	}
	
	/// <summary>
	/// Shows automatic income scaled by active boosts plus taps in the last second times tap
	/// income. Totals above 1000000 get no decimals, above 1000 one, otherwise two. It also stores
	/// the value with SetIncomeSpeed.
	/// </summary>
	public string GetIncomeSepCumma(){
        double actionUpIncome = income * (DataManager.IsActive2000Boost() ? DataManager.Get2000BoostPower() : 1f) * 
                                        (DataManager.IsActive400Boost() ? DataManager.Get400BoostPower() : 1f)*
                                        (DataManager.IsActiveUnionBoost() ? DataManager.GetUnionBoostPower() : 1f);

        double tapIncome = tapTimeStamps.Count * (DataManager.GetTapIncomeByLevel() * (DataManager.IsActiveAdBoost() ? DataManager.GetAdBoostPower() : 1f));

        double viewIncome = actionUpIncome + tapIncome;
        
        string format = "{0:#,0.00}";
        if(viewIncome > 1000000){
            format = "{0:#,0}";
        } else if(viewIncome > 1000){
            format = "{0:#,0.0}";
        }
        DataManager.SetIncomeSpeed(viewIncome);
        return string.Format(format,viewIncome);
	}
	
	/// <summary>
	/// Loads the saved state into the fields; until it runs, income is 0 and Update earns nothing.
	/// </summary>
	public void Init(){
		capital = DataManager.GetCapital();
		tapCount = DataManager.GetTapCount();
		UpdataIncome();
	}
	
	public void UpdataIncome(){
		income = DataManager.GetIncome();
	}

	/// <summary>
	/// Bankrupt and union conditions discard sleeping capital before popups, and bankruptcy is
	/// counted; the condition is always cleared after.
	/// </summary>
	public void CheckSleepingCapital(){

		int condition = DataManager.GetSleepingCondition();
		if(condition == (int)WAKEUP_CONDITION.BANKRUPT){ //bankruptcy
			DataManager.ClearSleepingCapital();
			DataManager.Bankrupt();
			SingletonMonoBehaviour<PopUpManager>.Instance.PopBankruptPopUp();


		} else if(condition == (int)WAKEUP_CONDITION.UNION_WITH_ALERT){ //union complete
			DataManager.ClearSleepingCapital();
			SingletonMonoBehaviour<PopUpManager>.Instance.PopUnionPopUp(true);


		} else if(condition == (int)WAKEUP_CONDITION.UNION){ //union strike
			DataManager.ClearSleepingCapital();
			SingletonMonoBehaviour<PopUpManager>.Instance.PopUnionPopUp(false);
		}
		DataManager.ClearSleepingCondition();
		DataManager.SaveData();


		// If an ad boost is ready, the sleeping capital is added at once and the boost is started;
		// otherwise a wake-up popup appears only for at least 1 capital, and with neither nothing
		// is shown.
		isCountedSleepingCapita = false;
		ulong sleepingCapital = DataManager.GetSleepingCapital();
		bool adboostFinishFlag = DataManager.CheckReadyAdBoost();
		if(sleepingCapital >= 1 && !adboostFinishFlag){
			SingletonMonoBehaviour<PopUpManager>.Instance.PopWakeUpPopUp(sleepingCapital);
		} else if(adboostFinishFlag) {
			AddSleepingCapital();
			DataManager.StartAdBoost();
			DataManager.SaveData();
			SingletonMonoBehaviour<PopUpManager>.Instance.PopAdFinishedPopUp();
		}
	}
	
	/// <summary>
	/// Sleeping capital is cleared before it is added, and the income popup and coin sound happen
	/// only in the GAME sequence.
	/// </summary>
	public void AddSleepingCapital(){
		ulong sleepingCapital = DataManager.GetSleepingCapital();
		DataManager.ClearSleepingCapital();
		capital += sleepingCapital;
		DataManager.AllCapitalInGame += sleepingCapital;

		DataManager.SetCapital(capital);
		DataManager.SaveData();
		if(AppManager.sequence == AppManager.SEQUENCE.GAME){
			SingletonMonoBehaviour<GameManager>.Instance.PopIncome(sleepingCapital);
			SoundManager.SeCoin();
		}
	}

}
