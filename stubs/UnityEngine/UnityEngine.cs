// A stand-in for the Unity engine (UnityEngine and UnityEngine.UI), so that the scripts build and run
// without Unity: only the members that the scripts and the host call, each doing its real work.
// Engine, at the bottom, is the stand-in's own entry for the host: it plays the Unity player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Equal when closer than Unity's tolerance.
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public void Normalize()
		{
			float length = (float)Math.Sqrt(x * x + y * y + z * z);
			this = length > 1e-5f ? this * (1 / length) : new Vector3(0, 0, 0);
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Transform parent { get; set; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }

		// A push over one fixed step of 0.02 s on a mass of 1.
		public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f); }
	}

	// A circle trigger of radius 0.25.
	public class Collider2D : Component { }

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(IEnumerator routine) { Engine.Run(routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		// The object itself first, then its active children, depth first.
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? Engine.scene.Where(o => o.transform.parent == transform && o.activeInHierarchy)
				.Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		// The upper bound is excluded.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		// The upper bound is included.
		public static float Range(float min, float max) { return min + (max - min) * (float)(generator.Next() / (double)(int.MaxValue - 1)); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return a < b ? a : b; }
	}

	public static class Input
	{
		public static bool GetButtonDown(string buttonName) { return Engine.buttonsDown.Contains(buttonName); }
	}

	/// <summary>
	/// The Unity player's part: the current scene's objects, a builder for each scene by name, and one
	/// frame at a time (Start, the physics step with its triggers, Update, then coroutines and a pending
	/// level load).
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static string pendingLevel;
		internal static HashSet<string> buttonsDown = new HashSet<string>();
		static HashSet<string> buttonsNext = new HashSet<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		static double time;
		static int frame;

		public static IEnumerable<GameObject> Objects { get { return scene; } }

		public static void Register(string level, Action build) { builders[level] = build; }

		// The input button is down for the next frame.
		public static void Press(string button) { buttonsNext.Add(button); }

		public static void MouseDown(GameObject target) { Send(target, "OnMouseDown"); }

		// Returns whether another scene was loaded at the end of the frame.
		public static bool Frame(float seconds)
		{
			time += seconds;
			frame++;
			buttonsDown = buttonsNext;
			buttonsNext = new HashSet<string>();
			StartScripts();
			Physics(seconds);
			foreach (MonoBehaviour script in Active<MonoBehaviour>())
			{
				if (script.started && script.gameObject.activeInHierarchy)
				{
					Call(script, "Update");
				}
			}
			foreach (Routine routine in routines.ToList())
			{
				if (routine.frame < frame && time >= routine.resumeAt - 1e-6)
				{
					Step(routine);
				}
			}
			buttonsDown.Clear();
			if (pendingLevel == null)
			{
				return false;
			}
			Load();
			return true;
		}

		internal static void Run(IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			routines.Add(routine);
			Step(routine);
		}

		// Runs the coroutine to its next yield; a WaitForSeconds resumes it once that much game time has passed.
		static void Step(Routine routine)
		{
			bool more = false;
			try { more = routine.body.MoveNext(); }
			catch (Exception e) { Log(e); }
			WaitForSeconds wait = more ? routine.body.Current as WaitForSeconds : null;
			routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
			routine.frame = frame;
			if (!more)
			{
				routines.Remove(routine);
			}
		}

		// Each Rigidbody2D moves by its velocity; circle colliders that start to overlap call OnTriggerEnter2D on both.
		static void Physics(float seconds)
		{
			foreach (Rigidbody2D body in Active<Rigidbody2D>())
			{
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3(p.x + body.velocity.x * seconds, p.y + body.velocity.y * seconds, p.z);
			}
			List<Collider2D> colliders = Active<Collider2D>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					if (d.x * d.x + d.y * d.y >= 0.5f * 0.5f)
					{
						touching.Remove(pair);
					}
					else if (touching.Add(pair))
					{
						Send(a.gameObject, "OnTriggerEnter2D", b);
						Send(b.gameObject, "OnTriggerEnter2D", a);
					}
				}
			}
		}

		// Drops the current scene and builds the pending one; its scripts start before the next frame.
		static void Load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			scene = new List<GameObject>();
			routines = new List<Routine>();
			touching.Clear();
			Application.loadedLevelName = level;
			builders[level]();
			StartScripts();
		}

		static void StartScripts()
		{
			foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
		}

		static List<T> Active<T>() where T : Component
		{
			return scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static void Send(GameObject target, string method, params object[] args)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>())
			{
				Call(script, method, args);
			}
		}

		// As in Unity, a script's exception is logged and the frame goes on.
		static void Call(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
			{
				return;
			}
			try { m.Invoke(script, args); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		public static void Log(Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
