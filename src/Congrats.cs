using DG.Tweening;
using UnityEngine;

/// <summary>
/// The praise word over the board after a long chain of matches: it pops up over the board centre,
/// stays a moment and fades, then goes back to the pool.
/// </summary>
public class Congrats : MonoBehaviour
{
	private static readonly float TIME_SCALE = 0.3f;
	private static readonly float TIME_SHOW = 0.7f;
	private static readonly float TIME_FADE = 0.3f;

	public void Init(int id)
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteCongrats(id);
		spriteRenderer.sortingLayerName = Layer.GUI.ToString();
		spriteRenderer.color = Color.white;
		transform.position = new Vector3(Match3Manager.CENTER_GAMEBOARD_X, 0f, Match3Manager.GetZPositionByLayer(Layer.GUI.ToString()));
		transform.localScale = Vector3.zero;
		DOTween.Sequence()
			.Append(transform.DOScale(1f, TIME_SCALE).SetEase(Ease.OutBack))
			.AppendInterval(TIME_SHOW)
			.Append(spriteRenderer.DOFade(0f, TIME_FADE))
			.AppendCallback(() => SimplePool.Despawn(gameObject));
	}
}
