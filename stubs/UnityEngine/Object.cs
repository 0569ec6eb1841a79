// Stand-in for the Unity engine, which cannot run here: objects, components and their lifecycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object counts as null, as in Unity.
		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return id;
		}

		// Clones the whole hierarchy at the root of the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = (GameObject)original;
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.SetActive(source.activeSelf);
			clone.transform.Reparent(parent);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, clone.transform, map);
			}
			return clone;
		}

		// Copies what Unity would serialize: the engine components' state and the scripts' public fields.
		static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engineType = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private script fields are never copied here, even under SerializeField,
					// which Unity copies; public fields marked NonSerialized are copied here,
					// though Unity skips them.
					if (engineType || field.IsPublic)
					{
						field.SetValue(clone, CloneValue(field.GetValue(source), map));
					}
				}
			}
			if (source is Behaviour)
			{
				((Behaviour)clone).enabled = ((Behaviour)source).enabled;
			}
		}

		// Arrays are copied; references into the cloned hierarchy point to the clone's counterparts.
		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
			{
				return mapped;
			}
			// Only arrays get a copy here: a List field ends up shared by original and clone,
			// where Unity gives the clone its own list.
			Array array = value as Array;
			if (array == null)
			{
				return value;
			}
			Array copy = (Array)array.Clone();
			if (array.Rank == 1)
			{
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(CloneValue(copy.GetValue(i), map), i);
				}
			}
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				Host.destroyQueue.Add(obj);
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Host.objects)
			{
				if (gameObject.activeInHierarchy && !gameObject.destroyed)
				{
					foreach (Component component in gameObject.components)
					{
						if (component is T)
						{
							found.Add((T)component);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		// Joins the running scene at the root.
		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			foreach (Type type in components)
			{
				if (type != typeof(RectTransform))
				{
					Attach((Component)Activator.CreateInstance(type));
				}
			}
			Host.objects.Add(this);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		// An active object of that name.
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Host.objects)
			{
				// A name containing '/' is compared whole here; Unity treats it as a path through
				// the hierarchy.
				if (gameObject.name == name && !gameObject.destroyed && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An unknown tag gives an empty array here; Unity throws for a tag that is not defined
			// in its tag list.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject gameObject in Host.objects)
			{
				if (gameObject.tag == tag && !gameObject.destroyed && gameObject.activeInHierarchy)
				{
					found.Add(gameObject);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	// The engine calls the scripts' Start, FixedUpdate, Update and OnCollisionEnter2D by name.
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}
}
