// Stand-in for UnityEngine.Resources and AssetBundle (Unity engine): assets are files under StubEngine.ResourcesPath
// (or a bundle's folder): prefabs.txt lines, <path>.json ScriptableObjects, text files; missing sprites/clips/... are blank.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static AssetStore s_Store;

		internal static AssetStore Store
		{
			get
			{
				if (s_Store == null || s_Store.m_Root != StubEngine.ResourcesPath)
					s_Store = new AssetStore(StubEngine.ResourcesPath, false);
				return s_Store;
			}
		}

		public static Object Load(string path)
		{
			return Store.Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Store.Load(path, typeof(T)) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Store.LoadAll(path, typeof(T)).ConvertAll(o => (T)o).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded here and the operation is finished at once; Unity unloads unused
			// assets over the following frames.
			return new AsyncOperation { isDone = true, progress = 1f };
		}
	}

	public class AssetBundle : Object
	{
		private AssetStore m_Store;

		// A bundle is a folder laid out like Resources; assets are found by name anywhere in it. A file (the
		// game finds bundles by file name) stands for the folder that holds it and is no asset itself.
		public static AssetBundle LoadFromFile(string path)
		{
			string dir = File.Exists(path) ? Path.GetDirectoryName(path) : path;
			if (!Directory.Exists(dir))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return new AssetBundle { m_Store = new AssetStore(dir, true) { m_BundleFile = dir == path ? null : Path.GetFullPath(path) }, m_Name = Path.GetFileName(path) };
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return m_Store.Load(name, typeof(T)) as T;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				m_Store.DestroyAll();
			m_Destroyed = true;
		}
	}

	internal sealed class AssetStore
	{
		private static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
		internal readonly string m_Root;
		private readonly bool m_ByName;
		internal string m_BundleFile;
		private Dictionary<string, string> m_Prefabs;
		private readonly Dictionary<string, Object> m_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		internal AssetStore(string root, bool byName)
		{
			m_Root = root;
			m_ByName = byName;
		}

		// path -> its prefabs.txt line
		private Dictionary<string, string> PrefabLines
		{
			get
			{
				if (m_Prefabs == null)
				{
					m_Prefabs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					string file = Path.Combine(m_Root, "prefabs.txt");
					if (File.Exists(file))
						foreach (string raw in File.ReadAllLines(file))
						{
							string line = raw.Trim();
							if (line.Length > 0 && line[0] != '#')
								m_Prefabs[line.Split(';')[0].Split(':')[0].Trim().Trim('/')] = line;
						}
				}
				return m_Prefabs;
			}
		}

		private static bool IsPrefabType(Type type)
		{
			return type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
		}

		internal Object Load(string path, Type type)
		{
			path = path.Replace('\\', '/').Trim('/');
			string line = IsPrefabType(type) ? PrefabLine(path) : null;
			if (line != null)
			{
				GameObject prefab = (GameObject)Cached("prefab:" + path, () => Prefabs.Build(line, this));
				return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
			}
			string file = FindFile(path);
			if (file == null && IsPrefabType(type))
			{
				Debug.LogWarning("Resources: nothing at '" + path + "' (" + m_Root + ")");
				return null;
			}
			Object o = Cached(type.FullName + ":" + path, () => FromFile(file, path, type));
			return type.IsInstanceOfType(o) ? o : null;
		}

		internal List<Object> LoadAll(string folder, Type type)
		{
			folder = folder.Replace('\\', '/').Trim('/');
			List<Object> list = new List<Object>();
			string dir = Path.Combine(m_Root, folder);
			if (!IsPrefabType(type) && Directory.Exists(dir))
			{
				HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
				{
					string rel = Path.GetRelativePath(m_Root, f).Replace('\\', '/');
					rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
					if (!f.EndsWith(".meta") && seen.Add(rel) && Load(rel, type) is Object o)
						list.Add(o);
				}
			}
			if (IsPrefabType(type))
				foreach (string p in new List<string>(PrefabLines.Keys))
					if (p.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase) && Load(p, type) is Object o)
						list.Add(o);
			return list;
		}

		internal void DestroyAll()
		{
			foreach (Object o in m_Cache.Values)
				if (o != null)
					StubEngine.DestroyNow(o);
			m_Cache.Clear();
		}

		private Object Cached(string key, Func<Object> make)
		{
			if (m_Cache.TryGetValue(key, out Object o) && o != null)
				return o;
			o = make();
			if (o != null)
				m_Cache[key] = o;
			return o;
		}

		private string PrefabLine(string path)
		{
			if (PrefabLines.TryGetValue(path, out string line) || !m_ByName)
				return line;
			string name = Path.GetFileNameWithoutExtension(path);
			foreach (KeyValuePair<string, string> p in PrefabLines)
				if (string.Equals(p.Key.Substring(p.Key.LastIndexOf('/') + 1), name, StringComparison.OrdinalIgnoreCase))
					return p.Value;
			return null;
		}

		private string FindFile(string path)
		{
			string full = Path.Combine(m_Root, path);
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir))
					if (!f.EndsWith(".meta") && Path.GetFullPath(f) != m_BundleFile && string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase))
						return f;
			if (m_ByName && Directory.Exists(m_Root))
			{
				string name = Path.GetFileNameWithoutExtension(path);
				foreach (string f in Directory.EnumerateFiles(m_Root, "*", SearchOption.AllDirectories))
					if (!f.EndsWith(".meta") && f != Path.Combine(m_Root, "prefabs.txt") && Path.GetFullPath(f) != m_BundleFile && string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
						return f;
			}
			return null;
		}

		private Object FromFile(string file, string path, Type type)
		{
			string name = Path.GetFileName(path);
			string ext = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".json" && !typeof(TextAsset).IsAssignableFrom(type))
			{
				Object o = AssetJson.Load(File.ReadAllText(file), type, this);
				if (o != null)
					o.m_Name = name;
				return o;
			}
			if (file != null && (typeof(TextAsset).IsAssignableFrom(type) || (type == typeof(Object) && Array.IndexOf(s_TextExtensions, ext) >= 0)))
				return new TextAsset { m_Name = name, m_Bytes = File.ReadAllBytes(file) };
			// A missing sprite, clip or other non-text asset gives a blank object here, where
			// Unity gives null for a path with nothing at it.
			return typeof(TextAsset).IsAssignableFrom(type) ? null : Placeholders.Blank(type, name);
		}
	}
}
