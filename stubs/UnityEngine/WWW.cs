// Stands in for the Unity engine: WWW (file:// read from disk at once, http:// fetched through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient();
		readonly string m_Url;
		byte[] m_Bytes;
		string m_Error;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		Task m_Task;
		volatile bool m_Done;

		public WWW(string url)
		{
			m_Url = url;
			if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) ReadFile(url);
			else if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
				m_Task = Fetch(url);
			else if (url != null && File.Exists(url)) ReadFile("file://" + url);
			else { m_Error = "Couldn't resolve host name: " + url; m_Done = true; }
		}

		internal static string LocalPath(string url)
		{
			string p = url.Substring(5);
			while (p.StartsWith("//")) p = p.Substring(1);
			if (p.StartsWith("/") && p.Length > 2 && p[2] == ':') p = p.Substring(1);
			int query = p.IndexOf('?');
			if (query >= 0) p = p.Substring(0, query);
			p = Uri.UnescapeDataString(p);
			// A relative path is taken from the folder that holds Assets/, as the player's data folder.
			return Path.IsPathRooted(p) ? p : Path.Combine(Path.GetDirectoryName(Application.AssetsPath), p);
		}

		void ReadFile(string url)
		{
			string path = LocalPath(url);
			try { m_Bytes = File.ReadAllBytes(path); }
			catch (Exception e) { m_Error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message; }
			m_Done = true;
		}

		async Task Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage res = await s_Http.GetAsync(url).ConfigureAwait(false))
				{
					Dictionary<string, string> hs = new Dictionary<string, string>();
					hs["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
					foreach (var h in res.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					foreach (var h in res.Content.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					m_Headers = hs;
					m_Bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { m_Error = e.Message; }
			m_Done = true;
		}

		public bool isDone => m_Done;
		/// <summary>
		/// Progress is only 0 or 1 in this stub, unlike Unity, which reports fractional download
		/// progress.
		/// </summary>
		public float progress => m_Done ? 1f : 0f;
		public string error => m_Done ? m_Error : null;
		public byte[] bytes => m_Done ? m_Bytes ?? new byte[0] : new byte[0];
		public Dictionary<string, string> responseHeaders => m_Headers;
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public Texture2D textureNonReadable => texture;
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { AudioClip c = AudioClip.Blank(Path.GetFileNameWithoutExtension(m_Url ?? "")); c.m_Length = AudioClip.LengthOf(bytes); return c; }
		public AssetBundle assetBundle => m_Done && m_Error == null ? new AssetBundle { m_Name = Path.GetFileName(m_Url) } : null;
		/// <summary>
		/// Dispose does nothing in this stub, unlike Unity, where it aborts a download still
		/// running and frees the request.
		/// </summary>
		public void Dispose() { }
	}
}
