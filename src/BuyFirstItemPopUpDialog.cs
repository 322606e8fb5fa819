/*
 * Confirms the first purchase of a normal item. SetUp stores the item index and cost and fills the
 * texts from ItemManager tables. BuyItem closes the dialog, raises the item level and refreshes
 * the UI. Item 12 is handled apart in both methods: its value text is a fixed warning, and buying
 * it counts a world purchase, levels it through UpdataItemLevelWithEarth and starts the ending.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyFirstItemPopUpDialog : DefaultPopUpDialog
{

    private int ID;
    public Text ItemName;
    public Text ItemValue;
    public Text ItemCost;
    public Image Icon;
    /// <summary>アイテムの値段</summary>
    private double cost;

    // Use this for initialization
    void Start()
    {
    }

    public void SetUp(int _ID, double _cost)
    {
        ID = _ID;
        cost = _cost;
        SetText(ItemManager.NORMAL_ITEM_DESCRIPTION[ID]);
        // Here the long icon is indexed directly by the item index, with no icon lookup.
        Icon.sprite = AchieveManager.Instance.LongIcon[ID];
        ItemName.text = ItemManager.NORMAL_ITEM_NAME[ID];
        ItemCost.text = ItemManager.GetItemCostString(ID, cost);
        if (ID == 12)
        {
            ItemValue.text = "【注意】スズキはチャリ普及のため新世界へ…\n裸一貫で再出発となります";
        }
        else
        {
            // The value shown is the income at the item's current saved level.
            ItemValue.text = ItemManager.GetItemValueString(ID, DataManager.GetItemIncomeByLevel(ID, DataManager.GetNormalItemLevel(ID)));
        }
    }

    public void BuyItem()
    {
        Close();
        SoundManager.SeDecide();
        if (ID == 12)
        {
            DataManager.UpdataBuyWorldCount();
            IncremeterManager.Instance.UpdataItemLevelWithEarth(ID, cost);
            GameManager.Instance.StartEnding();
        }
        else
        {
            IncremeterManager.Instance.UpdataItemLevel(ID, cost);
        }
        GameManager.Instance.UpdateUI();
        GameManager.Instance.UpdateUIwithFirstItem(ID);
    }
}
