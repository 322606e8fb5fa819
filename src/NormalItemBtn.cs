/*
 * Handles one row button for a normal item. UpdateBtn loads the item's level and cost and fills
 * its texts, with separate output for a locked slot and for a maxed item. Update decides every
 * frame whether the button can be pressed. ClickSelf levels the item up in place when its level is
 * above 0. At level 0, or for item 12, it closes the list and opens the first-purchase pop-up with
 * the stored cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalItemBtn : MonoBehaviour
{
    private int ID;

    /// <summary>アイテムのレベル</summary>
    private int itemLevel;

    /// <summary>ボタン自身</summary>
    private Button self;

    public Image Icon;

    public Text ItemNameTx;
    
    public Text ItemLvTx;

    public Text ItemCostTx;

    /// <summary>アイテムの値段</summary>
    private double cost;

    public Text ItemValueTx;

    /// <summary>このボタンが押せない状態のときはtrue</summary>
    private bool isLock;

    // Use this for initialization
    void Start()
    {
        self = gameObject.GetComponent<Button>();
    }

    void Update()
    {
        // The button is pressable only if all hold: not locked, below max level, capital at least
        // the cost, and for item 12 only when CheckIsBuyWorld is true.
        if (isLock)
        {
            self.interactable = false;
        }
        else if (itemLevel < ItemManager.NORMAL_ITEM_MAX_LEVEL[ID])
        {
            if (IncremeterManager.Instance.capital >= cost)
            {
                if (ID == 12 && DataManager.CheckIsBuyWorld() == false)
                {
                    self.interactable = false;
                }
                else
                {
                    self.interactable = true;
                }
            }
            else
            {
                self.interactable = false;
            }
        }
        else
        {
            self.interactable = false;
        }
    }


    /// <summary>
    /// ボタンを更新する
    /// </summary>
    public void UpdateBtn(int id, bool _isLock)
    {
        ID = id;
        //ボタンを押せるかどうか
        this.isLock = _isLock;
        // A locked slot shows square icon 22 instead of the item's own icon.
        Icon.sprite = AchieveManager.Instance.SquareIcon[(isLock ? 22 : ID)];
        ItemNameTx.text = isLock ? "未だ選択できません" : ItemManager.NORMAL_ITEM_NAME[ID];
        this.itemLevel = DataManager.GetNormalItemLevel(ID);
        ItemLvTx.text = itemLevel.ToString() + ItemManager.NORMAL_ITEM_UNIT[ID];
        // This is checked before the lock, so a maxed item shows the max-level texts even when
        // locked. It also returns before the cost is updated, so the stored cost keeps its last
        // value.
        if (itemLevel == ItemManager.NORMAL_ITEM_MAX_LEVEL[ID])
        {
            // self is still null if UpdateBtn runs before Start.
            if (this.self != null)
            {
                this.self.interactable = false;
            }

            ItemCostTx.text = "これ以上投資できません！";
            ItemValueTx.text = "-----";
            return;
        }

        // The cost is computed for locked items too, though it is shown only when unlocked.
        this.cost = DataManager.GetItemCostByLevel(ID, itemLevel);

        if (isLock)
        {
            ItemCostTx.text = "-----";
            ItemValueTx.text = "-----";
            return;
        }

        ItemCostTx.text =  ItemManager.GetItemCostString(ID, cost);
        ItemValueTx.text = ItemManager.GetItemValueString(ID, DataManager.GetItemIncomeByLevel(ID, itemLevel));
        if (ID == 12)
        {
            // Only item 12's cost text is set to font size 20.
            ItemCostTx.fontSize = 20;
        }
    }


    /// <summary>
    /// ボタンをクリックした時のイベント
    /// </summary>

    public void ClickSelf()
    {
        if (itemLevel != 0 && ID != 12)
        {
            IncremeterManager.Instance.UpdataItemLevel(ID, cost);
            GameManager.Instance.UpdateUI();
            // Reloads the level and cost after the upgrade, so the next click uses the new price.
            UpdateBtn(ID, isLock);
        }
        else
        {
            SingletonMonoBehaviour<NormalItemView>.Instance.CloseScrollView();
            PopUpManager.Instance.PopBuyItemFirstPopUp(ID, cost);
            SoundManager.SeDecide();
        }
    }
}
