// Stand-in for the Unity engine (headless, no rendering): renderers, materials, shaders, textures (real blank PNG encoding), meshes, lights, cameras, render settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
	public enum LightShadows { None, Hard, Soft }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2 }

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader under any name and never null, unlike Unity, which returns null when
		/// no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; floats = new Dictionary<string, float>(source.floats); }
		public void SetFloat(string name, float value) => floats[name] = value;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mip chain arguments are ignored here, unlike Unity, which creates the
		/// texture in that format.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		// Nothing is drawn, so what is read from the screen is black.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		// Lays the textures side by side in one row, padding pixels apart; the rects are in 0..1 of the atlas.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048)
		{
			// maximumAtlasSize is ignored, so the atlas can grow past it, unlike Unity, which
			// scales the textures down to fit.
			int w = 0, h = 0;
			foreach (var t in textures) { w += t.width + padding; h = Math.Max(h, t.height); }
			width = Math.Max(1, w - padding); height = Math.Max(1, h);
			var rects = new Rect[textures.Length];
			for (int i = 0, x = 0; i < textures.Length; x += textures[i].width + padding, i++)
				rects[i] = new Rect((float)x / width, 0f, (float)textures[i].width / width, (float)textures[i].height / height);
			return rects;
		}
		// A real PNG of the texture: every pixel black (nothing is rendered).
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + 3 * width];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			Be(ihdr, 0, width); Be(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		// No JPEG encoder here: the bytes are the same blank image as PNG.
		public byte[] EncodeToJPG() => EncodeToPNG();
		static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			Be(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) { c ^= b[i]; for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320 & (uint)-(int)(c & 1)); }
			Be(b, 8 + data.Length, (int)~c);
			s.Write(b, 0, b.Length);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds { get { if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero); Vector3 a = vertices[0], b = a; foreach (var v in vertices) { a = Vector3.Min(a, v); b = Vector3.Max(b, v); } return new Bounds((a + b) * 0.5f, b - a); } }
		/// <summary>
		/// Only channel 0 holds UVs here and other channels come back empty, unlike Unity, which
		/// keeps several UV channels.
		/// </summary>
		public void GetUVs(int channel, List<Vector2> uvs) { uvs.Clear(); if (channel == 0) uvs.AddRange(uv); }
		public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material() };
		/// <summary>
		/// Returns the shared array itself, unlike Unity, where reading materials or material gives
		/// per-renderer copies.
		/// </summary>
		public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; } }
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public SkinQuality quality;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
		[Obsolete] public void SetVertexCount(int count) => positionCount = count;
		[Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		[Obsolete] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f, bounceIntensity = 1f, range = 10f;
		public LightShadows shadows;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		/// <summary>
		/// Looked up by the object name "Main Camera", unlike Unity, which takes an enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { GameObject go = GameObject.Find("Main Camera"); return go != null ? go.GetComponent<Camera>() : null; } }
		// Only set while a camera renders; nothing renders here.
		public static Camera current => null;
		public void Render() { }
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float w = Screen.width * rect.width, h = Screen.height * rect.height, t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = ((pos.x - Screen.width * rect.x) / w * 2f - 1f) * t * w / h, y = ((pos.y - Screen.height * rect.y) / h * 2f - 1f) * t;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)).normalized);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float w = Screen.width * rect.width, h = Screen.height * rect.height, t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 l = transform.InverseTransformDirection(p - transform.position);
			return new Vector3((l.x / l.z / (t * w / h) + 1f) * 0.5f * w + Screen.width * rect.x, (l.y / l.z / t + 1f) * 0.5f * h + Screen.height * rect.y, l.z);
		}
	}

	public static partial class EngineHost
	{
		// The render pass after LateUpdate: scripts on a renderer whose object lies in the main camera's view get OnWillRenderObject.
		internal static void Render()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && go.components.Any(c => c is Renderer r && r.enabled && !r.destroyed))
				{
					Vector3 s = cam.WorldToScreenPoint(go.transform.position);
					if (s.z > 0f && s.x >= 0f && s.x <= Screen.width && s.y >= 0f && s.y <= Screen.height)
						foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m && m.enabled && m.started && !m.destroyed) Message(m, "OnWillRenderObject");
				}
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Experimental.Rendering
{
	public enum GraphicsFormat { None = 0 }
}
