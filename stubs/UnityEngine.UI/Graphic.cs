// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Image and Text (Unity engine): colour, material, sprite and text are kept; nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		private Material m_Material;

		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;

		// Without a material of its own a graphic uses a default one, never null.
		public virtual Material material
		{
			get { return m_Material == null ? (m_Material = new Material()) : m_Material; }
			set { m_Material = value; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		private Sprite m_Sprite;
		private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Type type { get; set; }

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		// The rectangle takes the sprite's pixel size.
		public void SetNativeSize()
		{
			RectTransform rt = transform as RectTransform;
			if (m_Sprite != null && rt != null)
				rt.sizeDelta = m_Sprite.rect.size;
		}
	}

	public class Text : MaskableGraphic
	{
		private Font m_Font;
		private string m_Text = string.Empty;

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
