using UnityEngine;

/// <summary>
/// Pushes the pieces around a blast outwards for a moment: the cells out to the blast radius plus
/// two rings, the nearer the stronger.
/// </summary>
public class WaveItemsForceEffect : MonoBehaviour
{
	private const int EXTRA_RINGS = 2;
	private const float DISTORTION = 0.25f;
	private const float ANIMATION_TIME_PER_RING = 0.1f;

	private static AnimationCurve m_Curve;

	public void Init(int radius, GameBoardCell cell, ItemType type)
	{
		if (m_Curve == null)
		{
			m_Curve = new AnimationCurve();
			m_Curve.AddKey(0f, 0f);
			m_Curve.AddKey(0.3f, 1f);
			m_Curve.AddKey(1f, 0f);
		}
		int reach = radius + EXTRA_RINGS;
		for (int x = -reach; x <= reach; x++)
		{
			for (int y = -reach; y <= reach; y++)
			{
				GameBoardCell target = cell.GameBoard.GetCell(cell.Column + x, cell.Row + y);
				int ring = WaveItemsExplosion.GetRing(x, y);
				if (target != null && ring > 0 && ring <= reach)
				{
					cell.GameBoard.AddExplosionForceEffect(target, DISTORTION / ring, new Vector3(x, -y, 0f), ANIMATION_TIME_PER_RING * reach, m_Curve);
				}
			}
		}
		SimplePool.Despawn(gameObject);
	}
}
