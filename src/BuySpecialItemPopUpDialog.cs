/*
 * Confirms a special item. SetUp maps the enum to table indexes for the name, description, cost,
 * value and icon. BuyItem logs the choice, then either starts an in-app purchase or, for the debug
 * entries, changes saved data directly. Close logs a cancel under the same label before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuySpecialItemPopUpDialog : DefaultPopUpDialog
{

    /// <summary>
    /// Holds the value given to SetUp. Until SetUp runs it is the enum default, which BuyItem sends
    /// as purchase 0.
    /// </summary>
    private SPECIAL_ITEM_INDEX ID;
    public Text ItemName;
    public Text ItemValue;
    public Text ItemCost;
    public Image Icon;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 画面のセットアップ
    /// </summary>
    public void SetUp(SPECIAL_ITEM_INDEX _ID)
    {
        ID = _ID;
        // The name, description, cost and value all share this index, while the icon uses its own
        // lookup.
        var id = ItemManager.GetSpecialItemIndexByID(ID);
        SetText(ItemManager.SPECIAL_ITEM_DESCRIPTION[id]);
        Icon.sprite = AchieveManager.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
        ItemName.text = ItemManager.SPECIAL_ITEM_NAME[id];
        // Cost and value come from prepared strings, not from levels.
        ItemCost.text = ItemManager.SPECIAL_ITEM_COST[id];
        ItemValue.text = ItemManager.SPECIAL_ITEM_VALUE[id];
    }

    /// <summary>
    /// アイテムを購入する
    /// </summary>
    public void BuyItem()
    {
        SoundManager.SeDecide();
        AppManager.Instance.Google.LogEvent(
            "BuyItemDialog", "SelectItem",
            ID.ToString(), 0);

        // Enum values map to purchase indexes 0 to 4 in the order of this chain. A value not
        // listed does nothing beyond the log, and no branch closes the dialog.
        if (ID == default(SPECIAL_ITEM_INDEX))
        {
            AppPurchaseManager.Instance.BuyItem(0);
        }
        else if (ID == SPECIAL_ITEM_INDEX.BOOST_400)
        {
            AppPurchaseManager.Instance.BuyItem(1);
        }
        else if (ID == SPECIAL_ITEM_INDEX.BOOST_2000)
        {
            AppPurchaseManager.Instance.BuyItem(2);
        }
        else if (ID == SPECIAL_ITEM_INDEX.CAMERA)
        {
            AppPurchaseManager.Instance.BuyItem(3);
        }
        else if (ID == SPECIAL_ITEM_INDEX.KSK)
        {
            AppPurchaseManager.Instance.BuyItem(4);
        }
        else if (ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL)
        {
            // Clears levels and capital, then calls Init and UpdateUI so the screen matches the
            // saved data.
            DataManager.ClearAllLevelAndCapital();
            IncremeterManager.Instance.Init();
            GameManager.Instance.UpdateUI();
        }
        else if (ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL)
        {
            DataManager.ClearCamera();
            DataManager.Clear2000Boost();
            // Only these three special flags are cleared, and no UI refresh follows.
            DataManager.Clear400Boost();
        }
        else if (ID == SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION)
        {
            // Adds 10^15 to the capital as an unsigned long.
            IncremeterManager.Instance.IncrementCapital(1000000000000000ul);
        }
        else if (ID == SPECIAL_ITEM_INDEX.DEBUG_ALL_ITEM_LEVEL_1_WITHOUT_PLANET)
        {
            DataManager.DebugAllItemsAddLevel1();
            IncremeterManager.Instance.Init();
            GameManager.Instance.UpdateUI();
        }
    }

    public override void Close()
    {
        AppManager.Instance.Google.LogEvent(
            "BuyItemDialog", "Cancel",
            ID.ToString(), 0);

        base.Close();
    }
}
