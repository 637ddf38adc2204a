// Stand-in for the Unity engine: objects, components and the transform hierarchy, only as far as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		internal virtual bool Gone { get { return destroyed; } }

		static bool IsNull(Object o)
		{
			return (object)o == null || o.Gone;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other && this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// Copies a prefab (or scene object) with its children and components; the copy is in the scene at once.
		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is Component c)
			{
				GameObject copy = c.gameObject.Clone(null);
				return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
			}
			return (T)(Object)((GameObject)(Object)original).Clone(null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			GameObject g = copy as GameObject ?? (copy as Component).gameObject;
			// Only the position is applied and the rotation argument is ignored, unlike Unity,
			// which sets the rotation as well.
			g.transform.position = position;
			return copy;
		}

		// The object goes, with its children, at the end of the frame; null is ignored.
		public static void Destroy(Object obj)
		{
			// A component passed here is ignored, unlike Unity, which removes that component from
			// its object.
			if (obj is GameObject g && !IsNull(g))
				Engine.doomed.Add(g);
		}

		internal Object CopyFields()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			Engine.Serialize(c);
			components.Add(c);
			return c;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (c is Transform)
					continue;
				// Fields are copied as they are, so a copy's references to objects inside the
				// template still point at the template's objects, unlike Unity, which remaps them
				// to the copies.
				Component cc = (Component)c.CopyFields();
				cc.gameObject = copy;
				cc.awoken = cc.started = false;
				copy.components.Add(cc);
			}
			foreach (Transform child in transform)
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.Find(g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		internal override bool Gone { get { return gameObject.destroyed; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	// A translation-only hierarchy: the world position is the parent's world position plus localPosition.
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Transform m_parent;
		readonly List<Transform> m_children = new List<Transform>();

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		/// <summary>
		/// Always the identity here, whatever the Euler angles are, unlike Unity.
		/// </summary>
		public Quaternion rotation { get { return Quaternion.identity; } }
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent)
					return;
				Vector3 world = position;
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null)
					value.m_children.Add(this);
				position = world;
			}
		}

		internal void Detach()
		{
			if (m_parent != null)
				m_parent.m_children.Remove(this);
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}
	}
}
