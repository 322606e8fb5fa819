using UnityEngine;
using UnityEngine.UI;

public class DefaultPopUpDialog : MonoBehaviour
{
    /// <summary>ポップアップ内容を書くテキスト</summary>
    public Text message;

    /// <summary>
    /// 初期化処理
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// テキストをセットする
    /// </summary>
    /// <param name="str"></param>
    public void SetText(string str)
    {
        message.text = str;
    }

    /// <summary>
    /// 閉じる際の処理
    /// </summary>
    public virtual void Close()
    {
        // Destroy takes effect at the end of the frame, so the sound and BackScene below still
        // run. Overrides call this to keep that behaviour.
        Destroy(this.gameObject);
        SoundManager.SeCancel();
        AppManager.Instance.BackScene();
    }
}
