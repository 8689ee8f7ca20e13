// Stand-in for UnityEngine.TextAsset (Unity engine): the bytes of a text/bytes file under Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public byte[] bytes => m_Bytes;
	}
}
