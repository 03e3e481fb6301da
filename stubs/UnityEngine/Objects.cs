// Stand-in for the Unity engine, which cannot be had here: not Unity, only the types and members
// that the game's scripts, the example and the tests call, each doing what the engine does for
// that call. This file: the object model (objects, components, transforms, behaviours).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// As in the engine, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		public override bool Equals(object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		/// <summary>
		/// Clones the object's hierarchy with its components; references inside the clone point
		/// at the clone's own parts. A live copy gets Awake at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = Copy((GameObject)original, null, map);
			clone.transform.position = position;
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(c);
						if (value is Material m) {
							f.SetValue(c, m.Copy());
						} else if (value is Object o && map.TryGetValue(o, out Object mapped)) {
							f.SetValue(c, mapped);
						}
					}
				}
			}
			if (!Host.building) {
				Host.Activate(clone);
			}
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var clone = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			clone.tag = original.tag;
			clone.layer = original.layer;
			clone.active = original.active;
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				var copy = (Component)c.MemberwiseClone();
				copy.awake = false;
				if (copy is MonoBehaviour mb) {
					mb.started = false;
				}
				clone.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform) {
				Copy(child.gameObject, clone.transform, map);
			}
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool persistent;

		public GameObject(string name) {
			this.name = name;
			Attach(new Transform());
			Host.Created(this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sends Awake (first time), OnEnable and OnDisable to the objects whose state changes.
		/// </summary>
		public void SetActive(bool value) {
			List<GameObject> was = Subtree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (Host.building || (was.Count > 0) == activeInHierarchy) {
				return;
			}
			if (value) {
				Host.Activate(this);
			} else {
				foreach (Behaviour b in was.SelectMany(go => go.components.OfType<Behaviour>().ToList())) {
					if (b.awake && b.enabled) {
						Host.Send(b, "OnDisable");
					}
				}
			}
		}

		internal IEnumerable<GameObject> Subtree() {
			yield return this;
			foreach (Transform child in transform) {
				foreach (GameObject go in child.gameObject.Subtree()) {
					yield return go;
				}
			}
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (!Host.building && activeInHierarchy && Host.objects.Contains(this)) {
				Host.Wake(c);
			}
			return c;
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			if (c is Transform t) {
				transform = t;
			}
			components.Add(c);
		}

		/// <summary>
		/// Active objects of the loaded scenes only.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate(float x, float y, float z) {
			eulerAngles = eulerAngles + new Vector3(x, y, z);
		}

		public void Translate(Vector3 translation) {
			localPosition = localPosition + translation;
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					if (awake && gameObject.activeInHierarchy) {
						Host.Send(this, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}

		public bool isActiveAndEnabled {
			get { return isEnabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield at once; it then goes on each frame while the
		/// object is active.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Host.StartCoroutine(this, routine);
		}

		/// <summary>
		/// Starts the coroutine method of that name with its one argument, as the one that
		/// StopCoroutine(methodName) stops.
		/// </summary>
		public void StartCoroutine(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, new[] { value }), methodName);
		}

		/// <summary>
		/// Stops only coroutines that were started by this name.
		/// </summary>
		public void StopCoroutine(string methodName) {
			Host.StopCoroutine(this, methodName);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}
}
