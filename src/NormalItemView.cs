/*
 * Drives the item panel. Two tab buttons open a scroll list of normal or special items, and the
 * list is rebuilt each time it is shown. One shared EasyTween slides the panel open or closed.
 * normalItemCosts caches the next upgrade cost of each unlocked item, so Update can count
 * affordable items for the badge without reading levels; ResetCostsListAndUi must run again after
 * levels or unlocks change. isOpen, selectedItem and isAnimating together decide what a tab click
 * does, and a 0.5 second lock blocks clicks while the tween runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalItemView : SingletonMonoBehaviour<NormalItemView> {
	public GameObject NormalItemNodePrefab;
	public GameObject SpecialItemNodePrefab;

	/* ↓オブジェクトクリアの対象*/
	public GameObject Content;//リストの描画の枠

	public GameObject NormalItemBtn;
	public GameObject SpecialItemBtn;

	public GameObject NoteTop;

	public GameObject CloseScrollViewArea; //スクロールビューが現れた時に、コンテンツ以外の場所が押されても閉じれるように。
	public GameObject Batch;
	public Text BatchText;
	public GameObject SaleBatch;

	private bool isOpen; //リスト開いているか
	private ItemType selectedItem; // 選択しているのはノーマルアイテムか、スペシャルアイテムか。
	public EasyTween Tween;
	private enum ItemType{
		NORMAL, //ノーマルアイテムを選択しているか
		SPECIAL//スペシャルアイテムを選択しているか。

	}
	private bool isAnimating;

	/// <summary>
	/// Cache values: 0 means not filled (locked), -1 means max level, and any other value is the
	/// cost of the next level.
	/// </summary>
	private double[] normalItemCosts = new double[ItemManager.NORMAL_ITEM_SUM];


	void Start () {
		isOpen = false;
		CloseScrollViewArea.SetActive(false);
		// The offer timer starts only when its cool time is over and neither the camera nor the
		// 400 boost is active.
		if(DataManager.IsEndItemOfferCoolTime() && !DataManager.IsActiveCamera() && !DataManager.IsActive400Boost()){ //クールタイム
			DataManager.StartItemOffer();
		}
		ResetCostsListAndUi();
	}

	void Update () {

		int availableCount = 0;
		for(int i = 0; i < normalItemCosts.Length; i++){
			// Locked and maxed entries are skipped, so they never count toward the badge.
			if(normalItemCosts[i] == 0.0 || normalItemCosts[i] == -1.0){
				continue;
			}
			if(SingletonMonoBehaviour<IncremeterManager>.Instance.capital >= normalItemCosts[i]){
				// The last item counts only when DataManager.CheckIsBuyWorld allows it. Every
				// other item counts on capital alone. For example, capital 500 with costs {100, 0,
				// -1, 800} counts only item 0, so the badge shows 1.
				if(i == normalItemCosts.Length -1 && DataManager.CheckIsBuyWorld()){
					availableCount++;
				}else if(i != normalItemCosts.Length -1){
					availableCount++;
				}
			}
		}
		if(availableCount == 0f){
			Batch.SetActive(false);
		}else{
			Batch.SetActive(true);
			BatchText.text = availableCount.ToString();
		}
		// SetActive is called only when the state actually changes, not every frame.
		if(DataManager.IsActiveItemOfferTime() && !SaleBatch.activeSelf){
			SaleBatch.SetActive(true);
		}else if(!DataManager.IsActiveItemOfferTime() && SaleBatch.activeSelf){
			SaleBatch.SetActive(false);
		}
	}

	public void ResetCostsListAndUi() {
		for (int i = 0; i < normalItemCosts.Length; i++) {
			normalItemCosts[i] = 0;
		}
		// The bound includes the unlock number, so an unlock number of 3 fills items 0 to 3. The
		// break stops a larger unlock number from running past the array.
		for (int i = 0; i < DataManager.GetUnlockItemNomber() + 1; i++) {
			if (i == normalItemCosts.Length) {
				break;
			}
			int level = DataManager.GetNormalItemLevel(i);     
			if (level == ItemManager.NORMAL_ITEM_MAX_LEVEL[i]) {
				normalItemCosts[i] = -1;
			} else {
				normalItemCosts[i] = DataManager.GetItemCostByLevel(i, level);
			}
		}
	}

	/* //---- pupup list ----//*/

	//全てのアイテム取得
	private void ResetItemList(){
		foreach(Transform child in Content.transform) {
			// Destroy takes effect at the end of the frame, so the old nodes still exist while the
			// new ones are added in the same call.
			GameObject.Destroy(child.gameObject);
		}
		// Scrolls the content back to its start on every rebuild.
		Content.transform.localPosition = new Vector3(0, 0, 0);

	}

	private void CreateNormalItemList(){
		ResetItemList();
		int nomber = DataManager.GetUnlockItemNomber();

		for(int i = 0; i < ItemManager.NORMAL_ITEM_SUM; i++){
			//リストを表示
			GameObject obj = Instantiate(NormalItemNodePrefab) as GameObject;
			obj.transform.SetParent (Content.transform);
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = "ItemNode_" + i.ToString();
			NormalItemBtn Script = obj.GetComponent<NormalItemBtn>();
			//値セット

			bool isLock = true;
			// Items up to and including the unlock number are enabled; later ones are shown
			// locked.
			if(i <= nomber)isLock = false;

			Script.UpdateBtn(i, isLock);
		}
		SingletonMonoBehaviour<AppManager>.Instance.PopScene("InvestList");
	}

	private void CreateSpecialItemList(){
		ResetItemList();

		for(int i = 0; i < ItemManager.SPECIAL_ITEM_SUM_FOR_REAL; i++){
			// The first special item appears only while the offer time is active.
			if(i == 0 && !DataManager.IsActiveItemOfferTime()){
				continue;
			}
			// Index 4 is never listed.
			if(i == 4 ){  //debug
				continue;
			}

			//リストを表示
			GameObject obj = Instantiate(SpecialItemNodePrefab) as GameObject;
			obj.transform.SetParent(Content.transform);
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = "ItemNode_" + i.ToString();
			SpecialItemBtn Script = obj.GetComponent<SpecialItemBtn>();
			//値セット


			Script.UpdateBtn(i);
		}
		SingletonMonoBehaviour<AppManager>.Instance.PopScene("BuyItemList");
	}
	/* //---- ボタンでアイテムリスト表示 ----//*/
	public void ClickNormalItemBtn(){
		if(isAnimating){
			return;
		}
		// When closed, the panel opens on this tab. When open on the same tab, it closes. When
		// open on the other tab, the list is rebuilt in place with no slide.
		if(!isOpen){ //リスト出してない
			selectedItem = ItemType.NORMAL;
			CreateNormalItemList();
			OpenScrollView();
		} else {
			if(selectedItem == ItemType.NORMAL){
				CloseScrollView();
			} else if(selectedItem == ItemType.SPECIAL){
				selectedItem = ItemType.NORMAL;
				CreateNormalItemList();
				SoundManager.SeDecide();
			}
		}
		//タブの並びを制御
		SetTabIndex();
	}
	public void ClickSpecialItemBtn(){
		if(isAnimating){
			return;
		}
		if(! isOpen){ //リスト出してない
			selectedItem = ItemType.SPECIAL;
			CreateSpecialItemList();
			OpenScrollView();

		}else{
			if(selectedItem == ItemType.SPECIAL){
				CloseScrollView();
			}else if(selectedItem == ItemType.NORMAL){
				selectedItem = ItemType.SPECIAL;
				CreateSpecialItemList();
				SoundManager.SeDecide();

			}
		}
		SetTabIndex();
	}


	public void OpenScrollView(){
		// A call while already open, or during an animation, does nothing.
		if(!isOpen  && !isAnimating){
			Tween.OpenCloseObjectAnimation();
			StartAnimation();
			isOpen = true;
			CloseScrollViewArea.SetActive(true);
		}
	}
	public void CloseScrollView(){
		if( isOpen && !isAnimating){
			Tween.OpenCloseObjectAnimation();
			StartAnimation();
			isOpen = false;
			CloseScrollViewArea.SetActive(false);
			SingletonMonoBehaviour<AppManager>.Instance.BackScene();
		}
		// Tab order is refreshed even when the guard skipped the close.
		SetTabIndex();

		// Once income is above 1 and the player has not agreed, every close shows the notification
		// pop-up again until agreement.
		if(SingletonMonoBehaviour<IncremeterManager>.Instance.income > 1 && !DataManager.CheckIsAgree()){
			SingletonMonoBehaviour<PopUpManager>.Instance.PopNotificationPopUp();
		}
	}

	/// <summary>
	/// A higher sibling index draws on top. The selected tab goes above NoteTop and the other tab
	/// below it; when closed, NoteTop covers both.
	/// </summary>
	private void SetTabIndex(){
		if(!isOpen ){
			this.NormalItemBtn.transform.SetSiblingIndex(1);
			this.SpecialItemBtn.transform.SetSiblingIndex(2);
			NoteTop.transform.SetSiblingIndex(3);
		}else if(selectedItem == ItemType.NORMAL){
			this.NormalItemBtn.transform.SetSiblingIndex(3);
			this.SpecialItemBtn.transform.SetSiblingIndex(1);
			NoteTop.transform.SetSiblingIndex(2);
		}else if (selectedItem == ItemType.SPECIAL){
			this.NormalItemBtn.transform.SetSiblingIndex(1);
			this.SpecialItemBtn.transform.SetSiblingIndex(3);
			NoteTop.transform.SetSiblingIndex(2);
		}
	}
	public void StartAnimation(){
		isAnimating = true;
		// Both tab handlers ignore clicks until EndAnimation clears the flag 0.5 seconds later.
		Invoke("EndAnimation",0.5f);
		SoundManager.SeSlide();
	}
	public void EndAnimation(){
		isAnimating = false;
	}

}
