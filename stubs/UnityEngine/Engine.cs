// Stand-in for the Unity engine's host side and services: scenes, frames, messages, invokes, coroutines,
// physics steps and contacts, input, PlayerPrefs and loading. The example and the tests drive it.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives each frame: Start, FixedUpdate, a physics step, the given events, Update, LateUpdate,
	/// then due invokes and coroutines, destroys, and any pending scene swap. Unlike Unity, every
	/// frame is exactly one 0.02-second physics step, so FixedUpdate and Update each run once per
	/// frame.
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>(), routines = new List<Timer>();
		internal static readonly List<(string name, System.Action build)> scenes = new List<(string, System.Action)>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<string> log = new List<string>();
		internal static bool building, mouseDown;
		internal static int level = -1, pending = -1;
		internal static double time;

		internal class Timer
		{
			public MonoBehaviour behaviour;
			public string method;
			public IEnumerator routine;
			public double due;
			public float rate;
		}

		public static void Say(string line)
		{
			log.Add(line);
			System.Console.WriteLine(line);
		}

		public static void AddScene(string name, System.Action build) => scenes.Add((name, build));

		/// <summary>Takes an object out of the scene, as a prefab or a Resources asset is.</summary>
		public static GameObject Asset(GameObject gameObject, string resourceName = null)
		{
			scene.Remove(gameObject);
			if (resourceName != null)
			{
				resources[resourceName] = gameObject;
			}
			return gameObject;
		}

		internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			method?.Invoke(behaviour, args);
		}

		static void SendAll(string message, System.Func<MonoBehaviour, bool> which = null)
		{
			foreach (GameObject gameObject in scene.ToArray())
			{
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					if (gameObject.activeSelf && !Gone(behaviour) && (which == null || which(behaviour)))
					{
						Send(behaviour, message);
					}
				}
			}
		}

		static bool Gone(MonoBehaviour behaviour) => !scene.Contains(behaviour.gameObject);

		internal static void Resume(Timer timer)
		{
			routines.Remove(timer);
			if (timer.routine.MoveNext())
			{
				// WaitForSeconds wakes the routine when its time is up, anything else on the next frame.
				timer.due = time + ((timer.routine.Current as WaitForSeconds)?.seconds ?? Step / 2f);
				routines.Add(timer);
			}
		}

		/// <summary>Runs one frame of 0.02 seconds; a contact or a button press is handled after the physics step.</summary>
		public static void Frame(System.Action events = null)
		{
			SendAll("Start", b => b.awoken && !b.started && (b.started = true));
			SendAll("FixedUpdate");
			foreach (Rigidbody body in scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Rigidbody>()).ToArray())
			{
				if (!body.isKinematic)
				{
					// Mass 1 and no gravity: the forces of this step change the velocities, which move the body.
					body.velocity = body.velocity + body.force * Step;
					body.angularVelocity = body.angularVelocity + body.torque * Step;
					body.transform.position = body.transform.position + body.velocity * Step;
					if (body.angularVelocity.magnitude > 0f)
					{
						body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Step * 57.29578f, body.angularVelocity) * body.transform.rotation;
					}
				}
				body.force = body.torque = new Vector3();
			}
			events?.Invoke();
			SendAll("Update");
			SendAll("LateUpdate");
			time += Step;
			foreach (Timer timer in invokes.Where(t => t.due <= time + 1E-06).ToArray())
			{
				invokes.Remove(timer);
				if (!Gone(timer.behaviour))
				{
					if (timer.rate > 0f)
					{
						timer.due += timer.rate;
						invokes.Add(timer);
					}
					Send(timer.behaviour, timer.method);
				}
			}
			foreach (Timer timer in routines.Where(t => t.due <= time + 1E-06).ToArray())
			{
				if (Gone(timer.behaviour))
				{
					routines.Remove(timer);
				}
				else
				{
					Resume(timer);
				}
			}
			Flush();
			if (pending >= 0)
			{
				// The old scene's objects go, the new scene's builder runs, then its active objects wake.
				level = pending;
				pending = -1;
				scene = new List<GameObject>();
				invokes = new List<Timer>();
				routines = new List<Timer>();
				Say("scene " + scenes[level].name);
				building = true;
				scenes[level].build();
				building = false;
				foreach (GameObject gameObject in scene.ToArray())
				{
					gameObject.Wake();
				}
				Flush();
			}
			mouseDown = false;
		}

		static void Flush()
		{
			foreach (GameObject gameObject in doomed.Where(scene.Contains).ToArray())
			{
				scene.Remove(gameObject);
				Say("gone " + gameObject.name);
			}
			doomed.Clear();
		}

		public static void Run(float seconds)
		{
			for (int frame = (int)System.Math.Round(seconds / Step); frame > 0; frame--)
			{
				Frame();
			}
		}

		/// <summary>A physics contact between two objects, in the next frame; ignored layers never touch.</summary>
		public static void Touch(GameObject a, GameObject b) => Frame(() =>
		{
			if (!ignored.Contains((a.layer, b.layer)) && !ignored.Contains((b.layer, a.layer)))
			{
				ContactPoint[] contacts = { new ContactPoint { point = (a.transform.position + b.transform.position) / 2f } };
				foreach (var (self, other) in new[] { (a, b), (b, a) })
				{
					foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToArray())
					{
						Send(behaviour, "OnCollisionEnter", new Collision { gameObject = other, contacts = contacts });
					}
				}
			}
		});

		public static void Hold(KeyCode key, float seconds)
		{
			keys.Add(key);
			Run(seconds);
			keys.Remove(key);
		}

		public static void Tap()
		{
			mouseDown = true;
			Frame();
		}
	}

	public enum KeyCode { A, D }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		static string file;

		/// <summary>Keeps the prefs in a file, as a device keeps them between runs.</summary>
		public static void UseFile(string path)
		{
			file = path;
			if (File.Exists(path))
			{
				foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
				{
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

		public static bool HasKey(string key) => values.ContainsKey(key);

		/// <summary>
		/// The file is rewritten on every set, while Unity writes its prefs to disk only on Save or
		/// at quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null)
			{
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
			}
		}

		/// <summary>
		/// Clears only the values in memory; the file keeps the old keys until the next SetInt
		/// rewrites it, unlike Unity, which removes them from storage.
		/// </summary>
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.scenes[Engine.level].name;

		public static int loadedLevel => Engine.level;

		public static void LoadLevel(string name) => LoadLevel(Engine.scenes.FindIndex(s => s.name == name));

		public static void LoadLevel(int index) => Engine.pending = index;
	}

	public static class Resources
	{
		/// <summary>
		/// An unknown path throws here and the type is ignored, unlike Unity, which returns null
		/// when nothing is found.
		/// </summary>
		public static Object Load(string path, System.Type systemTypeInstance) => Engine.resources[path];
	}

	public static class Physics
	{
		public static void IgnoreLayerCollision(int layer1, int layer2) => Engine.ignored.Add((layer1, layer2));
	}
}
