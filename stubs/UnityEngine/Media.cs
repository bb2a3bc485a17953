// Stand-in for the Unity engine (UnityEngine): canvas, textures, sprites and sound. Nothing is drawn:
// the screen stays blank, sprites and clips are placeholders with a name, and a sound played is a
// line through Debug.Log.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}

	public class RectTransform : Component
	{
		public Rect rect;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play()
		{
			Debug.Log("Music plays: " + clip.name);
		}

		public void Stop()
		{
			Debug.Log("Music stops: " + clip.name);
		}

		public void PlayOneShot(AudioClip sound)
		{
			Debug.Log("Sound plays: " + sound.name);
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	/// <summary>RGB pixels. ReadPixels reads the blank screen, Apply makes what was read the texture's content.</summary>
	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels, read;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
			read = new byte[pixels.Length];
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			// The screen is blank: every pixel read is black.
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
			{
				int from = ((y + destY) * width + destX) * 3;
				Array.Clear(read, from, Math.Min((int)source.width, width - destX) * 3);
			}
		}

		public void Apply()
		{
			Buffer.BlockCopy(read, 0, pixels, 0, pixels.Length);
		}

		/// <summary>A real PNG: signature, IHDR, one zlib IDAT of the rows, IEND.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			MemoryStream data = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
			{
				// Rows go top first, and the texture's row 0 is the bottom one.
				for (int y = height - 1; y >= 0; y--)
				{
					zlib.WriteByte(0);
					zlib.Write(pixels, y * width * 3, width * 3);
				}
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] buffer, int at, int value)
		{
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			uint crc = 0xFFFFFFFF;
			foreach (byte b in new ArraySegment<byte>(head, 4, 4))
			{
				crc = Crc(crc, b);
			}
			foreach (byte b in data)
			{
				crc = Crc(crc, b);
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			png.Write(head);
			png.Write(data);
			png.Write(tail);
		}

		static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
			{
				crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return crc;
		}
	}
}
