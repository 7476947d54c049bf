// A plain stand-in for Unity's engine, not the engine: objects, components and the transform
// hierarchy, with only the members the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		internal virtual bool destroyed
		{
			get { return false; }
		}

		/// <summary>
		/// A destroyed object compares equal to null, as Unity's objects do.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			return IsAlive(a) ? ReferenceEquals(a, b) : !IsAlive(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/// <summary>
		/// Copies a GameObject as "name(Clone)" with its tag and layer, at the given place.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Later(t, obj, () => Engine.Remove((GameObject)obj));
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).m_Kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Destroyed;
		internal bool m_Kept;
		private bool m_Active = true;

		/// <summary>
		/// A new object belongs to the loaded scene, untagged, on layer 0.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.s_Objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public Transform transform { get; }

		public bool activeSelf
		{
			get { return m_Active; }
		}

		/// <summary>
		/// Running: active, not destroyed, and every parent active.
		/// </summary>
		public bool activeInHierarchy
		{
			get { return m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal override bool destroyed
		{
			get { return m_Destroyed; }
		}

		public void SetActive(bool value)
		{
			m_Active = value;
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Adds first what [RequireComponent] names, then the component, then calls its Awake.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!m_Components.Any(required.m_Type.IsInstanceOfType))
					AddComponent(required.m_Type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			m_Components.Add(component);
			if (component is MonoBehaviour script)
				Engine.Call(script, "Awake", new object[0]);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.s_Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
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
			set { gameObject.tag = value; }
		}

		internal override bool destroyed
		{
			get { return gameObject.m_Destroyed; }
		}

		internal bool running
		{
			get { return gameObject.activeInHierarchy; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_Started;

		public void Invoke(string methodName, float time)
		{
			Engine.Later(time, this, () => Engine.Call(this, methodName, new object[0]));
		}
	}

	/// <summary>
	/// Position and rotation relative to the parent; enumerating it visits the direct children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Transform m_Parent;
		private Vector3 m_LocalPosition;
		private Quaternion m_LocalRotation = Quaternion.identity;

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				m_Parent?.m_Children.Remove(this);
				m_Parent = value;
				m_Parent?.m_Children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * m_LocalPosition; }
			set { m_LocalPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		/// <summary>
		/// Turns about the object's own axes, in degrees.
		/// </summary>
		public void Rotate(Vector3 eulers)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type;

		public RequireComponent(Type type)
		{
			m_Type = type;
		}
	}
}
