/*
 * Window for one timed reward chest, filled by Prepare with a ViewDelayedReward before it is
 * enabled. Prepare shows whichever of five chest models matches the reward type and starts a
 * coroutine that makes it jump every 2 seconds. While enabled, the window follows the reward's
 * OnTimerUpdate event to refresh the time left and unlock price, and shows locked or unlocked
 * content from the reward's IsLocked. The unlock button queues the reward's Unlock for when the
 * window deactivates, the open button opens it at once, and both, like Close, return the window to
 * the pool through OnCloseDialog.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowChestUnlock : WindowViewBase
{
    [SerializeField]
    private Button m_ButtonUnlock;
    [SerializeField]
    private Text m_TextButtonUnlock;

    [SerializeField]
    private Button m_ButtonOpen;
    [SerializeField]
    private Text m_TextButtonOpen;

    [SerializeField]
    private Text m_TextUnlockPrice;
    [SerializeField]
    private Text m_TextUnlockIn;
    [SerializeField]
    private Text m_TextTimeLeft;
    [SerializeField]
    private Text m_TextChestReady;

    [SerializeField]
    private GameObject m_LockedContent;
    [SerializeField]
    private GameObject m_UnlockedContent;

    [SerializeField]
    private GameObject m_RewardModel_S;
    [SerializeField]
    private GameObject m_RewardModel_M;
    [SerializeField]
    private GameObject m_RewardModel_L;
    [SerializeField]
    private GameObject m_RewardModel_XL;
    [SerializeField]
    private GameObject m_RewardModel_XXL;

    /// <summary>
    /// Set by Prepare; OnEnable, the timer handler and both buttons read it, so Prepare has to run
    /// before the window is enabled.
    /// </summary>
    private ViewDelayedReward m_DelayedReward;
    private ViewWindowForSelectObjectInTutorial _viewWindowForSelectObjectInTutorial;

    /// <summary>
    /// Indexed 0 to 4 in the order S, M, L, XL, XXL, matching the fixed count of 5 in
    /// JumpPeriodically.
    /// </summary>
    private Animator[] m_Animators;
    private Coroutine m_JumpCoroutine;

    public override void Start()
    {
        base.Start();
        buttonClose.onClick.AddListener(Close);
        if (m_ButtonUnlock != null)
        {
            m_ButtonUnlock.onClick.AddListener(OnButtonUnlock);
        }
        if (m_ButtonOpen != null)
        {
            m_ButtonOpen.onClick.AddListener(OnButtonOpen);
        }
    }

    private void StartTutorial()
    {
        // Shows the tutorial overlay with a rectangular mask over the chest area and ties its
        // Close to this window's deactivate event, so the overlay goes away together with this
        // window.
        _viewWindowForSelectObjectInTutorial = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial).
            GetViewWindow() as ViewWindowForSelectObjectInTutorial;
        _viewWindowForSelectObjectInTutorial.ActivateDialogPopupAndSetText(WrapperUILocalization.
             Instance.GetTutorial_OpenChest());
        _viewWindowForSelectObjectInTutorial.SetPositionMask(
            new Vector2(0, -260),
            new Vector2(1330, 550), true);
        _viewWindowForSelectObjectInTutorial.SetMaskSprite(eMaskSprite.Rectangular);

        UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial);
        OnDeactivateWindowEvent += _viewWindowForSelectObjectInTutorial.Close;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        SetRewardState(m_DelayedReward.IsLocked);
        m_DelayedReward.OnTimerUpdate += UpdateTimerValue;
        UpdateTimerValue();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        m_DelayedReward.OnTimerUpdate -= UpdateTimerValue;
    }

    public sealed override void OnAndroidBackButton()
    {
        // Back is ignored while the tutorial selection window is active, so the player cannot
        // leave during that step.
        ViewWindowControllerBase window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>
            (LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial);
        if (!window.gameObject.activeSelf)
        {
            Close();
        }
    }

    public void SetRewardState(bool IsLocked)
    {
        // The last two calls decide the result: locked content is shown when IsLocked is true and
        // unlocked content when it is false.
        m_LockedContent.SetActive(!IsLocked);
        m_UnlockedContent.SetActive(IsLocked);

        m_LockedContent.SetActive(IsLocked);
        m_UnlockedContent.SetActive(!IsLocked);
    }

    private void OnButtonUnlock()
    {
        WrapperUISound.Instance.PlaySound_ButtonClickPurchase();
        // Unlock is not called now but queued on the deactivate event, so it runs when that event
        // fires after OnCloseDialog pushes the window back.
        OnDeactivateWindowEvent += m_DelayedReward.Unlock;
        OnCloseDialog();
    }

    private void OnButtonOpen()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        // Open, unlike Unlock, runs at once, before the window is returned to the pool.
        m_DelayedReward.Open();
        OnCloseDialog();
    }

    public void UpdateTimerValue()
    {
        // Updates only while the ending time is still ahead of the local clock; after that the two
        // texts keep their last values.
        if (DateTime.Compare(m_DelayedReward.Timer.EndingTime, DateTime.Now) > 0)
        {
            m_TextTimeLeft.SetTextAndWrap(m_DelayedReward.TimeLeft, false, Localization.IsIranStore());
            m_TextUnlockPrice.SetTextAndWrap(m_DelayedReward.CurrentUnlockPrice.ToString(), false, Localization.IsIranStore());
        }
    }

    public void Prepare(ViewDelayedReward reward)
    {
        m_DelayedReward = reward;

        m_Animators = new Animator[5];
        // All models are hidden first so that at most one, chosen by the switch below, is visible;
        // a type outside the five chest cases leaves none shown.
        m_RewardModel_S.SetActive(false);
        m_RewardModel_M.SetActive(false);
        m_RewardModel_L.SetActive(false);
        m_RewardModel_XL.SetActive(false);
        m_RewardModel_XXL.SetActive(false);
        m_Animators[0] = m_RewardModel_S.GetComponent<Animator>();
        m_Animators[1] = m_RewardModel_M.GetComponent<Animator>();
        m_Animators[2] = m_RewardModel_L.GetComponent<Animator>();
        m_Animators[3] = m_RewardModel_XL.GetComponent<Animator>();
        m_Animators[4] = m_RewardModel_XXL.GetComponent<Animator>();
        // The coroutine runs on the reward manager, not on this window, so it keeps going while
        // the window is pooled; it is started here when not running and only stopped in Close.
        if (m_JumpCoroutine == null)
        {
            m_JumpCoroutine = GameManager.Instance.LocatioinManager.RewardManager.StartCoroutine(JumpPeriodically());
        }

        switch (m_DelayedReward.RewardType)
        {
            case eRewardTypeWithTime.eReward_chest_s:
                m_RewardModel_S.SetActive(true);
                break;
            case eRewardTypeWithTime.eReward_chest_m:
                m_RewardModel_M.SetActive(true);
                break;
            case eRewardTypeWithTime.eReward_chest_l:
                m_RewardModel_L.SetActive(true);
                break;
            case eRewardTypeWithTime.eReward_chest_xl:
                m_RewardModel_XL.SetActive(true);
                break;
            case eRewardTypeWithTime.eReward_chest_xxl:
                m_RewardModel_XXL.SetActive(true);
                break;
            default:
                break;
        }
    }

    private IEnumerator JumpPeriodically()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.0f);
            int chestTypesCount = 5;
            for (int k = 0; k < chestTypesCount; ++k)
            {
                // Only models active in the hierarchy get the trigger, which limits it to the one
                // Prepare showed and skips it whenever that object is inactive.
                if (m_Animators[k].gameObject.activeInHierarchy)
                {
                    m_Animators[k].SetTrigger("Jump");
                }
            }
        }
    }

    public override void Close()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        if (m_JumpCoroutine != null)
        {
            GameManager.Instance.LocatioinManager.RewardManager.StopCoroutine(m_JumpCoroutine);
            m_JumpCoroutine = null;
        }
        OnCloseDialog();
    }

    private void OnCloseDialog()
    {
        // Close, OnButtonUnlock and OnButtonOpen all end here: the reward timer's OnUpdate is set
        // back to the reward's own UpdateTimer before the window is pushed to the pool.
        m_DelayedReward.Timer.OnUpdate = m_DelayedReward.UpdateTimer;
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowChestUnlock, this.GetUnityPoolElement);
    }

    public sealed override void SetLocalizationElements()
    {
        m_TextButtonUnlock.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonUnlockNow(), false, Localization.IsIranStore());
        m_TextButtonOpen.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonOpenChest(), false, Localization.IsIranStore());
        m_TextUnlockIn.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelUnlockIn(), false, Localization.IsIranStore());
        m_TextChestReady.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelChestIsReadyToOpen(), false, Localization.IsIranStore());

        // The price and time-left texts get only a font here; their text comes from
        // UpdateTimerValue.
        m_TextButtonUnlock.font = Localization.GetCurrentFont;
        m_TextButtonOpen.font = Localization.GetCurrentFont;
        m_TextUnlockPrice.font = Localization.GetCurrentFont;
        m_TextUnlockIn.font = Localization.GetCurrentFont;
        m_TextTimeLeft.font = Localization.GetCurrentFont;
        m_TextChestReady.font = Localization.GetCurrentFont;
    }
}
