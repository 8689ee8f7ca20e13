using UnityEngine;

/// <summary>
/// A board cell a tutorial step lets the player use: making one marks its piece as clickable and
/// puts a click-through area over the cell. The half-cell offsets place tutorial shapes between
/// cells.
/// </summary>
public class Match3TutorialCell
{
	public static readonly Vector3 HALF_UP_TUTORIAL_CELL = new Vector3(0f, GameBoardCell.CELL_SIZE * 0.5f, 0f);
	public static readonly Vector3 HALF_DOWN_TUTORIAL_CELL = new Vector3(0f, -GameBoardCell.CELL_SIZE * 0.5f, 0f);
	public static readonly Vector3 HALF_LEFT_TUTORIAL_CELL = new Vector3(-GameBoardCell.CELL_SIZE * 0.5f, 0f, 0f);
	public static readonly Vector3 HALF_RIGHT_TUTORIAL_CELL = new Vector3(GameBoardCell.CELL_SIZE * 0.5f, 0f, 0f);

	public Match3TutorialCell(int column, int row, bool isClickable)
	{
		GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(column, row);
		if (cell == null || !isClickable)
		{
			return;
		}
		if (cell.HasContent)
		{
			cell.Content.SetIsTutorialClickableGameBoardPiece();
		}
		Match3Manager.Instance.GetViewMatch3Tutorial().ShowCellClickTranslator(cell.transform.position);
	}

	public static Vector3 GetPosition(int column, int row)
	{
		return Match3Manager.Instance.GameBoard.GetCell(column, row).transform.position;
	}
}
