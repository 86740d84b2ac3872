// Plain stand-in for the Unity 4 engine (UnityEngine), not the engine: only the members that the
// scripts and the example's engine part call. The host sets Engine.levels and Engine.build, feeds
// Input.touches and runs Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's hooks: the levels in build order, the builder of a level's objects, and the frame.
	/// </summary>
	public static class Engine
	{
		public static string[] levels;
		public static Action<string> build;
		public static float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static int next = -1;

		/// <summary>
		/// The current level's objects go and the host builds the new level.
		/// </summary>
		public static void Load(int level)
		{
			next = -1;
			objects.Clear();
			Application.loadedLevel = level;
			build(levels[level]);
		}

		/// <summary>
		/// One frame of scaled time: Start, Update, then due coroutines and invokes; a level asked
		/// for during the frame loads at its end.
		/// </summary>
		public static void Frame()
		{
			Time.time += step * Time.timeScale;
			foreach (var b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
				if (b.gameObject.activeInHierarchy)
					b.Frame();
			if (next >= 0)
				Load(next);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.levels[loadedLevel]; } }
		public static void LoadLevel(int index) { Engine.next = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.levels, name)); }
	}

	public static class Time
	{
		public static float timeScale = 1, time;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>
	/// In memory, one type per key: a Get of another type than the last Set gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }

		static T Get<T>(string key, T empty)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : empty;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector3 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>
	/// A rotation kept as Euler angles.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	/// <summary>
	/// A ray from a point of the screen.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the active collider whose screen box holds the ray's point, the nearest (lowest z) first.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			var p = ray.origin;
			hit = new RaycastHit { collider = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>())
				.Where(c => c != null && Math.Abs(c.center.x - p.x) * 2 <= c.size.x && Math.Abs(c.center.y - p.y) * 2 <= c.size.y)
				.OrderBy(c => c.center.z).FirstOrDefault() };
			return hit.collider != null;
		}
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Adds the component; a script's Awake runs at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			var script = c as MonoBehaviour;
			if (script != null)
				script.Call("Awake");
			return c;
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent { get { return up; } set { up = value; value.children.Add(this); } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(float x, float y, float z)
		{
			rotation.eulerAngles.x += x;
			rotation.eulerAngles.y += y;
			rotation.eulerAngles.z += z;
		}
	}

	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	/// <summary>
	/// A box on the screen: its center (z is the distance from the camera) and its size.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 center, size = new Vector3(80, 80, 0);
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip
	{
		public string name;
	}

	/// <summary>
	/// Remembers the clips it played, so that the host can show them.
	/// </summary>
	public class AudioSource : Component
	{
		public readonly List<string> played = new List<string>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
	}

	/// <summary>
	/// Remembers the animations it played; Play() plays the default one.
	/// </summary>
	public class Animation : Component
	{
		public readonly List<string> played = new List<string>();
		public void Play() { Play("default"); }
		public void Play(string animation) { played.Add(animation); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// A coroutine (with its body) or a repeating invoke, due at scaled time "at".
		/// </summary>
		class Timer
		{
			public string name;
			public IEnumerator body;
			public float at, rate;
		}

		readonly List<Timer> timers = new List<Timer>();
		bool started;

		internal object Call(string method)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, null);
		}

		internal void Frame()
		{
			if (!started)
			{
				started = true;
				Call("Start");
			}
			Call("Update");
			foreach (var t in timers.Where(t => Time.time >= t.at).ToList())
				if (t.body != null)
					Resume(t);
				else
				{
					t.at += t.rate;
					Call(t.name);
				}
		}

		void Resume(Timer t)
		{
			if (!t.body.MoveNext())
				timers.Remove(t);
			else
			{
				var wait = t.body.Current as WaitForSeconds;
				t.at = Time.time + (wait == null ? 0 : wait.seconds);
			}
		}

		public void StartCoroutine(string methodName)
		{
			var t = new Timer { name = methodName, body = (IEnumerator)Call(methodName) };
			timers.Add(t);
			Resume(t);
		}

		public void StopCoroutine(string methodName) { timers.RemoveAll(t => t.body != null && t.name == methodName); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { timers.Add(new Timer { name = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { timers.RemoveAll(t => t.body == null); }
	}
}
