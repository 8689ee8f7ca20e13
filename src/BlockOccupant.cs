using DG.Tweening;
using UnityEngine;

/// <summary>
/// The occupant block that spreads: it slides in from the block it came from.
/// </summary>
public class BlockOccupant : BlockOccupantBase
{
	private const float TIME_SHOW_APPEAR_ANIMATION = 0.3f;

	/// <summary>
	/// direction is the step from the source cell to this one.
	/// </summary>
	public void ShowAppearAnimation(int previousContentType, Direction direction)
	{
		GameObject effectPrefab = Match3Manager.Instance.GamePieceInstance.GetEffectsBlockOccupantMovePrefab();
		if (effectPrefab != null)
		{
			SimplePool.Spawn(effectPrefab, Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform).GetComponent<Effects>().Init(HostingCell.CellTransform);
		}
		Vector3 target = m_Transform.localPosition;
		m_Transform.localPosition = new Vector3(-direction.x * GameBoardCell.CELL_SIZE, direction.y * GameBoardCell.CELL_SIZE, target.z);
		m_Transform.DOLocalMove(target, TIME_SHOW_APPEAR_ANIMATION);
	}
}
