// Stands in for the Unity engine: textures, materials, shaders, cameras, renderers, meshes, fonts (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Rendering types keep their settings and sizes but draw nothing; materials hold properties in
	/// a name-keyed dictionary, and renderers copy their shared materials on first use of material
	/// or materials.
	/// </summary>
	public enum RenderTextureFormat { RGB565 = 4 }
	public enum CameraClearFlags { Depth = 3, Nothing = 4 }
	public enum FontStyle { Normal = 0 }

	public class Texture : Object
	{
		internal int m_Width = 2, m_Height = 2;
		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		public void SetPixels(Color[] colors) { }
		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		// Reads the size from a PNG or JPEG header; the picture itself is not decoded.
		internal bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_Width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				m_Height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte m = data[i + 1];
					if (m >= 0xC0 && m <= 0xC3) { m_Height = data[i + 5] << 8 | data[i + 6]; m_Width = data[i + 7] << 8 | data[i + 8]; return true; }
					i += 2 + (data[i + 2] << 8 | data[i + 3]);
				}
			}
			return false;
		}
		public byte[] EncodeToPNG()
		{
			// Gives only the 24-byte PNG signature and IHDR head carrying width and height, with
			// no pixel data, unlike Unity, which encodes the whole image.
			byte[] b = new byte[24];
			byte[] sig = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' };
			sig.CopyTo(b, 0);
			b[16] = (byte)(m_Width >> 24); b[17] = (byte)(m_Width >> 16); b[18] = (byte)(m_Width >> 8); b[19] = (byte)m_Width;
			b[20] = (byte)(m_Height >> 24); b[21] = (byte)(m_Height >> 16); b[22] = (byte)(m_Height >> 8); b[23] = (byte)m_Height;
			return b;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
		public void Release() { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			lock (s_Shaders)
			{
				// An unknown name makes and caches a new shader, so Find never returns null,
				// unlike Unity.
				if (!s_Shaders.TryGetValue(name ?? "", out Shader s)) s_Shaders[name ?? ""] = s = new Shader { m_Name = name ?? "" };
				return s;
			}
		}
		public int maximumLOD { get; set; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; m_Name = source.m_Name; renderQueue = source.renderQueue; m_Props = new Dictionary<string, object>(source.m_Props); }
		public Material(string contents) { }
		internal override void AfterClone() { m_Props = new Dictionary<string, object>(m_Props); }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

		T Get<T>(string name, T def) => m_Props.TryGetValue(name, out object v) && v is T t ? t : def;
		/// <summary>
		/// Always true, whatever the shader; Unity checks the shader's properties.
		/// </summary>
		public bool HasProperty(string propertyName) => true;
		public void SetFloat(string propertyName, float value) => m_Props[propertyName] = value;
		public void SetColor(string propertyName, Color color) => m_Props[propertyName] = color;
		public Color GetColor(string propertyName) => Get(propertyName, Color.white);
		public void SetVector(string propertyName, Vector4 vector) => m_Props[propertyName] = vector;
		public void SetTexture(string propertyName, Texture texture) => m_Props[propertyName] = texture;
		public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
		public void SetTextureOffset(string propertyName, Vector2 offset) => m_Props[propertyName + "_ST_Offset"] = offset;
		public void SetTextureScale(string propertyName, Vector2 scale) => m_Props[propertyName + "_ST_Scale"] = scale;
		public Vector2 GetTextureScale(string propertyName) => Get(propertyName + "_ST_Scale", Vector2.one);
		public bool SetPass(int pass) => true;
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool m_Instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; } }
		void Instance()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { m_Name = m_Materials[i].m_Name + " (Instance)" };
		}
		public Material material
		{
			get { if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) }; Instance(); return m_Materials[0]; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { Instance(); return (Material[])m_Materials.Clone(); } set { sharedMaterials = value; m_Instanced = true; } }
		internal override void AfterClone() { m_Materials = (Material[])m_Materials.Clone(); m_Instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public bool updateWhenOffscreen { get; set; }
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public float time { get; set; }
		public float duration { get; set; } = 5f;
		public float playbackSpeed { get; set; } = 1f;
		public float startSize { get; set; } = 1f;
		public float startRotation { get; set; }
		public bool enableEmission { get; set; } = true;
		public void Play() { m_Playing = true; }
		public void Play(bool withChildren) { m_Playing = true; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { m_Playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = false; }
	}

	public class Mesh : Object
	{
		public Mesh() { }
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int subMeshCount { get; set; } = 1;
		public int vertexCount => vertices.Length;
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; colors32 = new Color32[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>
		/// Fills normals with zero vectors instead of computing them.
		/// </summary>
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void MarkDynamic() { }
		/// <summary>
		/// Ignores submesh and returns every triangle.
		/// </summary>
		public int[] GetTriangles(int submesh) => triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh
		{
			get
			{
				// Hands out the shared mesh itself, unlike Unity, which gives the filter its own
				// copy on first access.
				if (sharedMesh == null) sharedMesh = new Mesh();
				return sharedMesh;
			}
			set => sharedMesh = value;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Object o in Scene.FindObjects(typeof(Camera), false))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.m_Tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float depth { get; set; }
		float aspect => pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f;
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);

		// View space: camera looks along +z; a point at (0,0,d) is at the viewport centre.
		Vector3 ToViewport(Vector3 world)
		{
			Vector3 p = transform.InverseTransformPoint(world);
			Vector3 s = transform.lossyScale; p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
			float hh = orthographic ? orthographicSize : Math.Max(p.z, 1e-6f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float hw = hh * aspect;
			return new Vector3(0.5f + p.x / (2 * hw), 0.5f + p.y / (2 * hh), p.z);
		}
		Vector3 FromViewport(Vector3 v)
		{
			float hh = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float hw = hh * aspect;
			Vector3 p = new Vector3((v.x - 0.5f) * 2 * hw, (v.y - 0.5f) * 2 * hh, v.z);
			Vector3 s = transform.lossyScale; p = new Vector3(p.x / (s.x == 0 ? 1 : s.x), p.y / (s.y == 0 ? 1 : s.y), p.z / (s.z == 0 ? 1 : s.z));
			return transform.TransformPoint(p);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { Vector3 v = ToViewport(position); Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 position) => FromViewport(ScreenToViewportPoint(position));
		Vector3 ScreenToViewportPoint(Vector3 position) { Rect r = pixelRect; return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z); }
		/// <summary>
		/// Returns a default ray whatever the position; raycasts here use the collider under the
		/// finger instead.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray();
	}

	public struct CharacterInfo
	{
		public Rect uv;
		public Rect vert;
		public float width;
		public bool flipped;
	}

	public sealed class Font : Object
	{
		public Material material { get; set; } = new Material((Shader)null) { mainTexture = new Texture2D(256, 256) };
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			float w = size > 0 ? size : 16;
			// Fixed metrics: width is half the size for codes below 128 and the full size
			// otherwise, with 16 used when size is 0 or less; e.g. size 20 gives 'A' width 10.
			info = new CharacterInfo { width = w * (ch < 128 ? 0.5f : 1f), uv = new Rect(0, 0, 0, 0), vert = new Rect(0, 0, w * (ch < 128 ? 0.5f : 1f), -w) };
			return true;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public Material material { get; set; } = new Material((Shader)null);
	}

	public static class GL
	{
		public const int LINES = 1;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public sealed class GeometryUtility
	{
		/// <summary>
		/// Returns six default planes, and TestPlanesAABB calls every box visible.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) => new Plane[6];
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => true;
	}
}
