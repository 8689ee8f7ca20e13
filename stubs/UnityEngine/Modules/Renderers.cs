// Stand-in for UnityEngine.Renderer, MeshRenderer, SpriteRenderer and TrailRenderer (Unity engine): keep materials, sorting and lightmap values; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_Material;
		private bool m_Instanced;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

		// A renderer made without a prefab still has a (blank) material, as the prefab would give it.
		public Material sharedMaterial
		{
			get => m_Material ??= new Material();
			set
			{
				m_Material = value;
				m_Instanced = false;
			}
		}

		// The first read makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					m_Material = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					m_Instanced = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_Instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}
}
