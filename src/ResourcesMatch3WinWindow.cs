/*
 * Animates one resource reward slot in the match-3 win window and counts its amount up on screen.
 * OpenResources stores the sprite, the target amount and the MonoBehaviour that will host
 * coroutines, and shows "0" with the text hidden. ShowResources then scales and fades the image
 * in. When that fade completes, the text fades in and a coroutine counts up to the target. Cancel
 * stops the image tweens and the counter and shows the final image and amount at once.
 * OpenResources must run before ShowResources, because the coroutine host and amount are set
 * there.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
[Serializable]
public class ResourcesMatch3WinWindow
{
	[SerializeField, Tooltip("Ссылка на объект ресурса")]
	private GameObject m_ResourcesGO;

	[SerializeField, Tooltip("Ссылка на текст")]
	private Text m_ResourcesText;

	[SerializeField, Tooltip("Ссылка на CanvasGroup текста")]
	private CanvasGroup m_ResourcesTextCanvasGroup;

	[SerializeField, Tooltip("Ссылка на рисунок ресурса")]
	private Image m_ResourcesImage;

	private int m_ResourcesCount;

	private Tweener[] m_Tweener;
	private Tweener m_TweenerText;

	/// <summary>
	/// Coroutine host supplied by OpenResources, because this plain serializable class cannot start
	/// coroutines itself.
	/// </summary>
	private MonoBehaviour m_MonoBehaviour;
	/// <summary>
	/// Handle of the running counter, kept so Cancel can stop it; null when no counter was started
	/// or it has been stopped.
	/// </summary>
	private Coroutine m_FillTextCorounine;

	public bool IsOpened { get; private set; }

	public void Init()
	{
		IsOpened = false;
		m_ResourcesGO.SetActive(false);
		m_ResourcesImage.sprite = null;
		m_ResourcesText.SetTextAndWrap(string.Empty, false, Localization.IsIranStore());
	}

	public void OpenResources(eCollectables rewardType, int value, MonoBehaviour mono)
	{
		IsOpened = true;
		m_ResourcesImage.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteReward(rewardType);
		m_ResourcesText.SetTextAndWrap("0", false, Localization.IsIranStore());
		m_ResourcesCount = value;
		m_MonoBehaviour = mono;
		m_ResourcesTextCanvasGroup.alpha = 0f;
	}

	private void FadeResourceImage(float alpha)
	{
		var color = m_ResourcesImage.color;
		color.a = alpha;
		m_ResourcesImage.color = color;
	}

	private void ScaleResourceImage(Vector3 value)
	{
		m_ResourcesImage.transform.localScale = value;
	}

	public void ShowResources(int idx)
	{
		m_ResourcesGO.SetActive(true);
		ScaleResourceImage(ViewWindowMatch3Win.START_SCALE_RESOURCES_AND_BOOSTER);
		FadeResourceImage(0f);

		m_Tweener = new Tweener[2];
		m_Tweener[0] = m_ResourcesImage.transform.DOScale(1f, ViewWindowMatch3Win.TIME_UNFADE_AND_SCALE_RESOURCES_AND_BOOSTER).SetEase(Ease.OutBounce).SetDelay(ViewWindowMatch3Win.TIME_DELAY_SHOW_RESOURCES_AND_BOOSTER * idx);
		// Only the fade tween triggers the text, so the text appears after the delayed image fade
		// finishes rather than after the bouncing scale.
		m_Tweener[1] = m_ResourcesImage.DOFade(1f, ViewWindowMatch3Win.TIME_UNFADE_AND_SCALE_RESOURCES_AND_BOOSTER).SetEase(Ease.Linear).SetDelay(ViewWindowMatch3Win.TIME_DELAY_SHOW_RESOURCES_AND_BOOSTER * idx).OnComplete(() =>
		{
			ShowResourcesText();
		});
	}

	private void ShowResourcesText()
	{
		m_TweenerText = m_ResourcesTextCanvasGroup.DOFade(1f, ViewWindowMatch3Win.TIME_UNFADE_RESOURCES_TEXT).OnComplete(() =>
		 {
			 m_FillTextCorounine = m_MonoBehaviour.StartCoroutine(FillTextCoroutine());
		 });
	}

	private void StopFillTextCoroutine()
	{
		if (m_FillTextCorounine != null)
			m_MonoBehaviour.StopCoroutine(m_FillTextCorounine);

		m_FillTextCorounine = null;
	}

	/// <summary>
	/// Counts from 0 to m_ResourcesCount over TIME_COUNTER_RESOURCES seconds, updating once per
	/// frame. The int cast truncates, so with a target of 100 and progress 0.456 the text shows 45.
	/// </summary>
	private IEnumerator FillTextCoroutine()
	{
		int count = 0;
		int start = count;

		for (float timer = 0f; timer < ViewWindowMatch3Win.TIME_COUNTER_RESOURCES; timer += Time.deltaTime)
		{
			var progress = timer / ViewWindowMatch3Win.TIME_COUNTER_RESOURCES;
			count = (int)Mathf.Lerp(start, m_ResourcesCount, progress);
			m_ResourcesText.SetTextAndWrap(count.ToString(), false, Localization.IsIranStore());
			yield return null;
		}

		// The loop exits before progress reaches 1, so the exact target is written here and the
		// stored handle is then cleared.
		m_ResourcesText.SetTextAndWrap(m_ResourcesCount.ToString(), false, Localization.IsIranStore());
		StopFillTextCoroutine();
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

		m_ResourcesGO.SetActive(true);
		ScaleResourceImage(Vector3.one);
		FadeResourceImage(1f);

		// Stops a running counter and writes the final amount, so the text is left showing the
		// full target rather than a partial count.
		StopFillTextCoroutine();
		m_ResourcesTextCanvasGroup.alpha = 1f;
		m_ResourcesText.SetTextAndWrap(m_ResourcesCount.ToString(), false, Localization.IsIranStore());
	}

	public void SetFont(Font font)
	{
		m_ResourcesText.font = font;
	}
}
