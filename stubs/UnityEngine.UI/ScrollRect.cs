// Stand-in for UnityEngine.UI.ScrollRect (Unity engine): keeps its normalized positions (clamped to 0..1) and velocity; content does not move.
namespace UnityEngine.UI
{
	public class ScrollRect : EventSystems.UIBehaviour
	{
		private float m_HorizontalNormalizedPosition;
		private float m_VerticalNormalizedPosition;

		public Vector2 velocity { get; set; }

		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set { m_HorizontalNormalizedPosition = Mathf.Clamp01(value); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); }
		}
	}
}
