// Stand-in for the Unity engine, which can't be had here. It is no engine: it holds the
// objects of the loaded scene, runs the frames that the start drives (1/50 s each), calls the
// scripts' methods by name as Unity does and keeps PlayerPrefs in memory. There is no screen
// or sound device: Debug.Log and the sounds played are written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class SerializeField : Attribute {}

	public enum KeyCode { Escape }

	public class TouchScreenKeyboard {}

	public class Object {
		public string name;

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		/// <summary>Kept across scene loads (DontDestroyOnLoad).</summary>
		public bool kept;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		/// <summary>Scenes are not written, so a part the object lacks is added.</summary>
		public T GetComponent<T>() where T : Component, new()
		{
			foreach (Component component in components)
				if (component is T) return (T)component;
			return AddComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
				Engine.Call(component, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component, new()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public int childCount { get { return children.Count; } }
		public Transform parent { get; private set; }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			this.parent = parent;
			parent.children.Add(this);
		}
	}

	public class BoxCollider : Behaviour {}

	public class BoxCollider2D : Behaviour {}

	/// <summary>A blank placeholder: there is no art or sound here, only the clip's name.</summary>
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play()
		{
			if (clip != null) Console.WriteLine("Sound: plays " + clip.name);
		}

		public void Stop()
		{
			if (clip != null) Console.WriteLine("Sound: stops " + clip.name);
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(string methodName)
		{
			Engine.Task task = new Engine.Task { owner = this, name = methodName, routine = (IEnumerator)Engine.Call(this, methodName) };
			Engine.tasks.Add(task);
			task.Run();
		}

		public void StopCoroutine(string methodName)
		{
			Engine.Stop(this, methodName, true);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.tasks.Add(new Engine.Task { owner = this, name = methodName, rate = repeatRate, due = Engine.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.Stop(this, methodName, false);
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {}

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Input {
		public static bool GetKey(KeyCode key)
		{
			return Engine.keys.Contains(key);
		}
	}

	public static class Debug {
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Mathf {
		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the start registers the scenes by index and name, and
	/// drives the frames.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The keys held down, for Input.GetKey.</summary>
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>Set by Application.Quit: the run ends.</summary>
		public static bool quit;
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly List<Task> tasks = new List<Task>();
		/// <summary>The clock in seconds, scaled by Time.timeScale.</summary>
		internal static double time;
		internal static int levelToLoad = -1;

		/// <summary>A coroutine (with a routine) or a repeating invoke.</summary>
		internal class Task {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public float rate;
			public double due;

			public void Run()
			{
				if (routine == null)
				{
					due += rate;
					Call(owner, name);
				}
				else if (routine.MoveNext())
				{
					WaitForSeconds wait = routine.Current as WaitForSeconds;
					due = time + (wait == null ? 0 : wait.seconds);
				}
				else tasks.Remove(this);
			}
		}

		public static void AddScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Clears the objects, the clock, the keys and PlayerPrefs, as a new run has them.</summary>
		public static void Reset()
		{
			objects.Clear();
			tasks.Clear();
			keys.Clear();
			time = 0;
			levelToLoad = -1;
			quit = false;
			Time.timeScale = 1;
			Application.loadedLevelName = null;
			PlayerPrefs.DeleteAll();
		}

		/// <summary>
		/// One frame of 1/50 s: FixedUpdate and Update of the scripts of active objects, then the
		/// due invokes and coroutine steps, then a level load, then Start of the new scripts.
		/// </summary>
		public static void Frame()
		{
			time += 0.02 * Time.timeScale;
			foreach (MonoBehaviour script in Scripts(true)) Call(script, "FixedUpdate");
			foreach (MonoBehaviour script in Scripts(true)) Call(script, "Update");
			foreach (Task task in tasks.ToArray())
				if (tasks.Contains(task) && time + 1e-6 >= task.due) task.Run();
			if (levelToLoad >= 0)
			{
				KeyValuePair<string, Action> scene = scenes[levelToLoad];
				levelToLoad = -1;
				objects.RemoveAll(o => !o.kept);
				tasks.RemoveAll(t => !t.owner.gameObject.kept);
				Application.loadedLevelName = scene.Key;
				scene.Value();
			}
			foreach (MonoBehaviour script in Scripts(false))
			{
				script.started = true;
				Call(script, "Start");
			}
		}

		static List<MonoBehaviour> Scripts(bool started)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component component in o.components)
					if (o.activeSelf && component is MonoBehaviour && ((MonoBehaviour)component).started == started)
						scripts.Add((MonoBehaviour)component);
			return scripts;
		}

		/// <summary>The parameterless method of that name, private ones too, or null.</summary>
		public static MethodInfo Method(object target, string name)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		}

		internal static object Call(object target, string name)
		{
			MethodInfo method = Method(target, name);
			return method == null ? null : method.Invoke(target, null);
		}

		internal static void Stop(MonoBehaviour owner, string name, bool coroutine)
		{
			tasks.RemoveAll(t => t.owner == owner && t.name == name && (t.routine != null) == coroutine);
		}
	}
}
