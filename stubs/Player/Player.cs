// The player: does the Unity editor's and engine's part for the game's scripts. It builds the
// objects that each screen's scripts need, as the scenes and prefabs would hold them (plain objects,
// blank sprites), wires the scripts' fields as the inspector would, runs frames and reads commands
// from standard input:
//   press NAME METHOD   calls METHOD on the active object NAME (NAME#2: the second of that name),
//                       refused while its Button is disabled or not interactable
//   wait SECONDS        runs frames of game time
//   show                prints every active object that shows something, with its path
//   pause / resume      the app goes to the background / comes back
//   quit                pauses and ends; so does the end of the input
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player {

	private static readonly Assembly game = typeof(AppManager).Assembly;

	public static void Main() {
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) {
		}
		Quit();
	}

	/// <summary>Builds the kept managers and runs the first frames, which open the title.</summary>
	public static void Boot() {
		Engine.Reset();
		Engine.screens["Title"] = BuildTitle;
		Engine.screens["Game"] = BuildGame;
		Engine.screens["Setting"] = () => Script<SettingManager>(null, "SettingManager");
		Engine.screens["Archive"] = BuildArchive;
		Engine.Build(BuildManagers);
		Frames(2);
	}

	/// <summary>Runs one command line; false once it was quit.</summary>
	public static bool Run(string line) {
		var word = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#")) {
			return true;
		}
		double seconds;
		if (word[0] == "press" && word.Length == 3) {
			Press(word[1], word[2]);
		} else if (word[0] == "wait" && word.Length == 2 && double.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Frames((int)Math.Round(seconds / Engine.Step));
		} else if (word[0] == "show") {
			Show();
		} else if (word[0] == "pause" || word[0] == "resume") {
			Engine.Pause(word[0] == "pause");
			Frames(1);
		} else if (word[0] == "quit") {
			return false;
		} else {
			Console.WriteLine("commands: press NAME METHOD, wait SECONDS, show, pause, resume, quit");
		}
		return true;
	}

	/// <summary>The app is closed: it goes to the background first, and what it holds is saved.</summary>
	public static void Quit() {
		Engine.Pause(true);
		PlayerPrefs.Save();
	}

	private static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	private static void Press(string target, string method) {
		var name = target.Split('#');
		int nth = name.Length > 1 ? int.Parse(name[1]) : 1;
		var found = Engine.ActiveObjects().Where(go => go.name == name[0]).Skip(nth - 1).FirstOrDefault();
		if (found == null) {
			Console.WriteLine("no active object " + target);
			return;
		}
		var button = found.GetComponent<Button>();
		if (button != null && !(button.enabled && button.interactable)) {
			Console.WriteLine("refused: " + target + " cannot be pressed");
			return;
		}
		foreach (var c in found.components) {
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (m != null) {
				try {
					m.Invoke(c, null);
				} catch (TargetInvocationException e) {
					Engine.Report(e.InnerException);
				}
				// A screen that the press loaded gets its first frame too, so that it shows itself.
				if (Engine.Frame()) {
					Frames(1);
				}
				return;
			}
		}
		Console.WriteLine("no method " + method + " on " + target);
	}

	/// <summary>Each active object's path with its Text, its Image's sprite, its Button, its tween and its scripts.</summary>
	private static void Show() {
		foreach (var go in Engine.ActiveObjects()) {
			var parts = new List<string> { PathOf(go.transform) };
			foreach (var c in go.components) {
				var text = c as Text;
				var image = c as Image;
				var button = c as Button;
				var tween = c as EasyTween;
				if (text != null) {
					parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"" + (text.color.Equals(Color.black) ? "" : " " + text.color));
				} else if (image != null) {
					parts.Add("<" + (image.sprite == null ? "" : image.sprite.name) + ">");
				} else if (button != null) {
					parts.Add(button.enabled && button.interactable ? "[can press]" : "[cannot press]");
				} else if (tween != null) {
					parts.Add(tween.open ? "(open)" : "(closed)");
				} else if (c.GetType().Assembly == game) {
					parts.Add("{" + c.GetType().Name + "}");
				}
			}
			Console.WriteLine(string.Join(" ", parts));
		}
	}

	private static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	private static GameObject Child(GameObject parent, string name) {
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	/// <summary>An object in the scene holding the script, under parent or as a root.</summary>
	private static T Script<T>(GameObject parent, string name) where T : Component {
		var go = parent == null ? new GameObject(name) : Child(parent, name);
		var script = go.AddComponent<T>();
		Wire(script);
		return script;
	}

	/// <summary>A template outside the scene holding the given components.</summary>
	private static GameObject Prefab(string name, params Type[] types) {
		var go = new GameObject(name, false);
		foreach (var type in types) {
			Wire(go.AddComponent(type));
		}
		return go;
	}

	private static Sprite[] Sprites(string name, int count) {
		return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
	}

	/// <summary>
	/// As the inspector would: each empty public or [SerializeField] field of a game script gets a
	/// child object named after the field, holding the field's component; a GameObject field gets a
	/// plain child, a Sprite field a blank sprite. Fields already set are left as they are.
	/// </summary>
	private static void Wire(Component script) {
		if (script.GetType().Assembly != game) {
			return;
		}
		for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || !ReferenceEquals(field.GetValue(script), null)) {
					continue;
				}
				var kind = field.FieldType;
				if (kind == typeof(GameObject)) {
					field.SetValue(script, Child(script.gameObject, field.Name));
				} else if (kind == typeof(Sprite)) {
					field.SetValue(script, new Sprite(field.Name));
				} else if (typeof(Component).IsAssignableFrom(kind)) {
					var holder = Child(script.gameObject, field.Name);
					if (kind == typeof(Button)) {
						holder.AddComponent<Image>();
					}
					var component = holder.AddComponent(kind);
					Wire(component);
					field.SetValue(script, component);
				}
			}
		}
	}

	private static void BuildManagers() {
		var app = Script<AppManager>(null, "AppManager").gameObject;
		var sound = Script<SoundManager>(app, "SoundManager");
		typeof(SoundManager).GetField("_seClips", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(sound, Enum.GetNames(typeof(SeDataIndex)).Select(n => new AudioClip(n)).ToArray());
		var popUps = Child(app, "PopUpManager").AddComponent<PopUpManager>();
		var dialogs = new Dictionary<string, Type> {
			{ "BuyFirstItemPopUpPrefab", typeof(BuyFirstItemPopUpDialog) },
			{ "BuySpecialItemPopUpPrefab", typeof(BuySpecialItemPopUpDialog) },
			{ "AdPopUpPrefab", typeof(AdPopUpDialog) },
			{ "WakeUpNoCameraPopUpPrefab", typeof(WakeUpPopUpDialog) },
			{ "WakeUpWithCameraPopUpPrefab", typeof(WakeUpPopUpDialog) },
			{ "BankruptPopUpPrefab", typeof(BankruptPopUpDialog) },
			{ "UnionPopUpPrefab", typeof(UnionPopUpDialog) },
			{ "AchievePopUpPrefab", typeof(AchievePopUpDialog) },
			{ "GatyaPopUpPrefab", typeof(GachaPopUpDialog) },
			{ "NotificationPopUpPrefab", typeof(NotificationPopUpDialog) },
		};
		foreach (var field in typeof(PopUpManager).GetFields().Where(f => f.FieldType == typeof(GameObject))) {
			Type dialog;
			var prefab = Prefab(field.Name, dialogs.TryGetValue(field.Name, out dialog) ? dialog : typeof(DefaultPopUpDialog));
			if (dialog == null) {
				// The dialog's own words are in its art, which is not here: its name stands in for them.
				prefab.GetComponent<DefaultPopUpDialog>().message.text = field.Name;
			}
			field.SetValue(popUps, prefab);
		}
		Wire(popUps);
		Script<IncremeterManager>(app, "IncremeterManager");
		var achieve = Script<AchieveManager>(app, "AchieveManager");
		achieve.SquareIcon = Sprites("SquareIcon", 24);
		achieve.LongIcon = Sprites("LongIcon", 24);
		Script<AppPurchaseManager>(app, "AppPurchaseManager");
		Script<CharisoLinkManager>(app, "CharisoLinkManager").Icons = Sprites("Icon", CharisoLinkManager.ITEM_SUM);
	}

	private static void BuildTitle() {
		Script<TitleManager>(null, "TitleManager");
		var list = new GameObject("GameListView").AddComponent<GameListView>();
		list.GameBtnPrefab = Prefab("GameBtnPrefab", typeof(GameItemBtn));
		Wire(list);
	}

	private static void BuildArchive() {
		var archive = new GameObject("ArchiveManager").AddComponent<ArchiveManager>();
		archive.ArchievementMedalPrefab = Prefab("ArchievementMedalPrefab", typeof(AchievementMedal), typeof(Button));
		Wire(archive);
	}

	private static void BuildGame() {
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.CoinPrefab = Prefab("CoinPrefab", typeof(CoinDeleter), typeof(ParticleSystem));
		manager.SmokePrefab = Prefab("SmokePrefab", typeof(SmokeDeleter));
		manager.TapTextPrefab = Prefab("TapTextPrefab", typeof(TapTextDeleter), typeof(Text), typeof(EasyTween));
		manager.WalkerPrefab = Prefab("WalkerPrefab", typeof(WalkerControler));
		manager.BikePrefab = Prefab("BikePrefab", typeof(WalkerControler));
		manager.Cars = new[] { Prefab("Car0", typeof(CarController)), Prefab("Car1", typeof(CarController)) };
		manager.NewBikerPrefab = Prefab("NewBikerPrefab", typeof(NewBikerController));
		manager.BatchPrefab = Prefab("BatchPrefab", typeof(Image));
		Child(manager.BatchPrefab, "Text").AddComponent<Text>();
		manager.EndingPrefab = Prefab("EndingPrefab", typeof(Ending));
		manager.Default = new GameObject("Default");
		manager.Rival = new GameObject("Rival");
		var buildings = new GameObject("Buildings");
		for (int i = 0; i < manager.Buildings.Length; i++) {
			manager.Buildings[i] = Child(buildings, "Building" + i);
			manager.Buildings[i].SetActive(false);
		}
		Wire(manager);

		var view = new GameObject("NormalItemView").AddComponent<NormalItemView>();
		view.NormalItemNodePrefab = Prefab("NormalItemNodePrefab", typeof(NormalItemBtn), typeof(Button));
		view.SpecialItemNodePrefab = Prefab("SpecialItemNodePrefab", typeof(SpecialItemBtn), typeof(Button));
		Wire(view);

		var sky = new GameObject("Sky").AddComponent<SkyController>();
		sky.Clouds = new[] { Prefab("Cloud0", typeof(CloudController)), Prefab("Cloud1", typeof(CloudController)) };
		Wire(sky);
		new GameObject("Hand");
		new GameObject("Rocket").AddComponent<EasyTween>();
	}
}
