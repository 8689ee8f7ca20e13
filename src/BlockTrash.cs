using System.Collections.Generic;

/// <summary>
/// Big block that throws trash items onto the board.
/// </summary>
public class BlockTrash : BlockBig
{
	public const int TYPE_TRASH_BLOCK_ITEM_1 = (int)ItemType.ITEM_TRASH_1;
	public const int TYPE_TRASH_BLOCK_ITEM_2 = (int)ItemType.ITEM_TRASH_2;
	public const int TYPE_TRASH_BLOCK_ITEM_3 = (int)ItemType.ITEM_TRASH_3;

	private const int TRASH_COUNT = 1;

	/// <summary>
	/// Sends trash items flying onto free cells holding plain items.
	/// </summary>
	public void TryCreateTrash()
	{
		if (IsDestroyingProcess)
		{
			return;
		}
		List<GameBoardCell> cells = Match3Manager.Instance.GameBoard.GetGameBoardCellsForTrashItems();
		cells.Shuffle();
		for (int i = 0; i < cells.Count && i < TRASH_COUNT; i++)
		{
			Match3Manager.Instance.GameBoard.CreateTrashItemFlyingPiece(cells[i], m_Transform);
		}
	}
}
