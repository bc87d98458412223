// Stand-in for skCollisionDetectors.skCH_MaterialRenderer, which the game's local batch files pass through: Process
// turns text into an encoded form (UTF-8 bytes mixed with a running key, then Base64) and DeProcess turns it back.
// The encoding is this stand-in's own; files written by the original library are not read.
using System;
using System.Text;

namespace skCollisionDetectors
{
	public class skCH_MaterialRenderer
	{
		readonly byte[] key;

		public skCH_MaterialRenderer() : this("skCH_MaterialRenderer")
		{
		}

		public skCH_MaterialRenderer(string key)
		{
			this.key = Encoding.UTF8.GetBytes(key);
		}

		byte Mask(int i)
		{
			return (byte)(key[i % key.Length] ^ (i * 31 + 7));
		}

		public string Process(string data)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(data);
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] ^= Mask(i);
			}
			return Convert.ToBase64String(bytes);
		}

		public string DeProcess(string data)
		{
			byte[] bytes = Convert.FromBase64String(data);
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] ^= Mask(i);
			}
			return Encoding.UTF8.GetString(bytes);
		}
	}
}

// The game names the class without its namespace in some files.
public class skCH_MaterialRenderer : skCollisionDetectors.skCH_MaterialRenderer
{
	public skCH_MaterialRenderer()
	{
	}

	public skCH_MaterialRenderer(string key) : base(key)
	{
	}
}
