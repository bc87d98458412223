// Stand-in for Unity's WWWForm: form fields sent by WWW as a POST body, url-encoded, or as
// multipart/form-data once it holds binary data.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<string> m_Names = new List<string>();
		private readonly List<byte[]> m_Values = new List<byte[]>();
		private readonly List<string> m_FileNames = new List<string>();
		private readonly List<string> m_MimeTypes = new List<string>();
		private readonly string m_Boundary = "----UnityForm" + System.Guid.NewGuid().ToString("N");
		private bool m_Multipart;

		public void AddField(string fieldName, string value)
		{
			Add(fieldName, Encoding.UTF8.GetBytes(value ?? string.Empty), null, null);
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			m_Multipart = true;
			Add(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
		}

		private void Add(string fieldName, byte[] value, string fileName, string mimeType)
		{
			m_Names.Add(fieldName);
			m_Values.Add(value);
			m_FileNames.Add(fileName);
			m_MimeTypes.Add(mimeType);
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				result["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
				return result;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream body = new MemoryStream();
				for (int i = 0; i < m_Names.Count; i++)
				{
					if (m_Multipart)
					{
						string part = "--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + m_Names[i] + "\"" +
							(m_FileNames[i] != null ? "; filename=\"" + m_FileNames[i] + "\"\r\nContent-Type: " + m_MimeTypes[i] : "\r\nContent-Type: text/plain; charset=\"utf-8\"") + "\r\n\r\n";
						Write(body, Encoding.UTF8.GetBytes(part));
						Write(body, m_Values[i]);
						Write(body, Encoding.ASCII.GetBytes("\r\n"));
					}
					else
					{
						string pair = (i > 0 ? "&" : string.Empty) + WebUtility.UrlEncode(m_Names[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(m_Values[i]));
						Write(body, Encoding.ASCII.GetBytes(pair));
					}
				}
				if (m_Multipart)
				{
					Write(body, Encoding.ASCII.GetBytes("--" + m_Boundary + "--\r\n"));
				}
				return body.ToArray();
			}
		}

		private static void Write(Stream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
