using DG.Tweening;
using UnityEngine;

/// <summary>
/// Carpet under a cell. The level stores it as a negative tile value, which stays its life; carpet
/// spread during play has life 1 and fades in.
/// </summary>
public class Carpet : GameBoardPiece
{
	private const float TIME_SHOW_APPEAR_ANIMATION = 0.6f;
	private const float KOEF_Z_OFFSET = 1000f;

	public void Init(int life, Transform parent, bool playAppearAnimation, GameBoardCell cell)
	{
		base.Init(life, parent);
		m_Transform.localPosition = new Vector3(0f, 0f, -(cell.Column * GameBoard.MAX_ROW + cell.Row) / KOEF_Z_OFFSET);
		if (playAppearAnimation && m_SpriteRenderer != null)
		{
			Color color = m_SpriteRenderer.color;
			color.a = 0f;
			m_SpriteRenderer.color = color;
			m_SpriteRenderer.DOFade(1f, TIME_SHOW_APPEAR_ANIMATION);
		}
	}
}
