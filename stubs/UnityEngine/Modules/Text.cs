// Stand-in for UnityEngine.Font and TextMesh (Unity engine): a named font; a 3D text keeps its text and colour.
namespace UnityEngine
{
	public class Font : Object
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
