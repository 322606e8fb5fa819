/*
 * Fills one special-item row from an index. It maps the index to a SPECIAL_ITEM_INDEX, loads the
 * icon, name, description and price, and marks the row sold out and disabled while the matching
 * boost or camera is active. The timer badge shows the remaining time, and a click opens the
 * purchase pop-up for the stored ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialItemBtn : MonoBehaviour {

	private SPECIAL_ITEM_INDEX ID;

	private int IconId;
	private Button self;
	public Image Icon;
	public Text ItemNameTx;
	public Text ItemDescriptionTx;
	public Text ItemCostTx;

	public GameObject TimerBatch;
	public Text timerTx;
	private double cost;

	void Start () {

	}

	void Update () {

	}

	/// <summary>
	/// An index outside 0 to 8 leaves ID unchanged.
	/// </summary>
	public void UpdateBtn(int id){
		switch(id){
		case 0:
			ID = SPECIAL_ITEM_INDEX.STARTER_SET;
			break;
		case 1:
			ID = SPECIAL_ITEM_INDEX.BOOST_400;
			break;
		case 2:
			ID = SPECIAL_ITEM_INDEX.BOOST_2000;
			break;
		case 3:
			ID = SPECIAL_ITEM_INDEX.CAMERA;
			break;
		case 4:
			ID = SPECIAL_ITEM_INDEX.KSK;
			break;
		case 5:
			ID = SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL;
			break;
		case 6:
			ID = SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL;
			break;
		case 7:
			ID = SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION;
			break;
		case 8:
			ID = SPECIAL_ITEM_INDEX.DEBUG_ALL_ITEM_LEVEL_1_WITHOUT_PLANET;
			break;
		}
		Icon.sprite = SingletonMonoBehaviour<AchieveManager>.Instance.SquareIcon[ItemManager.GetSpecialIconIndexByID(ID)];
		// Name, description and cost are read by the raw index, so those arrays must follow the
		// same order as the switch.
		ItemNameTx.text = ItemManager.SPECIAL_ITEM_NAME[id];
		ItemDescriptionTx.text = ItemManager.SPECIAL_ITEM_DESCRIPTION[id];

		//コスト
		self = this.gameObject.GetComponent<Button>();

		//売り切れ中（ブースト、カメラ）
		if(ID == SPECIAL_ITEM_INDEX.BOOST_400 && DataManager.IsActive400Boost() ||// Boost400
		   ID == SPECIAL_ITEM_INDEX.BOOST_2000 && DataManager.IsActive2000Boost() ||// Boost2000
		   ID == SPECIAL_ITEM_INDEX.CAMERA && DataManager.IsActiveCamera()){ //Camera
			ItemCostTx.text = "品切れ中";
			self.interactable = false;
		} else {
			ItemCostTx.text = ItemManager.SPECIAL_ITEM_COST[id];
			self.interactable = true;
			// In the sold-out branch the badge is left as it is, so an active item shows its
			// remaining time. When an item is available, only the starter set keeps its badge.
			if(ID != SPECIAL_ITEM_INDEX.STARTER_SET){
				TimerBatch.SetActive(false);
			}
		}
		//タイマー
		if(TimerBatch.activeSelf){
			string strTime = string.Empty;
			if(ID == SPECIAL_ITEM_INDEX.STARTER_SET){
				strTime = DataManager.GetItemOfferTimeString();
			} else if (ID == SPECIAL_ITEM_INDEX.BOOST_400){
				strTime = DataManager.Get400BoostTimeString();
			} else if (ID == SPECIAL_ITEM_INDEX.BOOST_2000){
				strTime = DataManager.Get2000BoostTimeString();
			} else if(ID == SPECIAL_ITEM_INDEX.CAMERA){
				strTime = DataManager.GetCameraTimeString();
			}
			timerTx.text = "残り" + strTime + "時間";
		}


	}


	public void ClickSelf(){
		SoundManager.SeDecide();
		SingletonMonoBehaviour<PopUpManager>.Instance.PopBuySpecialItemPopUp(ID);
	}

}
