/*
 * Shows one medal cell in an achievement list. SetId records the index and the save key. If the
 * key is saved as earned, it shows the square icon and the ribbon text when there is any.
 * Otherwise it hides the ribbon and disables the Button, so Click cannot open the achievement
 * pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementMedal : MonoBehaviour
{

    /// <summary>実績の番号</summary>
    private int ID;

    /// <summary>ローカルセーブで獲得したかどうか</summary>
    private string Key;

    /// <summary>メダルのアイコン</summary>
    public Image Icon;

    /// <summary>リボン</summary>
    public GameObject Ribon;

    public Text RibonTx;

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// 実績番号をセットする
    /// </summary>
    public void SetId(int _ID,string _key)
    {
        ID = _ID;
        Key = _key;

        if (DataManager.GetIsAcievementLocal(Key))
        {
            Icon.sprite = AchieveManager.Instance.SquareIcon[AchieveManager.GetIconIndexByAchievementIndex(ID)];

            var ribonMessage = AchieveManager.GetRibonMessageByAchievementIndex(ID);
            // An empty ribbon message hides the ribbon instead of showing a blank one.
            if (ribonMessage == "")
            {
                Ribon.SetActive(false);
            }
            else
            {
                RibonTx.text = ribonMessage;
            }
        }
        else
        {
            Ribon.SetActive(false);
            // Only the Button component is disabled. The GameObject stays visible with whatever
            // icon it already had.
            GetComponent<Button>().enabled = false;
        }

    }

    /// <summary>
    /// クリックした時のイベント
    /// </summary>
    public void Click()
    {        
        Debug.Log(ID + "/" + Key);
        PopUpManager.Instance.PopAchievePopUp(ID);
        SoundManager.SeDecide();
    }
}
