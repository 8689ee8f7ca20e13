using UnityEngine;

/// <summary>
/// Occupant block: after a turn in which none was hit it takes a free neighbouring cell (the board
/// picks one block). The undestroyable kind takes no hits.
/// </summary>
public class BlockOccupantBase : Block
{
	private const int DIRECTION_OCCUPATE_CELL = 4;

	private bool IsUndestroyable
	{
		get { return BlockType == (int)global::BlockType.BLOCK_OCCUPANT_UNDESTROYABLE; }
	}

	protected override bool IsHitByMatch(int itemType)
	{
		return !IsUndestroyable;
	}

	public override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
	{
		return !IsUndestroyable && base.DestroyGamePiece(cell, whoDestroyMeType, direction);
	}

	/// <summary>
	/// A random neighbour with a free plain item and no wall between, or null.
	/// </summary>
	public GameBoardCell GetOccupateCell()
	{
		GameBoard board = HostingCell.GameBoard;
		GameBoardCell[] cells = { board.GetNeighbourTopCell(HostingCell), board.GetNeighbourRightCell(HostingCell), board.GetNeighbourBottomCell(HostingCell), board.GetNeighbourLeftCell(HostingCell) };
		Direction[] directions = { Direction.Up, Direction.Right, Direction.Down, Direction.Left };
		int start = Random.Range(0, DIRECTION_OCCUPATE_CELL);
		for (int i = 0; i < DIRECTION_OCCUPATE_CELL; i++)
		{
			int index = (start + i) % DIRECTION_OCCUPATE_CELL;
			if (cells[index] && cells[index].CanGrabCellFromOccupant() && !HostingCell.IsWallOnTheWay(directions[index]))
			{
				return cells[index];
			}
		}
		return null;
	}

	protected override void AddVictory()
	{
		base.AddVictory();
		Match3Manager.Instance.AddVictoryOccupantBlock();
	}
}
