// Instantiate and placeholders of the engine stand-in (no Unity type): hierarchy clones with remapped references;
// blank placeholders for serialized engine-typed fields that a scene or prefab would have wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		private static readonly object s_Skip = new object();
		private static readonly Assembly s_Stubs = typeof(Object).Assembly;
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
			if (source == null)
			{
				Object copy = (Object)New(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map, 0);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			GameObject clone = CloneTree(source, null, map);
			clone.m_Name = source.m_Name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map, 0);
			Place(clone, parent, placed, position, rotation);
			return (Object)map[original];
		}

		// Puts a built (template) object into the scene and runs Awake/OnEnable if it is active.
		internal static void Place(GameObject go, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (parent != null)
			{
				go.m_Transform.m_Parent = parent;
				parent.m_Children.Add(go.m_Transform);
			}
			else
				StubEngine.s_Roots.Add(go);
			if (placed)
			{
				go.m_Transform.position = position;
				go.m_Transform.rotation = rotation;
			}
			go.m_Template = false;
			if (go.IsLive)
				StubEngine.SetLive(go, true);
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.m_Name, parent == null) { tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf, m_Placeholder = src.m_Placeholder };
			if (src.m_Transform is RectTransform srt)
			{
				go.MakeRect();
				RectTransform rt = (RectTransform)go.m_Transform;
				rt.m_SizeDelta = srt.m_SizeDelta;
				rt.pivot = srt.pivot;
			}
			Transform st = src.m_Transform, t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = go;
				if (c is Behaviour b)
					((Behaviour)cc).m_Enabled = b.m_Enabled;
				go.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.m_Children)
				if (!child.m_GameObject.m_Destroyed)
					CloneTree(child.m_GameObject, t, map);
			return go;
		}

		// Fields as Unity's serialization copies them: the game's serialized fields (public or [SerializeField]) and
		// every field of the stand-ins' own classes; Objects inside the clone are remapped to their clones,
		// lists/arrays and [Serializable] classes are copied, UnityEvents start empty.
		private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			Callback(src, true);
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
			{
				bool engine = t.Assembly == s_Stubs;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || (engine ? typeof(Delegate).IsAssignableFrom(f.FieldType) : !Placeholders.IsSerialized(f)))
						continue;
					object v = CopyValue(f.GetValue(src), engine, map, depth);
					if (v != s_Skip)
						f.SetValue(dst, v);
				}
			}
			Callback(dst, false);
		}

		internal static void Callback(object target, bool before)
		{
			try
			{
				if (target is ISerializationCallbackReceiver r)
				{
					if (before)
						r.OnBeforeSerialize();
					else
						r.OnAfterDeserialize();
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}

		private static object CopyValue(object v, bool engine, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (v is Object o)
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = v.GetType();
			if (Placeholders.IsEvent(t))
				return New(t);
			if (v is Delegate || depth > 8)
				return s_Skip;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(Value(CopyValue(a.GetValue(i), engine, map, depth + 1)), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					r.Add(Value(CopyValue(e, engine, map, depth + 1)));
				return r;
			}
			if (t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object r = New(t);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			return engine ? v : s_Skip;
		}

		private static object Value(object v)
		{
			return v == s_Skip ? null : v;
		}

		internal static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}

	internal static class Placeholders
	{
		private static readonly Assembly s_Stubs = typeof(Object).Assembly;
		internal static bool s_Defer;
		private static readonly List<Component> s_Deferred = new List<Component>();

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		// A growing child object, a RectTransform under a RectTransform.
		internal static GameObject NewChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, false) { m_Placeholder = true, layer = parent.layer };
			if (parent.m_Transform is RectTransform)
				go.MakeRect();
			go.m_Transform.m_Parent = parent.m_Transform;
			parent.m_Transform.m_Children.Add(go.m_Transform);
			return go;
		}

		// Fills the null serialized fields declared by the game's class with engine-typed placeholders;
		// on a placeholder object (scene/prefab) every serialized list, array and [Serializable] class too.
		internal static void Fill(Component c, bool deep)
		{
			if (s_Defer)
			{
				s_Deferred.Add(c);
				return;
			}
			for (Type t = c.GetType(); t != null && t.Assembly != s_Stubs; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f) && f.GetValue(c) == null)
					{
						object v = Make(c.m_GameObject, f.FieldType, f.Name, deep);
						if (v != null)
							f.SetValue(c, v);
					}
		}

		internal static void FillDeferred()
		{
			Component[] list = s_Deferred.ToArray();
			s_Deferred.Clear();
			foreach (Component c in list)
				Fill(c, c.m_GameObject.m_Placeholder);
		}

		private static object Make(GameObject owner, Type type, string name, bool deep)
		{
			if (type == typeof(GameObject))
				return NewChild(owner, name);
			if (typeof(Component).IsAssignableFrom(type))
				return type.Assembly == s_Stubs && !type.IsAbstract ? NewChild(owner, name).AddComponent(type) : null;
			if (typeof(Object).IsAssignableFrom(type))
				return Blank(type, name);
			if (IsEvent(type) && !type.IsAbstract)
				return Activator.CreateInstance(type);
			if (type.IsArray)
				return deep || IsEngine(type.GetElementType()) ? Array.CreateInstance(type.GetElementType(), 0) : null;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return deep || IsEngine(type.GetGenericArguments()[0]) ? Activator.CreateInstance(type) : null;
			if (deep && type.IsClass && type.Assembly != s_Stubs && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(type);
			return null;
		}

		// UnityEvents hold no listeners in a new or cloned object (persistent listeners are not written anywhere).
		internal static bool IsEvent(Type t)
		{
			for (; t != null; t = t.BaseType)
				if (t.Namespace == "UnityEngine.Events")
					return true;
			return false;
		}

		private static bool IsEngine(Type t)
		{
			return typeof(Object).IsAssignableFrom(t) && t.Assembly == s_Stubs;
		}

		// A blank asset (sprite, texture, clip, font, material...) of a stand-in type.
		internal static Object Blank(Type type, string name)
		{
			if (type.Assembly != s_Stubs || type.IsAbstract || type == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(type)
				|| typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type.GetConstructor(Type.EmptyTypes) == null)
				return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.m_Name = name;
			return o;
		}
	}
}
