// Stand-in for Unity's Renderer: nothing is drawn; it keeps enabled and its materials. Reading
// material gives this renderer its own copy of the shared material, as Unity does. Bounds are the
// world box of a unit quad under the transform, or of the text when the object has a TextMesh.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		// The renderer whose own copies the materials are (a copy made by Instantiate makes its own).
		private int m_MaterialsOwnerId;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set
			{
				Material[] replaced = sharedMaterials.Length == 0 ? new Material[1] : (Material[])sharedMaterials.Clone();
				replaced[0] = value;
				sharedMaterials = replaced;
				m_MaterialsOwnerId = 0;
			}
		}

		public Material material
		{
			get
			{
				Material[] own = materials;
				return own.Length > 0 ? own[0] : null;
			}
			set
			{
				sharedMaterial = value;
				m_MaterialsOwnerId = GetInstanceID();
			}
		}

		public Material[] materials
		{
			get
			{
				if (m_MaterialsOwnerId != GetInstanceID())
				{
					if (sharedMaterials.Length == 0)
					{
						sharedMaterials = new Material[] { new Material(Shader.Find("Standard")) };
					}
					Material[] copies = new Material[sharedMaterials.Length];
					for (int i = 0; i < copies.Length; i++)
					{
						if (sharedMaterials[i] != null)
						{
							copies[i] = new Material(sharedMaterials[i]);
							copies[i].name = sharedMaterials[i].name + " (Instance)";
						}
					}
					sharedMaterials = copies;
					m_MaterialsOwnerId = GetInstanceID();
				}
				return sharedMaterials;
			}
			set
			{
				sharedMaterials = value ?? new Material[0];
				m_MaterialsOwnerId = GetInstanceID();
			}
		}

		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy)
				{
					return false;
				}
				foreach (Camera camera in Camera.allCameras)
				{
					if ((camera.cullingMask & (1 << gameObject.layer)) != 0 && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), bounds))
					{
						return true;
					}
				}
				return false;
			}
		}

		public Bounds bounds
		{
			get
			{
				TextMesh textMesh = GetComponent<TextMesh>();
				if (textMesh != null)
				{
					return textMesh.WorldBounds(transform);
				}
				return GeomMath.WorldBox(transform, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f));
			}
		}
	}
}
