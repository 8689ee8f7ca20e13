/*
 * Runs the bonus screen where the player opens reward shells after a won level. Each
 * ViewMatch3Reward element resets to a hidden, idle state in Init and, when tapped while
 * ShellRewardManager reports attempts left, asks Match3Manager for a reward and animates its
 * sprite, count and a looping shine. The window follows Match3Manager's attempt counter: the
 * counter text tracks it, Claim and the help text swap with fades when it reaches or leaves zero,
 * and Claim appears once every shell is open. Extra attempts cost head currency priced by how many
 * shells remain; Claim or the Android back key pushes the window to the pool and sets Win on
 * deactivation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

[Serializable]
public class ViewMatch3Reward
{
	private static readonly float TIME_SCALE_REWARD = 0.6f;
	private static readonly string IDLE_ANIMATION_REWARD_NAME = "Closed";
	private static readonly float TIME_SCALE_SHINE = 0.1f;
	private static readonly float TIME_ROTATE_SHINE = 3f;

	[Tooltip("Ссылка на кнопку награды")]
	[SerializeField]
	private Button m_RewardButton = null;

	[Tooltip("Ссылка на аниматор")]
	[SerializeField]
	private Animator m_RewardAnimator = null;

	[Tooltip("Ссылка на рисунок награды")]
	[SerializeField]
	private Image m_ImageReward = null;

	[Tooltip("Ссылка на тестовое поле награды")]
	[SerializeField]
	private Text m_RewardText = null;

	/// <summary>
	/// True once OpenReward has revealed this shell; the window counts these flags to price
	/// attempts and detect that every shell is open.
	/// </summary>
	public bool IsOpenedAward { get; private set; }

	[Tooltip("Ссылка на рисунок награды")]
	[SerializeField]
	private Image m_ImageShine = null;

	[SerializeField] private GameObject m_ImageBosterBackgroundGO = null;

	/// <summary>
	/// Called from the window's OnEnable for each shell when progress is reset; the zero scales set
	/// here are what the DOScale calls in OpenReward grow from.
	/// </summary>
	public void Init()
	{
		IsOpenedAward = false;
		m_ImageReward.transform.localScale = Vector3.zero;
		m_ImageShine.transform.localScale = Vector3.zero;
		m_ImageBosterBackgroundGO.transform.localScale = Vector3.zero;
		m_ImageBosterBackgroundGO.SetActive(false);
		TextEx.SetTextAndWrap(m_RewardText, string.Empty, false, Localization.IsIranStore());
		// Starts the closed idle animation at a random normalized time between 0 and 1, so shells
		// in the same window are out of phase.
		m_RewardAnimator.Play(IDLE_ANIMATION_REWARD_NAME, 0, UnityEngine.Random.value);

		m_RewardButton.onClick.AddListener(() =>
		{
			// Taps only count while attempts remain; the tutorial manager is notified before the
			// shell opens.
			if (Match3Manager.Instance.ShellRewardManager.AttemptOpenReward > 0)
			{
				Match3TutorialManager.Instance.OpenReward();
				OpenReward();
			}
		});
	}

	private void OpenReward()
	{
		// Already opened shells ignore further calls, so a reward is requested from Match3Manager
		// at most once per Init.
		if (!IsOpenedAward)
		{
			WrapperUISound.Instance.PlaySound_ButtonRewardClick();
			WrapperUISound.Instance.PlaySound_RewardOpen();
			IsOpenedAward = true;
			RewardProperties rewardProperties = Match3Manager.Instance.OpenReward();			
			m_RewardAnimator.SetBool("Open", true);

			m_ImageReward.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteReward(rewardProperties.RewardType);
			// The booster background shows only for these booster reward types; other rewards show
			// the sprite alone.
			m_ImageBosterBackgroundGO.SetActive(rewardProperties.RewardType == eCollectables.booster_ChangeItem ||
				rewardProperties.RewardType == eCollectables.booster_Combo_L ||
				rewardProperties.RewardType == eCollectables.booster_Combo_L_XXL ||
				rewardProperties.RewardType == eCollectables.booster_Combo_M||
				rewardProperties.RewardType == eCollectables.booster_Combo_S ||
				rewardProperties.RewardType == eCollectables.booster_Combo_S_M ||
				rewardProperties.RewardType == eCollectables.booster_Combo_XL ||
				rewardProperties.RewardType == eCollectables.booster_Combo_XXL ||
				rewardProperties.RewardType == eCollectables.booster_Hummer);
			TextEx.SetTextAndWrap(m_RewardText, rewardProperties.GetRewardCount().ToString(), false, Localization.IsIranStore());
			m_ImageReward.transform.DOScale(Vector3.one, TIME_SCALE_REWARD);
			m_ImageBosterBackgroundGO.transform.DOScale(Vector3.one, TIME_SCALE_REWARD);
			m_ImageShine.transform.DOScale(Vector3.one, TIME_SCALE_SHINE).SetEase(Ease.InQuint);
			// Spins the shine to 360 degrees on z every 3 s at constant speed; SetLoops(-1)
			// repeats it until the tween is killed.
			m_ImageShine.transform.DORotate(new Vector3(m_ImageShine.transform.localRotation.x, m_ImageShine.transform.localRotation.y, 360), TIME_ROTATE_SHINE, RotateMode.Fast)
				.SetEase(Ease.Linear)
				.SetLoops(-1);
		}
	}

	/// <summary>
	/// Re-applies the open animator flag to shells already revealed; OnEnable uses it when the
	/// window returns without resetting progress.
	/// </summary>
	public void OpenShellAfterShop()
	{
		if (IsOpenedAward)
		{
			m_RewardAnimator.SetBool("Open", true);
		}
	}

	public void SetFont(Font font)
	{
		m_RewardText.font = font;
	}
}

public class ViewWindowMatch3Reward : WindowViewAdvertisement
{
	public static readonly float TIME_SHOW_TOOLTIP = 2f;
	private static readonly float TIME_HIDE_UNHIDE = 0.3f;

	[Tooltip("Ссылка на текстовое названия окна")]
	[SerializeField]
	private Text m_TextHeader = null;

	[Tooltip("Ссылка на кнопку Claim")]
	[SerializeField]
	private GameObject m_ButtonClaimGO = null;

	[Tooltip("Ссылка на текстовое поле кнопки Claim")]
	[SerializeField]
	private Text m_TextClaimButton = null;

	[SerializeField]
	private GameObject m_ButtonPurchaseRewardAttemptGO = null;

	[Tooltip("Ссылка на текст докупить попытки количество и текст")]
	[SerializeField]
	private Text m_TextButtonPurchaseAttemptCountFor = null;

	[Tooltip("Ссылка на текст докупить попвтки за количевство кристалов")]
	[SerializeField]
	private Text m_TextButtonPurchaseAttemptPrice = null;

	[SerializeField]
	private Text m_TextCurrentAttempt = null;

	/// <summary>
	/// Last attempt count received; OnAwardAttemptChange compares against it to detect the moves
	/// from zero to positive and back.
	/// </summary>
	private int m_CurrentAttempt;

	[SerializeField]
	private RectTransform m_FlyingPieceTransform = null;

	[SerializeField] private Text m_RewardHelpText = null;

	[SerializeField] private GameObject m_RewardHelpTextGO = null;

	private CanvasGroup m_ClaimButtonCanvasGroup;
	private CanvasGroup m_ButtonPurchaseRewardAttemptCanvasGroup;
	private CanvasGroup m_ButtonAdCanvasGroup;
	private CanvasGroup m_RewardHelpTextCanvasGroup;
	private Button m_ClaimButton;
	private Button m_ButtonPurchaseRewardAttempt;

	[Tooltip("Ссылка на элементы награды")]
	[SerializeField]
	private ViewMatch3Reward[] m_ViewMatch3Reward = null;

	private bool m_IsRewardedVideoShow;
	private Tweener m_InfoTweener;
	/// <summary>
	/// When true, OnEnable resets every shell and the counter; when false, it only restores opened
	/// shells and then sets itself back to true.
	/// </summary>
	private bool m_NeedResetWindowProgress = true;

	protected sealed override void PlaySound_OpenWindow()
	{
		WrapperUISound.Instance.PlaySound_WindowOpenReward();
	}

	/// <summary>
	/// Caches the canvas groups and buttons from the assigned objects; Unity runs Awake before
	/// OnEnable and Start, which use them.
	/// </summary>
	public void Awake()
	{
		m_ClaimButtonCanvasGroup = m_ButtonClaimGO.GetComponent<CanvasGroup>();
		m_ButtonPurchaseRewardAttemptCanvasGroup = m_ButtonPurchaseRewardAttemptGO.GetComponent<CanvasGroup>();
		m_ClaimButton = m_ButtonClaimGO.GetComponent<Button>();
		m_ButtonPurchaseRewardAttempt = m_ButtonPurchaseRewardAttemptGO.GetComponent<Button>();
		m_RewardHelpTextCanvasGroup = m_RewardHelpTextGO.GetComponent<CanvasGroup>();
		m_NeedResetWindowProgress = true;
		m_IsRewardedVideoShow = false;
	}

	public override void Start()
	{
        base.Start();
		if (buttonClose != null)
		{
			buttonClose.onClick.AddListener(Close);
		}

		m_ClaimButton.onClick.AddListener(ShowWinDialog);

		// Price follows the number of attempts on offer, e.g. two unopened shells give count 2 and
		// the M_Reward_Attempts_Paid price. With enough head currency the price is deducted and
		// Match3Manager is told how many attempts were bought; otherwise the window closes.
		m_ButtonPurchaseRewardAttempt.onClick.AddListener(() =>
		{
			int price = GetPurchaseAttemptPrice(GetCountPurchaseAttemptReward());

			if (Profile.GetProfileModel.head_currency_count >= price)
			{
				m_IsRewardedVideoShow = true;
				PlaySound_ButtonPurchaseClick();
				Profile.EditHeadCurrencyCount(-price);
				Match3Manager.Instance.AttemptAwardPurchased(GetCountPurchaseAttemptReward());
			}
			else
			{
				CloseDialogWithSound();
			}
		});
	}

	/// <summary>
	/// Empty, so base closing does not run; the window leaves through CloseDialog.
	/// </summary>
	public sealed override void Close()
	{
		
	}

	public sealed override void OnAndroidBackButton()
	{
		// The back key acts only while Claim is visible, matching a Claim tap without the click
		// sound.
		if (m_ClaimButton.gameObject.activeInHierarchy)
		{
			CloseDialogAndShowWin();
		}
	}
	
	private void ShowWinDialog()
	{
		PlaySound_ButtonClick();
		CloseDialogAndShowWin();
	}

	/// <summary>
	/// Stops listening to attempt changes and queues LoadWinWindow, so the Win state is set only
	/// after the pooled window deactivates.
	/// </summary>
	private void CloseDialogAndShowWin()
	{
		Match3Manager.Instance.OnAwardAttemptChangeAction -= OnAwardAttemptChange;
		OnDeactivateWindowEvent += LoadWinWindow;
		CloseDialog();
	}

	private void CloseDialogWithSound()
	{
		PlaySound_ButtonClick();
		CloseDialog();
	}

	private void CloseDialog()
	{
		UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Reward.ToString(), GetUnityPoolElement);
	}

	private void LoadWinWindow()
	{
		// One-shot: removes itself so a later deactivation does not set Win again.
		OnDeactivateWindowEvent -= LoadWinWindow;

		Match3Manager.Instance.SetGameState(State.Win);
	}

	/// <summary>
	/// One-shot on the first show after a reset; passes the flying-piece anchor to
	/// Match3Manager.HideUIFromReward.
	/// </summary>
	private void ShowDialog()
	{
		OnShowWindowEvent -= ShowDialog;
		Match3Manager.Instance.HideUIFromReward(m_FlyingPieceTransform);
	}

	public sealed override void OnEnable()
	{
		base.OnEnable();

		// Removing before adding keeps a single subscription even if the window is enabled again
		// without passing through CloseDialogAndShowWin.
		Match3Manager.Instance.OnAwardAttemptChangeAction -= OnAwardAttemptChange;
		Match3Manager.Instance.OnAwardAttemptChangeAction += OnAwardAttemptChange;

		if (m_NeedResetWindowProgress)
		{
			OnShowWindowEvent += ShowDialog;

			for (int i = 0; i < m_ViewMatch3Reward.Length; i++)
			{
				m_ViewMatch3Reward[i].Init();
			}

			// A fresh round starts with Claim and the help text hidden and the counter at 0 until
			// Match3Manager reports attempts.
			DeactivateAllButtons();
			m_CurrentAttempt = 0;
			TextEx.SetTextAndWrap(m_TextCurrentAttempt, m_CurrentAttempt.ToString(), false, Localization.IsIranStore());
		}
		else
		{
			for (int i = 0; i < m_ViewMatch3Reward.Length; i++)
			{
				m_ViewMatch3Reward[i].OpenShellAfterShop();
			}

			m_NeedResetWindowProgress = true;
		}
	}

	private void DeactivateAllButtons()
	{
		ActivateDeactivateObject(m_ButtonClaimGO, m_ClaimButtonCanvasGroup, false);
		ActivateDeactivateObject(m_RewardHelpTextGO, m_RewardHelpTextCanvasGroup, false);
	}

	/// <summary>
	/// Shows or hides an object, refreshing the purchase labels first. With IsUseDotween, showing
	/// activates the object at alpha 0 and fades to 1 over 0.3 s; hiding fades from 1 to 0 and
	/// deactivates only when the fade completes, after which callBack runs. Without it the change
	/// is immediate.
	/// </summary>
	private void ActivateDeactivateObject(GameObject go, CanvasGroup canvasGroup, bool IsNeedActivate, bool IsUseDotween = false, Action callBack = null)
	{
		UpadatePurchaseAttemptText();

		if (IsUseDotween)
		{
			if (IsNeedActivate)
			{
				go.SetActive(true);
			}

			canvasGroup.alpha = IsNeedActivate ? 0 : 1;
			canvasGroup.DOFade(IsNeedActivate ? 1 : 0, TIME_HIDE_UNHIDE).OnComplete(() =>
			{
				go.SetActive(IsNeedActivate);

				if (callBack != null)
				{
					callBack();
				}
			});
		}
		else
		{
			go.SetActive(IsNeedActivate);
			canvasGroup.alpha = IsNeedActivate ? 1 : 0;
		}
	}
	
	/// <summary>
	/// Mirrors Match3Manager's attempt count. Example: 0 to 3 plays the counter sound, fades Claim
	/// out and the help in; 3 to 2 only updates the text; 1 to 0 fades Claim back in and the help
	/// out. Once every shell is open, AllPearlOpen runs whatever the value.
	/// </summary>
	private void OnAwardAttemptChange(int value)
	{
		int oldValue = m_CurrentAttempt;
		m_CurrentAttempt = value;
		TextEx.SetTextAndWrap(m_TextCurrentAttempt, m_CurrentAttempt.ToString(), false, Localization.IsIranStore());
		UpadatePurchaseAttemptText();
		int awardCount = 0;

		for (int i = 0; i < m_ViewMatch3Reward.Length; i++)
		{
			if (m_ViewMatch3Reward[i].IsOpenedAward)
			{
				awardCount++;
			}
		}

		// With an empty shell array both counts are 0, so this branch is taken.
		if (awardCount == m_ViewMatch3Reward.Length)
		{
			AllPearlOpen();
		}
		else
		{
			if (oldValue == 0 && value > 0)
			{
				WrapperUISound.Instance.PlaySound_RewardChangeCounter();
			}

			if (oldValue == 0 && value > 0)
			{
				ActivateDeactivateObject(m_ButtonClaimGO, m_ClaimButtonCanvasGroup, false, true);
				ActivateDeactivateObject(m_RewardHelpTextGO, m_RewardHelpTextCanvasGroup, true, true);
			}
			else if (value == 0)
			{
				ActivateDeactivateObject(m_ButtonClaimGO, m_ClaimButtonCanvasGroup, true, true);
				ActivateDeactivateObject(m_RewardHelpTextGO, m_RewardHelpTextCanvasGroup, false, true);
			}
		}
	}

	/// <summary>
	/// Claim fades in while the help text is hidden at once.
	/// </summary>
	private void AllPearlOpen()
	{
		ActivateDeactivateObject(m_ButtonClaimGO, m_ClaimButtonCanvasGroup, true, true);
		ActivateDeactivateObject(m_RewardHelpTextGO, m_RewardHelpTextCanvasGroup, false);
	}

	private void UpadatePurchaseAttemptText()
	{
		int countAttempt = GetCountPurchaseAttemptReward();
		TextEx.SetTextAndWrap(m_TextButtonPurchaseAttemptCountFor, $"+{countAttempt} {WrapperUILocalization.Instance.GetButtonFor()}", false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(m_TextButtonPurchaseAttemptPrice, GetPurchaseAttemptPrice(countAttempt).ToString(), false, Localization.IsIranStore());
	}

	/// <summary>
	/// Counts 1, 2 and 3 map to the hard-currency price of the S, M and L paid-attempt purchase
	/// models; any other count, such as 0 when every shell is open, costs 0.
	/// </summary>
	private int GetPurchaseAttemptPrice(int countAttempt)
	{
		switch (countAttempt)
		{
			case 1:
				return PurchasesRequest.GetModelPurchasesByName("S_Reward_Attempts_Paid").currency_hard;				
			case 2:
				return PurchasesRequest.GetModelPurchasesByName("M_Reward_Attempts_Paid").currency_hard;
			case 3:
				return PurchasesRequest.GetModelPurchasesByName("L_Reward_Attempts_Paid").currency_hard;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Number of unopened shells, capped at
	/// ShellRewardManager.MAX_SIZE_PURCHASE_ATTEMPT_FOR_ONE_TIME; e.g. four unopened shells with a
	/// smaller cap return the cap.
	/// </summary>
	private int GetCountPurchaseAttemptReward()
	{
		int attemptValue = 0;

		for (int i = 0; i < m_ViewMatch3Reward.Length; i++)
		{
			if (!m_ViewMatch3Reward[i].IsOpenedAward)
			{
				attemptValue++;
			}
		}

		attemptValue = attemptValue > ShellRewardManager.MAX_SIZE_PURCHASE_ATTEMPT_FOR_ONE_TIME ?
			ShellRewardManager.MAX_SIZE_PURCHASE_ATTEMPT_FOR_ONE_TIME : attemptValue;

		return attemptValue;
	}
	
	private void PlaySound_ButtonClick()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
	}

	private void PlaySound_ButtonPurchaseClick()
	{
		WrapperUISound.Instance.PlaySound_ButtonClickPurchase();
	}

	/// <summary>
	/// Fonts are also passed to every shell so their reward counts follow the current language.
	/// </summary>
	public sealed override void SetLocalizationElements()
	{
		TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderM3PearlBonus(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(m_TextClaimButton, WrapperUILocalization.Instance.GetButtonClaim(), false, Localization.IsIranStore());
		TextEx.SetTextAndWrap(m_RewardHelpText, WrapperUILocalization.Instance.GetTutorial_M3_8(), false, Localization.IsIranStore());


		m_TextHeader.font = Localization.GetCurrentFont;
		m_TextClaimButton.font = Localization.GetCurrentFont;
		m_TextButtonPurchaseAttemptCountFor.font = Localization.GetCurrentFont;
		m_TextButtonPurchaseAttemptPrice.font = Localization.GetCurrentFont;
		m_TextCurrentAttempt.font = Localization.GetCurrentFont;
		m_RewardHelpText.font = Localization.GetCurrentFont;

		for (int i = 0; i < m_ViewMatch3Reward.Length; i++)
		{
			m_ViewMatch3Reward[i].SetFont(Localization.GetCurrentFont);
		}
	}

	/// <summary>
	/// Kill(false) stops the tweener without jumping to its end values; the field is cleared either
	/// way.
	/// </summary>
	private void KillTooltipTweener()
	{
		if (m_InfoTweener != null)
		{
			m_InfoTweener.Kill(false);
		}

		m_InfoTweener = null;
	}

	/// <summary>
	/// Finishes the advertisement flow through the base class's OnAdvertisementFinished.
	/// </summary>
	public void ShowRewardedAd()
	{
		OnAdvertisementFinished();
	}
}
