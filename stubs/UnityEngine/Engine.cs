// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle calls (Awake,
// Start, Update, OnApplicationPause), coroutines and Invoke on game time, deferred Destroy,
// Instantiate and screen loading. Internal: the Player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	internal static class Engine {
		/// <summary>Game time per frame: 1/32 s, exact in binary, so timers add up exactly.</summary>
		internal const float Step = 0.03125f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		/// <summary>What builds each screen that SceneManager.LoadScene may ask for.</summary>
		internal static readonly Dictionary<string, Action> screens = new Dictionary<string, Action>();
		/// <summary>Exceptions that scripts threw; the engine logs them and goes on, as Unity does.</summary>
		internal static readonly List<Exception> errors = new List<Exception>();
		internal static string nextScreen;
		internal static int frames;
		private static bool loading;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeAt;
			public bool endOfFrame;
		}

		private class Call {
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Call> calls = new List<Call>();

		/// <summary>
		/// Game time grows by exactly Step each frame, so waits and Invoke delays count frames,
		/// unlike Unity, where Time.time follows each frame's real duration.
		/// </summary>
		internal static float time {
			get { return frames * Step; }
		}

		internal static void Reset() {
			foreach (var go in roots.ToArray()) {
				Kill(go);
			}
			kept.Clear();
			doomed.Clear();
			routines.Clear();
			calls.Clear();
			errors.Clear();
			nextScreen = null;
			frames = 0;
		}

		/// <summary>
		/// Builds objects as a loaded scene holds them: Awake runs once everything is built and wired.
		/// </summary>
		internal static void Build(Action build) {
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (var go in roots.ToArray()) {
				AwakeTree(go);
			}
		}

		internal static IEnumerable<GameObject> ActiveObjects() {
			var found = new List<GameObject>();
			foreach (var go in roots.ToArray()) {
				Collect(go, found);
			}
			return found;
		}

		private static void Collect(GameObject go, List<GameObject> found) {
			if (!go.activeSelf) {
				return;
			}
			found.Add(go);
			foreach (var child in go.transform.children) {
				Collect(child.gameObject, found);
			}
		}

		private static MethodInfo Method(Type type, string name, Type[] args) {
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
				var m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (m != null) {
					return m;
				}
			}
			return null;
		}

		private static object Send(MonoBehaviour target, string name, params object[] args) {
			var m = Method(target.GetType(), name, Array.ConvertAll(args, a => a.GetType()));
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
				return null;
			}
		}

		/// <summary>A script's exception is logged and kept, and the frame goes on.</summary>
		internal static void Report(Exception e) {
			errors.Add(e);
			Debug.LogError(e);
		}

		internal static void Awake(Component c) {
			var mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken && !loading) {
				mb.awoken = true;
				Send(mb, "Awake");
			}
		}

		internal static void AwakeTree(GameObject go) {
			if (!go.activeSelf || loading) {
				return;
			}
			foreach (var c in go.components.ToArray()) {
				Awake(c);
			}
			foreach (var child in go.transform.children.ToArray()) {
				AwakeTree(child.gameObject);
			}
		}

		private static bool Running(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.InScene;
		}

		private static List<MonoBehaviour> Scripts() {
			var found = new List<MonoBehaviour>();
			foreach (var go in ActiveObjects()) {
				foreach (var c in go.components) {
					var mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && mb.enabled) {
						found.Add(mb);
					}
				}
			}
			return found;
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines and Invoke, then the end of the frame.
		/// True when a screen was loaded at its end.
		/// </summary>
		internal static bool Frame() {
			frames++;
			var scripts = Scripts();
			foreach (var mb in scripts) {
				if (!mb.started && Running(mb)) {
					mb.started = true;
					var routine = Send(mb, "Start") as IEnumerator;
					if (routine != null) {
						StartCoroutine(mb, routine);
					}
				}
			}
			foreach (var mb in scripts) {
				if (mb.started && Running(mb)) {
					Send(mb, "Update");
				}
			}
			foreach (var call in calls.ToArray()) {
				if (call.at <= time) {
					calls.Remove(call);
					if (call.owner) {
						Send(call.owner, call.method);
					}
				}
			}
			Resume(false);
			Resume(true);
			return EndOfFrame();
		}

		internal static void Pause(bool paused) {
			foreach (var mb in Scripts()) {
				Send(mb, "OnApplicationPause", paused);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Advance(new Routine { owner = owner, body = body });
		}

		private static void Advance(Routine routine) {
			try {
				if (!routine.body.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				Report(e);
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
			routine.wakeAt = time + (wait != null ? wait.seconds : Step);
			routines.Add(routine);
		}

		private static void Resume(bool endOfFrame) {
			foreach (var routine in routines.ToArray()) {
				if (routine.endOfFrame != endOfFrame || (!endOfFrame && routine.wakeAt > time)) {
					continue;
				}
				routines.Remove(routine);
				if (routine.owner && routine.owner.gameObject.activeInHierarchy) {
					Advance(routine);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) {
			calls.Add(new Call { owner = owner, method = method, at = time + delay });
		}

		private static bool EndOfFrame() {
			while (doomed.Count > 0) {
				var list = doomed.ToArray();
				doomed.Clear();
				foreach (var o in list) {
					Kill(o);
				}
			}
			if (nextScreen != null) {
				var screen = nextScreen;
				nextScreen = null;
				foreach (var go in roots.ToArray()) {
					if (!kept.Contains(go)) {
						Kill(go);
					}
				}
				Build(screens[screen]);
				return true;
			}
			return false;
		}

		private static void Kill(Object o) {
			if (o.destroyed) {
				return;
			}
			var go = o as GameObject;
			if (go == null) {
				var c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			roots.Remove(go);
			kept.Remove(go);
			MarkDestroyed(go);
		}

		private static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (var c in go.components) {
				c.destroyed = true;
			}
			foreach (var child in go.transform.children) {
				MarkDestroyed(child.gameObject);
			}
		}

		/// <summary>
		/// Copies the object and its children; each component's fields are copied, and references to
		/// objects inside the copied tree point at their copies.
		/// </summary>
		internal static GameObject Clone(GameObject original) {
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, map);
			foreach (var pair in map) {
				var from = pair.Key as Component;
				if (from != null && !(from is Transform)) {
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.prefab = false;
			roots.Add(copy);
			AwakeTree(copy);
			return copy;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name, false);
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components) {
				if (!(c is Transform)) {
					var twin = (Component)Activator.CreateInstance(c.GetType(), true);
					twin.gameObject = copy;
					copy.components.Add(twin);
					map[c] = twin;
				}
			}
			foreach (var child in original.transform.children) {
				Copy(child.gameObject, map).transform.SetParent(copy.transform);
			}
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			var behaviour = from as Behaviour;
			if (behaviour != null) {
				((Behaviour)to).enabled = behaviour.enabled;
			}
			// Copies every field, private and non-serialized ones too, unlike Unity's Instantiate,
			// which copies only serialized fields and leaves the others as a new instance has
			// them.
			for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map) {
			var o = value as Object;
			Object twin;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out twin)) {
				return twin;
			}
			var array = value as Array;
			if (array != null) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			return value;
		}
	}
}
