// Stand-in for the Unity engine's GameObject and Transform: names, active state, components and an
// ordered hierarchy. Positions, scales and rotations are plain values, with no matrix maths.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;
		/// <summary>True for a template outside the scene (a prefab): never found, updated or awoken.</summary>
		internal bool prefab;

		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			prefab = !inScene;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene) {
				Engine.roots.Add(this);
			}
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool InScene {
			get { return !destroyed && !transform.root.gameObject.prefab; }
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			active = value;
			if (value && activeInHierarchy && InScene) {
				Engine.AwakeTree(this);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && InScene) {
				Engine.Awake(c);
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>The first active object in the scene with this name.</summary>
		public static GameObject Find(string name) {
			foreach (var go in Engine.ActiveObjects()) {
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}
	}

	public class Transform : Component, IEnumerable {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		internal Transform root {
			get { return parent == null ? this : parent.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public void SetParent(Transform newParent) {
			if (parent != null) {
				parent.children.Remove(this);
			} else {
				Engine.roots.Remove(gameObject);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			} else if (!gameObject.prefab) {
				Engine.roots.Add(gameObject);
			}
			if (gameObject.activeInHierarchy && gameObject.InScene) {
				Engine.AwakeTree(gameObject);
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>The place among the parent's children; the scripts only order children.</summary>
		public int GetSiblingIndex() {
			return parent.children.IndexOf(this);
		}

		/// <summary>Moves this transform among its siblings; the index is clamped to their range.</summary>
		public void SetSiblingIndex(int index) {
			parent.children.Remove(this);
			parent.children.Insert(Math.Max(0, Math.Min(index, parent.children.Count)), this);
		}

		public Transform FindChild(string name) {
			return children.Find(child => child.name == name);
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}
}
