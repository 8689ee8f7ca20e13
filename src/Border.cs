using UnityEngine;

/// <summary>
/// One piece of the board outline; its sprite is picked by BorderType.
/// </summary>
public class Border : MonoBehaviour
{
	/// <summary>
	/// Thickness of the outline outside the cell edge, in world units.
	/// </summary>
	public const float BORDER_SIZE = 0.08f;

	[SerializeField]
	private Sprite[] m_Sprites;

	public void Init(BorderType type, Transform parent, Vector3 position)
	{
		name = type.ToString();
		transform.SetParent(parent);
		transform.localPosition = new Vector3(position.x, position.y, Match3Manager.GetZPositionByLayer(Layer.GameboardBorder.ToString()));
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null && m_Sprites != null && (int)type < m_Sprites.Length)
		{
			spriteRenderer.sprite = m_Sprites[(int)type];
		}
	}
}
