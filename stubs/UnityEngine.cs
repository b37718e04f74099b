// Stand-in for the Unity engine, which can't be had here: only the members that the scripts in
// src/ call, plus the host's loop (class Host) that the start in example/ drives. It draws
// nothing and plays nothing; it keeps objects, transforms, frames, triggers and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Only a GameObject can be copied here; any other Object fails the cast, whereas Unity
		/// also instantiates components and other objects.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject copy = Copy((GameObject)original, null);
			foreach (Component c in copy.Tree().SelectMany(o => o.components).ToList()) c.Send("Awake");
			return copy;
		}

		static GameObject Copy(GameObject from, Transform parent)
		{
			GameObject go = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = from.transform.localPosition;
			go.transform.localEulerAngles = from.transform.localEulerAngles;
			go.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				// Each copy gets its own lists and tables (a tween's callbacks, an animator's bools).
				foreach (FieldInfo f in k.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.FieldType.IsGenericType && f.GetValue(k) is IEnumerable v)
						f.SetValue(k, Activator.CreateInstance(f.FieldType, v));
				go.components.Add(k);
			}
			foreach (Transform child in from.transform.children) Copy(child.gameObject, go.transform);
			return go;
		}

		// Takes a GameObject and its children out of the level at once.
		public static void Destroy(Object obj)
		{
			// Unity also accepts a component and delays the removal until the end of the frame;
			// here only a GameObject is taken, and it goes at once.
			GameObject go = (GameObject)obj;
			foreach (GameObject o in go.Tree()) o.destroyed = true;
			Transform p = go.transform.parent;
			if (p != null) p.children.Remove(go.transform);
			else Host.roots.Remove(go);
		}
	}
#pragma warning restore 660, 661

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		// Sends an engine or NGUI message; like Unity, a script's exception is logged and play goes on.
		internal void Send(string message, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try { m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}
	}

	public class MonoBehaviour : Component { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.roots.Add(this);
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		// Awake runs at once for an object in the loaded level, not for a prefab.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (Host.roots.Contains(transform.root.gameObject)) c.Send("Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : Component =>
			Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, params object[] args)
		{
			// A message that no component handles is dropped silently; Unity's default
			// RequireReceiver option logs an error instead.
			foreach (Component c in components.ToList()) c.Send(methodName, args);
		}

		internal IEnumerable<GameObject> Tree() =>
			new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));

		public static GameObject Find(string name) => Host.Objects().FirstOrDefault(o => o.name == name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Host.Objects().FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects().Where(o => o.tag == tag).ToArray();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform root => parent == null ? this : parent.root;

		public Transform parent
		{
			get => parentTransform;
			// Keeps the world position, as Unity does.
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Host.roots.Remove(gameObject);
				parentTransform = value;
				// A null parent throws here, while Unity accepts null and moves the transform to
				// the scene root.
				value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.Rotate(localPosition);
			set => localPosition = parent == null ? value : parent.Unrotate(value - parent.position);
		}

		public Transform GetChild(int index) => children[index];
		public int childCount => children.Count;

		public void Translate(Vector3 translation) => position += Rotate(translation);

		// Turns v by this transform's world rotation: Unity's Euler order z, then x, then y.
		Vector3 Rotate(Vector3 v)
		{
			Vector3 e = localEulerAngles;
			v = Turn(Turn(Turn(v, 2, e.z), 0, e.x), 1, e.y);
			return parent == null ? v : parent.Rotate(v);
		}

		Vector3 Unrotate(Vector3 v)
		{
			Vector3 e = localEulerAngles;
			if (parent != null) v = parent.Unrotate(v);
			return Turn(Turn(Turn(v, 1, -e.y), 0, -e.x), 2, -e.z);
		}

		static Vector3 Turn(Vector3 v, int axis, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN components here; Unity returns a zero vector when the magnitude
		/// is too small.
		/// </summary>
		public Vector3 normalized => this * (1 / magnitude);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(new Vector3(a.x, a.y, 0), new Vector3(b.x, b.y, 0));
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 seconds every frame, unlike Unity, where it is the time the last frame
		/// actually took.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Input
	{
		internal static bool fire1;
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process; Unity saves them to disk between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName => Host.levels[Host.level].Method.Name;
		public static void LoadLevel(int index) => Host.next = index;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
		internal HashSet<Collider> touching = new HashSet<Collider>();
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>Bool name to the message it sends when it turns true, as an animation event would.</summary>
		public Dictionary<string, string> events = new Dictionary<string, string>();

		public void SetBool(string name, bool value)
		{
			bools.TryGetValue(name, out bool was);
			bools[name] = value;
			if (value && !was && events.TryGetValue(name, out string message)) gameObject.SendMessage(message);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		// No sound device: a clip that starts is printed.
		public void Play() => Console.WriteLine("sound: " + clip.name);
		public void Stop() { }
	}

	/// <summary>The host's part, not Unity's API: levels by index, frames, and the loaded objects.</summary>
	public static class Host
	{
		internal static Action[] levels;
		internal static int level;
		internal static int next = -1;
		internal static readonly List<GameObject> roots = new List<GameObject>();

		internal static IEnumerable<GameObject> All() => roots.ToList().SelectMany(o => o.Tree());

		/// <summary>A new run: empty PlayerPrefs, then the given levels with level 0 loaded.</summary>
		public static void Run(params Action[] levelBuilders)
		{
			PlayerPrefs.ints.Clear();
			levels = levelBuilders;
			Load(0);
		}

		static void Load(int index)
		{
			next = -1;
			roots.ToList().ForEach(Object.Destroy);
			level = index;
			levels[index]();
		}

		/// <summary>Takes an object and its children out of the level, to be instantiated later.</summary>
		public static GameObject Prefab(GameObject go)
		{
			roots.Remove(go);
			return go;
		}

		/// <summary>Every active object of the loaded level, parents before children.</summary>
		public static IEnumerable<GameObject> Objects() => All().Where(o => o.activeInHierarchy).ToList();

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 0.001f; t += Time.deltaTime) Frame();
		}

		/// <summary>
		/// One frame: Start, Update, trigger contacts, then NGUI's click on clicked (hovered in
		/// before, out after), then a pending level load.
		/// </summary>
		public static void Frame(bool fire1 = false, GameObject clicked = null)
		{
			clicked?.SendMessage("OnHover", true);
			Input.fire1 = fire1;
			foreach (Component c in Live())
				if (!c.started && c.gameObject.activeInHierarchy)
				{
					c.started = true;
					c.Send("Start");
				}
			foreach (Component c in Live())
				if (c.started && c.gameObject.activeInHierarchy) c.Send("Update");
			List<Collider> colliders = Live().OfType<Collider>().ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) Touch(colliders[i], colliders[j]);
			if (clicked != null)
			{
				clicked.SendMessage("OnClick");
				clicked.SendMessage("OnHover", false);
			}
			Input.fire1 = false;
			if (next >= 0) Load(next);
		}

		static List<Component> Live() => Objects().SelectMany(o => o.components).ToList();

		static void Touch(Collider a, Collider b)
		{
			if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
			bool touch = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
			// Only OnTriggerEnter is sent; when two colliders part, no OnTriggerExit follows as it
			// would in Unity.
			if (!touch)
			{
				a.touching.Remove(b);
				b.touching.Remove(a);
			}
			else if (a.touching.Add(b) && b.touching.Add(a))
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}
	}
}
