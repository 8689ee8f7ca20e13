using UnityEngine;

/// <summary>
/// A block holding a cell (ground, unmovable, hole, hard, cage, colour, group, grow colour): matches
/// next to it and combos take its lives; when the last goes it counts towards its goal, frees the
/// cell and releases what the level put under it (InitialCellData).
/// </summary>
public class Block : GameBoardPiece
{
	private int m_LastHitItemType;

	public override void TryDestroyingGamePieceFromMatch(int itemType, GameBoardCell cell, Item destroyedFromItem, Direction direction)
	{
		if (IsHitByMatch(itemType))
		{
			m_LastHitItemType = itemType;
			DestroyGamePiece(cell, WhoDestroyMeType.NONE, direction);
		}
	}

	/// <summary>
	/// Hard blocks give way only to combos and boosters; a colour block only to its own colour.
	/// </summary>
	protected virtual bool IsHitByMatch(int itemType)
	{
		global::BlockType type = (global::BlockType)BlockType;
		if (type == global::BlockType.BLOCK_HARD || type == global::BlockType.BLOCK_HARD_MOVABLE)
		{
			return false;
		}
		if (type >= global::BlockType.BLOCK_UNMOVABLE_COLOR_1 && type <= global::BlockType.BLOCK_UNMOVABLE_COLOR_6)
		{
			return itemType == type - global::BlockType.BLOCK_UNMOVABLE_COLOR_1 + (int)ItemType.ITEM_1;
		}
		return true;
	}

	/// <summary>
	/// A group block keeps its last life until every block of the group is down to one; then the
	/// board destroys them together.
	/// </summary>
	public override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
	{
		if (BlockType == (int)global::BlockType.BLOCK_GROUP && whoDestroyMeType != WhoDestroyMeType.BLOCK_GROUP_DESTROY)
		{
			if (LifeGameBoardPiece > 1)
			{
				base.DestroyGamePiece(cell, whoDestroyMeType, direction);
			}
			Match3Manager.Instance.GameBoard.CheckDestroyAllBlocskGroup();
			return false;
		}
		return base.DestroyGamePiece(cell, whoDestroyMeType, direction);
	}

	protected override void OnLifeDowngrade()
	{
		GameObject effectPrefab = Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyBlockPrefab((global::BlockType)BlockType, LifeGameBoardPiece);
		if (effectPrefab != null)
		{
			SimplePool.Spawn(effectPrefab, Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform).GetComponent<Effects>().Init(m_Transform.parent);
		}
		if (BlockType == (int)global::BlockType.BLOCK_GROW_COLOR && m_LastHitItemType >= (int)ItemType.ITEM_1)
		{
			Match3Manager.Instance.AddVictoryBlockGrowColor(true, m_Transform, true, m_LastHitItemType - (int)ItemType.ITEM_1);
		}
	}

	protected override void OnDestroyingGamePiece()
	{
		GameBoardCell cell = HostingCell;
		ReleaseCells();
		Match3Manager.Instance.GameBoard.RemoveBlock(this);
		AddVictory();
		SimplePool.Despawn(gameObject);
		if (cell != null)
		{
			cell.TryCreateItemFromBlock(InitialCellData);
		}
	}

	protected virtual void ReleaseCells()
	{
		if (HostingCell != null)
		{
			HostingCell.ResetBlockContent();
		}
	}

	protected virtual void AddVictory()
	{
		global::BlockType type = (global::BlockType)BlockType;
		if (type == global::BlockType.BLOCK_CAGE)
		{
			Match3Manager.Instance.AddVictoryBlockCage(true, m_Transform, true);
		}
		else if (type >= global::BlockType.BLOCK_UNMOVABLE_COLOR_1 && type <= global::BlockType.BLOCK_UNMOVABLE_COLOR_6)
		{
			Match3Manager.Instance.AddVictoryBlockUnmovableColor();
		}
		if (InitialCellData != null && InitialCellData.content == ItemType.ITEM_GOLD)
		{
			Match3Manager.Instance.CheckOrAddVictoryItem(ItemType.ITEM_GOLD, true, m_Transform, true);
		}
	}
}
