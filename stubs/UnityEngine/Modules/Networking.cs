// Stand-in for UnityEngine.Networking.UnityWebRequest/DownloadHandler and UnityEngine.WWW (Unity engine): file:// URLs read the file, http(s) URLs fail as with no network; a request is complete once sent.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
	// One GET, done at once so that runs stay repeatable: an http(s) URL finds no network; any other URL names a file.
	internal static class WebFetch
	{
		public static string FilePath(string url)
		{
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				return null;
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
			while (path.StartsWith("//"))
				path = path.Substring(1);
			return path;
		}

		public static byte[] Get(string url, out string error)
		{
			error = null;
			string path = FilePath(url);
			if (path != null)
			{
				if (File.Exists(path))
					return File.ReadAllBytes(path);
				// A stand-in asset bundle is a folder: it is there, with no bytes of its own.
				if (Directory.Exists(path))
					return new byte[0];
				error = "Cannot open file " + path;
				return new byte[0];
			}
			error = "Cannot connect to destination host";
			return new byte[0];
		}

		public static string Text(byte[] data)
		{
			return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
		}
	}

	public class DownloadHandler
	{
		internal DownloadHandler(byte[] data)
		{
			this.data = data;
		}

		public byte[] data { get; }
		public string text => WebFetch.Text(data);
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest : IDisposable
	{
		public UnityWebRequest(string url)
		{
			this.url = url;
		}

		public string url { get; set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; private set; } = new DownloadHandler(new byte[0]);
		public ulong downloadedBytes => (ulong)downloadHandler.data.Length;

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri);
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			string e;
			downloadHandler = new DownloadHandler(WebFetch.Get(url, out e));
			error = e;
			isDone = true;
			return new UnityWebRequestAsyncOperation { isDone = true, progress = 1f };
		}

		public void Abort()
		{
		}

		public void Dispose()
		{
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.Networking;

	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly string m_Url;
		private readonly byte[] m_Data;
		private readonly string m_Error;

		public WWW(string url)
		{
			m_Url = url;
			m_Data = WebFetch.Get(url, out m_Error);
		}

		public bool isDone => true;
		public string error => m_Error;
		public string text => WebFetch.Text(m_Data);
		public override bool keepWaiting => false;

		// A bundle is read from the file the URL names.
		public AssetBundle assetBundle => m_Error == null && WebFetch.FilePath(m_Url) != null ? AssetBundle.LoadFromFile(WebFetch.FilePath(m_Url)) : null;

		public void Dispose()
		{
		}
	}
}
