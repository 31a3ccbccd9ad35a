// Stand-in for the Unity engine's Texture and Texture2D (the engine is not rebuilt): a texture keeps
// its size and pixels (RGBA), nothing is drawn; loaded image bytes are kept undecoded, and only a
// PNG's size is read from its header. EncodeToPNG writes a real PNG of the pixels.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] pixels;
		byte[] imageBytes;

		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		byte[] Pixels => pixels ??= new byte[width * height * 4];

		// Nothing is rendered, so the screen reads as black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			byte[] p = Pixels;
			for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
				for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
				{
					int i = (y * width + x) * 4;
					p[i] = p[i + 1] = p[i + 2] = 0; p[i + 3] = 255;
				}
		}

		public bool LoadImage(byte[] data)
		{
			imageBytes = data;
			if (data != null && data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = ReadInt(data, 16);
				height = ReadInt(data, 20);
				pixels = null;
			}
			return true;
		}

		static int ReadInt(byte[] b, int o) => b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3];

		public byte[] EncodeToPNG()
		{
			if (imageBytes != null && pixels == null) return imageBytes;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] p = Pixels;
				// PNG rows run top-down; texture rows bottom-up.
				for (int y = height - 1; y >= 0; y--) { z.WriteByte(0); z.Write(p, y * width * 4, width * 4); }
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			WriteInt(ihdr, 0, width); WriteInt(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			WriteInt(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}
}
