/*
 * Shown on bankruptcy, and Start reports the bankrupt achievement. ClickRestart clears the
 * bankrupt state, zeroes and saves the capital, then reinitialises the incrementer and refreshes
 * the UI. ClickBuyItem starts purchase 4 instead.
 */
using UnityEngine;

public class BankruptPopUpDialog : DefaultPopUpDialog
{
    // Use this for initialization
    void Start()
    {
        AchieveManager.ReportAchivement(AchivementIndex.bankrupt, 1f);
    }

    public void ClickRestart()
    {
        Close();
        // The capital is logged before SetCapital(0), so the event carries the value at the moment
        // of bankruptcy.
        AppManager.Instance.Google.LogEvent("BankruptDialog", "Bankrupt", "InGame",
            (long)IncremeterManager.Instance.capital);
        DataManager.ClearBankrupt();
        DataManager.SetCapital(0);
        DataManager.SaveData();
        IncremeterManager.Instance.Init();
        GameManager.Instance.UpdateUI();
    }

    public void ClickBuyItem()
    {
        SoundManager.SeDecide();
        AppPurchaseManager.Instance.BuyItem(4);
        
        AppManager.Instance.Google.LogEvent(
            "BankruptDialog", "SelectItem",
            "InGame", (long)IncremeterManager.Instance.capital);
    }
}
