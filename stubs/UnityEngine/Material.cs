// Stand-in for Unity's Material: a shader and its named properties (colours, textures, floats,
// vectors), kept so the game can read them back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : string.Empty;
		}

		// A copy of source's shader and properties.
		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			name = source.name;
		}

		public void CopyPropertiesFromMaterial(Material source)
		{
			shader = source.shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureOffset
		{
			get { Vector4 st = MainTextureST(); return new Vector2(st.z, st.w); }
			set { Vector4 st = MainTextureST(); SetVector("_MainTex_ST", new Vector4(st.x, st.y, value.x, value.y)); }
		}

		// Scale in x, y and offset in z, w, as Unity keeps them.
		private Vector4 MainTextureST()
		{
			Vector4 st;
			return m_Vectors.TryGetValue("_MainTex_ST", out st) ? st : new Vector4(1f, 1f, 0f, 0f);
		}

		/// <summary>
		/// This stub answers true only for a property that has been set on this material or copied
		/// from another one, unlike Unity, where a property the shader declares counts even before
		/// any value is set.
		/// </summary>
		public bool HasProperty(string propertyName)
		{
			return m_Colors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName) || m_Vectors.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }

		// An unset colour reads white, as Unity's default for colour properties.
		public Color GetColor(string propertyName)
		{
			Color value;
			return m_Colors.TryGetValue(propertyName, out value) ? value : Color.white;
		}

		public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }

		public Texture GetTexture(string propertyName)
		{
			Texture value;
			return m_Textures.TryGetValue(propertyName, out value) ? value : null;
		}

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float value;
			return m_Floats.TryGetValue(propertyName, out value) ? value : 0f;
		}

		public void SetVector(string propertyName, Vector4 value) { m_Vectors[propertyName] = value; }

		public Vector4 GetVector(string propertyName)
		{
			Vector4 value;
			return m_Vectors.TryGetValue(propertyName, out value) ? value : new Vector4(0f, 0f, 0f, 0f);
		}
	}
}
