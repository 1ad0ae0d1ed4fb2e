// Stand-in for the Unity engine: objects, components and their messages, game time, Invoke and coroutines,
// scenes and PlayerPrefs, run for real so that the game's scripts play outside Unity. It holds only the
// members that the scripts call, plus Engine: the host's side, which registers and loads scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy (Object obj)
		{
			// Only a GameObject is ever destroyed here; a component passed in is ignored, whereas
			// Unity removes that component from its object.
			if (obj is GameObject g)
				Engine.doomed.Add (g);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here and any other object fails the cast, whereas
			// Unity's Instantiate also copies a component together with its object.
			return Engine.Clone ((GameObject)original, position, rotation);
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, inScene = true, destroyed;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Turning an object off calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			// While a scene is being built, Awake and OnEnable wait until the build ends, whereas
			// Unity calls them inside AddComponent on an active object.
			if (activeInHierarchy && !Engine.building)
				Engine.Wake (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return transform.Descendants ().SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray ();
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it calls neither OnEnable nor OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
		}

		/// <summary>
		/// Returns nothing here, whereas Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			Engine.Resume (this, Engine.Call (this, methodName, true) as IEnumerator);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return up; }
			set {
				var p = position;
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
				position = p;
			}
		}

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 position {
			// The world position here is the parents' offsets added up; unlike Unity, a parent's
			// rotation and scale neither turn nor stretch a child's position.
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Translate (float x, float y, float z)
		{
			Translate (new Vector3 (x, y, z));
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.AngleAxis (yAngle, Vector3.up) * Quaternion.AngleAxis (xAngle, Vector3.right) * Quaternion.AngleAxis (zAngle, Vector3.forward);
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		internal IEnumerable<Transform> Descendants ()
		{
			return new[] { this }.Concat (children.ToList ().SelectMany (c => c.Descendants ()));
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.level;
		public static string loadedLevelName => Engine.scenes[Engine.level].name;
		public static int levelCount => Engine.scenes.Count;

		public static void LoadLevel (int index)
		{
			if (index >= 0 && index < levelCount)
				Engine.pending = index;
			else
				Debug.LogError ("Scene " + index + " couldn't be loaded");
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Engine.scenes.FindIndex (s => s.name == name));
		}

		public static void Quit ()
		{
			Debug.Log ("Application quit");
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		public static int GetInt (string key)
		{
			return Engine.prefs.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Engine.prefs[key] = value;
		}

		public static bool HasKey (string key)
		{
			return Engine.prefs.ContainsKey (key);
		}

		/// <summary>
		/// Does nothing here: prefs live only in memory for the run, whereas Unity writes them to
		/// storage.
		/// </summary>
		public static void Save ()
		{
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();
		public static Vector3 acceleration;

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}

		// The host's side: the key is down for the next frame.
		public static void Press (KeyCode key)
		{
			down.Add (key);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}

		/// <summary>
		/// Draws nothing here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	// The host's side: scenes, frames and the run's state.
	public static class Engine
	{
		public static float frame = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<string, int> prefs = new Dictionary<string, int> ();
		public static bool quit;
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject> ();
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		internal static int level = -1, pending = -1;
		internal static bool building;
		internal static double time;

		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public float repeat;
		}

		// A new run: no scenes, no objects, no saved prefs, no ad ready.
		public static void Reset ()
		{
			objects.Clear ();
			prefs.Clear ();
			scenes.Clear ();
			timers.Clear ();
			doomed.Clear ();
			contacts.Clear ();
			level = pending = -1;
			quit = AudioListener.pause = false;
			time = 0;
			frame = 0.02f;
			Time.timeScale = 1;
			Input.acceleration = Vector3.zero;
			admob.Admob.instance = null;
			GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
			UnityEngine.Advertisements.Advertisement.ready.Clear ();
		}

		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		// The object and its children leave the scene: a prefab that only Instantiate copies.
		public static GameObject Prefab (GameObject prefab)
		{
			foreach (var t in prefab.transform.Descendants ()) {
				t.gameObject.inScene = false;
				objects.Remove (t.gameObject);
			}
			return prefab;
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / frame) && !quit; i++)
				Step ();
		}

		public static void Step ()
		{
			Time.deltaTime = frame * Time.timeScale;
			time += Time.deltaTime;
			StartAll ();
			Each ("FixedUpdate");
			Physics.Touch ();
			Each ("Update");
			foreach (var t in timers.Where (t => t.due <= time).ToList ()) {
				if (t.repeat > 0)
					t.due += t.repeat;
				else
					timers.Remove (t);
				if (t.routine != null)
					Resume (t.owner, t.routine);
				else
					Call (t.owner, t.method, false);
			}
			Each ("LateUpdate");
			Input.down.Clear ();
			EndFrame ();
		}

		// What waits for the end of the frame: destroyed objects leave, a scene asked for is loaded.
		public static void EndFrame ()
		{
			foreach (var g in doomed) {
				g.transform.parent = null;
				foreach (var t in g.transform.Descendants ())
					Gone (t.gameObject);
			}
			doomed.Clear ();
			timers.RemoveAll (t => t.owner.gameObject.destroyed);
			if (pending < 0)
				return;
			level = pending;
			pending = -1;
			foreach (var g in objects.ToList ())
				Gone (g);
			timers.Clear ();
			contacts.Clear ();
			building = true;
			scenes[level].build ();
			building = false;
			foreach (var g in objects.Where (g => g.transform.parent == null).ToList ())
				Wake (g);
			StartAll ();
		}

		static void Gone (GameObject g)
		{
			g.destroyed = true;
			objects.Remove (g);
			foreach (var b in g.components.OfType<MonoBehaviour> ().Where (b => b.awoken))
				Call (b, "OnDestroy", true);
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		static void StartAll ()
		{
			foreach (var b in Live ())
				if (!b.started && b.enabled) {
					b.started = true;
					Call (b, "Start", true);
				}
		}

		static void Each (string message)
		{
			foreach (var b in Live ())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call (b, message, true);
		}

		internal static void Wake (GameObject g)
		{
			if (!building)
				foreach (var t in g.transform.Descendants ().Where (t => t.gameObject.activeInHierarchy))
					foreach (var c in t.gameObject.components.ToList ())
						Wake (c);
		}

		internal static void Wake (Component c)
		{
			if (c is MonoBehaviour b) {
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake", true);
				}
				if (b.enabled)
					Call (b, "OnEnable", true);
			}
		}

		// A message by name, public or private; one that the script does not have is an error only when invoked.
		internal static object Call (MonoBehaviour b, string name, bool message, params object[] args)
		{
			var m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				if (!message)
					Debug.LogError ("Trying to Invoke method: " + b.GetType ().Name + "." + name + " couldn't be called.");
				return null;
			}
			try {
				return m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
				return null;
			}
		}

		internal static void Send (GameObject g, string message, object arg)
		{
			foreach (var b in g.components.OfType<MonoBehaviour> ().ToList ())
				Call (b, message, true, arg);
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine != null && routine.MoveNext ())
				timers.Add (new Timer { owner = owner, routine = routine, due = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0) });
		}

		// Copies the object with its children and its components' fields; a field that pointed inside the
		// original points at the copy's part.
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object> ();
			bool was = building;
			building = true;
			var copy = Copy (original, null, map);
			foreach (var pair in map.Where (p => p.Key is Component && !(p.Key is Transform)))
				for (var t = pair.Key.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			building = was;
			Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject g, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject (parent == null ? g.name + "(Clone)" : g.name) { tag = g.tag, active = g.active };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.rotation = g.transform.rotation;
			foreach (var c in g.components.Where (c => !(c is Transform))) {
				var n = (Component)Activator.CreateInstance (c.GetType ());
				n.gameObject = copy;
				copy.components.Add (n);
				map[c] = n;
			}
			foreach (var child in g.transform.children)
				Copy (child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue (o, out var mapped))
				return mapped;
			if (value is Object[] array) {
				var copy = (Object[])array.Clone ();
				for (int i = 0; i < copy.Length; i++)
					if (copy[i] != null && map.TryGetValue (copy[i], out mapped))
						copy[i] = (Object)mapped;
				return copy;
			}
			return value;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Has no members here; Unity's SceneManager loads and queries scenes.
	/// </summary>
	public static class SceneManager
	{
	}
}
