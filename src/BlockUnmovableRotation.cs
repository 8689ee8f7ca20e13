using DG.Tweening;
using UnityEngine;

/// <summary>
/// Rotation block: turns a quarter clockwise after every player turn (up, right, down, left) and
/// flies to its goal when destroyed.
/// </summary>
public class BlockUnmovableRotation : Block
{
	private const float TIME_ROTATE = 0.3f;

	public override void CompleteInstantiateGameBoardPiece()
	{
		m_Transform.localRotation = Quaternion.Euler(0f, 0f, -90f * GetQuarter());
	}

	private int GetQuarter()
	{
		return BlockType - (int)global::BlockType.BLOCK_UNMOVABLE_ROTATION_UP;
	}

	public void Rotate()
	{
		if (IsDestroyingProcess)
		{
			return;
		}
		SetBlockType((int)global::BlockType.BLOCK_UNMOVABLE_ROTATION_UP + (GetQuarter() + 1) % 4);
		m_Transform.DOLocalRotate(new Vector3(0f, 0f, -90f * GetQuarter()), TIME_ROTATE);
	}

	protected override void AddVictory()
	{
		Match3Manager.Instance.AddVictoryBlockUnmovableRotation(true, m_Transform, true);
	}
}
