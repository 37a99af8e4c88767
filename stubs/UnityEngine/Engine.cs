// Stand-in for Unity's player loop, time, scene loading, coroutines and log: not Unity's code,
// written from what the game's scripts in src/ rely on. It plays one scene of GameObjects frame by
// frame on simulated time, so a long round plays in a moment; the host registers the scenes and
// feeds the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal Coroutine awaited;
		internal double wakeTime;
		internal long wakeFrame;
	}

	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => Engine.Step;
	}

	public static class Application
	{
		/// <summary>The whole scene is swapped for scene index at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;

		public static void Quit() => Engine.quit = true;

		/// <summary>The files that ship beside the game, copied next to the program.</summary>
		public static string streamingAssetsPath => System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Engine
	{
		public const float Step = 0.02f;
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		internal static long frame;
		internal static double time;
		internal static int? pendingLevel;

		/// <summary>What OnGUI drew in the last frame, one "label", "button" or "field" line each.</summary>
		public static readonly List<string> drawn = new List<string>();
		/// <summary>The names of the clips played; the host empties it.</summary>
		public static readonly List<string> played = new List<string>();
		internal static Vector3 mouse;
		internal static bool held;
		internal static KeyCode key;
		internal static string click, typed;

		public static int loadedLevel { get; private set; }
		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> scene => objects;

		public static void Register(int index, Action build) => scenes[index] = build;

		/// <summary>A GameObject kept out of the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		public static void MoveMouse(float x, float y) => mouse = new Vector3(x, y, 0);
		public static void Hold(bool down) => held = down;
		public static void Press(KeyCode pressed) => key = pressed;
		public static void Type(string text) => typed = text;
		public static void Click(string text) => click = text;

		public static void Load(int index)
		{
			coroutines.Clear();
			objects.Clear();
			touching.Clear();
			drawn.Clear();
			pendingLevel = null;
			quit = false;
			loadedLevel = index;
			scenes[index]();
		}

		/// <summary>Plays frames for that much simulated time, or until the game quits.</summary>
		public static void Play(float seconds)
		{
			for (long frames = (long)Math.Round(seconds / Step); frames > 0 && !quit; frames--)
				Frame();
		}

		public static void Frame()
		{
			frame++;
			time = frame * (double)Step;
			MonoBehaviour[] behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
				Send(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
				Resume(coroutine);
			Simulate();
			Cull();
			drawn.Clear();
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
				Send(behaviour, "OnGUI");
			click = typed = null;
			key = KeyCode.None;
			objects.RemoveAll(o => o.destroyed);
			foreach (Coroutine coroutine in coroutines.Where(c => c.owner.gameObject.destroyed))
				coroutine.done = true;
			coroutines.RemoveAll(c => c.done);
			if (pendingLevel is int level && !quit)
				Load(level);
		}

		static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		/// <summary>Calls the message by name, public or not; an IEnumerator it returns runs as a coroutine.</summary>
		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			if (behaviour.gameObject.destroyed)
				return;
			(Type, string) key = (behaviour.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				if (method.Invoke(behaviour, args) is IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
				Send(behaviour, message, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		/// <summary>Runs a coroutine to its next yield once what it waits for is over.</summary>
		static void Resume(Coroutine coroutine)
		{
			if (coroutine.done || (coroutine.awaited != null && !coroutine.awaited.done)
				|| time + Step / 2 < coroutine.wakeTime || frame < coroutine.wakeFrame)
				return;
			coroutine.awaited = null;
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e);
				more = false;
			}
			if (!more)
			{
				coroutine.done = true;
				return;
			}
			switch (coroutine.routine.Current)
			{
				case WaitForSeconds wait:
					coroutine.wakeTime = time + wait.seconds;
					break;
				case Coroutine other:
					coroutine.awaited = other;
					break;
				default:
					coroutine.wakeFrame = frame + 1;
					break;
			}
		}

		/// <summary>Moves the bodies that are not kinematic, then sends OnTriggerEnter for each new overlap.</summary>
		static void Simulate()
		{
			foreach (GameObject o in objects)
			{
				Rigidbody body = o.rigidbody;
				if (body == null || body.isKinematic)
					continue;
				body.velocity += gravity * Step;
				o.transform.position += body.velocity * Step;
				o.transform.rotation = Quaternion.Euler(body.angularVelocity * (Step * 180 / (float)Math.PI)) * o.transform.rotation;
			}
			Collider[] solid = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();
			bool[] moving = solid.Select(c => c.rigidbody != null).ToArray();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < solid.Length; i++)
				for (int j = i + 1; j < solid.Length; j++)
				{
					Collider ca = solid[i], cb = solid[j];
					GameObject a = ca.gameObject, b = cb.gameObject;
					if ((!moving[i] && !moving[j]) || !ca.Overlaps(cb))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					SendAll(a, "OnTriggerEnter", cb);
					SendAll(b, "OnTriggerEnter", ca);
				}
			touching = now;
		}

		/// <summary>Sends OnBecameInvisible to each rendered object that has left the camera's view.</summary>
		static void Cull()
		{
			Camera camera = objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			foreach (GameObject o in objects.ToArray())
			{
				Renderer renderer = o.GetComponent<Renderer>();
				if (renderer == null)
					continue;
				bool seen = camera != null && camera.Sees(o.transform.position);
				if (renderer.isVisible && !seen)
					SendAll(o, "OnBecameInvisible");
				renderer.isVisible = seen;
			}
		}
	}
}
