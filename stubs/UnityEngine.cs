// Stand-in for the Unity engine (namespace UnityEngine): the Unity 4 members these scripts call, and
// the part of the engine they rely on, no more: active objects, OnEnable, Start and Update, coroutines
// on scaled time, SendMessage and scene loading. Nothing is drawn, heard or simulated; a position is
// its parent's plus its own, rotation and scale aside. Engine, at the end, is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		public virtual string name { get { return ownName; } set { ownName = value; } }

		/// <summary>
		/// Acts at once and only on a component: the component leaves its object's list, gets
		/// OnDestroy and loses its gameObject, while a GameObject passed here is not destroyed.
		/// Unity waits until the end of the frame and destroys GameObjects too.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Component component = obj as Component;
			if (component != null && component.gameObject != null)
				component.gameObject.Remove(component);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Only OnEnable is sent; turning a behaviour off sends no OnDisable in this stub,
			// unlike Unity.
			set
			{
				bool was = isActiveAndEnabled;
				isEnabled = value;
				if (!was && isActiveAndEnabled)
					Engine.Call(this, "OnEnable");
			}
		}

		internal bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>The first active object of that name in the scene; inactive ones are not found.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// SetActive(false) sends no OnDisable in this stub, unlike Unity, which sends it to each
		/// enabled behaviour that stops being active.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Enabled();
		}

		void Enabled()
		{
			foreach (Behaviour behaviour in components.OfType<Behaviour>().ToList())
				if (behaviour.enabled)
					Engine.Call(behaviour, "OnEnable");
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf)
					child.gameObject.Enabled();
		}

		public Component AddComponent(string className)
		{
			return Add((Component)Activator.CreateInstance(Engine.TypeNamed(className)));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.isActiveAndEnabled)
				Engine.Call(behaviour, "OnEnable");
			return component;
		}

		internal void Remove(Component component)
		{
			components.Remove(component);
			Engine.Call(component, "OnDestroy");
			component.gameObject = null;
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>Calls the method of that name, public or not, on each component; one returning
		/// IEnumerator is started as a coroutine. With no receiver nothing happens.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no component has is skipped silently, whereas Unity's SendMessage with
			// its default options logs an error when nothing receives it.
			foreach (Component component in components.ToList())
				Engine.Call(component, methodName, value);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Read back in [0, 360), as Unity reports them.</summary>
		public Vector3 localEulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float angle)
		{
			return (angle % 360 + 360) % 360;
		}

		public Transform parent
		{
			get { return parentTransform; }
			// Setting a parent keeps localPosition, so the world position shifts with the new
			// parent; Unity's parent setter keeps the world position instead.
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void LookAt(Transform target)
		{
			Vector3 way = target.position - position;
			double flat = Math.Sqrt(way.x * way.x + way.z * way.z);
			localEulerAngles = new Vector3((float)(-Math.Atan2(way.y, flat) * 180 / Math.PI), (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		/// <summary>
		/// Prints up to two decimals and drops trailing zeros, as (1, 0, 1.5), where Unity prints
		/// one decimal, as (1.0, 0.0, 1.5).
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public static Vector4 zero { get { return new Vector4(); } }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public bool Contains(Vector3 point)
		{
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2 && Math.Abs(point.z - center.z) <= size.z / 2;
		}
	}

	/// <summary>A box around its object's position.</summary>
	public class Collider : Component
	{
		public Vector3 size;
		/// <summary>
		/// Unity's base Collider has no size; BoxCollider carries it.
		/// </summary>
		public Bounds bounds { get { return new Bounds { center = transform.position, size = size }; } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Camera : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Renderer : Component
	{
		public Material[] materials;
		/// <summary>
		/// Returns the first slot itself, whereas Unity's material gives this renderer its own copy
		/// of that material.
		/// </summary>
		public Material material { get { return materials[0]; } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture value)
		{
			textures[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}

	public class Texture : Object
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The device's tilt; the host sets it.</summary>
		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key)
		{
			return Engine.heldKeys.Contains(key);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect after the current frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>myScript's using alias needs the type; nothing calls it.</summary>
	public static class Random
	{
	}

	/// <summary>The host's side: frames, scene loading, held keys and saved keys.</summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		internal static int? pendingLevel;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<string> reported = new HashSet<string>();
		static int frame;

		/// <summary>Builds scene n's objects when it is loaded; the host fills it.</summary>
		public static Action<int> SceneBuilder;

		public static IDictionary<string, int> Prefs { get { return PlayerPrefs.ints; } }

		/// <summary>The scene's object of that name, an active one first, else an inactive one.</summary>
		public static GameObject Named(string name)
		{
			return objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
		}

		/// <summary>Holds the key down during the next frame.</summary>
		public static void HoldKey(KeyCode key)
		{
			heldKeys.Add(key);
		}

		/// <summary>A fresh run: no scene, nothing saved, time, sound and input as at launch.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			PlayerPrefs.ints.Clear();
			heldKeys.Clear();
			reported.Clear();
			pendingLevel = null;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Input.acceleration = Vector3.zero;
		}

		/// <summary>One frame of that much game time: a load asked for before it, Start, Update, the
		/// coroutines that are due, then a load asked for during it.</summary>
		public static void Step(float seconds)
		{
			LoadPending();
			frame++;
			Time.timeSinceLevelLoad += seconds * Time.timeScale;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.isActiveAndEnabled)
					Call(behaviour, "Update");
			foreach (Routine routine in routines.ToList())
				if (routine.frame < frame && Time.timeSinceLevelLoad >= routine.resumeAt)
					Resume(routine);
			heldKeys.Clear();
			LoadPending();
		}

		static void LoadPending()
		{
			if (pendingLevel == null)
				return;
			int level = pendingLevel.Value;
			pendingLevel = null;
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			if (SceneBuilder != null)
				SceneBuilder(level);
		}

		internal static Type TypeNamed(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume(Routine routine)
		{
			routines.Remove(routine);
			bool more = false;
			Guard(routine.owner, routine.body.GetType().Name, () => more = routine.body.MoveNext());
			if (!more)
				return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.timeSinceLevelLoad + (wait == null ? 0 : wait.seconds);
			routine.frame = frame;
			routines.Add(routine);
		}

		internal static void Call(Component target, string method, object value = null)
		{
			string key = target.GetType().FullName + "." + method;
			MethodInfo info;
			if (!methods.TryGetValue(key, out info))
				methods[key] = info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
			if (info == null)
				return;
			object result = null;
			Guard(target, method, () => result = info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value }));
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine((MonoBehaviour)target, routine);
		}

		/// <summary>Prints what a script throws, once, and goes on, as the engine does.</summary>
		static void Guard(Component target, string method, Action action)
		{
			// The same message from the same method is printed only the first time, whereas Unity
			// logs an exception each time it is thrown.
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				string line = e.GetType().Name + " in " + target.GetType().Name + "." + method + ": " + e.Message;
				if (reported.Add(line))
					Console.WriteLine(line);
			}
		}
	}
}
