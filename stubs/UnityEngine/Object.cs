// Stand-in for the Unity engine's base classes (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour): only the members that the game's scripts call. A destroyed object compares equal
// to null and is false as a bool, as in the engine.
using System;
using System.Collections;

namespace UnityEngine {

	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		private static bool Alive(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return Alive(o);
		}

		public override string ToString() {
			return name;
		}

		/// <summary>A deep copy of a GameObject, a root object in the scene named "name(Clone)".</summary>
		public static T Instantiate<T>(T original) where T : Object {
			return (T)(Object)Engine.Clone((GameObject)(Object)original);
		}

		/// <summary>Takes effect at the end of the frame, children with their object.</summary>
		public static void Destroy(Object obj) {
			if (Alive(obj)) {
				Engine.doomed.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add(((GameObject)target).transform.root.gameObject);
		}

		public static Object FindObjectOfType(Type type) {
			foreach (var go in Engine.ActiveObjects()) {
				foreach (var c in go.components) {
					if (type.IsInstanceOfType(c)) {
						return c;
					}
				}
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// Awake, Start, Update and OnApplicationPause are found by reflection and called by Engine.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		/// <summary>Calls the named method after the delay, in game time.</summary>
		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}
	}
}
