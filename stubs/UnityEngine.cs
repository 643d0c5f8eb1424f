// Stand-in for the Unity engine, not Unity itself: the UnityEngine members that src/ calls, doing
// what Unity does with them (shared/host.md), plus Engine, the player loop that example/ drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object counts as false.
		public static implicit operator bool (Object obj) {
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in Engine.objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (c is T found) {
							return found;
						}
					}
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true, kept;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (value == activeSelf) {
				return;
			}
			List<MonoBehaviour> before = Engine.ActiveScripts (this);
			activeSelf = value;
			List<MonoBehaviour> after = Engine.ActiveScripts (this);
			foreach (MonoBehaviour script in before.Except (after)) {
				Engine.Disable (script);
			}
			foreach (MonoBehaviour script in after.Except (before)) {
				Engine.Wake (script);
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			// The component copies the object's name once, at this point. In Unity a component's
			// name is its object's name, so a later rename changes both.
			c.name = name;
			components.Add (c);
			if (c is MonoBehaviour script && activeInHierarchy) {
				Engine.Wake (script);
			}
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children) {
				if (found == null && child.gameObject.activeInHierarchy) {
					found = child.gameObject.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		/// <summary>
		/// Only an exact whole name matches here, whereas Unity also reads a name containing
		/// slashes as a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}

		// Calls the method on every script of this object that has it, as a UI button or trigger does.
		public void SendMessage (string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Engine.Call (script, methodName, value);
			}
			if (!received) {
				Engine.Output ("error: SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field, so moving a parent leaves its children where they are. In Unity, position
		/// is in world space and follows the parent.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		Quaternion rot = Quaternion.Euler (0, 0, 0);
		Vector3 euler;

		public Quaternion rotation {
			get { return rot; }
			set { rot = value; euler = value.ToEuler (); }
		}

		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = value; rot = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>
		/// Searches direct children by exact name only; Unity's Transform.Find also accepts a path
		/// such as a/b.
		/// </summary>
		public Transform Find (string name) {
			return children.FirstOrDefault (child => child.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, body = routine };
			Engine.coroutines.Add (coroutine);
			Engine.Step (coroutine);
			return coroutine;
		}

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Invocation { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal double due;
	}

	class Invocation {
		internal MonoBehaviour owner;
		internal string method;
		internal double due;
		internal float repeat;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
		/// <summary>
		/// Nothing reads allowSceneActivation, so a load completes even when it is false, whereas
		/// Unity holds such a load at progress 0.9.
		/// </summary>
		public bool allowSceneActivation = true;
		public bool isDone;
		public float progress;
		internal string scene;
	}

	public class Collider : Behaviour {
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
	}

	public class Rigidbody : Component {
		public bool isKinematic, freezeRotation;
		/// <summary>
		/// Velocity is only stored here, and nothing moves the object by it, unlike Unity's
		/// physics.
		/// </summary>
		public Vector3 velocity;
	}

	public class AudioSource : Behaviour {
		internal bool playing;

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}

	public class Animator : Behaviour {
		internal Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}
	}

	public class Camera : Behaviour {
	}

	public class LensFlare : Behaviour {
	}

	public class Sprite : Object {
	}

	public class RuntimeAnimatorController : Object {
	}

	public class Event {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () {
			// Trailing zeros are dropped and -0 prints as 0, so the output looks like (10, 0, 5).
			// Unity's Vector3.ToString prints a fixed number of decimals.
			return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2})", Math.Round (x, 2) + 0.0, Math.Round (y, 2) + 0.0, Math.Round (z, 2) + 0.0);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Unity's order: z first, then x, then y, in degrees.
		public static Quaternion Euler (float x, float y, float z) {
			double h = Math.PI / 360;
			Quaternion qx = new Quaternion ((float)Math.Sin (x * h), 0, 0, (float)Math.Cos (x * h));
			Quaternion qy = new Quaternion (0, (float)Math.Sin (y * h), 0, (float)Math.Cos (y * h));
			Quaternion qz = new Quaternion (0, 0, (float)Math.Sin (z * h), (float)Math.Cos (z * h));
			return Multiply (Multiply (qy, qx), qz);
		}

		static Quaternion Multiply (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal Vector3 ToEuler () {
			double ax = Math.Asin (Math.Clamp (-2 * (y * z - w * x), -1, 1));
			double ay = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
			double az = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
			return new Vector3 (Degrees (ax), Degrees (ay), Degrees (az));
		}

		static float Degrees (double radians) {
			double degrees = Math.Round (radians * 180 / Math.PI, 4);
			return (float)(degrees < 0 ? degrees + 360 : degrees);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float length = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = Multiply (Multiply (q, new Quaternion (v.x, v.y, v.z, 0)), new Quaternion (-q.x, -q.y, -q.z, q.w));
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {
		internal static System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out object value) && value is int number ? number : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static void SetFloat (string key, float value) {
			values [key] = value;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}

		public static float GetAxis (string axisName) {
			return axes.TryGetValue (axisName, out float value) ? value : 0;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Output ("log: " + message);
		}
	}

	public static class Application {
		public static int loadedLevel {
			get { return Array.IndexOf (Engine.scenes, Engine.scene); }
		}

		// As in Unity, the scene changes once the current frame has run.
		public static void LoadLevel (string name) {
			Engine.pendingLoad = name;
		}

		public static void LoadLevel (int index) {
			LoadLevel (Engine.scenes [index]);
		}

		public static void OpenURL (string url) {
			Engine.Output ("url: " + url);
		}

		public static void Quit () {
			Engine.quit = true;
			Engine.Output ("quit");
		}
	}

	/// <summary>
	/// The stand-in's player loop: scene loads, frames, Invoke and coroutines. example/ says which
	/// scenes there are and builds each one when it loads.
	/// </summary>
	public static class Engine {
		public static Action<string> Output = Console.WriteLine;
		public static Action<string> BuildScene;
		public static string[] scenes = new string[0];
		public static string scene;
		public static bool quit;
		static bool building;
		internal static string pendingLoad;
		internal static AsyncOperation loading;
		internal static double time;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void Reset () {
			foreach (GameObject go in objects) {
				go.kept = false;
			}
			Unload ();
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1;
			time = 0;
			quit = false;
			scene = null;
		}

		static void Unload () {
			// Every active script of the dropped objects is disabled before any of them is destroyed.
			List<GameObject> dropped = objects.Where (go => !Root (go.transform).gameObject.kept).ToList ();
			// Dropped scripts get OnDisable only; Unity also sends OnDestroy on unload, which no
			// script receives here.
			foreach (MonoBehaviour script in Scripts ().Where (s => dropped.Contains (s.gameObject))) {
				Disable (script);
			}
			foreach (GameObject go in dropped) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			objects.RemoveAll (go => go.destroyed);
			coroutines.RemoveAll (c => c.owner.destroyed);
			invokes.RemoveAll (i => i.owner.destroyed);
			pendingLoad = null;
			loading = null;
		}

		static Transform Root (Transform t) {
			return t.parent == null ? t : Root (t.parent);
		}

		internal static void Disable (MonoBehaviour script) {
			if (script.awoken && script.enabled) {
				Call (script, "OnDisable");
			}
		}

		public static void LoadScene (string name) {
			if (!scenes.Contains (name)) {
				Output ("error: scene " + name + " is not in the build");
				return;
			}
			Unload ();
			scene = name;
			building = true;
			BuildScene (name);
			building = false;
			Output ("scene " + name);
			foreach (MonoBehaviour script in Scripts ()) {
				Wake (script);
			}
			StartScripts ();
		}

		// Every script on an active object, in the order the objects were made.
		internal static List<MonoBehaviour> Scripts () {
			return objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static List<MonoBehaviour> ActiveScripts (GameObject top) {
			return Scripts ().Where (script => Below (script.transform, top.transform)).ToList ();
		}

		static bool Below (Transform t, Transform top) {
			return t == top || (t.parent != null && Below (t.parent, top));
		}

		internal static void Wake (MonoBehaviour script) {
			if (building || script.destroyed) {
				return;
			}
			if (!script.awoken) {
				script.awoken = true;
				Call (script, "Awake");
			}
			if (script.enabled && script.gameObject.activeInHierarchy) {
				Call (script, "OnEnable");
			}
		}

		static void StartScripts () {
			foreach (MonoBehaviour script in Scripts ().Where (s => s.enabled && !s.started && s.awoken)) {
				script.started = true;
				Call (script, "Start");
			}
		}

		/// <summary>
		/// One frame of dt real seconds: Start where due, Update, then Invoke and coroutines on
		/// scaled time, the scene being loaded, and a pending scene change.
		/// </summary>
		public static void Frame (float dt = 0.02f) {
			Time.deltaTime = dt * Time.timeScale;
			StartScripts ();
			foreach (MonoBehaviour script in Scripts ().Where (s => s.enabled && s.started)) {
				if (script.gameObject.activeInHierarchy && !script.destroyed) {
					Call (script, "Update");
				}
			}
			time += Time.deltaTime;
			foreach (Invocation invoke in invokes.Where (i => i.due <= time + 1e-6).ToList ()) {
				if (invoke.repeat > 0) {
					invoke.due += invoke.repeat;
				} else {
					invokes.Remove (invoke);
				}
				if (!invoke.owner.destroyed) {
					Call (invoke.owner, invoke.method);
				}
			}
			foreach (Coroutine coroutine in coroutines.ToList ()) {
				if (!coroutine.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (coroutine);
				} else if (coroutine.due <= time + 1e-6) {
					Step (coroutine);
				}
			}
			if (loading != null) {
				if (loading.progress < 0.9f) {
					// Progress rises by a fixed 0.3 per frame up to 0.9, and the next frame
					// completes the load and changes the scene. In Unity, the time a load takes
					// depends on the scene.
					loading.progress = Math.Min (0.9f, loading.progress + 0.3f);
				} else {
					loading.progress = 1;
					loading.isDone = true;
					pendingLoad = loading.scene;
				}
			}
			Input.keysDown.Clear ();
			Input.axes.Clear ();
			if (pendingLoad != null) {
				LoadScene (pendingLoad);
			}
		}

		internal static void Step (Coroutine coroutine) {
			try {
				if (!coroutine.body.MoveNext ()) {
					coroutines.Remove (coroutine);
					return;
				}
			} catch (Exception e) {
				coroutines.Remove (coroutine);
				Error (e);
				return;
			}
			// Only WaitForSeconds sets a delay. Any other yielded value, such as a nested
			// Coroutine or an AsyncOperation, resumes on the next frame here, whereas Unity waits
			// for it to finish.
			coroutine.due = time + ((coroutine.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		/// <summary>
		/// Calls a script's method by name, private ones too, as Unity's messages do; an exception is
		/// logged and the game goes on. False when the script has no such method.
		/// </summary>
		internal static bool Call (MonoBehaviour script, string name, object value = null) {
			Type type = script.GetType ();
			if (!methods.TryGetValue ((type, name), out MethodInfo method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType) {
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == name);
				}
				methods [(type, name)] = method;
			}
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Error (e.InnerException);
			} catch (ArgumentException e) {
				Error (e);
			}
			return true;
		}

		internal static void Error (Exception e) {
			Output ("error: " + e.GetType ().Name + ": " + e.Message);
		}
	}
}
