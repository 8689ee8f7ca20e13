// Stand-in for UnityEngine.Sprite (Unity engine): a texture rectangle with a pivot, 100 pixels per unit.
namespace UnityEngine
{
	public class Sprite : Object
	{
		private const float PixelsPerUnit = 100f;

		public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);
		// Pivot in pixels from the rectangle's bottom-left corner.
		public Vector2 pivot { get; private set; } = new Vector2(50f, 50f);

		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width, rect.height, 0f) / PixelsPerUnit;
				return new Bounds(new Vector3(rect.width * 0.5f - pivot.x, rect.height * 0.5f - pivot.y, 0f) / PixelsPerUnit, size);
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
		}
	}
}
