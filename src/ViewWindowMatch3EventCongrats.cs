/*
 * Event-completion reward window. Init loads the prize list for the event type and phase, picks
 * the shell image for that phase, and completes the event on its last phase. On enable, every
 * prize slot is reset and one placeholder is shown per prize. When the window finishes showing,
 * each prize is credited to the profile and its slot animates toward its placeholder, staggered by
 * slot index. Closing pushes the window to the pool, snaps unfinished animations to their end, and
 * loads the location scene once the window deactivates.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One prize slot. Init clears it, OpenPrize opens it once with a sprite, a count and a target, and
/// Cancel snaps it to its final state.
/// </summary>
[System.Serializable]
public class PrizeMatch3EventCongratsWindow
{
    [SerializeField] private GameObject m_PrizeGO;
    [SerializeField] private Image m_PrizeBackground;
    [SerializeField] private Image m_PrizeImage;
    [SerializeField] private Text m_PrizeText;
    [SerializeField] private GameObject m_PrizeTextGO;
    [SerializeField] private ParticleSystem m_PrizeParticleSystem;

    /// <summary>
    /// Seconds for the scale-up and the jump. TIME_DELAY is the per-slot stagger.
    /// </summary>
    private static readonly float TIME_SCALE_AND_MOVE_PRIZE = 0.8f;
    private static readonly float TIME_DELAY = 0.2f;
    public bool IsOpened { get; private set; }
    private Tweener m_Tweener;
    private Sequence m_TweenerSequence;
    private Vector3 m_FinalPrizePosition;
    
    public void Init()
    {
        IsOpened = false;
        m_PrizeGO.SetActive(false);
        m_PrizeImage.sprite = null;
        EnableBoosterBackground(false);
        m_PrizeText.SetTextAndWrap(string.Empty, false, Localization.IsIranStore());
        m_PrizeTextGO.SetActive(false);
        // Slots start at the center of their parent before the jump moves them to a placeholder.
        m_PrizeGO.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Changes only the background alpha, 0 or 1, so the Image object stays active.
    /// </summary>
    private void EnableBoosterBackground(bool value)
    {
        var color = m_PrizeBackground.color;
        color.a = value ? 1 : 0;
        m_PrizeBackground.color = color;
    }
    
    public void OpenPrize(eCollectables rewardType, int prizeCount, Transform transform, int idx)
    {
        IsOpened = true;
        
    m_PrizeImage.sprite = Match3Manager.Instance.GamePieceInstance.GetSpriteReward(rewardType);
        // The background is shown for every reward type except hard.
        EnableBoosterBackground(rewardType != eCollectables.hard);
        
        // A count of one shows no number, and the text stays as Init cleared it.
        if (prizeCount > 1)
        {
            m_PrizeTextGO.SetActive(true);
            m_PrizeText.SetTextAndWrap(prizeCount.ToString(), false, Localization.IsIranStore());
        }

        // The placeholder's world position is both the jump target and the point Cancel snaps to.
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

        // Scaling from 0 to 0 acts as a delay of TIME_DELAY times the slot index. Slot 0 starts at
        // once; slot 2 starts after 0.4 seconds.
        m_Tweener = m_PrizeGO.transform.DOScale(0, TIME_DELAY * idx).OnComplete(() =>
            {
                // Clears the finished delay tween before the new tweens are stored.
                KillDoTween();
                m_PrizeParticleSystem.Play();
                
                m_Tweener = m_PrizeGO.transform.DOScale(1, TIME_SCALE_AND_MOVE_PRIZE).OnComplete(() =>
                    {
                        m_PrizeParticleSystem.Stop();
                    });
                
                // Jumps to the target with jump power 5 and one jump in 0.8 seconds, running
                // alongside the scale-up.
                m_TweenerSequence = m_PrizeGO.transform.DOJump(m_FinalPrizePosition, 5, 1, TIME_SCALE_AND_MOVE_PRIZE, false);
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
    /// Kills the tweens so their callbacks do not fire later, then puts the slot at its target at
    /// full scale.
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

public class ViewWindowMatch3EventCongrats : WindowViewBase
{
    [SerializeField] private Button m_ButtonContinue;
    [SerializeField] private Text m_TextHeader;
    [SerializeField] private Text m_TextReward;
    [SerializeField] private Text m_TextButtonContinue;
    [SerializeField] private Image m_KingShellImage;
    [SerializeField] private Sprite[] m_KingShellSprites; 
    [SerializeField] private GameObject[] m_PrizeTransformGO;
    [SerializeField] private Transform[] m_PrizeTransform;
    [SerializeField] private PrizeMatch3EventCongratsWindow[] m_PrizeMatch3EventCongratsWindow;
    private List<Model.ModelRewardGameEvent> m_PrizeList; 

    public sealed override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        m_ButtonContinue.onClick.AddListener(Continue);
    }
    
    	//--------------------ПУБЛИЧНЫЕ МЕТОДЫ--------------------   
    public void Init(GameEventType GameEventType, int GameEventPhase, int MaxGameEventPhase) 
    {
        // Must run before the window is enabled, because OnEnable and OnShowWindow read this list.
        m_PrizeList = GameEventManager.Instance.GetAllPrizeList(GameEventType, GameEventPhase);
        // Phases are 1-based, so phase 1 uses sprite 0.
        m_KingShellImage.sprite = m_KingShellSprites[GameEventPhase - 1];
        
        if (GameEventPhase == MaxGameEventPhase) 
        {
            GameEventManager.Instance.CompleteGameEvent(GameEventType);
        }
    }

    /// <summary>
    /// Показать столько трансформ призов, сколько ввели в LocationFinalScreen (призы)
    /// </summary>
    private void InitPrizeTransform()
    {
        for (var i = 0; i < m_PrizeTransformGO.Length; i++)
        {
            m_PrizeTransformGO[i].SetActive(false);
        }

        // Assumes there are no more prizes than placeholders. The same index picks the target
        // transform in OnShowWindow.
        for (var i = 0; i < m_PrizeList.Count; i++)
        {
            m_PrizeTransformGO[i].SetActive(true);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        for (var i = 0; i < m_PrizeMatch3EventCongratsWindow.Length; i++)
        {
            m_PrizeMatch3EventCongratsWindow[i].Init();
        }

        InitPrizeTransform();
        // Added on each enable and removed inside OnShowWindow, so the prizes open once per
        // showing.
        OnShowWindowEvent += OnShowWindow;
    }

    private void OnShowWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowEventWin();
        OnShowWindowEvent -= OnShowWindow;

        for (var i = 0; i < m_PrizeList.Count; i++)
        {
            // Prizes fill slots in list order, and each slot's index sets its stagger delay.
            OpenPrize(m_PrizeList[i].name_reward, m_PrizeList[i].count_reward, m_PrizeTransform[i]);    
        }
    }

    //--------------------ПУБЛИЧНЫЕ МЕТОДЫ--------------------   
    
    public sealed override void Close()
    {
        PlaySound_ButtonClick();
        CloseWindow();
    }

    private void CloseWindow()
    {
        CloseDialog();
        CancelShowPrize();
        // The scene load waits for the window's deactivate event. The handler removes itself, so
        // it runs once.
        OnDeactivateWindowEvent += LoadLocationScene;
    }
    
    private void Continue()
    {
        PlaySound_ButtonClick();
        CloseWindow();
    }

    private void LoadLocationScene()
    {
        OnDeactivateWindowEvent -= LoadLocationScene;
        Match3Manager.Instance.LoadLocationScene();
    }
    
    private void CloseDialog()
    {
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3EventCongrats.ToString(), GetUnityPoolElement);
    }
    
    public sealed override void OnAndroidBackButton()
    {
        // The back button closes the same way as Continue, but without the click sound.
        CloseWindow();
    }

    //--------------------ПРИВАТНЫЕ МЕТОДЫ--------------------

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }
    

    private void OpenPrize(eCollectables rewardType, int value, Transform transform)
    {
        // Credits the profile only when a free slot is found. A prize beyond the slot count is
        // neither shown nor saved.
        for (var i = 0; i < m_PrizeMatch3EventCongratsWindow.Length; i++)
        {
            if (!m_PrizeMatch3EventCongratsWindow[i].IsOpened)
            {
                SavePrizeToDataBase(rewardType, value);
                m_PrizeMatch3EventCongratsWindow[i].OpenPrize(rewardType, value, transform, i);
                break;
            }
        }
    }

    private void SavePrizeToDataBase(eCollectables rewardType, int value)
    {
        // Добавляем в базу данных забранные игроком призы (хард или софт)
        Profile.EditCountCollectables(rewardType, value);
    }

    private void CancelShowPrize()
    {
        // Only opened slots are snapped to their end state; unopened ones stay hidden.
        for (var i = 0; i < m_PrizeMatch3EventCongratsWindow.Length; i++)
        {
            if (m_PrizeMatch3EventCongratsWindow[i].IsOpened)
            {
                m_PrizeMatch3EventCongratsWindow[i].Cancel();
            }
        }
    }

    //--------------------ЛОКАЛИЗАЦИЯ--------------------

    public sealed override void SetLocalizationElements()
    {
        // Sets each label's localized text, then switches all three labels to the current language
        // font.
        m_TextHeader.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderCongrats(), false, Localization.IsIranStore());
        m_TextButtonContinue.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonContinue(), false, Localization.IsIranStore());
        m_TextReward.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelEventRewardKingShells(), false, Localization.IsIranStore());
        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextButtonContinue.font = Localization.GetCurrentFont;
        m_TextReward.font = Localization.GetCurrentFont;
    }
}
