// Stand-in for Unity 4's engine (namespace UnityEngine), written for this project because Unity
// can't be had here: the frame loop that the host (the example, the tests) runs one frame at a
// time, coroutines, time, input, quitting and the log.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float resumeAt;
		}

		// Loading a level: an empty scene at time 0.
		public static void Reset()
		{
			objects.Clear();
			destroying.Clear();
			routines.Clear();
			Time.frameCount = 0;
			Input.Hold();
			Physics.contacts.Clear();
			GUI.drawn.Clear();
			Application.hasQuit = false;
			Random.seed = 0;
		}

		// Takes a hierarchy out of the frames: it runs only when instantiated.
		public static void Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// Runs FixedUpdate and one physics step exactly once per frame, unlike Unity, which runs
		/// FixedUpdate zero or more times per frame on its own fixed timestep.
		/// </summary>
		public static void Frame()
		{
			Input.heldFrames++;
			var behaviours = new List<MonoBehaviour>();
			foreach (Object found in Object.FindObjectsOfType(typeof(MonoBehaviour)))
				behaviours.Add((MonoBehaviour)found);
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && behaviour.enabled)
				{
					behaviour.started = true;
					if (Call(behaviour, "Start") is IEnumerator routine)
						behaviour.StartCoroutine(routine);
				}
			Run(behaviours, "FixedUpdate");
			Physics.Step();
			Run(behaviours, "Update");
			foreach (Routine routine in routines.ToArray())
				if (!routine.owner)
					routines.Remove(routine);
				else if (Time.frameCount > routine.frame && Time.time + 0.0001f >= routine.resumeAt && !Step(routine))
					routines.Remove(routine);
			GUI.drawn.Clear();
			Run(behaviours, "OnGUI");
			foreach (Object obj in destroying)
				Remove(obj);
			destroying.Clear();
			Time.frameCount++;
		}

		static void Run(List<MonoBehaviour> behaviours, string methodName)
		{
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.enabled && behaviour)
					Call(behaviour, methodName);
		}

		static object Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = Find(behaviour.GetType(), methodName);
			return method == null ? null : Invoke(behaviour, method, null);
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component)
				component.gameObject.components.Remove(component);
			else if (obj is GameObject go)
			{
				objects.Remove(go);
				go.transform.parent = null;
				foreach (Component part in go.components)
					part.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray())
					Remove(child.gameObject);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			if (Step(routine))
				routines.Add(routine);
		}

		static bool Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
				return false;
			routine.frame = Time.frameCount;
			routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		// The method of that name, public or not, declared or inherited, taking at most one argument.
		internal static MethodInfo Find(System.Type type, string methodName)
		{
			if (!methods.TryGetValue((type, methodName), out MethodInfo found))
			{
				for (System.Type t = type; found == null && t != null; t = t.BaseType)
					foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (method.Name == methodName && method.GetParameters().Length <= 1)
							found = method;
				methods[(type, methodName)] = found;
			}
			return found;
		}

		internal static object Invoke(object target, MethodInfo method, object value)
		{
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds here, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return frameCount * deltaTime; } }
	}

	public enum KeyCode { Escape }

	// What the host holds this frame: buttons and keys by name, axes as "name=value".
	public static class Input
	{
		static Dictionary<string, float> held = new Dictionary<string, float>();
		internal static int heldFrames;

		public static void Hold(params string[] inputs)
		{
			held.Clear();
			heldFrames = 0;
			foreach (string input in inputs)
			{
				string[] parts = input.Split('=');
				held[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
			}
		}

		/// <summary>
		/// An unknown name gives false or 0 here; Unity throws an ArgumentException for a button or
		/// axis not set up in its input manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return held.ContainsKey(buttonName); }
		public static bool GetButtonDown(string buttonName) { return heldFrames == 1 && GetButton(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static float GetAxis(string axisName) { return held.TryGetValue(axisName, out float value) ? value : 0; }
	}

	public static class Application
	{
		public static bool hasQuit { get; internal set; }
		public static void Quit() { hasQuit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// The attribute is ignored here: AddComponent never adds the required component, unlike Unity.
	/// </summary>
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type requiredComponent) { }
	}
}
