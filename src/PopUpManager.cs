/*
 * Creates the game's modal dialogs from prefabs set in the inspector, and removes them again. Most
 * show methods call RemoveOldDefaultPopUp, instantiate a prefab, rename the instance, configure
 * its dialog component and pass a label to AppManager.Instance.PopScene. Dialogs are found again
 * only by GameObject name, so the names act as shared state: "popUp" holds one general dialog and
 * "wakeupPopUp" holds the wake-up dialog. The wake-up, ad and delayed achievement methods back off
 * when IsAlreadyPopUp finds either name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Resources;


public class PopUpManager : SingletonMonoBehaviour<PopUpManager>    // ポップアップを表示する
{
    public static bool IsConnectingShop = false;


    public GameObject defaultPopUpPrefab;
    public GameObject BuyFirstItemPopUpPrefab;
    public GameObject BuySpecialItemPopUpPrefab;
    public GameObject AdPopUpPrefab;
    public GameObject AdFinishedPopUpPrefab;

    /// <summary>
    /// Set to true only in the no-camera branch of PopWakeUpPopUp. Nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool isWakeUpNoCamera = false;
    public GameObject WakeUpNoCameraPopUpPrefab;
    public GameObject WakeUpWithCameraPopUpPrefab;

    public GameObject BankruptPopUpPrefab;
    public GameObject SaveBankruptPopUpPrefab;

    public GameObject UnionPopUpPrefab;
    public GameObject AchievePopUpPrefab;
    public GameObject GatyaPopUpPrefab;
    public GameObject NotificationPopUpPrefab;
    public GameObject NewWorldPopUpPrefab;
    public GameObject UpdatePopUpPrefab;

    /// <summary>
    /// Every dialog renamed to this is the one replaced by the next call to RemoveOldDefaultPopUp.
    /// </summary>
    private const string DEFAULT_NAME = "popUp";
    private const string WAKEUP_NAME = "wakeupPopUp";

    public void PopDefaultPopUp(string message)
    {
        RemoveOldDefaultPopUp();
        // ポップアップを表示
        var popUp = Instantiate(defaultPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        // メッセージを設定
        var defaultPopUpCom = popUp.GetComponent<DefaultPopUpDialog>();
        defaultPopUpCom.SetText(message);
    }

    public void RemoveOldDefaultPopUp()    // デフォルトの始業のメッセージを削除する
    {
        // GameObject.Find returns only one active match. If several objects carry this name, each
        // call destroys only one of them.
        GameObject oldDefaultMessage = GameObject.Find(DEFAULT_NAME);
        if (oldDefaultMessage != null)
        {
            Destroy(oldDefaultMessage);
        }
        // Also closes the wake-up dialog, so each caller clears both named dialogs.
        RemoveWakeUpPopUp();
    }

    public void PopBuyItemFirstPopUp(int _ID, double _cost)
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(BuyFirstItemPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        var popUpCom = popUp.GetComponent<BuyFirstItemPopUpDialog>();
        popUpCom.SetUp(_ID, _cost);

        // The label carries the ID, so ID 3 gives "InvestPopUp/3".
        AppManager.Instance.PopScene("InvestPopUp/" + _ID);
    }

    public void PopBuySpecialItemPopUp(SPECIAL_ITEM_INDEX _ID)
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(BuySpecialItemPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        var popUpCom = popUp.GetComponent<BuySpecialItemPopUpDialog>();
        popUpCom.SetUp(_ID);

        // Concatenating an enum value appends its member name.
        AppManager.Instance.PopScene("BuyItemPopUp/" + _ID);
    }

    public void PopWakeUpPopUp(ulong sleepingCapital)
    {
        //もうすでにポップアップさせちゃってたら何もしない
        if (IsAlreadyPopUp())
        {
            return;
        }

        GameObject popUp;

        //カメラが有効でなければ
        if (!DataManager.IsActiveCamera())
        {
            isWakeUpNoCamera = true;
            popUp = Instantiate(WakeUpNoCameraPopUpPrefab);
            // Idle income is the capital divided by the sleeping power. For example, capital 10000
            // with power 4 gives a rate of 0.25, shown as "2,500C".
            float idlerate = 1.0f / DataManager.GetSleepingPower();
            popUp.GetComponent<WakeUpPopUpDialog>().SetIdleIncome(String.Format("{0:#,0}", sleepingCapital * idlerate) + "C");
            AppManager.Instance.PopScene("WakeUpPopUpNoCam");
        }
        else
        {
            popUp = Instantiate(WakeUpWithCameraPopUpPrefab);
            AppManager.Instance.PopScene("WakeUpPopUpWithCam");
        }

        popUp.name = WAKEUP_NAME;
        // Both branches show the full capital here. The "#,0" format rounds to a whole number with
        // group separators, so 1234567 becomes "1,234,567C".
        popUp.GetComponent<WakeUpPopUpDialog>().SetText(String.Format("{0:#,0}", sleepingCapital) + "C");
    }

    public void PopGachaPopUp(SPECIAL_ITEM_INDEX ID, float ratio)
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(GatyaPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        var popUpCom = popUp.GetComponent<GachaPopUpDialog>();
        popUpCom.SetUp(ID, ratio);

        AppManager.Instance.PopScene("GachaPopUp/" + ID);
    }

    public void PopNotificationPopUp()
    {
        var popUp = Instantiate(NotificationPopUpPrefab);
        // This dialog does not use the shared name and removes nothing. It can sit next to other
        // dialogs and is ignored by IsAlreadyPopUp.
        popUp.name = "Notification";

        AppManager.Instance.PopScene("NotificationPopUp");
    }

    public void PopAdPopUp()
    {
        if (IsAlreadyPopUp())
        {
            return;
        }
        RemoveOldDefaultPopUp();

        var popUp = Instantiate(AdPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        AppManager.Instance.PopScene("AdPopUp");
    }

    public void PopAdFinishedPopUp()
    {
        RemoveOldDefaultPopUp();

        var popUp = Instantiate(AdFinishedPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        AppManager.Instance.PopScene("AdFinishPopUp");
    }

    public void PopBankruptPopUp()
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(BankruptPopUpPrefab);
        popUp.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("BankruptPopUp");

    }
    public void PopSaveBankruptPopUp()
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(SaveBankruptPopUpPrefab);
        popUp.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("SaveBankruptPopUp");

    }

    public void PopUnionPopUp(bool withAlert)
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(UnionPopUpPrefab);
        popUp.name = DEFAULT_NAME;

        if (withAlert == false)
        {
            // Only the dialog's alert text is hidden. The scene label below also changes with the
            // same flag.
            popUp.GetComponent<UnionPopUpDialog>().HideAlertTex();
        }

        AppManager.Instance.PopScene(withAlert == true ? "UnionPopUpWithAlert" : "UnionPopUp");


    }

    public void PopAchievePopUp(int id)
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(AchievePopUpPrefab);
        popUp.name = DEFAULT_NAME;
        popUp.GetComponent<AchievePopUpDialog>().SetUp(id);

        AppManager.Instance.PopScene("AchievePopUp/" + id);

    }

    public void PopUpdatePopUp(string Version)
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(UpdatePopUpPrefab);
        // Named "update", outside the shared name, so later dialogs do not remove it. A Version of
        // "1.2" gives the label "1.2PopUp".
        popUp.name = "update";

        AppManager.Instance.PopScene(Version + "PopUp");
    }

    public void PopAchievePopUpWithNoCaution(int id)
    {
        // All checks run when the delay ends, not when this is called. If a named dialog or an
        // "ending" object exists at that point, or the sequence is not GAME or ARCHIVE, the
        // achievement dialog is dropped and never retried.
        StartCoroutine(DelayMethod(2.5f, () =>
        {
            if (IsAlreadyPopUp() || GameObject.Find("ending") != null)
            {
                return;
            }
            if (AppManager.sequence == AppManager.SEQUENCE.GAME || AppManager.sequence == AppManager.SEQUENCE.ARCHIVE)
            {
                var popUp = Instantiate(AchievePopUpPrefab);
                SoundManager.SeApplause();
                // "NoCaution" is not a tracked name. RemoveOldDefaultPopUp leaves this dialog in
                // place, and it does not block other dialogs.
                popUp.name = "NoCaution";
                popUp.GetComponent<AchievePopUpDialog>().SetUp(id);

                AppManager.Instance.PopScene("AchievePopUp/" + id);
            }
        }
    ));
    }

    public void PopNewWorldPopUp()
    {
        RemoveOldDefaultPopUp();
        var popUp = Instantiate(NewWorldPopUpPrefab);
        popUp.name = DEFAULT_NAME;
        AppManager.Instance.PopScene("NewWorldPopUp");
    }


    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the action back.
        yield return new WaitForSeconds(waitTime);
        action();
    }

    public void RemoveWakeUpPopUp()
    {
        var wakeupPopUp = GameObject.Find(WAKEUP_NAME);
        if (wakeupPopUp != null)
        {
            var wakeupCom = wakeupPopUp.GetComponent<WakeUpPopUpDialog>();
            // The dialog is closed through its own OK handler rather than Destroy, so whatever
            // that handler does also runs.
            wakeupCom.ClickOK();
        }
    }

    /// <summary>
    /// Returns true when a wake-up dialog or a general dialog exists. Dialogs under any other name
    /// are not counted.
    /// </summary>
    public bool IsAlreadyPopUp()
    {
        var poppedPopUp = GameObject.Find(WAKEUP_NAME);
        if (poppedPopUp != null)
        {
            return true;
        }
        poppedPopUp = GameObject.Find(DEFAULT_NAME);
        if (poppedPopUp != null)
        {
            return true;
        }

        return false;
    }
}
