using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Change booster: the first of the two boosters exchanges the cells of the two chosen items; each
/// booster then carries its item (first: items[0], second: items[1]) along an arc into its new cell.
/// </summary>
public class BoosterItemChange : MonoBehaviour
{
	private const float TIME_MOVE = 0.5f;
	private const float ARC_HEIGHT = 0.5f;

	public void Init(List<Item> items, bool isFirst)
	{
		Item item = isFirst ? items[0] : items[1];
		if (isFirst)
		{
			GameBoardCell firstCell = items[0].HostingCell;
			GameBoardCell secondCell = items[1].HostingCell;
			items[0].SetHostingCell(secondCell, false);
			items[1].SetHostingCell(firstCell, false);
		}
		string layer;
		float z = Match3Manager.GetZPositionByLayer(Layer.BoosterChangeItem.ToString());
		item.PrepareForMoveByBoosterChange(out layer, Layer.BoosterChangeItem.ToString(), z);
		Vector3 start = item.transform.localPosition;
		Vector3 middle = new Vector3(start.x * 0.5f, start.y * 0.5f + ARC_HEIGHT * GameBoardCell.CELL_SIZE, z);
		item.MoveItemByBoosterChange(new Vector3[] { middle, new Vector3(0f, 0f, z) }, TIME_MOVE, layer);

		transform.SetParent(item.transform);
		transform.localPosition = Vector3.zero;
		Invoke("Despawn", TIME_MOVE);
	}

	private void Despawn()
	{
		transform.SetParent(Match3Manager.Instance.GamePoolTransform);
		SimplePool.Despawn(gameObject);
	}
}
