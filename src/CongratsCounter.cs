using DG.Tweening;
using UnityEngine;

/// <summary>
/// The multiplier (x2 and up) shown over a cell when several combo items go off in one turn: it
/// rises one cell and fades, then goes back to the pool.
/// </summary>
public class CongratsCounter : MonoBehaviour
{
	private static readonly float TIME_SHOW = 0.8f;

	public void Init(Transform cellTransform, int id)
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteCongratsCounter(id);
		spriteRenderer.sortingLayerName = Layer.GUI.ToString();
		spriteRenderer.color = Color.white;
		transform.position = new Vector3(cellTransform.position.x, cellTransform.position.y, Match3Manager.GetZPositionByLayer(Layer.GUI.ToString()));
		transform.DOMoveY(cellTransform.position.y + GameBoardCell.CELL_SIZE, TIME_SHOW);
		spriteRenderer.DOFade(0f, TIME_SHOW).SetEase(Ease.InQuad).OnComplete(() => SimplePool.Despawn(gameObject));
	}
}
