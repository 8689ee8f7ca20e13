// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, tags, layers; placeholders grow components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Placeholder;
		internal bool m_Template;
		internal bool m_DontDestroy;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
			StubEngine.s_Roots.Add(this);
		}

		internal GameObject(string name, bool template)
		{
			m_Name = name;
			m_Template = template;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
		}

		public GameObject gameObject => this;
		public Transform transform => m_Transform;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				return true;
			}
		}

		// Active in a scene (not a prefab template nor an object under construction), so it gets messages.
		internal bool IsLive => !m_Destroyed && activeInHierarchy && !m_Transform.Root.m_GameObject.m_Template;

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			bool was = IsLive;
			m_ActiveSelf = value;
			if (IsLive != was)
				StubEngine.SetLive(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || NeedsRect(type))
				MakeRect();
			if (typeof(Transform).IsAssignableFrom(type))
				return m_Transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (FindComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Placeholders.Fill(c, m_Placeholder);
			if (c is Behaviour b && IsLive)
				StubEngine.Activate(b);
			return c;
		}

		// UI components live on a RectTransform (Unity swaps the Transform for one).
		private static bool NeedsRect(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
				if (t.Namespace == "UnityEngine.UI" || t.FullName == "UnityEngine.Canvas")
					return true;
			return false;
		}

		internal void MakeRect()
		{
			Transform old = m_Transform;
			if (old is RectTransform)
				return;
			RectTransform rt = new RectTransform { m_GameObject = this, m_Parent = old.m_Parent, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
			rt.m_Children.AddRange(old.m_Children);
			foreach (Transform child in rt.m_Children)
				child.m_Parent = rt;
			if (old.m_Parent != null)
				old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			m_Components[0] = rt;
			m_Transform = rt;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		// A placeholder object grows the concrete engine component it is asked for (blank art, UI); the game's own components are declared.
		internal Component Grow(Type type)
		{
			if (!m_Placeholder || m_Destroyed || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type.Assembly != typeof(Object).Assembly)
				return null;
			return AddComponent(type);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return FindComponent(type) ?? Grow(type);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
					list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive, true);
			if (list.Count == 0 && (includeInactive || activeInHierarchy) && Grow(typeof(T)) is T grown)
				return grown;
			return list.Count > 0 ? list[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive, false);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (t.m_GameObject.activeInHierarchy)
					foreach (Component c in t.m_GameObject.m_Components)
						if (c is T found && !c.m_Destroyed)
							return found;
			return default;
		}

		private bool Collect<T>(List<T> list, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy)
				return false;
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
				{
					list.Add(t);
					if (firstOnly)
						return true;
				}
			foreach (Transform child in m_Transform.m_Children)
				if (child.m_GameObject.Collect(list, includeInactive, firstOnly) && firstOnly)
					return true;
			return false;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in StubEngine.LiveObjects())
				if (go.tag == tag)
					list.Add(go);
			return list.ToArray();
		}
	}
}
