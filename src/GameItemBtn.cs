/*
 * Shows one entry in the linked game list. SetUp fills the icon, name and description from
 * CharisoLinkManager tables by index and swaps the price icon for paid entries. Click opens the
 * entry's link and logs the URL as a screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItemBtn : MonoBehaviour
{
    private int Id;

    public Text Title;

    public Text Description;

    public Image Icon;

    public Image PriceIcon;

    public Sprite FeeGame;
    // Use this for initialization
    void Start()
    {

    }


    public void SetUp(int Index)
    {
        Id = Index;
        Icon.sprite = CharisoLinkManager.Instance.Icons[Id];
        Title.text = CharisoLinkManager.NAME[Id];
        Description.text = CharisoLinkManager.DESCRIPTION[Id];
        // Free entries keep the price sprite set on the prefab.
        if (!CharisoLinkManager.IS_FREE[Id])
        {
            this.PriceIcon.sprite = FeeGame;
        }
    }

    public void Click()
    {
        SoundManager.SeDecide();
        string url = CharisoLinkManager.GetLink(Id);
        Application.OpenURL(url);
        AppManager.Instance.Google.LogScreen(url);
    }
}
