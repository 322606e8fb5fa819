/*
 * Reveals a boost result. SetUp works out the whole percent and prepares the title, icon and
 * texts, and Update runs a timed reveal. Until 2.5 seconds the message shows a random percent each
 * frame. At 2 seconds the bike tween starts, and at 2.5 seconds the real value and percent appear
 * with applause. ClickOK closes at once after 3 seconds, or else schedules a close one second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
public class GachaPopUpDialog : DefaultPopUpDialog
{

    public Text Title;

    public Image Icon;

    public Text Decription;

    /// <summary>内容を書くテキスト</summary>
    public Text Value;

    public EasyTween BikeTween;

    /// <summary>経過した時間</summary>
    private float timeElapsed;

    /// <summary>アニメーションが開始したかどうか</summary>
    private bool isStartAnimation;

    /// <summary>アニメーションが終了したかどうか</summary>
    private bool isEndAnimation;

    /// <summary>増加率(%)</summary>
    private int per;

    private string valueString;

    // Use this for initialization
    void Start()
    {
        this.timeElapsed = 0f;
        this.isStartAnimation = false;
        this.isEndAnimation = false;
        // The normal item scroll view is closed as soon as the dialog starts.
        SingletonMonoBehaviour<NormalItemView>.Instance.CloseScrollView();
    }

    // Update is called once per frame
    void Update()
    {
        this.timeElapsed += Time.deltaTime;
        // This check comes before the 2-second one. If the time jumps past 2.5 seconds, as when
        // ClickOK sets it to 3, the result shows first and the bike tween starts on the next
        // frame.
        if (this.timeElapsed >= 2.5f && !this.isEndAnimation)
        {
            this.isEndAnimation = true;
            this.Value.text = valueString;
            this.SetText(per + "%");
            SoundManager.SeApplause();

        }
        else if (this.timeElapsed >= 2.0f && !this.isStartAnimation)
        {
            this.isStartAnimation = true;
            this.BikeTween.OpenCloseObjectAnimation();
        }
        if (this.timeElapsed < 2.5f && !this.isEndAnimation)
        {
            // The integer Random.Range excludes its upper bound, so the flicker runs from 100 to
            // 998.
            SetText(Random.Range(100, 999) + "%");
        }
    }

    public void SetUp(SPECIAL_ITEM_INDEX ID, float ratio)
    {
        // Rounds up to a whole percent, e.g. a ratio of 1.234 gives 124; in decimal, so a ratio of
        // 0.3 gives 30 and not the 31 of its float error.
        per = (int)System.Math.Ceiling((decimal)ratio * 100);
        if (ID == SPECIAL_ITEM_INDEX.BOOST_400)
        {
            // Name indexes: 1 for BOOST_400, 2 for BOOST_2000, 3 for anything else.
            Title.text = ItemManager.SPECIAL_ITEM_NAME[1];
            Icon.sprite = AchieveManager.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
            this.Decription.text = "自動売上が増加";
            this.valueString = "72時間、自動売上が" + per + "%増加";
        }
        else if (ID == SPECIAL_ITEM_INDEX.BOOST_2000)
        {
            Title.text = ItemManager.SPECIAL_ITEM_NAME[2];
            Icon.sprite = AchieveManager.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
            this.Decription.text = "自動売上が増加";
            this.valueString = "24時間、自動売上が" + per + "%増加";
        }
        else
        {
            Title.text = ItemManager.SPECIAL_ITEM_NAME[3];
            Icon.sprite = AchieveManager.Instance.LongIcon[ItemManager.GetSpecialIconIndexByID(ID)];
            this.Decription.text = "スリープ時の売上が増加";
            this.valueString = "72時間、スリープ時の自動売上" + per + "%を取得";
        }
        // The value stays blank until Update reaches 2.5 seconds.
        this.Value.text = "";
    }

    public void ClickOK()
    {
        if (this.timeElapsed > 3f)
        {
            this.Close();
        }
        else
        {
            // Moving the clock to 3 makes the result appear on the next frame, and DelayClose
            // closes the dialog one second later. A second tap once more time has passed closes it
            // at once.
            Invoke("DelayClose", 1.0f);
            this.timeElapsed = 3f;
        }
    }

    /// <summary>
    /// Close()
    /// </summary>
    private void DelayClose()
    {
        // Besides the cancel sound from Close, this delayed path also plays the decide sound.
        base.Close();
        SoundManager.SeDecide();
    }
}
