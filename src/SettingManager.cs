/*
 * Settings screen: each button shows an on or off sprite that mirrors the current state in
 * SoundManager or DataManager. Every toggle handler flips its setting, redraws all the sprites
 * through UpdateUI, and logs an analytics event carrying the new state. Both back handlers save
 * data before switching screens. Start hides the restore button.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingManager : MonoBehaviour {

	public Sprite OnSprite;
	public Sprite OffSprite;


	public Button BgmBtn;
	public Button SeBtn;
	public Button NotiBtn;
	public Button RestoreBtn;

	void Start(){
		UpdateUI ();
		RestoreBtn.gameObject.SetActive(false);

	}

	/// <summary>
	/// on off に応じて画像を変える
	/// </summary>
	/// <returns>The sprite by bool.</returns>
	/// <param name="bo">If set to <c>true</c> bo.</param>
	private Sprite getSpriteByBool(bool bo){
		if (bo) {
			return OnSprite;
		} else {
			return OffSprite;
		}
	}

	/// <summary>
	/// 更新時、初期化時に呼ばれる
	/// </summary>
	private void UpdateUI(){
		BgmBtn.image.sprite = getSpriteByBool (SoundManager.EnableBgm);
		SeBtn.image.sprite = getSpriteByBool (SoundManager.EnableSe);
		NotiBtn.image.sprite = getSpriteByBool (DataManager.LoadNotificationEnabled ());

	}

	/// <summary>
	/// BGMボタンを押したときに行われる
	/// </summary>
	public void ClickBgmButton(){
		SoundManager.SeDecide ();
		bool isEnabled = SoundManager.Instance.toggleBGM ();
		UpdateUI ();
		AppManager.Instance.Google.LogEvent ("Sound", isEnabled ? "On BGM" : "Off BGM", "BGM");
	}

	/// <summary>
	/// SEボタンを押したときに行われる
	/// </summary>
	public void ClickSeButton(){
		// Sound effects are toggled before the decide sound plays, so the click is played under
		// the new setting.
		bool isEnabled = SoundManager.Instance.toggleSE ();
		UpdateUI ();
		SoundManager.SeDecide ();
		AppManager.Instance.Google.LogEvent ("Sound", isEnabled ? "On SE" : "Off SE", "SE");
	}

	/// <summary>
	/// アイテムが作られたことのお知らせが来るかどうか
	/// </summary>
	public void ClickNotificationButton(){
		SoundManager.SeDecide ();
		bool nowFlag = DataManager.LoadNotificationEnabled ();
		DataManager.SetNotificationEnabled (!nowFlag);
		UpdateUI ();
		// When notifications end up disabled, all scheduled notifications are cancelled. The
		// logged label uses !nowFlag, which is the new value.
		if (!DataManager.LoadNotificationEnabled ()) {
			NotificationManager.cancelAllNotification ();
		}
		AppManager.Instance.Google.LogEvent ("Notification", !nowFlag ? "On Notification" : "Off Notification", "");
	}

	public void ClickRestoreButton(){
		SoundManager.SeDecide ();
		AppPurchaseManager.Instance.restoreItem ();
	}

	/// <summary>
	/// タイトル画面に戻る時の処理
	/// </summary>
	public void ClickBackTitleButton(){
		// Data is saved before the screen changes, as ClickBackButton also does.
		DataManager.SaveData ();
		AppManager.Instance.OpenTitle ();
		SoundManager.SeDecide ();
	}

	/// <summary>
	/// 設定画面から戻る時の処理
	/// </summary>
	public void ClickBackButton(){
		DataManager.SaveData ();
		AppManager.Instance.OpenGame ();
		SoundManager.SeCancel ();
	}
}
