using System.Collections;
using UnityEngine;

/// <summary>
/// Line blast from a cell to the edge of the board, one cell at a time; it hits the contents of
/// the cells it passes, or their tiles when empty.
/// </summary>
public class LineItemsExplosion : MonoBehaviour
{
	private const float TIME_PER_CELL = 0.04f;

	public void Init(LineExplosionType type, GameBoardCell cell, Direction direction, ItemType comboType, bool isNeedGenerateCarpet)
	{
		transform.SetParent(cell.CellTransform);
		transform.localPosition = Vector3.zero;
		StartCoroutine(Explode(cell, direction, isNeedGenerateCarpet));
	}

	public static WhoDestroyMeType GetWhoDestroyMeType(Direction direction)
	{
		return direction.x != 0 ? WhoDestroyMeType.LINE_HORIZONTAL : WhoDestroyMeType.LINE_VERTICAL;
	}

	private IEnumerator Explode(GameBoardCell cell, Direction direction, bool isNeedGenerateCarpet)
	{
		GameBoard board = cell.GameBoard;
		int column = cell.Column + direction.x;
		int row = cell.Row + direction.y;
		while (board.CellInBoardRange(column, row))
		{
			yield return new WaitForSeconds(TIME_PER_CELL);
			GameBoardCell target = board.GetCell(column, row);
			if (target != null)
			{
				if (isNeedGenerateCarpet)
				{
					target.SetIsCanCreateCarpet(true);
				}
				target.DestroyCellContentByComboItem(GetWhoDestroyMeType(direction));
				Match3Manager.Instance.SetIsNeedUpdateGameBoard(true);
			}
			column += direction.x;
			row += direction.y;
		}
		transform.SetParent(Match3Manager.Instance.GamePoolTransform);
		SimplePool.Despawn(gameObject);
	}
}
