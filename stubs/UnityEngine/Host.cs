// Stand-in for the Unity engine (see Objects.cs). This file: the engine's frame loop, scene
// loading and message sending, with the host side that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {

	public static class Host {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public float wakeAt;
			public int frame;
		}

		class Contact {
			public GameObject a, b;
			public bool touching;
		}

		internal static string[] scenes = new string[0];
		static Action<int> builder;
		public static int level = -1;
		public static bool quit;
		public static Selectable selected;
		public static List<string> errors = new List<string>();
		public static List<string> labels = new List<string>();
		static List<GameObject> built = new List<GameObject>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static AsyncOperation pending;
		internal static bool building;
		static string guiClick;
		static float lastVertical;
		static int frame;
		static List<Routine> routines = new List<Routine>();
		static List<Contact> contacts = new List<Contact>();
		static List<GameObject[]> hits = new List<GameObject[]>();
		static HashSet<string> nextDown = new HashSet<string>(), nextKeys = new HashSet<string>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Registers the build list and the builder that makes a scene's objects, then loads
		/// scene 0 on a fresh engine.
		/// </summary>
		public static void Start(string[] buildList, Action<int> sceneBuilder) {
			objects.ToList().ForEach(Kill);
			routines.Clear();
			contacts.Clear();
			hits.Clear();
			destroyQueue.Clear();
			errors.Clear();
			Input.axes.Clear();
			pending = null;
			selected = null;
			quit = false;
			level = -1;
			Time.time = 0;
			Time.timeScale = 1;
			scenes = buildList;
			builder = sceneBuilder;
			Load(0);
		}

		/// <summary>
		/// Keeps a prefab outside every scene: it gets no messages, is never found and
		/// survives loads.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			foreach (GameObject part in go.Subtree()) {
				objects.Remove(part);
			}
			return go;
		}

		public static GameObject Find(string name) {
			return objects.FirstOrDefault(go => go.name == name) ?? objects.FirstOrDefault(go => go.name.StartsWith(name + "("));
		}

		public static IEnumerable<GameObject> Objects() {
			return objects.ToList();
		}

		public static void Press(string button) {
			nextDown.Add(button);
		}

		public static void Hold(string axis, float value) {
			Input.axes[axis] = value;
		}

		public static void Key(string name) {
			nextKeys.Add(name.ToLower());
		}

		/// <summary>
		/// Submit on the current selection: a button's onClick, a toggle's flip.
		/// </summary>
		public static void Submit() {
			if (selected is Button button && button.isActiveAndEnabled) {
				button.onClick.Invoke();
			} else if (selected is Toggle toggle && toggle.isActiveAndEnabled) {
				toggle.isOn = !toggle.isOn;
			}
		}

		public static void Slide(float value) {
			if (selected is Slider slider) {
				slider.value = value;
			}
		}

		public static void Click(string text) {
			guiClick = text;
		}

		/// <summary>
		/// Two objects start to overlap; trigger enter is sent whenever both colliders are on.
		/// </summary>
		public static void Touch(GameObject a, GameObject b) {
			contacts.Add(new Contact { a = a, b = b });
		}

		public static void Leave(GameObject a, GameObject b) {
			foreach (Contact c in contacts.Where(c => c.a == a && c.b == b).ToList()) {
				if (c.touching) {
					Deliver(c.a, c.b, "OnTriggerExit");
				}
				contacts.Remove(c);
			}
		}

		public static void Hit(GameObject a, GameObject b) {
			hits.Add(new[] { a, b });
		}

		internal static void Created(GameObject go) {
			objects.Add(go);
			if (building) {
				built.Add(go);
			}
		}

		/// <summary>
		/// One frame: Start, FixedUpdate and physics (not while time is stopped), Update,
		/// coroutines, OnGUI, then the end of the frame.
		/// </summary>
		public static void Step(float seconds = 1f / 60) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = nextDown;
			Input.keys = nextKeys;
			nextDown = new HashSet<string>();
			nextKeys = new HashSet<string>();
			Navigate();
			foreach (MonoBehaviour mb in Running(false)) {
				mb.started = true;
				Send(mb, "Start");
			}
			if (Time.timeScale != 0) {
				Broadcast("FixedUpdate");
				Physics();
			}
			Broadcast("Update");
			foreach (Routine r in routines.ToList()) {
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if (r.frame < frame && Time.time >= r.wakeAt) {
					Advance(r);
				}
			}
			labels.Clear();
			Broadcast("OnGUI");
			guiClick = null;
			EndOfFrame();
		}

		/// <summary>
		/// The event system moves the selection along its explicit navigation when the stick
		/// is pushed.
		/// </summary>
		static void Navigate() {
			float vertical = Input.GetAxis("Vertical_P1");
			if (vertical != lastVertical && selected != null) {
				Selectable next = vertical == 1 ? selected.selectOnUp : vertical == -1 ? selected.selectOnDown : null;
				next?.Select();
			}
			lastVertical = vertical;
		}

		public static bool GuiButton(string text) {
			labels.Add("[" + text + "]");
			return text == guiClick;
		}

		/// <summary>
		/// Enabled, awake behaviours of active objects; each is checked just before it is
		/// reached, so one that an earlier script disables gets no message.
		/// </summary>
		static IEnumerable<MonoBehaviour> Running(bool started) {
			return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList())
				.Where(mb => mb.enabled && mb.awake && mb.started == started && mb.gameObject.activeInHierarchy);
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour mb in Running(true)) {
				Send(mb, message);
			}
		}

		static void Physics() {
			foreach (GameObject[] pair in hits.ToList()) {
				Deliver(pair[0], pair[1], "OnCollisionEnter");
			}
			hits.Clear();
			contacts.RemoveAll(c => c.a == null || c.b == null);
			foreach (Contact c in contacts.ToList()) {
				bool touching = On(c.a) && On(c.b);
				if (touching && !c.touching) {
					Deliver(c.a, c.b, "OnTriggerEnter");
				}
				c.touching = touching;
			}
		}

		static bool On(GameObject go) {
			Behaviour collider = (Behaviour)go.GetComponent<Collider2D>() ?? go.GetComponent<Collider>();
			return go.activeInHierarchy && (collider == null || collider.enabled);
		}

		/// <summary>
		/// Each side gets the message with the other's collider (a Collision2D for a hit); the
		/// parents of a collider get it too, as a compound collider's body does.
		/// </summary>
		static void Deliver(GameObject a, GameObject b, string message) {
			foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) }) {
				Component collider = (Component)other.GetComponent<Collider2D>() ?? other.GetComponent<Collider>();
				bool flat = collider is Collider2D || message == "OnCollisionEnter";
				object argument = message == "OnCollisionEnter" ? new Collision2D { gameObject = other } : collider;
				for (Transform t = self.transform; t != null; t = t.parent) {
					foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) {
						Send(mb, message + (flat ? "2D" : ""), argument);
					}
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null) {
			var r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Advance(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name) {
			routines.RemoveAll(r => r.owner == owner && r.name == name);
		}

		static void Advance(Routine r) {
			r.frame = frame;
			try {
				if (!r.body.MoveNext()) {
					routines.Remove(r);
				} else {
					r.wakeAt = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
				}
			} catch (Exception e) {
				routines.Remove(r);
				Error(e);
			}
		}

		/// <summary>
		/// Calls the message's method if the component has one; an exception is logged and the
		/// frame goes on, as in the engine.
		/// </summary>
		internal static void Send(Component c, string message, params object[] args) {
			Type type = c.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method)) {
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(type, message)] = method;
			}
			try {
				method?.Invoke(c, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Error(e.InnerException);
			}
		}

		static void Error(Exception e) {
			string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0];
			errors.Add(text);
			Debug.Log(text);
		}

		/// <summary>
		/// Awake (once) and OnEnable for each component of the active part of the hierarchy.
		/// </summary>
		internal static void Activate(GameObject root) {
			foreach (GameObject go in root.Subtree().Where(g => g.activeInHierarchy).ToList()) {
				go.components.ToList().ForEach(Wake);
			}
		}

		internal static void Wake(Component c) {
			if (!c.awake) {
				c.awake = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) {
				Send(c, "OnEnable");
			}
		}

		static void EndOfFrame() {
			Flush();
			if (pending != null && pending.allowSceneActivation) {
				AsyncOperation op = pending;
				pending = null;
				op.isDone = true;
				op.progress = 1;
				Load(op.level);
			}
		}

		static void Flush() {
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj is GameObject go) {
					Kill(go);
				} else if (obj is Component c) {
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
		}

		static void Kill(GameObject root) {
			root.transform.parent = null;
			foreach (GameObject go in root.Subtree().ToList()) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
				objects.Remove(go);
			}
		}

		/// <summary>
		/// Replaces every object not kept by DontDestroyOnLoad with the scene's, wakes them, then
		/// sends OnLevelWasLoaded to every object (not for the first scene).
		/// </summary>
		static void Load(int index) {
			if (index < 0 || index >= scenes.Length) {
				Debug.Log("Level " + index + " couldn't be loaded because it is not in the build list");
				return;
			}
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.persistent).ToList()) {
				Kill(go);
			}
			bool first = level < 0;
			level = index;
			built.Clear();
			building = true;
			builder(index);
			building = false;
			foreach (GameObject go in built.Where(go => go.transform.parent == null && objects.Contains(go)).ToList()) {
				Activate(go);
			}
			if (!first) {
				foreach (GameObject go in objects.Where(go => go.activeInHierarchy).ToList()) {
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) {
						Send(mb, "OnLevelWasLoaded", index);
					}
				}
			}
			Flush();
		}
	}
}
