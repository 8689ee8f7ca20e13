using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Big block over two by two cells, its anchor cell at the top left: it is the content of each of
/// its cells and frees them all when destroyed. The four-lock kind blows up its neighbours then;
/// the mark kind sends marks onto items for each life it loses.
/// </summary>
public class BlockBig : Block
{
	private const int MARK_COUNT = 2;

	private List<GameBoardCell> m_Cells = new List<GameBoardCell>();

	public override void Init(int life = 1, Transform parent = null)
	{
		base.Init(life, parent);
		m_Cells.Clear();
		GameBoardCell anchor = parent != null ? parent.GetComponent<GameBoardCell>() : null;
		if (anchor == null)
		{
			return;
		}
		for (int column = 0; column < 2; column++)
		{
			for (int row = 0; row < 2; row++)
			{
				GameBoardCell cell = anchor.GameBoard.GetCell(anchor.Column + column, anchor.Row + row);
				if (cell != null)
				{
					cell.SetBlockBigContent(this);
					m_Cells.Add(cell);
				}
			}
		}
		m_Transform.localPosition = new Vector3(GameBoardCell.CELL_SIZE * 0.5f, -GameBoardCell.CELL_SIZE * 0.5f, m_Transform.localPosition.z);
	}

	protected override void OnLifeDowngrade()
	{
		base.OnLifeDowngrade();
		if (BlockType == (int)global::BlockType.BLOCK_BIG_GENERATE_MARK)
		{
			List<GameBoardCell> cells = Match3Manager.Instance.GameBoard.GetGameBoardCellsForGenerateMarkFromBlockList();
			cells.Shuffle();
			for (int i = 0; i < cells.Count && i < MARK_COUNT; i++)
			{
				Match3Manager.Instance.GameBoard.CreateMarkFlyingPiece(cells[i], m_Transform);
			}
		}
	}

	protected override void OnDestroyingGamePiece()
	{
		if (BlockType == (int)global::BlockType.BLOCK_BIG_FOUR_LOCK && HostingCell != null)
		{
			GameObject wave = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWaveBlockBigWithChildExplosionPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
			wave.GetComponent<WaveItemsExplosion>().Init(2, HostingCell, WhoDestroyMeType.BLOCK_BIG_EXPLOSION);
		}
		base.OnDestroyingGamePiece();
	}

	protected override void ReleaseCells()
	{
		for (int i = 0; i < m_Cells.Count; i++)
		{
			m_Cells[i].ResetBlockBigContent();
		}
	}

	/// <summary>
	/// The editor removes the block itself; its cells forget it here.
	/// </summary>
	public void DestroyBigBlockFromEditor()
	{
		ReleaseCells();
	}
}
