using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Treasure lying under the tiles of a rectangle of cells whose top left cell is the one it is
/// created on. Each covered cell tells it when its tile is gone; with the last one the treasure
/// flies to its goal. Odd types stand upright, even types lie across (1x2, 2x3, 2x4, 3x4 cells).
/// </summary>
public class Treasure : MonoBehaviour
{
	private static readonly int[,] SIZE = { { 1, 2 }, { 2, 3 }, { 2, 4 }, { 3, 4 } };

	private SpriteRenderer m_SpriteRenderer;
	private int m_CellCount;
	private List<EditorGameBoardCell> m_EditorCells = new List<EditorGameBoardCell>();

	public void Init(TreasureType type, Transform parent, int column, int row)
	{
		int size = (int)type / 2;
		bool isHorizontal = (int)type % 2 == 1;
		int width = isHorizontal ? SIZE[size, 1] : SIZE[size, 0];
		int height = isHorizontal ? SIZE[size, 0] : SIZE[size, 1];

		m_SpriteRenderer = GetComponent<SpriteRenderer>();
		if (m_SpriteRenderer != null)
		{
			m_SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetTreasureSprite(type);
		}
		transform.SetParent(parent);
		transform.localPosition = new Vector3((width - 1) * GameBoardCell.CELL_SIZE * 0.5f, -(height - 1) * GameBoardCell.CELL_SIZE * 0.5f, Match3Manager.GetZPositionByLayer(Layer.Treasure.ToString()));
		transform.localRotation = Quaternion.Euler(0f, 0f, isHorizontal ? 90f : 0f);

		m_EditorCells.Clear();
		List<GameBoardCell> cells = new List<GameBoardCell>();
		for (int x = column; x < column + width; x++)
		{
			for (int y = row; y < row + height; y++)
			{
				GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(x, y);
				if (cell != null)
				{
					cells.Add(cell);
				}
			}
		}
		// Counted first: a cell without a tile clears its share at once.
		m_CellCount = cells.Count;
		for (int i = 0; i < cells.Count; i++)
		{
			cells[i].SetTreasureContent(this);
		}
	}

	/// <summary>
	/// One covered cell lost its tile.
	/// </summary>
	public void ClearTreasureCell()
	{
		m_CellCount--;
		if (m_CellCount == 0)
		{
			Match3Manager.Instance.AddVictoryTreasure(true, transform, true, m_SpriteRenderer != null ? m_SpriteRenderer.sprite : null);
			SimplePool.Despawn(gameObject);
		}
	}

	public void AddCellContainThisTreasureFromEditor(EditorGameBoardCell cell)
	{
		m_EditorCells.Add(cell);
	}

	public List<EditorGameBoardCell> GetCellsContainTreasureFromEditor()
	{
		return m_EditorCells;
	}

	/// <summary>
	/// Removes the treasure from its cells and from the level's treasure list.
	/// </summary>
	public void DestroyTreasureFromEditor()
	{
		DisableTreasureFromEditor();
		((EditorGameBoard)Match3Manager.Instance.GameBoard).RemoveTreasureDataFromXML(this);
		SimplePool.Despawn(gameObject);
	}

	public void DisableTreasureFromEditor()
	{
		for (int i = 0; i < m_EditorCells.Count; i++)
		{
			m_EditorCells[i].ResetTreasureContent();
		}
		gameObject.SetActive(false);
	}

	public void EnableTreasureFromEditor()
	{
		for (int i = 0; i < m_EditorCells.Count; i++)
		{
			m_EditorCells[i].OnTreasureContent(this);
		}
		gameObject.SetActive(true);
	}
}
