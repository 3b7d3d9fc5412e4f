// Stand-in for Unity's object model: scene objects, components and scripts, with only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Stub of Unity's object model kept in Engine.scene, differing from Unity in these ways:
	/// Destroy only queues the object for Engine.Frame; SetActive just flips a flag and calls no
	/// Awake, OnEnable or OnDisable; Instantiate copies fields shallowly, where Unity remaps
	/// references inside the clone to the clone.
	/// </summary>
	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				for (Type type = copy.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
				{
					foreach (var field in type.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
					{
						field.SetValue(copy, field.GetValue(component));
					}
				}
				clone.Attach(copy);
			}
			clone.SetActive(source.activeSelf);
			foreach (Component component in clone.components.ToArray())
			{
				clone.Awake(component);
			}
			return original is Component ? clone.GetComponent(original.GetType()) : clone;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		/// <summary>
		/// Takes effect at the end of the first frame that reaches the given delay.
		/// </summary>
		public static void Destroy(Object obj, float seconds)
		{
			Engine.destroys.Add(Tuple.Create(obj, Engine.time + seconds));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = Attach(new Transform());
			Engine.scene.Add(this);
		}

		/// <summary>
		/// No parents here, so an object is active in the hierarchy when it is active itself.
		/// </summary>
		public bool activeInHierarchy
		{
			get { return activeSelf; }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			Awake(component);
			return component;
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal void Awake(Component component)
		{
			if (!prefab && activeSelf)
			{
				Engine.Invoke(component, "Awake", null);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}

		/// <summary>
		/// Calls the named method, private ones too, on every component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Sends even to an inactive object and stays silent when nothing has the method,
			// unlike Unity, which skips inactive objects and logs an error for a missing receiver
			// by default.
			foreach (Component component in components.ToArray())
			{
				Engine.Invoke(component, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, null));
		}

		/// <summary>
		/// Runs the routine up to its first yield now; the player loop resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.Stop(this, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// The stand-in has no rotation math, so this moves along the world axes.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position += translation;
		}
	}
}
