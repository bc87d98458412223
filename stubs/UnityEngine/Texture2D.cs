// Stand-in for Unity's Texture2D: holds its pixels (row 0 at the bottom, as Unity's), reads and
// writes PNG files (8-bit and 16-bit, not interlaced); of a JPEG only its size is read, the
// pixels stay grey. Nothing is drawn, so ReadPixels reads the screen's black background.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture2D : Texture
	{
		private int m_Width;
		private int m_Height;
		private Color[] m_Pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>
		/// The mipChain argument is ignored and only one pixel level is kept, while Unity allocates
		/// the mip levels when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.format = format;
			Allocate(width, height, new Color(0.8f, 0.8f, 0.8f, 1f));
		}

		private void Allocate(int width, int height, Color fill)
		{
			m_Width = Math.Max(width, 0);
			m_Height = Math.Max(height, 0);
			m_Pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < m_Pixels.Length; i++)
			{
				m_Pixels[i] = fill;
			}
		}

		public override int width { get { return m_Width; } set { } }
		public override int height { get { return m_Height; } set { } }

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels.Length == 0)
			{
				return Color.clear;
			}
			// Coordinates outside clamp to the edge, as with Unity's clamp wrap mode.
			x = Math.Clamp(x, 0, m_Width - 1);
			y = Math.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			// A pixel outside the texture is dropped in this stub, while Unity clamps or repeats
			// the coordinates by the wrap mode and writes an edge pixel.
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
			{
				m_Pixels[y * m_Width + x] = color;
			}
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			// This stub does not check the block against the texture, so a block past the right
			// edge reads the start of the next row, while Unity reports the rectangle out of
			// bounds.
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(m_Pixels, (y + row) * m_Width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, m_Width, m_Height, colors);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight || x < 0 || y < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
			{
				throw new ArgumentException("SetPixels: the block does not fit the texture or the colour array is too small");
			}
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(colors, row * blockWidth, m_Pixels, (y + row) * m_Width + x, blockWidth);
			}
		}

		// Copies the screen rectangle into this texture at (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int row = 0; row < (int)source.height; row++)
			{
				for (int column = 0; column < (int)source.width; column++)
				{
					SetPixel(destX + column, destY + row, Color.black);
				}
			}
		}

		/// <summary>
		/// Both Apply overloads do nothing in this stub, while Unity copies the changed pixels, and
		/// mip levels if asked, to the GPU.
		/// </summary>
		public void Apply() { }

		public void Apply(bool updateMipmaps) { }

		public bool Resize(int width, int height)
		{
			// Unity leaves the pixels undefined after a resize, while this stub fills them with
			// clear; the format stays as it was.
			Allocate(width, height, Color.clear);
			return true;
		}

		public byte[] EncodeToPNG()
		{
			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] header = new byte[13];
				WriteBigEndian(header, 0, m_Width);
				WriteBigEndian(header, 4, m_Height);
				header[8] = 8;
				header[9] = 6;
				WriteChunk(png, "IHDR", header);
				using (MemoryStream raw = new MemoryStream())
				{
					using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
					{
						byte[] line = new byte[1 + m_Width * 4];
						for (int y = m_Height - 1; y >= 0; y--)
						{
							for (int x = 0; x < m_Width; x++)
							{
								Color c = m_Pixels[y * m_Width + x];
								line[1 + x * 4] = ToByte(c.r);
								line[2 + x * 4] = ToByte(c.g);
								line[3 + x * 4] = ToByte(c.b);
								line[4 + x * 4] = ToByte(c.a);
							}
							zlib.Write(line, 0, line.Length);
						}
					}
					WriteChunk(png, "IDAT", raw.ToArray());
				}
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		// Replaces size and pixels with the image's; false when the data is not a readable image.
		public bool LoadImage(byte[] data)
		{
			// The format property is left unchanged by this stub, while Unity's LoadImage sets it
			// from the image, RGB24 for a JPEG and ARGB32 for a PNG.
			if (data == null || data.Length < 8)
			{
				return false;
			}
			if (data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71)
			{
				return DecodePNG(data);
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				return ReadJpegSize(data);
			}
			return false;
		}

		private static byte ToByte(float value)
		{
			return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
		}

		private static void WriteBigEndian(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static int ReadBigEndian(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}

		private static uint[] s_CrcTable;

		private static uint Crc(byte[] type, byte[] data)
		{
			if (s_CrcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				s_CrcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in type)
			{
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			foreach (byte b in data)
			{
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}

		private static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] typeBytes = Encoding.ASCII.GetBytes(type);
			byte[] number = new byte[4];
			WriteBigEndian(number, 0, data.Length);
			stream.Write(number, 0, 4);
			stream.Write(typeBytes, 0, 4);
			stream.Write(data, 0, data.Length);
			WriteBigEndian(number, 0, (int)Crc(typeBytes, data));
			stream.Write(number, 0, 4);
		}

		private bool DecodePNG(byte[] data)
		{
			int width = 0, height = 0, bitDepth = 0, colorType = 0, interlace = 0;
			byte[] palette = new byte[0];
			byte[] paletteAlpha = new byte[0];
			MemoryStream compressed = new MemoryStream();
			int offset = 8;
			while (offset + 8 <= data.Length)
			{
				int length = ReadBigEndian(data, offset);
				string type = Encoding.ASCII.GetString(data, offset + 4, 4);
				int start = offset + 8;
				if (length < 0 || start + length > data.Length)
				{
					return false;
				}
				if (type == "IHDR")
				{
					width = ReadBigEndian(data, start);
					height = ReadBigEndian(data, start + 4);
					bitDepth = data[start + 8];
					colorType = data[start + 9];
					interlace = data[start + 12];
				}
				else if (type == "PLTE")
				{
					palette = new byte[length];
					Array.Copy(data, start, palette, 0, length);
				}
				else if (type == "tRNS")
				{
					paletteAlpha = new byte[length];
					Array.Copy(data, start, paletteAlpha, 0, length);
				}
				else if (type == "IDAT")
				{
					compressed.Write(data, start, length);
				}
				else if (type == "IEND")
				{
					break;
				}
				offset = start + length + 4;
			}
			int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
			if (width <= 0 || height <= 0 || channels == 0 || interlace != 0)
			{
				return false;
			}
			int bitsPerPixel = channels * bitDepth;
			int bytesPerPixel = Math.Max(1, bitsPerPixel / 8);
			int stride = (width * bitsPerPixel + 7) / 8;
			byte[] raw = new byte[(stride + 1) * height];
			try
			{
				compressed.Position = 0;
				using (ZLibStream zlib = new ZLibStream(compressed, CompressionMode.Decompress))
				{
					int read = 0;
					while (read < raw.Length)
					{
						int n = zlib.Read(raw, read, raw.Length - read);
						if (n <= 0)
						{
							return false;
						}
						read += n;
					}
				}
			}
			catch (InvalidDataException)
			{
				return false;
			}
			byte[] previous = new byte[stride];
			byte[] current = new byte[stride];
			Color[] pixels = new Color[width * height];
			float maxValue = (1 << Math.Min(bitDepth, 8)) - 1;
			for (int y = 0; y < height; y++)
			{
				int filter = raw[y * (stride + 1)];
				Array.Copy(raw, y * (stride + 1) + 1, current, 0, stride);
				for (int i = 0; i < stride; i++)
				{
					int left = i >= bytesPerPixel ? current[i - bytesPerPixel] : 0;
					int up = previous[i];
					int upLeft = i >= bytesPerPixel ? previous[i - bytesPerPixel] : 0;
					int add = filter == 1 ? left : filter == 2 ? up : filter == 3 ? (left + up) / 2 : filter == 4 ? Paeth(left, up, upLeft) : 0;
					current[i] = (byte)(current[i] + add);
				}
				for (int x = 0; x < width; x++)
				{
					float[] values = new float[channels];
					for (int c = 0; c < channels; c++)
					{
						int sample;
						if (bitDepth >= 8)
						{
							// 16-bit samples keep their high byte.
							sample = current[(x * channels + c) * (bitDepth / 8)];
						}
						else
						{
							int bit = (x * channels + c) * bitDepth;
							sample = (current[bit / 8] >> (8 - bitDepth - bit % 8)) & ((1 << bitDepth) - 1);
						}
						values[c] = sample;
					}
					Color color;
					if (colorType == 3)
					{
						int index = (int)values[0];
						color = index * 3 + 2 < palette.Length
							? new Color(palette[index * 3] / 255f, palette[index * 3 + 1] / 255f, palette[index * 3 + 2] / 255f, index < paletteAlpha.Length ? paletteAlpha[index] / 255f : 1f)
							: Color.black;
					}
					else
					{
						float scale = bitDepth >= 8 ? 255f : maxValue;
						float[] v = Array.ConvertAll(values, value => value / scale);
						color = colorType == 0 ? new Color(v[0], v[0], v[0], 1f)
							: colorType == 2 ? new Color(v[0], v[1], v[2], 1f)
							: colorType == 4 ? new Color(v[0], v[0], v[0], v[1])
							: new Color(v[0], v[1], v[2], v[3]);
					}
					pixels[(height - 1 - y) * width + x] = color;
				}
				byte[] swap = previous; previous = current; current = swap;
			}
			m_Width = width;
			m_Height = height;
			m_Pixels = pixels;
			return true;
		}

		private static int Paeth(int a, int b, int c)
		{
			int p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		// Reads the frame size from a JPEG's start-of-frame marker.
		private bool ReadJpegSize(byte[] data)
		{
			int offset = 2;
			while (offset + 9 < data.Length)
			{
				if (data[offset] != 0xFF)
				{
					return false;
				}
				int marker = data[offset + 1];
				int length = (data[offset + 2] << 8) | data[offset + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					int height = (data[offset + 5] << 8) | data[offset + 6];
					int width = (data[offset + 7] << 8) | data[offset + 8];
					if (width <= 0 || height <= 0)
					{
						return false;
					}
					Allocate(width, height, new Color(0.5f, 0.5f, 0.5f, 1f));
					return true;
				}
				offset += 2 + length;
			}
			return false;
		}
	}
}
