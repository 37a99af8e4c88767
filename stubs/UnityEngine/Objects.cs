// Stand-in for Unity's objects, components and behaviours: not Unity's code, only the members that
// the game's scripts and host call. The scene that holds them is played by Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// GameObjects hold their components and join Engine's scene when built, unless made as
	/// prefabs; Instantiate clones each component so Start runs anew. Unlike Unity, Instantiate and
	/// Destroy cast to GameObject, so a component throws InvalidCastException.
	/// </summary>
	public class Object
	{
		public string name { get; set; }

		/// <summary>Clones a prefab or scene object into the scene; its Start runs on its first frame.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.Add(copy);
			return copy;
		}

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			((GameObject)obj).destroyed = true;
		}

		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
				Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag).ToArray();

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name, false) { tag = tag };
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components)
			{
				if (component is Transform)
					continue;
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>
		/// Shallow: a list or array field stays shared with the original, where Unity's Instantiate
		/// copies it.
		/// </summary>
		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		internal override Component Clone()
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.started = false;
			return clone;
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public void Rotate(Vector3 eulerAngles) => rotation = rotation * Quaternion.Euler(eulerAngles);
	}
}
