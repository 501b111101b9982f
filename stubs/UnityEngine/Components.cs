// Engine stand-in for Unity's built-in components (Renderer, SpriteRenderer, MeshRenderer, TextMesh, Collider2D,
// BoxCollider2D, Camera, Light, Animator, AudioSource) and assets (Sprite, Texture, Texture2D, TextAsset,
// Material, AudioClip). Nothing is drawn: renderers keep their settings and report approximate bounds.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum TextAlignment { Left, Center, Right }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool enabled = true;
		Material _material;
		public Material material
		{
			get { if (_material == null) _material = new Material { name = "Default" }; return _material; }
			set { _material = value; }
		}
		/// <summary>
		/// Here sharedMaterial and material are one object, so a change through either shows in
		/// both; in Unity, reading material gives this renderer its own copy.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		/// <summary>
		/// True whenever the renderer is enabled and its object is active; Unity's isVisible is
		/// true only while some camera actually sees the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && _go.activeInHierarchy; } }
		public virtual Bounds bounds { get { return ShownBounds(_go); } }

		// Bounds of what the object shows: its text if it has a TextMesh, else its sprite.
		internal static Bounds ShownBounds(GameObject go)
		{
			TextMesh tm = (TextMesh)go.Comp(typeof(TextMesh));
			if (tm != null) return tm.Bounds();
			Transform t = go.transform;
			SpriteRenderer sr = (SpriteRenderer)go.Comp(typeof(SpriteRenderer));
			if (sr != null && sr.sprite != null)
			{
				Vector3 s = t.lossyScale;
				Rect r = sr.sprite.rect;
				float ppu = sr.sprite.pixelsPerUnit;
				return new Bounds(t.position, new Vector3(Math.Abs(r.width / ppu * s.x), Math.Abs(r.height / ppu * s.y), 0));
			}
			return new Bounds(t.position, Vector3.zero);
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class TextMesh : Component
	{
		public const float CharWidth = 10f, LineHeight = 20f;
		public string text = "";
		public Color color = Color.white;
		public TextAlignment alignment = TextAlignment.Left;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public int fontSize;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public FontStyle fontStyle;
		public bool richText = true;

		static readonly Regex Tags = new Regex("</?(color|size|b|i|material|quad)(=[^>]*)?>", RegexOptions.Compiled);
		internal static string Visible(string s) { return s.IndexOf('<') < 0 ? s : Tags.Replace(s, ""); }

		// Width of one line in world units: visible characters x a fixed width, scaled.
		internal float LineWidth(string line)
		{
			return Visible(line).Length * CharWidth * characterSize * Math.Abs(transform.lossyScale.x);
		}

		internal Bounds Bounds()
		{
			string t = text ?? "";
			if (t.Length == 0) return new Bounds(transform.position, Vector3.zero);
			string[] lines = t.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, Visible(l).Length);
			Vector3 s = transform.lossyScale;
			return new Bounds(transform.position, new Vector3(
				longest * CharWidth * characterSize * Math.Abs(s.x),
				lines.Length * LineHeight * characterSize * lineSpacing * Math.Abs(s.y), 0));
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0), Vector3.zero);
			}
		}
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			Vector3 mn = b.min, mx = b.max;
			return point.x >= mn.x && point.x <= mx.x && point.y >= mn.y && point.y <= mx.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		bool sizeSet;
		Vector2 _size;
		// Unset, the box takes the size of the object's sprite or text (as Unity fits it to the sprite), else 100x100.
		public Vector2 size
		{
			get
			{
				if (sizeSet) return _size;
				Bounds b = Renderer.ShownBounds(_go);
				Vector3 s = transform.lossyScale;
				if (b.size.x > 0 && s.x != 0 && s.y != 0) return new Vector2(b.size.x / Math.Abs(s.x), b.size.y / Math.Abs(s.y));
				return new Vector2(100, 100);
			}
			set { _size = value; sizeSet = true; }
		}
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 z = size;
				return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0),
					new Vector3(Math.Abs(z.x * s.x), Math.Abs(z.y * s.y), 0));
			}
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera here is orthographic with size 400, one world unit per pixel; a new Unity
		/// camera is perspective with orthographic size 5.
		/// </summary>
		public float orthographicSize = 400f;
		public bool orthographic = true;
		public float fieldOfView = 60f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;

		public static Camera main { get { return Engine.MainCamera(); } }

		// The contract's fixed mapping: screen centre (640,400) is the camera position, and one world unit is
		// one pixel at orthographicSize 400 (Screen.SetResolution does not change it).
		const float CX = 640f, CY = 400f;
		float Scale { get { return orthographicSize / 400f; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = Scale;
			return new Vector3(c.x + (p.x - CX) * k, c.y + (p.y - CY) * k, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = Scale;
			return new Vector3((p.x - c.x) / k + CX, (p.y - c.y) / k + CY, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			return new Ray(o, transform.rotation * Vector3.forward);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public int cullingMask = -1;
		public Color color = Color.white;
		public float range = 10f;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		/// <summary>
		/// Rebind and Play do nothing: no states or clips run, and only the parameter table above
		/// is kept.
		/// </summary>
		public void Rebind() { }
		public void Play(string stateName) { }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float time;
		public float pitch = 1f;
		public bool loop, mute;
		public AudioClip clip;
		internal bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; time = 0; }
		public void Stop() { playing = false; time = 0; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Always 0 here; Unity gives the clip's length in seconds.
		/// </summary>
		public float length { get { return 0f; } }
	}

	public class TextAsset : Object
	{
		string _text;
		public TextAsset() { _text = ""; }
		public TextAsset(string text) { _text = text ?? ""; }
		public string text { get { return _text; } }
		/// <summary>
		/// The text re-encoded as UTF-8, not the asset's raw file bytes that Unity returns.
		/// </summary>
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(_text); } }
		public override string ToString() { return _text; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		internal void SetSize(int width, int height) { w = width; h = height; }
		public void Apply() { }
		public bool LoadImage(byte[] data)
		{
			// Reads the size from a PNG header; the pixels are not kept.
			if (data != null && data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			// Anything but PNG, JPEG included, gives false and keeps the old size; Unity's
			// LoadImage also reads JPEG.
			return false;
		}

		// A valid PNG of this size, fully transparent (the stand-in keeps no pixels).
		public byte[] EncodeToPNG()
		{
			int W = Math.Max(1, w), H = Math.Max(1, h);
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + W * 4];
				for (int y = 0; y < H; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Be(ihdr, 0, W); Be(ihdr, 4, H);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static uint[] crcTable;
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4]; Be(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] td = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
			Buffer.BlockCopy(data, 0, td, 4, data.Length);
			s.Write(td, 0, td.Length);
			if (crcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in td) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			byte[] cb = new byte[4]; Be(cb, 0, (int)(crc ^ 0xFFFFFFFFu));
			s.Write(cb, 0, 4);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 1f;
		/// <summary>
		/// Centred on zero whatever the pivot; Unity offsets a sprite's bounds by its pivot.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

		internal static Sprite Blank(string name)
		{
			return new Sprite { name = name, rect = new Rect(0, 0, 100, 100), pivot = new Vector2(50, 50) };
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { name = texture != null ? texture.name : "", texture = texture, rect = rect,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
		}
	}
}
