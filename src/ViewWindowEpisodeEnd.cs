/*
 * Runs the end-of-episode reward window. It fades in, reveals one reward for each call to Set in
 * the next free PrizeEpisodeEndWindow slot, and on close spawns a collectable for every reward
 * before returning itself to the pool. InitListBonus must run before the window is enabled,
 * because OnEnable sizes the prize panel from the stored list. Each slot owns its own tweens and
 * particle effect, and OnEnable resets every slot. The close button becomes usable only after the
 * last reward is revealed.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// One reward icon slot. After a delay that grows with its slot index, it pops in from zero scale
/// and jumps to a target position. Cancel jumps straight to that end state.
/// </summary>
[Serializable]
public class PrizeEpisodeEndWindow
{
	private static readonly float TIME_SCALE_AND_MOVE_PRIZE = 0.8f;

	private static readonly float TIME_DELAY = 0.2f;

	[SerializeField]
	public GameObject m_PrizeGO;

	[SerializeField]
	private Image m_PrizeBackground;

	[SerializeField]
	private Image m_PrizeImage;

	[SerializeField]
	private Text m_PrizeText;

	[SerializeField]
	private GameObject m_PrizeTextGO;

	[SerializeField]
	private ParticleSystem m_PrizeParticleSystem;

	private Tweener m_Tweener;

	private Sequence m_TweenerSequence;

	private Vector3 m_FinalPrizePosition;

	public bool IsOpened { get; private set; }

	/// <summary>
	/// Resets the slot to hidden and empty so the window's scan for an unopened slot can find it
	/// again.
	/// </summary>
	public void Init()
	{
		IsOpened = false;
		m_PrizeGO.SetActive(false);
		m_PrizeImage.sprite = null;
		EnableBoosterBackground(false);
		m_PrizeText.SetTextAndWrap(string.Empty, false, Localization.IsIranStore());
		m_PrizeTextGO.SetActive(false);
		m_PrizeGO.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
	}

	private void EnableBoosterBackground(bool value)
	{
		Color color = m_PrizeBackground.color;
		// Only alpha changes, so the tint is kept; the hard currency is shown with no background.
		color.a = value ? 1 : 0;
		m_PrizeBackground.color = color;
	}

	public void OpenPrize(eCollectables rewardType, int prizeCount, Transform transform, int idx)
	{
		IsOpened = true;
		m_PrizeImage.sprite = WrapperImage.GetCollectablesSprite(rewardType);
		EnableBoosterBackground(rewardType != eCollectables.hard);
		// A count of one or less shows no number, and the label stays as Init left it.
		if (prizeCount > 1)
		{
			m_PrizeTextGO.SetActive(true);
			m_PrizeText.SetTextAndWrap(prizeCount.ToString(), false, Localization.IsIranStore());
		}
		// Only the world position is stored, so the jump targets this snapshot rather than the
		// transform.
		m_FinalPrizePosition = transform.position;
		ShowPrize(idx);
	}

	private void ScalePrizeGO(Vector3 value)
	{
		m_PrizeGO.transform.localScale = value;
	}

	private void ShowPrize(int idx)
	{
		m_PrizeGO.SetActive(true);
		ScalePrizeGO(Vector3.zero);
		// Scaling from zero to zero only serves as a timer. Slot 0 starts at once, while slot 2
		// waits 0.2 × 2 = 0.4 s. The icon then grows to full size over 0.8 s while making one
		// jump, 5 units high, to the stored position.
		m_Tweener = m_PrizeGO.transform.DOScale(0f, TIME_DELAY * idx).OnComplete(delegate ()
		{
			KillDoTween();
			m_PrizeParticleSystem.Play();
			m_Tweener = m_PrizeGO.transform.DOScale(1f, TIME_SCALE_AND_MOVE_PRIZE).OnComplete(delegate ()
			{
				m_PrizeParticleSystem.Stop();
			});
			m_TweenerSequence = m_PrizeGO.transform.DOJump(m_FinalPrizePosition, 5f, 1, TIME_SCALE_AND_MOVE_PRIZE);
		});
	}

	private void KillDoTween()
	{
		if (m_Tweener != null)
		{
			m_Tweener.Kill();
			m_Tweener = null;
		}
		if (m_TweenerSequence != null)
		{
			m_TweenerSequence.Kill();
			m_TweenerSequence = null;
		}
	}

	/// <summary>
	/// Skips any pending delay or animation and leaves the icon visible at full size at its final
	/// position.
	/// </summary>
	public void Cancel()
	{
		KillDoTween();
		m_PrizeParticleSystem.Stop();
		m_PrizeGO.transform.position = m_FinalPrizePosition;
		m_PrizeGO.SetActive(true);
		ScalePrizeGO(Vector3.one);
	}
}

public class ViewWindowEpisodeEnd : WindowViewBase
{
	[SerializeField]
	private Text textHeaderEpisodeCompleted;

	[SerializeField]
	private Text textTapToClaimReward;

	[SerializeField]
	private CanvasGroup presentBoxShineCanvasGroup;

	[SerializeField]
	private Animator _presentAnimator;

	[SerializeField]
	private RectTransform m_PanelPrize;

	[SerializeField]
	private GameObject[] m_PrizeTransformGO;

	[SerializeField]
	private Transform[] m_PrizeTransform;

	[SerializeField]
	private PrizeEpisodeEndWindow[] m_PrizeEpisodeEndWindow;

	private List<ModelRewardEpisodeCompleted> modelRewardList;

	private int animIndex;

	public sealed override void Start()
	{
		base.Start();
		buttonClose.onClick.AddListener(Close);
	}

	public void Init()
	{
		buttonClose.interactable = false;
		buttonClose.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
		content.SetActive(false);
		InitCanvasGroup();
		cg.alpha = 0f;
		animIndex = 0;
	}

	public void InitListBonus(List<ModelRewardEpisodeCompleted> rewardList)
	{
		modelRewardList = rewardList;
	}

	/// <summary>
	/// Shows one marker per reward, so the list must be no longer than m_PrizeTransformGO. It then
	/// widens the panel to 1.05 panel heights per reward: with a height of 200 and three rewards,
	/// the width becomes 630.
	/// </summary>
	private void InitPrizeTransform()
	{
		for (int i = 0; i < m_PrizeTransformGO.Length; i++)
		{
			m_PrizeTransformGO[i].SetActive(false);
		}
		for (int i = 0; i < modelRewardList.Count; i++)
		{
			m_PrizeTransformGO[i].SetActive(true);
		}
		m_PanelPrize.sizeDelta = new Vector2(modelRewardList.Count * m_PanelPrize.sizeDelta.y * 1.05f, m_PanelPrize.sizeDelta.y);
	}

	public void Set()
	{
		// Every reward except the last restarts the present box animation and sets One to 1. The
		// last sets One to -1 and, after a 1 s delay, fades in the close button over 0.5 s before
		// making it clickable.
		if (animIndex < modelRewardList.Count - 1)
		{
			_presentAnimator.Play("PresentBoxShot", 0, 0f);
			_presentAnimator.StopPlayback();
			_presentAnimator.SetInteger("One", 1);
			OpenPrize(modelRewardList[animIndex].reward_name, modelRewardList[animIndex].count, m_PrizeTransform[animIndex]);
		}
		else
		{
			_presentAnimator.SetInteger("One", -1);
			OpenPrize(modelRewardList[animIndex].reward_name, modelRewardList[animIndex].count, m_PrizeTransform[animIndex]);
			buttonClose.gameObject.GetComponent<CanvasGroup>().DOFade(1f, 0.5f).SetDelay(1f).OnComplete(delegate
			{
				buttonClose.interactable = true;
			});
		}
		WrapperUISound.Instance.PlaySound_ChapterCompleteRewardAppear();
		animIndex++;
	}

	public override void OnEnable()
	{
		_windowState = eWindowState.openingWindow;
		InitCanvasGroup();
		cg.blocksRaycasts = true;
		cg.interactable = true;
		gameObject.transform.SetAsLastSibling();
		IsWindowShown = true;
		// The content and shine appear only when the 1.5 s fade-in ends, while the prize slots are
		// reset straight away.
		cg.DOFade(1f, 1.5f).OnComplete(delegate
		{
			presentBoxShineCanvasGroup.alpha = 0f;
			ShowWindow();
			PlaySound_WindowOpenEpisodeComplete();
			content.SetActive(true);
			presentBoxShineCanvasGroup.DOFade(1f, 0.5f);
		});
		for (int i = 0; i < m_PrizeEpisodeEndWindow.Length; i++)
		{
			m_PrizeEpisodeEndWindow[i].Init();
		}
		InitPrizeTransform();
		
	}

	public sealed override void OnAndroidBackButton()
	{
		// Back does nothing until the close button has become interactable after the last reward.
		if (buttonClose.interactable)
		{
			Close();
		}
	}

	public override void OnPush()
	{
		InitCanvasGroup();
		// After the fade-out, alpha is set back to 1 and raycasts are re-enabled, so the pooled
		// window is ready for its next use.
		pushTweener = cg.DOFade(0f, 0.5f).OnComplete(delegate ()
		{
			pushTweener = null;
			UnityPoolObjectOnPush();
			content.transform.localScale = Vector3.one;
			cg.alpha = 1f;
			DeactivateWindow();
			_windowState = eWindowState.closeWindow;
			cg.blocksRaycasts = true;
			cg.interactable = true;
		});
	}

	private void GiveRewardForEpisode()
	{
		for (int i = 0; i < modelRewardList.Count; i++)
		{
			ModelRewardEpisodeCompleted episodeCompleted = modelRewardList[i];
			// Each reward spawns a collectable at its marker with Amount 0. A marker with z scale
			// 1 gives a ScaleFactor of 1 × 2 × 850 = 1700.
			CollectableSpawnParameters parameters = new CollectableSpawnParameters
			{
				InitialOffset = Vector3.up * 0.14f,
				EndPointHeightOffset = -0.04f,
				IsUIJump = true,
				ScaleFactor = m_PrizeTransformGO[i].transform.localScale.z * 2f * 850f,
				Origin = m_PrizeTransformGO[i].transform,
				CollectableType = episodeCompleted.reward_name,
				Amount = 0
			};
			ViewLocationCollectable viewLocationCollectable = GameManager.Instance.LocatioinManager.RewardManager.CreateCollectable(parameters);
			viewLocationCollectable.Collect(false);
		}
		HideUiPrizeImage();
	}

	private void HideUiPrizeImage()
	{
		for (int i = 0; i < m_PrizeEpisodeEndWindow.Length; i++)
		{
			m_PrizeEpisodeEndWindow[i].m_PrizeGO.SetActive(false);
		}
	}

	/// <summary>
	/// The button is disabled before rewards are handed out, so neither the button nor Android back
	/// can start this again.
	/// </summary>
	public sealed override void Close()
	{
		buttonClose.interactable = false;
		GiveRewardForEpisode();
		CloseWindow();
	}

	private void CloseWindow()
	{
		CloseDialog();
	}

	private void Continue()
	{
		PlaySound_ButtonClick();
		Close();
	}

	private void CloseDialog()
	{
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowEpisodeEnd.ToString(), this);
	}

	private void PlaySound_ButtonClick()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
	}

	private void PlaySound_WindowOpenEpisodeComplete()
	{
		WrapperUISound.Instance.PlaySound_WindowOpenEpisodeComplete();
	}

	/// <summary>
	/// Takes the first free slot and passes that slot's index as its delay step, so the slots fill
	/// in order.
	/// </summary>
	private void OpenPrize(eCollectables rewardType, int value, Transform transform)
	{
		for (int i = 0; i < m_PrizeEpisodeEndWindow.Length; i++)
		{
			if (!m_PrizeEpisodeEndWindow[i].IsOpened)
			{
				m_PrizeEpisodeEndWindow[i].OpenPrize(rewardType, value, transform, i);
				break;
			}
		}
	}

	private void CancelShowPrize()
	{
		for (int i = 0; i < m_PrizeEpisodeEndWindow.Length; i++)
		{
			if (m_PrizeEpisodeEndWindow[i].IsOpened)
			{
				m_PrizeEpisodeEndWindow[i].Cancel();
			}
		}
	}

	public sealed override void SetLocalizationElements()
	{
		textHeaderEpisodeCompleted.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderQuestComplete(), false, Localization.IsIranStore());
		textTapToClaimReward.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelTapToClaim(), false, Localization.IsIranStore());
		textHeaderEpisodeCompleted.font = Localization.GetCurrentFont;
		textTapToClaimReward.font = Localization.GetCurrentFont;
	}
}
