/*
 * A sliding panel listing linked games. Start builds one button per Android entry inside Content.
 * Opening and closing replay the same tween, show or hide a close area that catches outside taps,
 * and push or pop the "AppList" scene. isAnimating blocks any new toggle for half a second after
 * each one, and SetTabIndex swaps the sibling order of the tab button and note to match the open
 * state.
 */
using UnityEngine;

public class GameListView : MonoBehaviour
{
    /// <summary>開いているかどうか</summary>
    private bool isOpen;

    /// <summary>
    /// A single tween drives both directions, so opens and closes must alternate. isOpen tracks
    /// which one the next call plays.
    /// </summary>
    public EasyTween Tween;

    /// <summary>アニメーション中かどうか</summary>
    private bool isAnimating;

    public GameObject Btn;

    public GameObject NoteTop;

    /// <summary>ビュー範囲外のクリックを検知するためのもの</summary>
    public GameObject CloseScrollViewArea;

    ///<summary>ゲームボタンのプレハブ</summary>
    public GameObject GameBtnPrefab;

    public GameObject Content;


    // Use this for initialization
    void Start()
    {
        this.isOpen = false;

        CloseScrollViewArea.SetActive(false);

        // The count comes from ANDROID_ITEM_SUM, and nothing here checks the platform.
        for (int i = 0; i<CharisoLinkManager.ANDROID_ITEM_SUM; i++)
        {
            var itemObjct = Instantiate(GameBtnPrefab);
            itemObjct.GetComponent<GameItemBtn>().SetUp(i);
            itemObjct.transform.SetParent(Content.transform);
            // The scale is reset after reparenting because SetParent keeps the world scale by
            // default.
            itemObjct.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    private void CreateList()
    {
        
    }

    /// <summary>
    /// ビューを開く
    /// </summary>
    public void OpenScrollView()
    {
        if (!isOpen && !isAnimating) {
            Tween.OpenCloseObjectAnimation();
            StartAnimation();
            isOpen = true;
            CloseScrollViewArea.SetActive(true);
            // Each open pushes a scene, and the matching close pops it with BackScene.
            AppManager.Instance.PopScene("AppList");
        }
    }

    /// <summary>
    /// ビューを閉じる
    /// </summary>
    public void CloseScrollView()
    {
        if (isOpen && !isAnimating) {
            Tween.OpenCloseObjectAnimation();
            StartAnimation();
            isOpen = false;
            CloseScrollViewArea.SetActive(false);
            AppManager.Instance.BackScene();
        }
        // Runs even when the close was refused, so the sibling order always follows isOpen.
        SetTabIndex();
    }

    /// <summary>
    /// チャリゲームへのボタン
    /// </summary>
    public void ClickChariBtn()
    {
        // A tap during the half-second lock is ignored entirely.
        if (isAnimating) { return; }

        if (!isOpen)
        {
            this.CreateList();
            OpenScrollView();
        }
        else {
            CloseScrollView();
        }
        SetTabIndex();
    }

    /// <summary>
    /// ビューの場所を切り替える
    /// </summary>
    private void SetTabIndex()
    {
        if (!isOpen)
        {
            Btn.transform.SetSiblingIndex(0);
            // When closed the button is at index 0 and the note at 1. When open the two are
            // swapped.
            NoteTop.transform.SetSiblingIndex(1);
        }
        else
        {
            Btn.transform.SetSiblingIndex(1);
            NoteTop.transform.SetSiblingIndex(0);
        }
    }

    /// <summary>
    /// ビュー自体を閉じる
    /// </summary>
    public void ClickCloseBtn()
    {
        this.CloseScrollView();
    }

    /// <summary>
    /// アニメーションをスタートする
    /// </summary>
    public void StartAnimation()
    {
        isAnimating = true;
        // The lock lasts 0.5 seconds through Invoke, however long the tween itself runs.
        Invoke("EndAnimation", 0.5f);
        SoundManager.SeSlide();
    }

    /// <summary>
    /// アニメーションを終了する 
    /// </summary>
    public void EndAnimation()
    {
        isAnimating = false;
    }
}
