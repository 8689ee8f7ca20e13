/*
 * Puts the hammer on the chosen cell at the effects depth and runs a coroutine. After TIME_STRIKE,
 * the coroutine shows the strike effect if one exists, destroys the cell's content as the hammer,
 * asks for a board update, returns the hammer to the pool and tells Match3Manager the booster is
 * done.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Hammer booster: strikes the chosen cell's content after its swing, then spends the booster.
/// </summary>
public class BoosterHummer : MonoBehaviour
{
	private const float TIME_STRIKE = 0.5f;

	public void Init(GameBoardCell cell)
	{
		transform.SetParent(cell.CellTransform);
		transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(Layer.Effects.ToString()));
		StartCoroutine(Strike(cell));
	}

	private IEnumerator Strike(GameBoardCell cell)
	{
		yield return new WaitForSeconds(TIME_STRIKE);
		GameObject effectPrefab = Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyBoosterHummerPrefab();
		if (effectPrefab != null)
		{
			SimplePool.Spawn(effectPrefab, Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform).GetComponent<Effects>().Init(cell.CellTransform);
		}
		cell.DestroyCellContentByComboItem(WhoDestroyMeType.BOOSTER_HUMMER);
		Match3Manager.Instance.SetIsNeedUpdateGameBoard(true);
		// Init parented the hammer to the cell, so it goes back under the pool root before it is
		// despawned.
		transform.SetParent(Match3Manager.Instance.GamePoolTransform);
		SimplePool.Despawn(gameObject);
		Match3Manager.Instance.CompleteBoosterHummer();
	}
}
