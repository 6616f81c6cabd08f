// Stand-in for the Unity engine (not Unity's code): the player loop on simulated time,
// coroutines, sphere triggers, scene loading, PlayerPrefs and Resources. Engine is the host's
// handle on the loop; the rest keeps Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool fixedStep;
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		/// <summary>Runs frames until the given simulated time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = Time.now + seconds;
			while (Time.now + 1e-6 < end)
			{
				Frame();
			}
		}

		/// <summary>
		/// One frame: Start, FixedUpdate with triggers every 0.02 s, Update, coroutines, LateUpdate,
		/// OnGUI, then destroys and a pending scene load.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Time.frameLength = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 0.02f;
			Time.now += Time.frameLength;
			Input.BeginFrame();
			for (MonoBehaviour[] fresh; (fresh = Behaviours().Where(b => !b.started).ToArray()).Length > 0;)
			{
				foreach (MonoBehaviour behaviour in fresh)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				fixedStep = true;
				SendAll("FixedUpdate");
				Triggers();
				fixedStep = false;
			}
			SendAll("Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (routine.frame < frame && Time.now + 1e-6 >= routine.wake)
				{
					Step(routine);
				}
			}
			SendAll("LateUpdate");
			GUI.drawn.Clear();
			SendAll("OnGUI");
			GUI.click = null;
			Input.EndFrame();
			foreach (GameObject gameObject in destroying)
			{
				Erase(gameObject);
			}
			destroying.Clear();
			if (SceneManager.pending is int index)
			{
				SceneManager.pending = null;
				foreach (GameObject gameObject in objects.ToArray())
				{
					if (!Root(gameObject).kept)
					{
						Erase(gameObject);
					}
				}
				SceneManager.active = index;
				SceneManager.sceneBuilder(index);
			}
		}

		internal static GameObject Root(GameObject gameObject) => gameObject.transform.parent == null ? gameObject : Root(gameObject.transform.parent.gameObject);

		static void Erase(GameObject gameObject)
		{
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Erase(child.gameObject);
			}
			gameObject.transform.Attach(null);
			gameObject.destroyed = true;
			gameObject.components.ForEach(c => c.destroyed = true);
			objects.Remove(gameObject);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

		static void SendAll(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					Send(behaviour, message);
				}
			}
		}

		/// <summary>
		/// Calls the message by name at any access level; one that returns IEnumerator runs as a
		/// coroutine.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
			{
				StartCoroutine(behaviour, routine);
			}
		}

		/// <summary>Runs the coroutine to its first yield at once, as Unity does.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			routine.frame = frame;
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
			}
			else
			{
				routine.wake = Time.now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
			}
		}

		/// <summary>
		/// Every script on each of two active colliders that start to overlap gets OnTriggerEnter
		/// with the other, once until they part.
		/// </summary>
		static void Triggers()
		{
			Collider[] colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					float reach = a.radius + b.radius;
					if (Physics.ignored[a.gameObject.layer, b.gameObject.layer] || (a.transform.position - b.transform.position).sqrMagnitude > reach * reach)
					{
						continue;
					}
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						Trigger(a.gameObject, b);
						Trigger(b.gameObject, a);
					}
				}
			}
			touching = now;
		}

		static void Trigger(GameObject gameObject, Collider other)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
			{
				if (gameObject.activeInHierarchy)
				{
					Send(behaviour, "OnTriggerEnter", other);
				}
			}
		}
	}

	public static class Time
	{
		internal static double now, fixedTime;
		internal static float frameLength;
		public static float fixedDeltaTime = 0.02f;

		public static float time => (float)now;

		/// <summary>The fixed step during FixedUpdate, else the frame's length.</summary>
		public static float deltaTime => Engine.fixedStep ? fixedDeltaTime : frameLength;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static void LoadLevel(int index) => SceneManager.LoadScene(index);
	}

	/// <summary>A sphere of the given radius.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	/// <summary>The layer collision matrix: every pair of layers collides until it is ignored.</summary>
	public static class Physics
	{
		internal static readonly bool[,] ignored = new bool[32, 32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
	}

	/// <summary>Ints kept in a file whose path the host sets; a missing key reads as 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static string path
		{
			get => file;
			set
			{
				file = value;
				values.Clear();
				foreach (string line in File.Exists(value) ? File.ReadAllLines(value) : new string[0])
				{
					values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null)
			{
				File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
			}
		}
	}

	/// <summary>What the host put in the Resources folder; an asset is not part of any scene.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, GameObject asset)
		{
			assets[path] = asset;
			Engine.objects.RemoveAll(gameObject => Engine.Root(gameObject) == asset);
		}

		public static Object Load(string path, Type systemTypeInstance) => assets[path];
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>The host's builder: it creates the objects of the scene with that build index.</summary>
		public static Action<int> sceneBuilder;
		internal static int? pending;
		internal static int active;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

		public static Scene GetActiveScene() => new Scene { buildIndex = active };
	}
}
