/*
 * Shows the win window for the three-steps game event and grants its prizes. On enable it loads
 * the prize list for the current event chapter, resets each prize slot and shows one marker per
 * prize. When the window's shown event fires, each prize is written to the profile and animated
 * into a slot, each starting 0.2 s after the previous one. Claim, Close and Android back all push
 * the window to the pool and snap running prize animations to their end. Once the window is
 * deactivated, the location scene loads.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

/// <summary>
/// One prize icon slot. After 0.2 s per slot index, it grows from zero to full size over 0.8 s
/// while jumping to a stored position. Cancel jumps straight to that end state.
/// </summary>
[Serializable]
public class PrizeGameEventThreeStepsCongratsWindow
{
	private static readonly float TIME_SCALE_AND_MOVE_PRIZE = 0.8f;

	private static readonly float TIME_DELAY = 0.2f;

	[SerializeField]
	private GameObject m_PrizeGO;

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
		color.a = value ? 1 : 0;
		m_PrizeBackground.color = color;
	}

	public void OpenPrize(eCollectables rewardType, int prizeCount, Transform transform, int idx)
	{
		IsOpened = true;
		m_PrizeImage.sprite = WrapperImage.GetCollectablesSprite(rewardType);
		EnableBoosterBackground(rewardType != eCollectables.hard);
		// A count of one or less shows no number.
		if (prizeCount > 1)
		{
			m_PrizeTextGO.SetActive(true);
			m_PrizeText.SetTextAndWrap(prizeCount.ToString(), false, Localization.IsIranStore());
		}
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
		// The zero-to-zero scale serves only as the delay, so slot 0 has none.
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

	public void Cancel()
	{
		KillDoTween();
		m_PrizeParticleSystem.Stop();
		m_PrizeGO.transform.position = m_FinalPrizePosition;
		m_PrizeGO.SetActive(true);
		ScalePrizeGO(Vector3.one);
	}
}

public class ViewWindowGameEventThreeStepsCongrats : WindowViewBase
{
	[SerializeField]
	private Button m_ButtonClaim;

	[SerializeField]
	private Text m_TextHeader;

	[SerializeField]
	private Text m_TextButtonClaim;

	[SerializeField]
	private GameObject[] m_PrizeTransformGO;

	[SerializeField]
	private Transform[] m_PrizeTransform;

	[SerializeField]
	private PrizeGameEventThreeStepsCongratsWindow[] m_PrizeGameEventThreeStepsCongrats;

	private List<ModelRewardGameEvent> m_PrizeList;

	public sealed override void Start()
	{
		base.Start();
		// The close button may be unset, but the claim button is used without a check.
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(Close);
		}
		m_ButtonClaim.onClick.AddListener(Claim);
	}

	private void InitPrizeTransform()
	{
		for (int i = 0; i < m_PrizeTransformGO.Length; i++)
		{
			m_PrizeTransformGO[i].SetActive(false);
		}
		for (int i = 0; i < m_PrizeList.Count; i++)
		{
			// Prizes beyond the number of markers get no marker.
			if (i < m_PrizeTransformGO.Length)
			{
				m_PrizeTransformGO[i].SetActive(true);
			}
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();		
		// A chapter of zero or below falls back to 1, while chapter 2 stays 2.
		m_PrizeList = GameEventManager.Instance.GetAllPrizeList(GameEventType.THREE_STEPS, 
			GameEventThreeStepsManager.GameEventThreeStepsChapter>0?GameEventThreeStepsManager.GameEventThreeStepsChapter:1);
		for (int i = 0; i < m_PrizeGameEventThreeStepsCongrats.Length; i++)
		{
			m_PrizeGameEventThreeStepsCongrats[i].Init();
		}
		InitPrizeTransform();
		// Subscribed on every enable; OnShowWindow unsubscribes itself, so it runs once per
		// showing.
		OnShowWindowEvent += OnShowWindow;
	}

	private void OnShowWindow()
	{
		WrapperUISound.Instance.PlaySound_WindowEventWin();
		OnShowWindowEvent -= OnShowWindow;
		for (int i = 0; i < m_PrizeList.Count; i++)
		{
			// Each prize needs a matching entry in m_PrizeTransform as its jump target.
			OpenPrize(m_PrizeList[i].name_reward, m_PrizeList[i].count_reward, m_PrizeTransform[i]);
		}
	}

	public sealed override void Close()
	{
		PlaySound_ButtonClick();
		CloseWindow();
	}

	private void CloseWindow()
	{
		CloseDialog();
		CancelShowPrize();
		// LoadLocationScene removes itself before loading, so the scene loads once per close.
		OnDeactivateWindowEvent += LoadLocationScene;
	}

	private void Claim()
	{
		PlaySound_ButtonClick();
		CloseWindow();
	}

	private void LoadLocationScene()
	{
		OnDeactivateWindowEvent -= LoadLocationScene;
		GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01);
	}

	private void CloseDialog()
	{
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsCongrats.ToString(), this);
	}

	public sealed override void OnAndroidBackButton()
	{
		// Unlike Claim and Close, the back button plays no click sound.
		CloseWindow();
	}

	private void PlaySound_ButtonClick()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
	}

	private void OpenPrize(eCollectables rewardType, int value, Transform transform)
	{
		// A prize is saved only when a free slot is found, so saving and showing happen together.
		// When there are more prizes than slots, the extra prizes are neither shown nor saved.
		for (int i = 0; i < m_PrizeGameEventThreeStepsCongrats.Length; i++)
		{
			if (!m_PrizeGameEventThreeStepsCongrats[i].IsOpened)
			{
				SavePrizeToDataBase(rewardType, value);
				m_PrizeGameEventThreeStepsCongrats[i].OpenPrize(rewardType, value, transform, i);
				break;
			}
		}
	}

	private void SavePrizeToDataBase(eCollectables rewardType, int value)
	{
		Profile.EditCountCollectables(rewardType, value);
	}

	private void CancelShowPrize()
	{
		for (int i = 0; i < m_PrizeGameEventThreeStepsCongrats.Length; i++)
		{
			if (m_PrizeGameEventThreeStepsCongrats[i].IsOpened)
			{
				m_PrizeGameEventThreeStepsCongrats[i].Cancel();
			}
		}
	}

	public sealed override void SetLocalizationElements()
	{
		m_TextHeader.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderTreasureFound(), false, Localization.IsIranStore());
		m_TextButtonClaim.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonClaim(), false, Localization.IsIranStore());
		m_TextHeader.font = Localization.GetCurrentFont;
		m_TextButtonClaim.font = Localization.GetCurrentFont;
	}
}
