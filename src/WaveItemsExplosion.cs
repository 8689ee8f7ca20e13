using System.Collections;
using UnityEngine;

/// <summary>
/// Blast spreading from a cell ring by ring (rings by rounded distance in cells) up to a radius;
/// each ring hits the contents of its cells, or their tiles when empty.
/// </summary>
public class WaveItemsExplosion : MonoBehaviour
{
	private const float TIME_BETWEEN_RINGS = 0.05f;

	public void Init(int radius, GameBoardCell cell, WhoDestroyMeType whoDestroyMeType, bool isNeedGenerateCarpet = false)
	{
		transform.SetParent(cell.CellTransform);
		transform.localPosition = Vector3.zero;
		StartCoroutine(Explode(radius, cell.GameBoard, cell.Column, cell.Row, whoDestroyMeType, isNeedGenerateCarpet));
	}

	public static int GetRing(int column, int row)
	{
		return Mathf.RoundToInt(Mathf.Sqrt(column * column + row * row));
	}

	private IEnumerator Explode(int radius, GameBoard board, int column, int row, WhoDestroyMeType whoDestroyMeType, bool isNeedGenerateCarpet)
	{
		for (int ring = 1; ring <= radius; ring++)
		{
			yield return new WaitForSeconds(TIME_BETWEEN_RINGS);
			for (int x = -ring; x <= ring; x++)
			{
				for (int y = -ring; y <= ring; y++)
				{
					GameBoardCell target = board.GetCell(column + x, row + y);
					if (target != null && GetRing(x, y) == ring)
					{
						if (isNeedGenerateCarpet)
						{
							target.SetIsCanCreateCarpet(true);
						}
						target.DestroyCellContentByComboItem(whoDestroyMeType);
					}
				}
			}
			Match3Manager.Instance.SetIsNeedUpdateGameBoard(true);
		}
		transform.SetParent(Match3Manager.Instance.GamePoolTransform);
		SimplePool.Despawn(gameObject);
	}
}
