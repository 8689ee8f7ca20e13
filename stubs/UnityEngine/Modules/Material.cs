// Stand-in for UnityEngine.Material and Shader (Unity engine): material properties kept in dictionaries; shaders are names.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// This never fails and gives a new Shader for any name. Unity returns null when no
			// shader has that name.
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Shader shader { get; set; }

		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}

		public void SetFloat(string name, float value) => m_Floats[name] = value;
		public void SetTexture(string name, Texture value) => m_Textures[name] = value;
		public void SetTextureOffset(string name, Vector2 value) => m_Offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
	}
}
