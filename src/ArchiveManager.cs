/*
 * Builds the achievements screen. On start it shows the income speed and reports each achievement
 * whose saved counter meets its threshold through AchieveManager. It then spawns 46 medal nodes
 * under Content, each given its index and the matching Android achievement ID. Each frame the
 * total capital label is refreshed, and the back button returns to the game view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArchiveManager : MonoBehaviour {

	public GameObject ArchievementMedalPrefab;
	public GameObject Content;

	public Text allCapital;
	public Text speedIncome;
	// Use this for initialization
	void Start () {
		//加速度
		double speed = DataManager.GetIncomeSpeed();
		// Uses thousands separators and two decimals, so 1234.5 shows as "1,234.50".
		speedIncome.text = string.Format("{0:#,0.00}", speed) + "台";
		//順番注意
		AchieveManager.CheckCapitalAchievement();
		AchieveManager.CheckTapCountAchievement();
		// Only the first 12 normal items are checked, and items still at level 0 are skipped.
		for(int i = 0; i < 12; i++){
			int level =  DataManager.GetNormalItemLevel(i);
			if(level >= 1){
				AchieveManager.CheckItemLevelAchievement(i, level);
			}
		}
		//太陽系
		int counter = DataManager.GetBuyWorldCount();
		// The thresholds add up: a count of 100 reports world_start, world_7 and world_100 in the
		// same pass.
		if(counter >= 1){
			AchieveManager.ReportAchivement(AchivementIndex.world_start, 1f);
		}
		if(counter >= 7){
			AchieveManager.ReportAchivement(AchivementIndex.world_7, 1f);
		}
		if(counter >= 100){
			AchieveManager.ReportAchivement(AchivementIndex.world_100, 1f);
		}	
		if(counter >= 1000){
			AchieveManager.ReportAchivement(AchivementIndex.world_1000, 1f);
		}
		//カメラ
		if(DataManager.GetBuyCameraCount() > 0){
			AchieveManager.ReportAchivement(AchivementIndex.monitoring, 1f);
		}
		//みらい
		if(DataManager.IsKsk()){
			AchieveManager.ReportAchivement(AchivementIndex.madeinheven, 1f);
		}
		//tv
		int counterTv = DataManager.GetBuy2000BoostCount();
		if(counterTv >= 1){
			AchieveManager.ReportAchivement(AchivementIndex.tvcm, 1f);
		}
		if(counterTv >= 3){
			AchieveManager.ReportAchivement(AchivementIndex.tvcm_3, 1f);
		}
		//広告
		int maga = DataManager.GetBuy400BoostCount();
		if(maga >= 1){
			AchieveManager.ReportAchivement(AchivementIndex.magazinead, 1f);
		}
		if(maga >= 3){
			AchieveManager.ReportAchivement(AchivementIndex.magazinead_3, 1f);
		}
		if(DataManager.GetAdBoostCount() > 0){
			AchieveManager.ReportAchivement(AchivementIndex.watch_movie, 1f);
		}
		if(DataManager.GetBankruptCount() > 0){
			AchieveManager.ReportAchivement(AchivementIndex.bankrupt, 1f);
		}
		//-----------------------------------//
		string[] achievementID = AchieveManager.AchievementID_Android;
		// The loop reads achievementID up to index 45, so the array needs at least 46 entries or
		// this throws.
		for(int i = 0; i < 46; i++){
			GameObject obj = Instantiate(ArchievementMedalPrefab) as GameObject;
			obj.transform.SetParent (Content.transform);
			// Resetting scale and position after SetParent keeps each node at the prefab's own
			// size inside the scroll content.
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = "ItemNode_" + i.ToString();
			obj.GetComponent<AchievementMedal>().SetId(i, achievementID[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// "{0:#,0}" drops the decimals, so 12345.6 shows as "12,346".
		allCapital.text = string.Format("{0:#,0}", DataManager.AllCapitalInGame)+ "台";
	}

	public void ClickBackButton(){
		SingletonMonoBehaviour<AppManager>.Instance.OpenGame();
		SoundManager.SeCancel();
	}
}
