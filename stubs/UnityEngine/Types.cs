// Stand-in for the Unity engine (see Objects.cs). This file: the engine's static services, value
// types and the components the game uses. There is no renderer, mixer or physics here: a
// component keeps the values it is given, and sound is a source's playing state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Fed by the host: a button is down for the frame after its press, an axis keeps the value
	/// it was held at.
	/// </summary>
	public static class Input {
		internal static HashSet<string> down = new HashSet<string>(), keys = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButtonDown(string buttonName) {
			return down.Contains(buttonName);
		}

		public static float GetAxis(string axisName) {
			return axes.TryGetValue(axisName, out float value) ? value : 0;
		}

		public static bool GetKey(string name) {
			return keys.Contains(name.ToLower());
		}

		public static bool GetKey(KeyCode key) {
			return GetKey(key.ToString());
		}
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// A load takes effect at the end of the frame; the last one asked for wins.
	/// </summary>
	public static class Application {
		public static int loadedLevel {
			get { return Host.level; }
		}

		public static string loadedLevelName {
			get { return Host.scenes[Host.level]; }
		}

		public static void LoadLevel(int index) {
			LoadLevelAsync(index);
		}

		public static void LoadLevel(string name) {
			LoadLevelAsync(name);
		}

		public static AsyncOperation LoadLevelAsync(int index) {
			Host.pending = new AsyncOperation { level = index };
			return Host.pending;
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			return LoadLevelAsync(Array.IndexOf(Host.scenes, name));
		}

		public static void Quit() {
			Host.quit = true;
		}
	}

	/// <summary>
	/// The scene is read at once; it activates at the end of a frame in which
	/// allowSceneActivation is true, and only then isDone is set.
	/// </summary>
	public class AsyncOperation {
		internal int level;
		public bool isDone;
		public float progress = 0.9f;
		public bool allowSceneActivation = true;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return min >= max ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static float value {
			get { return (float)generator.NextDouble(); }
		}
	}

	public static class Mathf {
		public static float Round(float f) {
			return (float)Math.Round(f);
		}

		public static float PingPong(float t, float length) {
			float repeat = t - (float)Math.Floor(t / (length * 2)) * length * 2;
			return length - Math.Abs(repeat - length);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}

	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() {
			return "RGBA(" + string.Join(", ", new[] { r, g, b, a }.Select(v => v.ToString("0.00"))) + ")";
		}
	}

	public struct Color32 {
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings {
		static int level;

		public static int GetQualityLevel() {
			return level;
		}

		public static void SetQualityLevel(int index) {
			level = index;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>
	/// No art ships with the game: every load gives a blank placeholder named after its path.
	/// </summary>
	public static class Resources {
		public static T Load<T>(string path) where T : Object, new() {
			return new T { name = path };
		}
	}

	/// <summary>
	/// Nothing is drawn: labels are kept for the host to show, and a button is true in the
	/// frame in which the host clicked its text.
	/// </summary>
	public static class GUI {
		public static void Label(Rect position, string text) {
			Host.labels.Add(text);
		}

		public static bool Button(Rect position, string text) {
			return Host.GuiButton(text);
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetColor(string property, Color color) {
			colors[property] = color;
		}

		public Color GetColor(string property) {
			return colors.TryGetValue(property, out Color color) ? color : new Color();
		}

		public void SetFloat(string property, float value) {
			floats[property] = value;
		}

		public float GetFloat(string property) {
			return floats.TryGetValue(property, out float value) ? value : 0;
		}

		internal Material Copy() {
			return new Material { name = name, mainTextureOffset = mainTextureOffset, colors = new Dictionary<string, Color>(colors), floats = new Dictionary<string, float>(floats) };
		}
	}

	/// <summary>
	/// Each renderer has its own material instance.
	/// </summary>
	public class Renderer : Component {
		Material instance;

		public Material material {
			get { return instance ?? (instance = new Material { name = name }); }
			set { instance = value; }
		}
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Animator : Behaviour {
		public string lastTrigger;

		public void SetTrigger(string name) {
			lastTrigger = name;
		}
	}

	public class Animation : Behaviour {
	}

	/// <summary>
	/// A source plays its clip, or a one-shot, until it is stopped; clips have no length here.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public AudioClip playing;

		public bool isPlaying {
			get { return playing != null; }
		}

		public void Play() {
			playing = clip;
		}

		public void PlayOneShot(AudioClip clip) {
			playing = clip;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			playing = clip;
		}

		public void Stop() {
			playing = null;
		}
	}

	public class Canvas : Behaviour {
	}

	public class Collider2D : Behaviour {
	}

	public class Collider : Behaviour {
	}

	public class Collision2D {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}
}

namespace UnityEngine.Cloud.Analytics {

	/// <summary>
	/// Stand-in for the analytics service: an event is printed with its data and kept for the
	/// host to read; nothing is sent anywhere.
	/// </summary>
	public static class UnityAnalytics {
		public static List<string> events = new List<string>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			string text = customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value));
			events.Add(text);
			Debug.Log("analytics: " + text);
		}
	}
}
