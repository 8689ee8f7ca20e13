/*
 * Drives one booster slot of the match-3 win window. Init hides the slot and clears its sprite.
 * OpenBooster or OpenPathTarget then picks the sprite and decides whether the background shows.
 * ShowBooster activates the slot and tweens it from the start scale and zero alpha to full size
 * and opacity. Cancel kills those tweens and snaps the slot to its final shown state, whether or
 * not the animation has started.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class BoosterMatch3WinWindow
{
	[SerializeField]
	private GameObject m_BoosterGO;

	[SerializeField]
	private Image m_BoosterBackground;

	[SerializeField]
	private Image m_Booster;

	[SerializeField]
	private CanvasGroup m_BoosterCanvasGroup;

	/// <summary>
	/// Scale and fade tweens created by ShowBooster; null until ShowBooster runs and again after
	/// Cancel.
	/// </summary>
	private Tweener[] m_Tweener;

	public bool IsOpened { get; private set; }

	public void Init()
	{
		IsOpened = false;
		m_BoosterGO.SetActive(false);
		m_Booster.sprite = null;
		EnableBoosterBackground(true);
	}

	/// <summary>
	/// Changes only the alpha, to 1 or 0, so the background keeps its RGB tint.
	/// </summary>
	private void EnableBoosterBackground(bool value)
	{
		var color = m_BoosterBackground.color;
		color.a = value ? 1 : 0;
		m_BoosterBackground.color = color;
	}

	public void OpenBooster(eCollectables rewardType, bool isShowBoosterBackground)
	{
		IsOpened = true;
		m_Booster.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteReward(rewardType);
		EnableBoosterBackground(isShowBoosterBackground);
	}

	private void FadeBoosterGO(float alpha)
	{
		m_BoosterCanvasGroup.alpha = alpha;
	}

	private void ScaleBoosterGO(Vector3 value)
	{
		m_BoosterGO.transform.localScale = value;
	}

	public void ShowBooster(int idx)
	{
		m_BoosterGO.SetActive(true);
		ScaleBoosterGO(ViewWindowMatch3Win.START_SCALE_RESOURCES_AND_BOOSTER);
		FadeBoosterGO(0f);

		m_Tweener = new Tweener[2];
		// Both tweens wait idx times the shared delay, so slots shown with idx 0, 1 and 2 start
		// one delay step apart.
		m_Tweener[0] = m_BoosterGO.transform.DOScale(1f, ViewWindowMatch3Win.TIME_UNFADE_AND_SCALE_RESOURCES_AND_BOOSTER).SetEase(Ease.OutBounce).SetDelay(ViewWindowMatch3Win.TIME_DELAY_SHOW_RESOURCES_AND_BOOSTER * idx);
		m_Tweener[1] = m_BoosterCanvasGroup.DOFade(1f, ViewWindowMatch3Win.TIME_UNFADE_AND_SCALE_RESOURCES_AND_BOOSTER).SetEase(Ease.Linear).SetDelay(ViewWindowMatch3Win.TIME_DELAY_SHOW_RESOURCES_AND_BOOSTER * idx);
	}

	public void Cancel()
	{
		if (m_Tweener != null)
		{
			for (int i = 0; i < m_Tweener.Length; i++)
			{
				m_Tweener[i].Kill();
				m_Tweener[i] = null;
			}
			m_Tweener = null;
		}

		// Sets the end state the tweens would have reached: active, scale one, fully opaque.
		m_BoosterGO.SetActive(true);
		ScaleBoosterGO(Vector3.one);
		FadeBoosterGO(1f);
	}

	public void OpenPathTarget()
	{
		IsOpened = true;
		m_Booster.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteItemPathTarget();
		EnableBoosterBackground(false);
	}
}
