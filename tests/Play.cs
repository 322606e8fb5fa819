// Helper for the tests: plays the game through the player on fresh PlayerPrefs and returns what
// the commands print. Tests share the engine's static state, so they run one at a time.
using System;
using System.IO;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	private static string prefsFile;

	/// <summary>Empty PlayerPrefs and a new device; set what a test needs before Boot.</summary>
	public static void Fresh() {
		prefsFile = Path.GetTempFileName();
		PlayerPrefs.Load(prefsFile);
		GameManager.isAfterEnding = false;
		AdPopUpDialog.InGameMovieCount = 0;
		Store.answersPaid = false;
		AndroidNotifications.scheduled.Clear();
		UnityEngine.Random.source = new System.Random(7);
	}

	public static string Boot() {
		return Printed(Player.Boot);
	}

	/// <summary>Fresh PlayerPrefs, then the title, its update notice closed, then the game screen.</summary>
	public static string Game(Action before = null) {
		Fresh();
		if (before != null) {
			before();
		}
		DataManager.IsAblePopUpdatePopUp("v3.0");
		Boot();
		return Do("press TitleManager GoToGame");
	}

	/// <summary>Quits, reads the saved PlayerPrefs again, as a new start of the app does, and boots.</summary>
	public static string Restart() {
		return Printed(() => {
			Player.Quit();
			PlayerPrefs.Load(prefsFile);
			Player.Boot();
		});
	}

	public static string Do(params string[] lines) {
		return Printed(() => {
			foreach (var line in lines) {
				Player.Run(line);
			}
		});
	}

	private static string Printed(Action action) {
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		Assert.Empty(Engine.errors);
		return output.ToString();
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public static string Text(string name) {
		return Find(name).GetComponent<Text>().text;
	}

	/// <summary>The text of the child named part under the first active object named row.</summary>
	public static string Text(string row, string part) {
		return Find(row).transform.FindChild(part).GetComponent<Text>().text;
	}

	public static int Count(string name) {
		return Engine.ActiveObjects().Count(go => go.name == name);
	}

	public static bool CanPress(string name) {
		var button = Find(name).GetComponent<Button>();
		return button.enabled && button.interactable;
	}

	/// <summary>Moves the stored sleep time back, as time away on the device clock would.</summary>
	public static void SleptFor(TimeSpan away) {
		PlayerPrefs.SetString("appIntoSleepTime", (DateTime.Now - away).Ticks.ToString());
	}

	public static void SetLevel(int item, int level) {
		PlayerPrefs.SetInt("normalItemLevel_" + item, level);
	}
}
