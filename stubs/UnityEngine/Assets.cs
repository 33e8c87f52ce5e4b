// Stand-in for Unity's asset types (UnityEngine): textures, sprites, materials, text assets, clips; they keep their data.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; } = 64;
		public virtual int height { get; set; } = 64;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color32[] GetPixels32() { return Array.ConvertAll(pixels, c => (Color32)c); }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			var r = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = pixels[(y + j) * width + x + i];
			return r;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		void SetBlock(int x, int y, int w, int h, Color[] c)
		{
			for (int j = 0; j < h && y + j < height; j++) for (int i = 0; i < w && x + i < width; i++) pixels[(y + j) * width + x + i] = c[j * w + i];
		}
		// Nothing is rendered here: reading the screen or a render texture gives clear pixels.
		public void ReadPixels(Rect source, int destX, int destY) { SetBlock(destX, destY, (int)source.width, (int)source.height, new Color[(int)source.width * (int)source.height]); }
		public void Apply() { }
		public byte[] GetRawTextureData()
		{
			var b = new byte[pixels.Length * 4];
			for (int i = 0; i < pixels.Length; i++) { Color32 c = pixels[i]; b[i * 4] = c.r; b[i * 4 + 1] = c.g; b[i * 4 + 2] = c.b; b[i * 4 + 3] = c.a; }
			return b;
		}
		public void LoadRawTextureData(byte[] data)
		{
			for (int i = 0; i < pixels.Length && i * 4 + 3 < data.Length; i++) pixels[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
		}
		// Packs the textures in rows; returns each one's rectangle in UV space.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			var rects = new Rect[textures.Length];
			int x = 0, y = 0, row = 0, w = 0;
			var at = new int[textures.Length * 2];
			for (int i = 0; i < textures.Length; i++)
			{
				if (x > 0 && x + textures[i].width > maximumAtlasSize) { x = 0; y += row + padding; row = 0; }
				at[i * 2] = x; at[i * 2 + 1] = y;
				x += textures[i].width + padding; row = Math.Max(row, textures[i].height); w = Math.Max(w, x);
			}
			width = Math.Max(1, w); height = Math.Max(1, y + row); pixels = new Color[width * height];
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				SetBlock(at[i * 2], at[i * 2 + 1], t.width, t.height, t.GetPixels());
				rects[i] = new Rect(at[i * 2] / (float)width, at[i * 2 + 1] / (float)height, t.width / (float)width, t.height / (float)height);
			}
			return rects;
		}
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			byte[] rgba = GetRawTextureData();
			for (int j = height - 1; j >= 0; j--) { raw.WriteByte(0); raw.Write(rgba, j * width * 4, width * 4); }
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		// Reads a PNG (8-bit RGB or RGBA, as EncodeToPNG and image tools write it) into the texture's pixels.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8 || data[1] != 'P') return false;
			var idat = new MemoryStream();
			int w = 0, h = 0, ch = 0;
			for (int p = 8; p + 12 <= data.Length; p += Int(data, p) + 12)
			{
				string type = Encoding.ASCII.GetString(data, p + 4, 4);
				if (type == "IHDR") { w = Int(data, p + 8); h = Int(data, p + 12); ch = data[p + 16] != 8 ? 0 : data[p + 17] == 6 ? 4 : data[p + 17] == 2 ? 3 : 0; }
				else if (type == "IDAT") idat.Write(data, p + 8, Int(data, p));
			}
			if (ch == 0) return false;
			var raw = new MemoryStream();
			idat.Position = 0;
			using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
			byte[] b = raw.ToArray();
			int stride = w * ch;
			byte[] prev = new byte[stride], cur = new byte[stride];
			width = w; height = h; pixels = new Color[w * h];
			for (int y = 0; y < h; y++)
			{
				int f = b[y * (stride + 1)];
				for (int i = 0; i < stride; i++)
				{
					int a = i >= ch ? cur[i - ch] : 0, up = prev[i], c = i >= ch ? prev[i - ch] : 0;
					int pa = Math.Abs(up - c), pb = Math.Abs(a - c), pc = Math.Abs(a + up - 2 * c);
					cur[i] = (byte)(b[y * (stride + 1) + 1 + i] + (f == 1 ? a : f == 2 ? up : f == 3 ? (a + up) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? up : c) : 0));
				}
				for (int i = 0; i < w; i++) pixels[(h - 1 - y) * w + i] = new Color32(cur[i * ch], cur[i * ch + 1], cur[i * ch + 2], ch == 4 ? cur[i * ch + 3] : (byte)255);
				byte[] t = prev; prev = cur; cur = t;
			}
			return true;
		}
		static int Int(byte[] d, int p) { return (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3]; }
		// No JPEG encoder here: the image is given in PNG form.
		public byte[] EncodeToJPG() { return EncodeToPNG(); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] t = Encoding.ASCII.GetBytes(type);
			s.Write(BE((uint)data.Length), 0, 4); s.Write(t, 0, 4); s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			foreach (byte b in t.Concat(data)) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1; }
			s.Write(BE(~crc), 0, 4);
		}
		static byte[] BE(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public float pixelsPerUnit { get; private set; } = 100f;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
		}
		internal static Sprite Blank(string name) { return Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return props.TryGetValue("_MainTex", out object t) ? (Texture)t : null; } set { props["_MainTex"] = value; } }
		public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || props.ContainsKey(name); }
		public Color GetColor(string name) { return props.TryGetValue(name, out object c) ? (Color)c : Color.white; }
		public void SetColor(string name, Color value) { props[name] = value; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset() : this("") { }
		public TextAsset(string text) { content = text ?? ""; }
		internal TextAsset(byte[] bytes) : this(Encoding.UTF8.GetString(bytes)) { }
		public string text { get { return content; } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type t) { var o = (ScriptableObject)Activator.CreateInstance(t, true); o.name = ""; return o; }
	}

	public class Font : Object { }

	public class AnimationClip : Object { }

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get { return Animator.ClipTable(name); } }
	}
}
