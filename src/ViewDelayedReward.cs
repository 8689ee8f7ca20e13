/*
 * Drives a pooled world chest that holds a timed reward and shows a countdown until it can be
 * opened. Initialize computes the opening time from the model's start timestamp plus its wait
 * seconds, decides whether the chest is locked, plays the drop, idle or jump animation, and
 * creates a Timer that ticks UpdateTimer and finishes in ExpiredTimer. A tap opens the
 * chest-unlock window, which can call Unlock to spend head currency or Open. Open defers itself
 * until the drop has landed, then Collect spawns the prizes one by one, shrinks the chest,
 * despawns it and notifies RewardManager. OnLocationHide cuts a running collection or shrink
 * short, and Initialize resets those per-run fields because the object goes back to SimplePool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ViewDelayedReward : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Member names double as Animator trigger names through ToString, so they must match the
    /// triggers in the controller.
    /// </summary>
    public enum eRewardAnimationState
    {
        Idle,
        Drop,
        Jump
    }

    /// <summary>
    /// Pause in seconds between two consecutive collectables spawned by Collect.
    /// </summary>
    private static readonly float TIME_DELAY_BETTWEN_SHOW_REWARD = 0.2f;
    public delegate void TimerUpdateHandler();
    /// <summary>
    /// Raised on each timer tick, after the countdown label has been rewritten.
    /// </summary>
    public event TimerUpdateHandler OnTimerUpdate;
    

    public Timer Timer
    {
        get
        {
            return m_Timer;
        }
    }

    public eRewardTypeWithTime RewardType
    {
        get
        {
            return m_ModelReward.modelRewardWithTime.DelayedRewardType;
        }
    }

    /// <summary>
    /// Shows only the two largest units: with days left it gives days and hours, under a day hours
    /// and minutes, otherwise minutes and seconds; e.g. 2h 30m 10s becomes "2" + hour label + " 30"
    /// + minute label, since {2} and {3} put each label after its value.
    /// </summary>
    public string TimeLeft
    {
        get
        {
            string timeLeft = string.Empty;
            if (this.Timer.TimeLeft.Days > 0)
            {
                timeLeft = string.Format("{0}{2} {1}{3}", this.Timer.TimeLeft.Days, this.Timer.TimeLeft.Hours, WrapperUILocalization.Instance.GetLabelTimerDay(), WrapperUILocalization.Instance.GetLabelTimerHour());
            }
            else if (this.Timer.TimeLeft.Hours > 0)
            {
                timeLeft = string.Format("{0}{2} {1}{3}", this.Timer.TimeLeft.Hours, this.Timer.TimeLeft.Minutes, WrapperUILocalization.Instance.GetLabelTimerHour(), WrapperUILocalization.Instance.GetLabelTimerMinute());
            }
            else
            {
                timeLeft = string.Format("{0}{2} {1}{3}", this.Timer.TimeLeft.Minutes, this.Timer.TimeLeft.Seconds, WrapperUILocalization.Instance.GetLabelTimerMinute(), WrapperUILocalization.Instance.GetLabelTimerSecond());
            }
            return timeLeft;
        }
    }

    /// <summary>
    /// The cast truncates the remaining time to whole seconds before pricing, e.g. 90.7 s is priced
    /// as 90 s.
    /// </summary>
    public int CurrentUnlockPrice
    {
        get
        {
            return m_UnlockRate.GetPriceForSeconds((int)this.Timer.TimeLeft.TotalSeconds);
        }
    }

    [SerializeField]
    private DataRewardWithTime m_ModelReward;

    [SerializeField]
    private Text m_TimerText;

    [SerializeField]
    private Text m_TextReady;

    [SerializeField]
    private GameObject m_TimerLocked;

    [SerializeField]
    private GameObject m_TimerUnlocked;

    [SerializeField]
    private ParticleSystem m_OpenParticles;

    /// <summary>
    /// Awake fills this field and the next two from child components, and Initialize and Collect
    /// use them without null checks.
    /// </summary>
    private Animator m_Animator;
    private Collider m_Collider;
    private Timer m_Timer;
    private System.Action m_OnExpired;
    private bool m_IsLocked;
    /// <summary>
    /// Moment the chest becomes openable, written only by SetEndTime.
    /// </summary>
    private DateTime m_OpenTime;
    private ModelCurrencyRate m_UnlockRate = new ModelCurrencyRate();
    private ViewEventFadeUIDuringAction m_TimerLabelFadeHandler;
    private Coroutine m_JumpingCoroutine;
    /// <summary>
    /// Cleared in Initialize and read when the shrink tween completes.
    /// </summary>
    private bool wasStartedTutorial;
    public bool IsLocked
    {
        get { return m_IsLocked; }
        set { m_IsLocked = value; }
    }

    public DataRewardWithTime ModelReward
    {
        get
        {
            return m_ModelReward;
        }
    }

    void Awake()
    {
        m_Animator = gameObject.GetComponentInChildren<Animator>();
        m_Collider = gameObject.GetComponentInChildren<Collider>();
        m_TimerLabelFadeHandler = gameObject.GetComponentInChildren<ViewEventFadeUIDuringAction>();
        m_TextReady.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelReady(), false, Localization.IsIranStore());
        m_TextReady.font = Localization.GetCurrentFont;
        m_TimerText.font = Localization.GetCurrentFont;
    }

    /// <summary>
    /// A disable caused by an inactive parent hands the object back to the pool. SimplePool.Despawn's
    /// own deactivation leaves activeSelf false here, so it does not despawn twice.
    /// </summary>
    void OnDisable()
    {
        if (gameObject.activeSelf)
            SimplePool.Despawn(this.gameObject);
    }

    /// <summary>
    /// Must run after each spawn, and Awake must have cached the Animator and Collider by then.
    /// </summary>
    public void Initialize(DataRewardWithTime rewardModel, ViewDelayedReward.eRewardAnimationState initialAnimationState)
    {
        m_UnlockRate = new ModelCurrencyRate();
        wasStartedTutorial = false;
        disappearingChestTwenner = null;
        startedCollect = false;
        rewardInChestList = null;
        // Collect shrinks the chest to zero before despawning, so a reused instance needs its
        // scale back.
        transform.localScale = Vector3.one;
        m_Collider.enabled = true;
        // Collect fades the unlocked label to zero, so both labels fade back in here.
        m_TimerUnlocked.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
        m_TimerLocked.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
        m_OpenParticles.Stop();
        m_ModelReward = rewardModel;
        openWhenLanded = false;
        // Must follow the assignment to m_ModelReward, because SetEndTime reads WaitTimeSeconds
        // from that field.
        SetEndTime(rewardModel);
        m_IsLocked = (DateTime.Compare(m_OpenTime, DateTime.Now) > 0);
        // Only a locked chest that drops waits for its landing before it can open.
        landed = !m_IsLocked || initialAnimationState != eRewardAnimationState.Drop;
        
        if (m_IsLocked)
        {
            m_Animator.SetTrigger(initialAnimationState.ToString());
            if (initialAnimationState == eRewardAnimationState.Drop)
            {
                // Both labels stay hidden during the drop, and Landing shows the right one
                // afterwards.
                m_TimerLocked.SetActive(false);
                m_TimerUnlocked.SetActive(false);

                StartCoroutine(Landing());
                SoundWrapperWorld.Instance.PlaySound_RewardDelayedAppear();
            }
            else
            {
                SetTimerLabel();
                if (_viewWindowForSelectObjectInTutorial != null)
                {
                    _viewWindowForSelectObjectInTutorial.GetArrow.SetActive(true);
                }
            }
        }
        else
        {
            // The handle is kept so Open can stop the idle jumping.
            m_JumpingCoroutine = StartCoroutine(JumpTimeToTime());
            SetTimerLabel();
            if (_viewWindowForSelectObjectInTutorial != null)
            {
                _viewWindowForSelectObjectInTutorial.GetArrow.SetActive(true);
            }
        }

        // A timer is always created, but InitializeTimer starts it only for a locked chest.
        InitializeTimer(m_OpenTime);
    }

    private bool openWhenLanded = false;
    private bool landed = false;

    private void PlayTutorial()
    {
        MoveCamera.m_moveCamera.MoveCameraStartPosition();
        _viewWindowForSelectObjectInTutorial = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial).GetViewWindow() as ViewWindowForSelectObjectInTutorial;

        var gameCameraResolution = GameManager.Instance.LocatioinManager.GetCanvas.gameObject.GetComponent<CanvasScaler>().referenceResolution;
        var vec = new Vector3(
            Camera.main.WorldToScreenPoint(gameObject.transform.position).x / Camera.main.pixelWidth,
            Camera.main.WorldToScreenPoint(gameObject.transform.position).y / Camera.main.pixelHeight,
            0) - new Vector3(0.5f, 0.5f, 0);
        var gameCameraPositionOffset = new Vector3(vec.x * gameCameraResolution.x, vec.y * gameCameraResolution.y, 0);
        _viewWindowForSelectObjectInTutorial.SetPositionMask(gameCameraPositionOffset + new Vector3(0, 100, 0), new Vector2(750, 750), true);
                          
        UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial);
        _viewWindowForSelectObjectInTutorial.Initialize();

        _viewWindowForSelectObjectInTutorial.GetArrow.SetActive(false);

        _viewWindowForSelectObjectInTutorial.GetArrow.transform.localPosition += new Vector3(0, 100, 0);
        _viewWindowForSelectObjectInTutorial.ActivateDialogPopupAndSetText(WrapperUILocalization.Instance.GetTutorial_YouGetChest());

    }

    /// <summary>
    /// Loops until Open stops it, re-triggering the jump every 3 to 8 seconds at random.
    /// </summary>
    private System.Collections.IEnumerator JumpTimeToTime()
    {
        while (true)
        {
            m_Animator.SetTrigger(eRewardAnimationState.Jump.ToString());
            SoundWrapperWorld.Instance.PlaySound_RewardDelayedIdle();

            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 8f));
        }
    }

    /// <summary>
    /// Exactly one of the two labels is visible, chosen by m_IsLocked.
    /// </summary>
    private void SetTimerLabel()
    {
        m_TimerLocked.SetActive(m_IsLocked);
        m_TimerUnlocked.SetActive(!m_IsLocked);
        m_TimerLabelFadeHandler.ShowLabel();
    }

    private System.Collections.IEnumerator Landing()
    {
        // The trigger may not have switched the state to Drop yet when this starts, so it first
        // waits to enter Drop; without this the next wait could pass at once.
        yield return new WaitWhile(() => !m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Drop"));
        yield return new WaitWhile(() => m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Drop"));

        SetTimerLabel();
        landed = true;

        // Replays an Open that was requested while the chest was still falling.
        if (openWhenLanded)
            Open();
    }

    /// <summary>
    /// Opening time is the start plus the wait, e.g. a start of 12:00:00 with WaitTimeSeconds 3600
    /// gives 13:00:00; if parsing fails the start becomes now, so the full wait runs from this
    /// moment.
    /// </summary>
    private void SetEndTime(DataRewardWithTime rewardModel)
    {
        DateTime startTime;
        if (DateTime.TryParse(rewardModel.modelRewardWithTime.StartDateTimer, out startTime))
            startTime = DateTime.Parse(rewardModel.modelRewardWithTime.StartDateTimer);
        else
        {
            Debug.LogError("Can not parse time - Newly created chest timer");
            startTime = DateTime.Now;
        }
        TimeSpan secondsLeft = TimeSpan.FromSeconds(m_ModelReward.WaitTimeSeconds);
        m_OpenTime = startTime.Add(secondsLeft);
    }

    private void InitializeTimer(DateTime endTime)
    {
        m_Timer = new Timer();
        // ExpiredTimer and UpdateTimer are passed in as callbacks, so the Timer drives the label
        // and the unlock.
        m_Timer.SetTimer(endTime, ExpiredTimer, UpdateTimer, false);
        if (m_IsLocked)
            m_Timer.Start(this);
    }

    /// <summary>
    /// Before landing it only records the request, and Landing calls Open again once the drop
    /// animation ends.
    /// </summary>
    public void Open()
    {
        if (landed)
        {
            if (m_JumpingCoroutine != null)
            {
                StopCoroutine(m_JumpingCoroutine);
            }
            GameManager.Instance.LocatioinManager.RewardManager.ZoomToDelayedReward();
            SoundWrapperWorld.Instance.PlaySound_RewardDelayedOpen();
            m_OpenParticles.Play();

            // Prizes are initialized before the list is taken from the model.
            m_ModelReward.InitializePrizes();

            // The list is consumed from the front by Collect, so it holds only prizes not yet
            // spawned.
            rewardInChestList = m_ModelReward.GetListRewardInChest();
            collectCorotine = StartCoroutine(Collect());
        }
        else
        {
            openWhenLanded = true;
        }
    }

    /// <summary>
    /// Does nothing when the player cannot pay; otherwise it deducts the current price, zeroes the
    /// timer, runs the expiry path and opens at once.
    /// </summary>
    public void Unlock()
    {
        if (Profile.GetProfileModel.head_currency_count >= CurrentUnlockPrice)
        {
            Profile.EditHeadCurrencyCount(-CurrentUnlockPrice);
            this.Timer.EndingTime = DateTime.Now;
            this.Timer.TimeLeft = TimeSpan.FromSeconds(0);
            ExpiredTimer();
            Open();
        }
    }

    /// <summary>
    /// Same price check as Unlock, without spending anything.
    /// </summary>
    public bool EnoughHeadCurrency()
    {
        if (Profile.GetProfileModel.head_currency_count >= CurrentUnlockPrice)
        {
            return true;
        }
        return false;
    }

    Coroutine collectCorotine = null;
    bool startedCollect = false;

    private List<RewardInChest> rewardInChestList = null;
    /// <summary>
    /// The collider is disabled so taps stop during collection, and the two-second wait gives the
    /// open animation time to play. Each pass spawns the first prize and removes it, so three
    /// prizes take about 0.6 s of spawning. OnLocationHide can then hand over exactly the prizes
    /// that remain.
    /// </summary>
    public IEnumerator Collect()
    {
        startedCollect = true;

        gameObject.GetComponent<Collider>().enabled = false;
        m_TimerUnlocked.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
        m_Animator.SetTrigger("Open");

        yield return new WaitForSeconds(2);

        while (rewardInChestList.Count > 0)
        {
            CollectableSpawnParameters spawnParameters = new CollectableSpawnParameters()
            {
                InitialOffset = Vector3.up * 0.14f,
                EndPointHeightOffset = -0.04f,
                IsUIJump = false,
                ScaleFactor = 0.5f,
                Origin = GameManager.Instance.LocatioinManager.RewardManager.DelayedRewardOrigin,
                CollectableType = rewardInChestList[0].GetPrizeType(),
                Amount = rewardInChestList[0].GetPrizeCount()
            };

            GameManager.Instance.LocatioinManager.RewardManager.CreateCollectable(spawnParameters);
            rewardInChestList.RemoveAt(0);
            
            yield return new WaitForSeconds(TIME_DELAY_BETTWEN_SHOW_REWARD);
        }

        // The tween is kept in a field so OnLocationHide can kill it; its completion despawns the
        // chest and reports the removal to RewardManager.
        disappearingChestTwenner = transform.DOScale(0, 0.3f).OnComplete(() =>
            {
                disappearingChestTwenner = null;

                if (m_OpenParticles != null) m_OpenParticles.Stop();

                if(gameObject != null)
                    SimplePool.Despawn(gameObject);

                if (GameManager.Instance.LocatioinManager != null && GameManager.Instance.LocatioinManager.RewardManager != null)
                    GameManager.Instance.LocatioinManager.RewardManager.RemovedReward(m_ModelReward);

                if(wasStartedTutorial)
                    ViewUIButtons.Instance.SetUIButtonState(ViewUIButtons.UIButtonStateControlMark.delayedReward, true);
            });

        // Cleared once the loop has ended, so OnLocationHide treats the collection as finished and
        // only looks at the tween.
        collectCorotine = null;
    }

    /// <summary>
    /// Handles two cases: if collection is still running, the remaining prizes are granted
    /// immediately; if only the shrink is running, it is killed without completing. Since
    /// OnComplete does not run then, its particle stop, despawn and removal are done here directly.
    /// </summary>
    public void OnLocationHide()
    {
        if (collectCorotine != null)
        {
            StopCoroutine(collectCorotine);
            collectCorotine = null;

            if (rewardInChestList != null)
            {
                GameManager.Instance.LocatioinManager.RewardManager.CollectAllRewardInChestImmediate(rewardInChestList);
                rewardInChestList.Clear();
            }

            GameManager.Instance.LocatioinManager.RewardManager.RemovedRewardImmediate(m_ModelReward);
        }

        if (disappearingChestTwenner != null)
        {
            disappearingChestTwenner.Kill(false);
            disappearingChestTwenner = null;

            m_OpenParticles.Stop();
            SimplePool.Despawn(gameObject);
            GameManager.Instance.LocatioinManager.RewardManager.RemovedRewardImmediate(m_ModelReward);
        }
    }

    private Tweener disappearingChestTwenner = null;
    /// <summary>
    /// The timer's string argument is not used; the text comes from TimeLeft.
    /// </summary>
    public void UpdateTimer(string timerValue)
    {
        m_TimerText.SetTextAndWrap(TimeLeft, false, Localization.IsIranStore());
        if (OnTimerUpdate != null)
            OnTimerUpdate();
    }

    /// <summary>
    /// Runs when the timer ends and also directly from Unlock, pushing the new unlocked state to
    /// the unlock window and swapping the labels.
    /// </summary>
    public void ExpiredTimer()
    {
        IsLocked = false;
        m_Animator.SetTrigger("Jump");
        ViewWindowChestUnlock window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowChestUnlock).GetViewWindow() as ViewWindowChestUnlock;
        window.SetRewardState(IsLocked);
        m_TimerLocked.SetActive(false);
        m_TimerUnlocked.SetActive(true);
    }

    /// <summary>
    /// If a tap comes before any timer exists, the end time and timer are built first, so the
    /// window always gets a timer to read.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        ViewWindowChestUnlock window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowChestUnlock).GetViewWindow() as ViewWindowChestUnlock;
        if (window != null)
        {
            if (m_Timer == null)
            {
                SetEndTime(m_ModelReward);
                InitializeTimer(m_OpenTime);
            }
            window.Prepare(this);
            UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowChestUnlock);
        }
        else
            Debug.LogError("Can not find window ViewUnlockDelayedRewardWindow in pool!");

    }

    private ViewWindowForSelectObjectInTutorial _viewWindowForSelectObjectInTutorial;
}
