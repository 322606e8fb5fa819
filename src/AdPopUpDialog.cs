/*
 * Offers a rewarded ad. ClickStartAd closes the dialog, counts the view, plays the movie and
 * reports the watch_movie achievement. Close logs a cancel instead, and both analytics events
 * carry the running count.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdPopUpDialog : DefaultPopUpDialog
{

    /// <summary>
    /// Static, so the count carries over between dialog instances. Cancels do not increase it.
    /// </summary>
    public static int InGameMovieCount = 0;

    // Use this for initialization
    void Start()
    {
        SoundManager.SeApplause();

    }

    /// <summary>
    /// 動画をスタートさせる
    /// </summary>
    public void ClickStartAd()
    {
        // Calls base.Close directly so that the override's "Cancel" event is not logged for a
        // watched ad.
        base.Close();
        InGameMovieCount++;
        AppManager.Instance.PlayAdMovie();
        AchieveManager.ReportAchivement(AchivementIndex.watch_movie, 1f);

        AppManager.Instance.Google.LogEvent("RewardAd", "WatchMovie", "InGame", InGameMovieCount);
    }

    /// <summary>
    /// クリック時
    /// </summary>
    public override void Close()
    {
        AppManager.Instance.Google.LogEvent("RewardAd", "Cancel", "InGame", InGameMovieCount);
        base.Close();
  
    }
}
