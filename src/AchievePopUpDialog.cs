/*
 * Shows one achievement in a pop-up. SetUp stores the index and fills the message, title and icon
 * from AchieveManager tables. ClickShare reuses that stored index to build the text it passes to
 * AppManager.ShareSNS.
 */
using UnityEngine;
using UnityEngine.UI;
public class AchievePopUpDialog : DefaultPopUpDialog
{

    /// <summary>実績ID</summary>
    private int id;

    public Text Title;

    public Image icon;

    // Use this for initialization
    void Start()
    {

    }

	/// <summary>
	/// 初期化処理
	/// </summary>
    public void SetUp(int _id)
    {
        id = _id;
        SetText(AchieveManager.AcieveMessage[id]);
        Title.text = AchieveManager.AcieveTitle[id];
        // The long icon is found through GetIconIndexByAchievementIndex, so the achievement index
        // and the icon index can differ.
        icon.sprite = AchieveManager.Instance.LongIcon[AchieveManager.GetIconIndexByAchievementIndex(id)];
    }

	/// <summary>
	/// クリックしたときの処理
	/// </summary>
    public void ClickShare()
    {
        AppManager.Instance.ShareSNS("「"+AchieveManager.AcieveTitle[id]+"」\n"+AchieveManager.AcieveMessage[id]);
    }
}
