// Stand-in for Unity's AssetBundle. Unity's bundle format can't be read here, so a bundle is a zip
// archive of plain files: LoadAsset finds the file named after the asset (any extension) and
// gives it as a TextAsset, a Texture2D (PNG/JPEG) or an AudioClip.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		private Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		// Null when the data is not a bundle.
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			try
			{
				AssetBundle bundle = new AssetBundle();
				using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						if (entry.Name.Length == 0)
						{
							continue;
						}
						using (Stream stream = entry.Open())
						using (MemoryStream content = new MemoryStream())
						{
							stream.CopyTo(content);
							bundle.m_Files[Path.GetFileNameWithoutExtension(entry.Name)] = content.ToArray();
						}
					}
				}
				return bundle;
			}
			catch (InvalidDataException)
			{
				Debug.LogError("Failed to read data for the AssetBundle.");
				return null;
			}
		}

		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
		}

		public bool Contains(string name)
		{
			return m_Files.ContainsKey(Path.GetFileNameWithoutExtension(name));
		}

		public Object LoadAsset(string name)
		{
			return LoadAsset(name, typeof(Object));
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return LoadAsset(name, typeof(T)) as T;
		}

		public Object LoadAsset(string name, Type type)
		{
			byte[] content;
			if (!m_Files.TryGetValue(Path.GetFileNameWithoutExtension(name), out content))
			{
				return null;
			}
			Object asset = null;
			if (type == typeof(Texture2D) || type == typeof(Texture))
			{
				Texture2D texture = new Texture2D(2, 2);
				asset = texture.LoadImage(content) ? texture : null;
			}
			else if (type == typeof(AudioClip))
			{
				asset = new AudioClip();
			}
			else if (type == typeof(TextAsset) || type == typeof(Object))
			{
				asset = new TextAsset(Encoding.UTF8.GetString(content));
			}
			if (asset != null)
			{
				asset.name = Path.GetFileNameWithoutExtension(name);
			}
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Files.Clear();
		}
	}
}
