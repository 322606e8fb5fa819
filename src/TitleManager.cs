/*
 * Title screen: Start plays the game BGM, hides the game center button, and shows the update popup
 * if DataManager allows it for the current version key. The buttons open the game screen or the
 * achievements UI.
 */
using UnityEngine;

public class TitleManager : SingletonMonoBehaviour<TitleManager> {
	public GameObject GameCenterBtn;

	//アップデートがあるときのバージョン番号を書いておく
	string version = "3.0";

	void Start(){
		SoundManager.Instance.onGameBgm ();
		GameCenterBtn.SetActive (false);

		// The key is "v" plus version, for example "v3.0", and the same key is passed to both the
		// check and the popup.
		string updatePop = "v" + version;
		if (DataManager.IsAblePopUpdatePopUp(updatePop)) {
			PopUpManager.Instance.PopUpdatePopUp (updatePop);
		}
	}

	/// <summary>
	/// ゲーム画面に移る
	/// </summary>
	public void GoToGame(){
		AppManager.Instance.OpenGame();
		SoundManager.SeApplause ();
	}

	/// <summary>
	/// GCSのページに飛ぶ
	/// </summary>
	public void GoTOGameCenter(){
		AppManager.Instance.Google.LogScreen ("GameCenter");
		AchieveManager.ShowAchievementsUI();
	}
}
