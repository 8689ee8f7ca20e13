// The Unity player's runtime, written for the stand-in (no Unity type): scene table, player loop, messages, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class StubEngine
	{
		internal sealed class PendingInvoke
		{
			internal MonoBehaviour m_Owner;
			internal string m_Method;
			internal double m_Time;
			internal int m_Frame;
		}

		private enum Msg
		{
			Awake,
			OnEnable,
			Start,
			Update,
			LateUpdate,
			FixedUpdate,
			OnDisable,
			OnDestroy,
			OnApplicationQuit,
			OnApplicationPause
		}

		public static string PersistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".stub-player");
		public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string DataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static int ScreenWidth { get; set; } = 1920;
		public static int ScreenHeight { get; set; } = 1080;
		public static float VideoLength { get; set; } = 2f;
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
		internal static int s_ActiveScene = -1;
		internal static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
		private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		private static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
		private static readonly List<(Object obj, double time)> s_Destroys = new List<(Object, double)>();
		internal static readonly List<(int index, AsyncOperation op)> s_Loads = new List<(int, AsyncOperation)>();
		private static readonly Dictionary<Type, MethodInfo[]> s_Messages = new Dictionary<Type, MethodInfo[]>();
		private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		private static long s_Tick;
		private static double s_FixedTime;
		private static bool s_QuitSent;

		public static IEnumerable<GameObject> RootObjects => s_Roots.ToArray();

		public static void RegisterScene(string name, Action build)
		{
			int i = s_Scenes.FindIndex(s => s.name == name);
			if (i >= 0)
				s_Scenes[i] = (name, build);
			else
				s_Scenes.Add((name, build));
		}

		// Starts a new run: everything of a previous run is dropped, then the scene is built.
		public static void LoadFirstScene(string name)
		{
			int index = s_Scenes.FindIndex(s => s.name == name);
			if (index < 0)
				throw new ArgumentException("Scene '" + name + "' is not registered.");
			foreach (GameObject go in s_Roots)
				MarkDestroyed(go);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_PendingStart.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Loads.Clear();
			s_FixedTime = 0;
			QuitRequested = s_QuitSent = false;
			Time.Reset();
			Input.Reset();
			Random.Reset();
			Resources.s_Store = null;
			LoadScene(index);
		}

		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		public static void SetFingers(params Vector2[] fingers)
		{
			Input.SetFingers(fingers);
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_GameObject.IsLive)
					Send(b, Msg.OnApplicationPause, paused);
		}

		// Builds a scene object from a prefab-file line ("Name: Type, Type{field=value}; Child/Path: Type"),
		// wired before its Awake. Its objects are placeholders (they grow what is asked of them).
		// A "Parent/Path/Name" first path puts it under the live object Parent/Path.
		public static GameObject CreateObject(string spec, Transform parent = null)
		{
			string path = spec.Split(';')[0].Split(':')[0].Trim();
			int slash = path.LastIndexOf('/');
			if (parent == null && slash > 0)
				parent = Find(path.Substring(0, slash))?.transform;
			GameObject go = Prefabs.Build(spec, null);
			Cloner.Place(go, parent, false, default, default);
			return go;
		}

		// The first active object with this name, or whose path ends with "a/b" (a leading "/" = from a root);
		// "Name#2" is the second of the active siblings named Name.
		public static GameObject Find(string nameOrPath)
		{
			string[] parts = nameOrPath.Trim('/').Split('/');
			foreach (GameObject go in LiveObjects())
			{
				Transform t = go.m_Transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && (t.m_GameObject.m_Name == parts[i] || parts[i].Contains('#') && NumberedName(t.m_GameObject) == parts[i]))
				{
					t = t.m_Parent;
					i--;
				}
				if (i < 0 && (t == null || !nameOrPath.StartsWith("/")))
					return go;
			}
			return null;
		}

		// The name as Find takes it: "Name#n" for the n-th (n > 1) of the active siblings named Name.
		public static string NumberedName(GameObject go)
		{
			IEnumerable<GameObject> siblings = go.m_Transform.m_Parent == null ? s_Roots : go.m_Transform.m_Parent.m_Children.Select(t => t.m_GameObject);
			int before = siblings.TakeWhile(o => !ReferenceEquals(o, go)).Count(o => o.m_Name == go.m_Name && o.m_ActiveSelf && !o.m_Destroyed);
			return before == 0 ? go.m_Name : go.m_Name + "#" + (before + 1);
		}

		// Runs one frame in Unity's order.
		public static void Step()
		{
			Input.NextFrame();
			Time.Advance();
			RunStarts();
			s_FixedTime += Time.deltaTime;
			float delta = Time.s_DeltaTime;
			while (s_FixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				s_FixedTime -= Time.fixedDeltaTime;
				Time.s_DeltaTime = Time.fixedDeltaTime;
				CallAll(Msg.FixedUpdate);
				ResumeAll(Coroutine.Wait.FixedUpdate);
			}
			Time.s_DeltaTime = delta;
			CallAll(Msg.Update);
			RunInvokes();
			ResumeAll(Coroutine.Wait.Frame);
			CallAll(Msg.LateUpdate);
			ResumeAll(Coroutine.Wait.EndOfFrame);
			ProcessDestroys();
			ProcessLoads();
			if (QuitRequested && !s_QuitSent)
			{
				s_QuitSent = true;
				foreach (Behaviour b in s_Behaviours.ToArray())
					if (!b.m_Destroyed && b.m_GameObject.IsLive)
						Send(b, Msg.OnApplicationQuit);
			}
		}

		// Every active object of the scene and of DontDestroyOnLoad, depth first.
		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in s_Roots)
				AddLive(root, list);
			return list;
		}

		private static void AddLive(GameObject go, List<GameObject> list)
		{
			if (!go.m_ActiveSelf || go.m_Destroyed)
				return;
			list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children)
				AddLive(t.m_GameObject, list);
		}

		// ---- messages ----

		private static MethodInfo[] Messages(Type type)
		{
			if (!s_Messages.TryGetValue(type, out MethodInfo[] methods))
			{
				methods = new MethodInfo[10];
				for (int i = 0; i < methods.Length; i++)
					methods[i] = FindMethod(type, ((Msg)i).ToString(), i == (int)Msg.OnApplicationPause ? new[] { typeof(bool) } : Type.EmptyTypes);
				s_Messages[type] = methods;
			}
			return methods;
		}

		internal static MethodInfo FindMethod(Type type, string name, Type[] args)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
				if (m != null)
					return m;
			}
			return null;
		}

		// Calls game code; an exception is logged with its stack, as Unity does, and the loop goes on.
		internal static object Invoke(object target, MethodInfo m, params object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				return null;
			}
		}

		// Calls a parameterless method by name (Invoke, SendMessage-like uses).
		internal static void Call(object target, string method)
		{
			MethodInfo m = FindMethod(target.GetType(), method, Type.EmptyTypes);
			if (m == null)
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
			else
				Invoke(target, m);
		}

		private static void Send(Behaviour b, Msg msg, params object[] args)
		{
			MethodInfo m = Messages(b.GetType())[(int)msg];
			if (m == null)
				return;
			object result = Invoke(b, m, args.Length == 0 ? null : args);
			if (msg == Msg.Start && result is IEnumerator routine && b is MonoBehaviour mb)
				StartCoroutine(mb, routine);
		}

		private static void CallAll(Msg msg)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
				if (b.m_Started && b.m_OnEnabled && !b.m_Destroyed)
					Send(b, msg);
		}

		// Awake the first time the behaviour's object is live, then OnEnable if enabled; Start is queued.
		internal static void Activate(Behaviour b)
		{
			if (b.m_Destroyed)
				return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				s_Behaviours.Add(b);
				Send(b, Msg.Awake);
				if (b.m_Destroyed || !b.m_GameObject.IsLive)
					return;
			}
			if (b.m_Enabled && !b.m_OnEnabled)
			{
				b.m_OnEnabled = true;
				if (!b.m_Started && !b.m_StartQueued)
				{
					b.m_StartQueued = true;
					s_PendingStart.Add(b);
				}
				Send(b, Msg.OnEnable);
			}
		}

		internal static void Deactivate(Behaviour b)
		{
			if (!b.m_OnEnabled)
				return;
			b.m_OnEnabled = false;
			Send(b, Msg.OnDisable);
		}

		// The object became live (or stopped being live): messages down the active part of its hierarchy.
		internal static void SetLive(GameObject go, bool live)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (go.IsLive != live)
					return;
				if (c is Behaviour b)
				{
					if (live)
						Activate(b);
					else
						Deactivate(b);
				}
			}
			if (!live)
				StopCoroutines(c => (object)c.m_Owner.m_GameObject == go);
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && t.m_GameObject.IsLive == live && (object)t.m_Parent == go.m_Transform)
					SetLive(t.m_GameObject, live);
		}

		private static void RunStarts()
		{
			while (s_PendingStart.Count > 0)
			{
				Behaviour[] batch = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (Behaviour b in batch)
				{
					b.m_StartQueued = false;
					if (b.m_Destroyed || b.m_Started || !b.m_OnEnabled)
						continue;
					b.m_Started = true;
					Send(b, Msg.Start);
				}
			}
		}

		private static void RunInvokes()
		{
			foreach (PendingInvoke p in s_Invokes.ToArray())
			{
				if (p.m_Owner == null)
					s_Invokes.Remove(p);
				else if (p.m_Frame < Time.frameCount && Time.s_Time >= p.m_Time - 1e-5)
				{
					s_Invokes.Remove(p);
					Call(p.m_Owner, p.m_Method);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null.");
				return null;
			}
			if (!owner.m_GameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			s_Coroutines.RemoveAll(c =>
			{
				if (!match(c))
					return false;
				c.m_Done = true;
				return true;
			});
		}

		// Runs the coroutine to its next yield and records what it waits for.
		private static void Resume(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				object y = null;
				try
				{
					more = top.MoveNext();
					if (more)
						y = top.Current;
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					Finish(c);
					return;
				}
				if (c.m_Done)
					return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				c.m_Tick = s_Tick;
				c.m_Frame = Time.frameCount;
				c.m_Wait = Coroutine.Wait.Frame;
				switch (y)
				{
					case IEnumerator nested:
						c.m_Stack.Push(nested);
						continue;
					case Coroutine other:
						if (other.m_Done)
							continue;
						c.m_Wait = Coroutine.Wait.Coroutine;
						(other.m_Waiters ??= new List<Coroutine>()).Add(c);
						return;
					case WaitForSeconds w:
						c.m_Wait = Coroutine.Wait.Seconds;
						c.m_Until = Time.s_Time + w.m_Seconds;
						return;
					case WaitForFixedUpdate _:
						c.m_Wait = Coroutine.Wait.FixedUpdate;
						return;
					case WaitForEndOfFrame _:
						c.m_Wait = Coroutine.Wait.EndOfFrame;
						return;
					case AsyncOperation op:
						c.m_Wait = Coroutine.Wait.Async;
						c.m_Operation = op;
						return;
				}
				return;
			}
		}

		private static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
			if (c.m_Waiters != null)
				foreach (Coroutine w in c.m_Waiters)
					if (!w.m_Done)
						Resume(w);
		}

		// Resumes the coroutines of this phase that yielded before it began.
		private static void ResumeAll(Coroutine.Wait phase)
		{
			long tick = ++s_Tick;
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_Tick >= tick)
					continue;
				if (c.m_Owner == null || !c.m_Owner.m_GameObject.IsLive)
				{
					StopCoroutines(x => x == c);
					continue;
				}
				bool ready;
				switch (c.m_Wait)
				{
					case Coroutine.Wait.Frame:
						ready = phase == Coroutine.Wait.Frame && c.m_Frame < Time.frameCount;
						break;
					case Coroutine.Wait.Seconds:
						ready = phase == Coroutine.Wait.Frame && c.m_Frame < Time.frameCount && Time.s_Time >= c.m_Until - 1e-5;
						break;
					case Coroutine.Wait.Async:
						ready = phase == Coroutine.Wait.Frame && c.m_Operation.isDone;
						break;
					default:
						ready = c.m_Wait == phase;
						break;
				}
				if (ready)
					Resume(c);
			}
		}

		// ---- destroy and scenes ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_Destroys.Add((obj, Time.s_Time + t));
		}

		private static void ProcessDestroys()
		{
			while (true)
			{
				List<Object> due = new List<Object>();
				double now = Time.s_Time + 1e-5;
				s_Destroys.RemoveAll(d =>
				{
					if (d.time > now)
						return false;
					due.Add(d.obj);
					return true;
				});
				if (due.Count == 0)
					break;
				foreach (Object o in due)
					DestroyNow(o);
			}
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed)
				return;
			switch (o)
			{
				case GameObject go:
					DestroyTree(go);
					if (go.m_Transform.m_Parent != null)
						go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
					else
						s_Roots.Remove(go);
					break;
				case Transform t:
					Debug.LogError("Destroying the transform component is not allowed (" + t.name + ").");
					break;
				case Component c:
					if (c is Behaviour b)
					{
						Deactivate(b);
						if (b.m_Awoken)
							Send(b, Msg.OnDestroy);
					}
					Kill(c);
					c.m_GameObject.m_Components.Remove(c);
					break;
				default:
					// Other objects, ScriptableObjects among them, are only marked destroyed here;
					// Unity also sends them OnDisable and OnDestroy.
					o.m_Destroyed = true;
					break;
			}
		}

		// OnDisable over the whole hierarchy, then OnDestroy, then everything counts as null.
		private static void DestroyTree(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			Gather(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
					if (c is Behaviour b)
						Deactivate(b);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed)
						Send(b, Msg.OnDestroy);
					Kill(c);
				}
				g.m_Destroyed = true;
			}
		}

		private static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.m_Transform.m_Children)
				Gather(t.m_GameObject, all);
		}

		private static void Kill(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb)
				StopCoroutines(x => (object)x.m_Owner == mb);
		}

		private static void MarkDestroyed(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			Gather(go, all);
			foreach (GameObject g in all)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
					c.m_Destroyed = true;
			}
		}

		private static void ProcessLoads()
		{
			if (s_Loads.Count == 0)
				return;
			(int index, AsyncOperation op) = s_Loads[0];
			if (op != null)
			{
				if (op.progress < 0.9f)
				{
					op.progress = 0.9f;
					return;
				}
				if (!op.allowSceneActivation)
					return;
			}
			s_Loads.RemoveAt(0);
			LoadScene(index);
			if (op != null)
			{
				op.progress = 1f;
				op.isDone = true;
			}
		}

		// Unloads every object not kept by DontDestroyOnLoad, then builds the scene from the host's table.
		private static void LoadScene(int index)
		{
			foreach (GameObject go in s_Roots.ToArray())
				if (!go.m_DontDestroy && !go.m_Destroyed)
				{
					DestroyTree(go);
					s_Roots.Remove(go);
				}
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_ActiveScene = index;
			try
			{
				s_Scenes[index].build?.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}

		// A type by full or simple name from the loaded assemblies (prefab files, JSON "$type").
		internal static Type FindType(string name)
		{
			name = name.Trim();
			if (s_Types.TryGetValue(name, out Type found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string an = a.GetName().Name;
				if (a.IsDynamic || an.StartsWith("System") || an.StartsWith("Microsoft") || an.StartsWith("xunit"))
					continue;
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
					if (t != null && (t.FullName == name || t.Name == name) && (found == null || t.FullName == name))
						found = t;
			}
			if (found != null)
				s_Types[name] = found;
			return found;
		}
	}
}
