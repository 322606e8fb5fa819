/*
 * Kept across screen loads, it initialises data and notifications once, opens screens while
 * keeping a stack of open screen and popup names for analytics, shows video ads and opens
 * Twitter's tweet page with given text.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 起動時に最初に作られ、画面をまたいで残る。データと通知の初期化、画面の切り替えと画面ログ、
/// 動画広告、SNSシェアを受け持つ。
/// </summary>
public class AppManager : SingletonMonoBehaviour<AppManager> {

	public enum SEQUENCE {
		TITLE,
		GAME,
		SETTING,
		ARCHIVE
	}

	public static SEQUENCE sequence;

	public GoogleAnalyticsV4 Google;

	/// <summary>開いている画面とポップアップの名前。一番下が今の画面。</summary>
	private Stack<string> sceneNames = new Stack<string>();

	void Awake() {
		// Only an instance for which CheckInstance returns true is kept and initialises;
		// DataManager.Init runs in Awake, so data is loaded before Start calls into
		// IncremeterManager.
		if (!CheckInstance()) {
			return;
		}
		DontDestroyOnLoad(gameObject);
		DataManager.Init();
		NotificationManager.init();
	}

	void Start() {
		IncremeterManager.Instance.Init();
		//スリープしていた間の売上を精算する
		IncremeterManager.Instance.CountSleepingCapital();
		OpenTitle();
	}

	public void OpenTitle() {
		OpenScene(SEQUENCE.TITLE, "Title");
	}

	public void OpenGame() {
		OpenScene(SEQUENCE.GAME, "Game");
	}

	public void OpenSetting() {
		OpenScene(SEQUENCE.SETTING, "Setting");
	}

	public void OpenArchieve() {
		OpenScene(SEQUENCE.ARCHIVE, "Archive");
	}

	/// <summary>
	/// The name stack is reset so the new screen becomes its only, bottom entry.
	/// </summary>
	private void OpenScene(SEQUENCE next, string sceneName) {
		sequence = next;
		SceneManager.LoadScene(sceneName);
		sceneNames.Clear();
		PopScene(sceneName);
	}

	/// <summary>
	/// 画面やポップアップを開いたときに積んで、ログを送る
	/// </summary>
	public void PopScene(string sceneName) {
		sceneNames.Push(sceneName);
		Google.LogScreen(sceneName);
	}

	/// <summary>
	/// 閉じたときに降ろして、下にある画面のログを送る。今の画面は降ろさない。
	/// </summary>
	public void BackScene() {
		// The bottom entry is never popped, so Peek has something to read once a screen has
		// opened.
		if (sceneNames.Count > 1) {
			sceneNames.Pop();
		}
		Google.LogScreen(sceneNames.Peek());
	}

	public bool IsPreparedAdMovie() {
		return Advertisement.IsReady();
	}

	/// <summary>
	/// 動画を最後まで見たら、GameManager がブーストを始めるように準備する
	/// </summary>
	public void PlayAdMovie() {
		var options = new ShowOptions();
		options.resultCallback = result => {
			// Skipped or failed ads give no boost.
			if (result == ShowResult.Finished) {
				DataManager.ReadyAdBoost();
				IncremeterManager.Instance.isCountedSleepingCapita = true;
			}
		};
		Advertisement.Show(options);
	}

	public void ShareSNS(string text) {
		// EscapeDataString percent-encodes the text so spaces, & and non-ASCII characters survive
		// in the query.
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(text));
	}
}
