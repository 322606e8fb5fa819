/*
 * Runs the main game screen every frame: it refreshes the capital and income texts, spawns
 * walkers, cars and bikes on timers that shorten as more items unlock, offers an ad popup after
 * idle time, and keeps one status badge per active boost under BatchBase. UpdateUI loads
 * UnlockItemNo from DataManager and shows or hides scene objects, and the spawn intervals in
 * Update depend on that value. Taps go through TapCount, which adds capital, shows a coin and an
 * income popup, may release a new biker from a building, and may remove the tutorial hand.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : SingletonMonoBehaviour<GameManager> {

	public Text CapitalTx;
	public Text IncomeTx;
	public GameObject CoinPrefab;
	public GameObject SmokePrefab;
	public GameObject TapTextPrefab;
	public int UnlockItemNo = 0;

	public GameObject Base;

	public GameObject WalkerPrefab;
	/// <summary>
	/// Walkers start at one of these X edges of Base, with a random Y inside the matching MIN..MAX
	/// band; BASE_XY_RATIO is passed to the walker's setup.
	/// </summary>
	public const float BASE_L_X = -360f;
	const float BASE_L_Y_MAX = -210f;
	const float BASE_L_Y_MIN = -254f;
	public const float BASE_R_X = 360f;
	const float BASE_R_Y_MAX = -258f;
	const float BASE_R_Y_MIN = -302f;
	const float WALKER_SPEED = 0.8f;
	const float BASE_XY_RATIO = -0.061f;

	float walkerElapsed = 0f;

	/// <summary>
	/// Start row for cars; CreateCar shifts it by X -100 and Y -100 * -0.201 = 20.1, so a car
	/// starts at (-460, -279.9).
	/// </summary>
	const float BASE_L_Y_CAR = -300f;
	const float BASE_R_Y_CAR = -445f;
	const float BASE_XY_RATIO_CAR = -0.201f;

	float carElapsed = 0f;
	public GameObject[] Cars;


	const float BASE_L_Y_MAX_BIKE = -256f;
	const float BASE_L_Y_MIN_BIKE = -486f;
	const float BASE_R_Y_MAX_BIKE = -345f;
	const float BASE_XY_RATIO_BIKE = -0.123f;
	public const float BASE_Y_DEAD = -550f;

	float bikeElapsed = 0f;
	public GameObject BikePrefab;

	public GameObject NewBikerPrefab;
	/// <summary>
	/// Picks which building the next new biker starts from; it cycles from 0 up to the current
	/// stock and then wraps to 0.
	/// </summary>
	int newBikerCount = 0;

	/// <summary>
	/// Cooldown between new bikers, divided by stock + 1 in CreateNewBiker.
	/// </summary>
	const float NEW_BIKER_LIMIT_TIME = 0.9f;
	float newBikerElapsed = 0f;

	float adElapsed = 0f;

	/// <summary>
	/// Static so it outlives this object; Start reads it, clears it, then shows the new-world
	/// popup.
	/// </summary>
	public static bool isAfterEnding = false;

	public GameObject Default;
	public GameObject Rival;

	/// <summary>
	/// Indexed by item number in UpdateUI, CreateNewBiker and UpdateUIwithFirstItem; entries may be
	/// null and are skipped only in the UpdateUI loops.
	/// </summary>
	public GameObject[] Buildings = new GameObject[ItemManager.NORMAL_ITEM_SUM];

	public GameObject BatchBase;
	public GameObject BatchPrefab;

	public GameObject EndingPrefab;

	/// <summary>
	/// True only from Start until the hand is removed; RemoveHand returns early once it is false.
	/// </summary>
	private bool isHand = false;

	void Start(){
		walkerElapsed = 0;
		UpdateUI();
		// Must be set before RemoveHand, because RemoveHand does nothing while isHand is false.
		isHand = true;
		if (isAfterEnding) {
			isAfterEnding = false;
			PopUpManager.Instance.PopNewWorldPopUp();
			SoundManager.SeApplause();
			RemoveHand(true);
		} else {
			RemoveHand(false);
		}
	}

	void OnApplicationPause(bool pauseStatus) {
	}

	void Update(){
		CapitalTx.text = IncremeterManager.Instance.GetCapitalSepCumma() + "C";
		IncomeTx.text = "秒速" + IncremeterManager.Instance.GetIncomeSepCumma() + "台";
		// Income text turns red while any of these three boosts is active.
		if (DataManager.IsActive400Boost () || DataManager.IsActive2000Boost () || DataManager.IsActiveUnionBoost()) {
			IncomeTx.color = Color.red;
		} else {
			IncomeTx.color = Color.black;
		}

		if (IncremeterManager.Instance.isCountedSleepingCapita) {
			IncremeterManager.Instance.CheckSleepingCapital ();
		}
			
		walkerElapsed += Time.deltaTime;

		// Walker interval in seconds: UnlockItemNo 4 gives (13-4)+0.8 = 9.8; UnlockItemNo 8 gives
		// (13-8)*0.5+0.8 = 3.3.
		float walkerTime = UnlockItemNo > 6 ? (13 - UnlockItemNo) * 0.5f + WALKER_SPEED : (13 - UnlockItemNo) + WALKER_SPEED;

		if (walkerElapsed >= walkerTime) {
			walkerElapsed = 0;

			CreateWalker ();
		}

		carElapsed += Time.deltaTime;

		//カー会社発生時はバイクを発生させる
		bool isBoughtCarCompany = (DataManager.GetNormalItemLevel (9) >= 1) ? true : false;
		// With the car company (item 9) bought, this timer spawns bikes on random rows instead of
		// cars. Example: UnlockItemNo 10 gives (13-10)*0.5+0.3 = 1.8s; without it, UnlockItemNo 4
		// gives (12-4)*0.5+4 = 8s.
		float carTime = isBoughtCarCompany ? (13 - UnlockItemNo) * 0.5f + 0.3f : (12 - UnlockItemNo) * 0.5f + 4f;

		if ( carElapsed > carTime ) {
			carElapsed = 0f;
			if (isBoughtCarCompany) {
				CreateBike(isBoughtCarCompany);
			} else {
				CreateCar ();
			}
		}

		// Separate single-row bike timer, used only before the car company is bought and once at
		// least one item is unlocked; UnlockItemNo 2 gives (10-2)*0.5+2.2 = 6.2s.
		if (!isBoughtCarCompany && UnlockItemNo != 0) {
			bikeElapsed += Time.deltaTime;
			float bikeTime = (10 - UnlockItemNo) * 0.5f + 2.2f;
			if (bikeElapsed > bikeTime) {
				bikeElapsed = 0f;
				CreateBike (isBoughtCarCompany);
			}
		}

		// Counts the new-biker cooldown down until it reaches zero or just below; CreateNewBiker
		// is allowed again once it is no longer positive.
		if (newBikerElapsed >= 0f) {
			newBikerElapsed -= Time.deltaTime;
		}

		adElapsed += Time.deltaTime;
		// adElapsed is reset only when the popup is shown, so once idle time has passed the popup
		// appears as soon as an ad movie is ready and no idling boost is running.
		if (adElapsed > DataManager.BOOST_AD_GAME_STARTING_IDLE_TIME && DataManager.IsIdlingAdBoost () == false && AppManager.Instance.IsPreparedAdMovie ()) {
			adElapsed = 0f;
			PopUpManager.Instance.PopAdPopUp ();
		}

		UpdateBatch ();
	}

	/// <summary>
	/// Existing badges are found by GameObject name each frame, so the names set here are what
	/// prevent a duplicate badge being created every frame. Each boost's badge is created when the
	/// boost turns on and destroyed when it turns off.
	/// </summary>
	private void UpdateBatch(){
		GameObject adBatch = GameObject.Find ("B_Ad");
		GameObject unionBatch = GameObject.Find ("B_Uni");
		GameObject boost400Batch = GameObject.Find ("B_4b");
		GameObject boost2000Batch = GameObject.Find ("B_20b");
		GameObject cameraBatch = GameObject.Find ("B_Cam");

		if (DataManager.IsActiveAdBoost()) {
			if (adBatch == null) {
				adBatch = Instantiate (BatchPrefab) as GameObject;
				adBatch.transform.SetParent (BatchBase.transform);
				adBatch.name = "B_Ad";
				adBatch.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
		} else {
			if (adBatch != null) {
				Destroy (adBatch);
			}
		}

		if (DataManager.IsActiveUnionBoost ()) {
			if (unionBatch == null) {
				unionBatch = Instantiate (BatchPrefab) as GameObject;
				unionBatch.transform.SetParent (BatchBase.transform);
				unionBatch.transform.localScale = new Vector3 (1f, 1f, 1f);
				unionBatch.name = "B_Uni";
				// The union badge uses the last SquareIcon, and the other badges use indices 13,
				// 14 and 15, so SquareIcon needs at least 16 entries.
				unionBatch.GetComponent<Image> ().sprite = AchieveManager.Instance.SquareIcon [AchieveManager.Instance.SquareIcon.Length - 1];
			}
		} else {
			if (unionBatch != null) {
				Destroy (unionBatch);
			}
		}

		if (DataManager.IsActive400Boost ()) {
			if (boost400Batch == null) {
				boost400Batch = Instantiate (BatchPrefab) as GameObject;
				boost400Batch.transform.SetParent (BatchBase.transform);
				boost400Batch.transform.localScale = new Vector3 (1f, 1f, 1f);
				boost400Batch.name = "B_4b";
				boost400Batch.transform.FindChild ("Text").GetComponent<Text> ().text = DataManager.GetPowerPercentage (DataManager.Get400BoostPower ());
				boost400Batch.GetComponent<Image> ().sprite = AchieveManager.Instance.SquareIcon [13];
			}
		} else {
			if (boost400Batch != null) {
				Destroy (boost400Batch);
			}
		}

		if (DataManager.IsActive2000Boost ()) {
			if (boost2000Batch == null) {
				boost2000Batch = Instantiate (BatchPrefab) as GameObject;
				boost2000Batch.transform.SetParent (BatchBase.transform);
				boost2000Batch.transform.localScale = new Vector3 (1f, 1f, 1f);
				boost2000Batch.name = "B_20b";
				boost2000Batch.transform.FindChild ("Text").GetComponent<Text> ().text = DataManager.GetPowerPercentage (DataManager.Get2000BoostPower ());
				boost2000Batch.GetComponent<Image> ().sprite = AchieveManager.Instance.SquareIcon [14];
			}
		} else {
			if (boost2000Batch != null) {
				Destroy (boost2000Batch);
			}
		}

		if (DataManager.IsActiveCamera ()) {
			if (cameraBatch == null) {
				cameraBatch = Instantiate (BatchPrefab) as GameObject;
				cameraBatch.transform.SetParent (BatchBase.transform);
				cameraBatch.transform.localScale = new Vector3 (1f, 1f, 1f);
				cameraBatch.name = "B_Cam";
				cameraBatch.transform.FindChild ("Text").GetComponent<Text> ().text = DataManager.GetPowerPercentage (DataManager.GetSleepingWithCameraPower());
				cameraBatch.GetComponent<Image> ().sprite = AchieveManager.Instance.SquareIcon [15];
			}
		} else {
			if (cameraBatch != null) {
				Destroy (cameraBatch);
			}
		}

		// Restacks the badges vertically: child 0 at y = -25, child 2 at y = -225. Destroy takes
		// effect at the end of the frame, so a badge removed this frame still occupies its slot
		// until the next Update.
		for (int i = 0; i < BatchBase.transform.childCount; i++) {
			Transform batchObj = BatchBase.transform.GetChild (i);
			batchObj.localPosition = new Vector3 (25f, -25 - (100 * i), 0f);
		}
	}

	void CreateWalker(){
		GameObject walker = Instantiate(WalkerPrefab) as GameObject;
		// The scale is saved before SetParent and restored afterwards, because SetParent keeps the
		// world transform and would otherwise change localScale under Base.
		Vector3 pastScale = walker.transform.localScale;
		walker.transform.SetParent(Base.transform);
		// Each side has a 50% chance. When isRight is true the walker starts at BASE_L_X in the
		// left band, and the same flag goes to SetUpWalker.
		bool isRight = (Random.value >= 0.5) ? true : false;
		if (isRight) {
			walker.transform.localPosition = new Vector3 (BASE_L_X, Random.Range (BASE_L_Y_MIN, BASE_L_Y_MAX), -1f);
		} else {
			walker.transform.localPosition = new Vector3 (BASE_R_X, Random.Range (BASE_R_Y_MIN, BASE_R_Y_MAX), -1f);
		}
		// Speed is 0.528 plus up to 0.4, so it falls between 0.528 and 0.928.
		walker.GetComponent<WalkerControler>().SetUpWalker(isRight, WALKER_SPEED * 0.66f + WALKER_SPEED * Random.value * 0.5f, BASE_XY_RATIO);
		walker.transform.localScale = pastScale;
	}

	void CreateCar(){
		// The integer Random.Range excludes its upper bound, so the index is 0 or 1 and Cars needs
		// at least two entries.
		int randNo = Random.Range (0, 2);
		GameObject walker = Instantiate(Cars[randNo]) as GameObject;
		Vector3 pastScale = walker.transform.localScale;
		walker.transform.SetParent(Base.transform);
		float centerOffsetX = -100f;
		float centerOffsetY = centerOffsetX * BASE_XY_RATIO_CAR;
		walker.transform.localPosition = new Vector3 (BASE_L_X + centerOffsetX, BASE_L_Y_CAR + centerOffsetY, 0f);
		walker.GetComponent<CarController>().SetUpWalker(true, 4.0f, BASE_XY_RATIO_CAR);
		walker.transform.localScale = pastScale;
	}

	void CreateBike(bool isBouhtCarCompany){
		GameObject walker = Instantiate(BikePrefab) as GameObject;
		Vector3 pastScale = walker.transform.localScale;
		walker.transform.SetParent(Base.transform);
		// Before the car company there is one fixed bike row at -256; after it, Y is random
		// between -486 and -256.
		if (!isBouhtCarCompany) {
			walker.transform.localPosition = new Vector3 (BASE_L_X, BASE_L_Y_MAX_BIKE, 0f);
		} else {
			walker.transform.localPosition = new Vector3 (BASE_L_X, Random.Range (BASE_L_Y_MAX_BIKE, BASE_L_Y_MIN_BIKE), 0f);
		}
		// Moves the bike to the first sibling slot, so it draws behind the other children of Base.
		walker.transform.SetSiblingIndex (0);
		// Speed is between 1.2 and 2.0.
		walker.GetComponent<WalkerControler>().SetUpWalker(true, 1.2f + WALKER_SPEED * Random.value, BASE_XY_RATIO_BIKE);
		walker.transform.localScale = pastScale;
	}

	void CreateNewBiker(){
		// Ignores taps while the cooldown set at the end of this method is still running.
		if (newBikerElapsed > 0f) {
			return;
		}
		GameObject walker = Instantiate(NewBikerPrefab) as GameObject;
		Vector3 pastScale = walker.transform.localScale;
		walker.transform.SetParent(Base.transform);
		Vector3 p = new Vector3 ();
		float dist = 0f;
			
		int stock = 0;

		// Stock is 2 when item 5 is owned and unlocked, 1 when item 4 is, and 0 otherwise. With
		// stock 2, bikers start at Default, then Buildings[4], then Buildings[5], then Default
		// again.
		if (UnlockItemNo > 5 && DataManager.GetNormalItemLevel (5) > 0) {
			stock = 2;
		} else if (UnlockItemNo > 4 && DataManager.GetNormalItemLevel (4) > 0) {
			stock = 1;
		}

		int world = DataManager.GetWorldNumber ();

		switch (newBikerCount) {
		case 0:
			// In any world other than 0, the start point is shifted 50 units left of the building.
			p = new Vector3 (Default.transform.localPosition.x - (world == 0 ? 0f : 50f), Default.transform.localPosition.y, 0f);
			dist = 70f;
			break;
		case 1:
			p = new Vector3 (Buildings [4].transform.localPosition.x - (world == 0 ? 0f : 50f), Buildings [4].transform.localPosition.y, 0f);
			dist = 50f;
			break;
		case 2:
			p = new Vector3(Buildings[5].transform.localPosition.x - (world == 0 ? 0f : 50f), Buildings[5].transform.localPosition.y, 0f);
			dist = 95f;
			break;
		default:
			break;
		}

		walker.transform.localPosition = p;
		walker.GetComponent<NewBikerController> ().SetUpNewBiker (true, 2.0f + Random.value, BASE_XY_RATIO_BIKE, dist);
		walker.transform.localScale = pastScale;

		// Placed just after Buildings[5] in sibling order, so the biker draws above it; this
		// requires Buildings[5] to be assigned.
		int setIndex = Buildings [5].transform.GetSiblingIndex () + 1;
		walker.transform.SetSiblingIndex (setIndex);

		newBikerCount++;

		if(newBikerCount > stock){
			newBikerCount = 0;
		}

		// The cooldown shortens with stock: stock 0 gives 0.9s and stock 2 gives 0.3s.
		newBikerElapsed = NEW_BIKER_LIMIT_TIME / (stock + 1);
	}

	/// <summary>
	/// 初期表示と再度呼び出すとき
	/// </summary>
	public void UpdateUI(){
		// Buildings below UnlockItemNo are activated and then hidden again by the thresholds
		// below. Example: UnlockItemNo 8 activates 0 to 7, then hides 0 and 3, and also hides
		// Default and Rival.
		UnlockItemNo = DataManager.GetUnlockItemNomber ();
		NormalItemView.Instance.ResetCostsListAndUi ();
			
		if (UnlockItemNo > 3) {
			Default.SetActive (false);
		}
		if (UnlockItemNo > 5) {
			Rival.SetActive (false);
		}
		for(int i = 0; i < Buildings.Length; i++){	
			if (i >= UnlockItemNo) {
				break;
			}
			if (Buildings [i] == null) {
				continue;
			}
			Buildings [i].SetActive (true);
		}
		if (UnlockItemNo > 2) {
			Buildings [0].SetActive (false);
		}
		if (UnlockItemNo >= 8) {
			Buildings [3].SetActive (false);
		}
	}

	/// <summary>
	/// 世界移動するとき
	/// </summary>
	public void AllResetUI(){
		// Resets the sky and shows Default and Rival again, but activates no buildings; UpdateUI
		// is the method that shows buildings for the unlock count.
		SkyController SC = GameObject.Find ("Sky").GetComponent<SkyController> ();
		SC.SetWorld ();
		Default.SetActive (true);
		Rival.SetActive (true);
		for(int i = 0; i < Buildings.Length; i++){	
			if (Buildings [i] == null) {
				continue;
			}
			Buildings [i].SetActive (false);
		}
	}

	/// <summary>
	/// 最初にアイテムを取得したときのエフェクトのための処理
	/// </summary>
	/// <param name="itemID">Item ID.</param>
	public void UpdateUIwithFirstItem(int itemID){
		// The smoke is not parented, so localPosition is a world position; that is why the
		// buildings' world X and Y are used. Items 9 and 12 use fixed points and do not read
		// Buildings.
		GameObject smoke = Instantiate (SmokePrefab) as GameObject;
		switch(itemID){
		case 6:
		case 8:
			smoke.transform.localPosition = new Vector3 (Buildings [itemID].transform.position.x, 0f, 0f);
			break;
		case 9:
			smoke.transform.localPosition = new Vector3 (0f, -3.45f, 0f);
			break;
		case 10:
			smoke.transform.localPosition = new Vector3 (Buildings [itemID].transform.position.x, 2.3f, 0f);
			break;
		case 12:
			smoke.transform.localPosition = new Vector3 (0f, -4f, 0f);
			break;
		default:
			smoke.transform.localPosition = new Vector3(Buildings[itemID].transform.position.x, Buildings[itemID].transform.position.y, 0f);
			break;
		}
	}

	/// <summary>
	/// エンディングへと移行する
	/// </summary>
	public void StartEnding(){
		GameObject endingPrefab = Instantiate (EndingPrefab) as GameObject;
		endingPrefab.name = "ending";
	}


	/// <summary>
	/// タップしたときの処理
	/// </summary>
	public void TapCount(){
		// Capital is added before RemoveHand runs, so its check of at least 18 sees the new total.
		double tapIncome = IncremeterManager.Instance.TapCapitalUp ();
		SoundManager.SeCoin ();

		Vector3 mouse = Input.mousePosition;
		GameObject gameCoin = Instantiate (CoinPrefab) as GameObject;
		// Only X and Y of the converted point are used; the coin is placed at Z 0.
		mouse = Camera.main.ScreenToWorldPoint (mouse);
		gameCoin.transform.localPosition = new Vector3 (mouse.x, mouse.y, 0f);

		PopIncome (tapIncome);
		CreateNewBiker ();
		RemoveHand (false);
	}

	public void PopIncome(double tapIncome){
		GameObject popIncome = Instantiate (TapTextPrefab) as GameObject;
		popIncome.transform.SetParent(Base.transform);
		popIncome.transform.localScale = new Vector3 (1f, 1f, 1f);
		popIncome.transform.localPosition = new Vector3 (0f, 420f, 0f);
		// Formats with grouping and two decimals: 1234.5 becomes "+1,234.50C".
		popIncome.GetComponent<TapTextDeleter>().SetText("+" + string.Format("{0:#,0.00}", tapIncome) + "C");
	}

	/// <summary>
	/// アーカイブボタンを押したときの処理
	/// </summary>
	public void ClickArchiveBtn(){
		AppManager.Instance.OpenArchieve();
		SoundManager.SeDecide();
	}

	/// <summary>
	/// セッティングボタンを押したときの処理
	/// </summary>
	public void ClickSettingBtn(){
		AppManager.Instance.OpenSetting();
		SoundManager.SeDecide();
	}

	/// <summary>
	/// シェアボタンを押したときの処理
	/// </summary>
	public void ClickShareBtn(){
		// Formats the total with grouping and no decimals: 1234567 becomes "1,234,567".
		AppManager.Instance.ShareSNS("総販売台数：" + string.Format("{0:#,0}", DataManager.AllCapitalInGame) + "台！");
	}

	/// <summary>
	/// タップのハンドアイコンを消す処理
	/// </summary>
	/// <param name="forceRemove"></param>
	private void RemoveHand(bool forceRemove = false){
		if (isHand == false) {
			return;
		}
		GameObject hand = GameObject.Find ("Hand");

		// && binds tighter than ||, so forceRemove alone is enough; otherwise the hand must exist
		// and capital must be at least 18.
		if (IncremeterManager.Instance.capital >= 18 && hand != null || forceRemove) {
			Destroy (hand);
			isHand = false;
		}
	}
}
