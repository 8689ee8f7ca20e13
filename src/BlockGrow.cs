using System.Collections.Generic;

/// <summary>
/// Spray block: each life it loses sends grow items (ITEM_3) flying onto free cells.
/// </summary>
public class BlockGrow : Block
{
	public const ItemType TYPE_GROW_BLOCK_ITEM = ItemType.ITEM_3;

	private const int GROW_ITEM_COUNT = 3;

	protected override void OnLifeDowngrade()
	{
		base.OnLifeDowngrade();
		GameBoard board = Match3Manager.Instance.GameBoard;
		List<GameBoardCell> cells = board.GetGameBoardCellsForGrowBlockItems();
		cells.Shuffle();
		for (int i = 0; i < cells.Count && i < GROW_ITEM_COUNT; i++)
		{
			board.CreateGrowItemFlyingPiece(cells[i], m_Transform);
		}
	}
}
