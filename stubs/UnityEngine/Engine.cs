// Stand-in for Unity's player loop and runtime services. Engine is the host's side (example/, tests/):
// it builds prefabs and runs frames; messages such as taps and collisions go through GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
		static readonly List<Tuple<MonoBehaviour, IEnumerator, float>> routines = new List<Tuple<MonoBehaviour, IEnumerator, float>>();

		/// <summary>
		/// Seconds of game time run so far.
		/// </summary>
		public static float time { get; private set; }

		/// <summary>
		/// An object kept out of the scene, whose scripts wake only in its clones.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			prefab.prefab = true;
			return prefab;
		}

		/// <summary>
		/// One frame: Start before a script's first Update, Update, due coroutines, then due destroys.
		/// </summary>
		public static void Frame(float seconds)
		{
			time += seconds;
			MonoBehaviour[] behaviours = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Invoke(behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf && !b.destroyed))
			{
				Invoke(behaviour, "Update", null);
			}
			foreach (var routine in routines.Where(r => r.Item3 <= time).ToArray())
			{
				routines.Remove(routine);
				if (routine.Item1.gameObject.activeSelf && !routine.Item1.destroyed)
				{
					Resume(routine.Item1, routine.Item2);
				}
			}
			foreach (var destroy in destroys.Where(d => d.Item2 <= time).ToArray())
			{
				destroys.Remove(destroy);
				Kill(destroy.Item1);
			}
		}

		internal static void Kill(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				scene.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(Tuple.Create(owner, routine, time + (wait == null ? 0 : wait.seconds)));
			}
		}

		/// <summary>
		/// Drops the owner's routines made by the named iterator method.
		/// </summary>
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			routines.RemoveAll(r => r.Item1 == owner && r.Item2.GetType().Name.StartsWith("<" + methodName + ">"));
		}

		internal static object Invoke(object target, string methodName, object value)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, Members);
			if (method == null)
			{
				return null;
			}
			return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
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

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		/// <summary>
		/// Stand-in only: set once the game asks to quit.
		/// </summary>
		public static bool quitRequested { get; set; }

		/// <summary>
		/// Clears the scene but for the objects kept by DontDestroyOnLoad.
		/// </summary>
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.scene.Where(o => !o.keep).ToList().ForEach(Engine.Kill);
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int height = 800;
	}

	/// <summary>
	/// Kept in memory for the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
