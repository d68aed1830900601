// Stand-in for the Unity engine's rendering side (Screen, Camera, Sprite, Texture2D, Renderer, SpriteRenderer,
// Material, Shader, Graphics, SpriteMask): no GPU; it keeps the state the game reads back (sizes, bounds, colours,
// pixels) and does the orthographic camera's screen/world conversions.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		/// <summary>
		/// A fixed pair of resolutions, unlike Unity, which lists the modes the display supports.
		/// </summary>
		public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}


	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;

		static Camera mainCache;
		/// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				if (mainCache != null && mainCache.isActiveAndEnabled && mainCache.CompareTag("MainCamera")) return mainCache;
				return mainCache = EnginePlayer.LiveObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float UnitsPerPixel => pixelHeight == 0 ? 0f : 2f * orthographicSize / pixelHeight;
		/// <summary>
		/// Always uses the orthographic mapping, even when orthographic is false, unlike Unity,
		/// which projects through the perspective frustum for such cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - r.x - r.width / 2f) * UnitsPerPixel, c.y + (p.y - r.y - r.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3(r.x + r.width / 2f + (p.x - c.x) / u, r.y + r.height / 2f + (p.y - c.y) / u, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { Rect r = pixelRect; return ScreenToWorldPoint(new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z)); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[Math.Max(0, width * height)];
		}
		internal override Object CloneObject()
		{
			var t = (Texture2D)base.CloneObject();
			t.pixels = (Color[])pixels.Clone();
			return t;
		}
		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat) { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
			else { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); }
			return y * width + x;
		}
		public Color GetPixel(int x, int y) => pixels.Length == 0 ? Color.clear : pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		/// <summary>
		/// Does nothing in this stub, since GetPixel and EncodeToPNG read the pixel array directly;
		/// in Unity, Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		/// A real PNG (8-bit RGBA, rows top first as PNG wants; the texture's row 0 is the bottom).
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			BE(ihdr, 0, (uint)width); BE(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			BE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head);
			s.Write(data);
			uint crc = 0xffffffff;
			foreach (byte b in head.Skip(4).Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			var tail = new byte[4];
			BE(tail, 0, ~crc);
			s.Write(tail);
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored in this stub, unlike Unity, which uses it for the depth
		/// buffer's bit count.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// In pixels from the rect's bottom-left corner.
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
			new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = "" };
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		static readonly List<string> names = new List<string>();
		/// <summary>
		/// Returns a new shader for any name, unlike Unity, which returns null when no shader of
		/// that name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
		/// The same number for the same property name, as the engine gives.
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id)) { id = ids[name] = names.Count; names.Add(name); }
			return id;
		}
		internal static string NameOf(int id) => names[id];
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		readonly HashSet<string> keywords = new HashSet<string>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 3000;
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			props = new Dictionary<string, object>(source.props);
			keywords = new HashSet<string>(source.keywords);
		}
		public void EnableKeyword(string keyword) => keywords.Add(keyword);
		public void DisableKeyword(string keyword) => keywords.Remove(keyword);
		public void SetFloat(int id, float v) => SetFloat(Shader.NameOf(id), v);
		public void SetColor(int id, Color v) => SetColor(Shader.NameOf(id), v);
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetInt(string n, int v) => props[n] = v;
		public void SetFloat(string n, float v) => props[n] = v;
		public float GetFloat(string n) => props.TryGetValue(n, out object v) ? (float)v : 0f;
		public void SetColor(string n, Color v) => props[n] = v;
		public Color GetColor(string n) => props.TryGetValue(n, out object v) ? (Color)v : Color.white;
		public void SetTexture(string n, Texture v) => props[n] = v;
		public Texture GetTexture(string n) => props.TryGetValue(n, out object v) ? (Texture)v : null;
	}

	public static class Graphics
	{
		/// <summary>
		/// Both overloads do nothing in this stub, so dest keeps its contents, unlike Unity, which
		/// draws source into dest, through mat when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// One material per renderer; reading `material` gives this renderer its own copy, as in the engine.
		public Material material
		{
			get { if (!ownMaterial) { _material = new Material(sharedMaterial); ownMaterial = true; } return _material; }
			set { _material = value; ownMaterial = true; }
		}
		bool ownMaterial;
		public Material sharedMaterial
		{
			get => _material ??= new Material(Shader.Find("Sprites/Default"));
			set { _material = value; ownMaterial = false; }
		}
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal override Component CloneComponent()
		{
			var r = (Renderer)base.CloneComponent();
			r.ownMaterial = false;
			return r;
		}
	}


	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		/// The axis-aligned box around the sprite's rectangle as placed by the transform.
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Bounds b = sprite.bounds;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0), max = new Vector3(float.MinValue, float.MinValue, 0);
				foreach (Vector3 corner in new[] { new Vector3(b.min.x, b.min.y), new Vector3(b.max.x, b.min.y), new Vector3(b.min.x, b.max.y), new Vector3(b.max.x, b.max.y) })
				{
					Vector3 p = transform.TransformPoint(corner);
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				float z = transform.position.z;
				min.z = max.z = z;
				return new Bounds((min + max) / 2f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteMask : Renderer
	{
		public Sprite sprite { get; set; }
	}

	/// The legacy animation player: it remembers which clip plays; there are no clips to run here.
	public class Animation : Behaviour
	{
		string playing;
		public bool isPlaying => playing != null;
		/// <summary>
		/// Always returns true, unlike Unity, which returns false when no clip of that name can be
		/// played.
		/// </summary>
		public bool Play(string clipName) { playing = clipName; return true; }
		public bool IsPlaying(string clipName) => playing == clipName;
		public void Stop() { playing = null; }
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// The velocity is only stored, since no physics moves the body in this stub, unlike Unity,
		/// where the simulation advances the body's position by it.
		/// </summary>
		public Vector2 velocity { get; set; }
	}
}
