using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One row of the exit dialog's goal list, hidden by Init and filled by Show for each condition.
/// </summary>
[Serializable]
public class ConditionMatch3ExitWindowUI
{
    /// <summary>Ссылка на игровой объект условия победы</summary>
    [Tooltip("Ссылка на игровой объект условия победы")] [SerializeField]
    private GameObject conditionGameObject;

    /// <summary>Ссылка на рисунок условия победы</summary>
    [Tooltip("Ссылка на рисунок условия победы")] [SerializeField]
    private Image imageCondition;

    /// <summary>Ссылка на текстовое поле условия победы</summary>
    [Tooltip("Ссылка на текстовое поле условия победы")] [SerializeField]
    private Text textCondition;

    /// <summary>Ссылка на текстовое поле счетчика победы</summary>
    [Tooltip("Ссылка на текстовое поле счетчика победы")] [SerializeField]
    private Text textCounterCondition;

    /// <summary>
    /// Инициализация данных
    /// </summary>
    public void Init()
    {
        conditionGameObject.SetActive(false);
    }

    /// <summary>
    /// Отображения данных условия
    /// </summary>
    /// <param name="sprite">Спрайт изображения</param>
    /// <param name="aTextCondition">Текстовое поле условиия победы</param>
    /// <param name="aTextCounterCondition">Текстовое поле счетчика условия победы</param>
    /// <param name="useDefaultColor">Использовать ли дефолтный цвет</param>
    internal void Show(Sprite sprite, string aTextCondition, string aTextCounterCondition, bool useDefaultColor)
    {
        // Init hides every row on enable, so only rows that Show reaches for a current condition
        // become visible.
        conditionGameObject.SetActive(true);
        imageCondition.sprite = sprite;
        textCondition.SetTextAndWrap(aTextCondition,false,Localization.IsIranStore());
        textCounterCondition.SetTextAndWrap(aTextCounterCondition,false,Localization.IsIranStore());

        // The flag is true when the goal is met, so met goals get white text with a blue outline
        // and unmet ones get red.
        if (useDefaultColor)
        {
            SetTextColor(UIConstant.COLOR_WHITE_TEXT);
            SetOutlineColor(UIConstant.COLOR_BLUE_OUTLINE_FOR_WHITE_TEXT);
        }
        else
        {
            SetTextColor(UIConstant.COLOR_RED_TEXT);
            SetOutlineColor(UIConstant.COLOR_RED_OUTLINE_FOR_RED_TEXT);
        }
    }

    /// <summary>
    /// Уствновка цвета обводки инфы
    /// </summary>
    /// <param name="outlineColor">Цвет обводки</param>
    private void SetOutlineColor(Color outlineColor)
    {
        // Outline is optional on the text objects; a missing one leaves the outline colour
        // unchanged.
        Outline outlineText = textCondition.GetComponent<Outline>();
        if (outlineText != null)
        {
            outlineText.effectColor = outlineColor;
        }

        Outline outlineCounter = textCounterCondition.GetComponent<Outline>();
        if (outlineCounter != null)
        {
            outlineCounter.effectColor = outlineColor;
        }
    }

    /// <summary>
    /// Установка цвета текста инфы
    /// </summary>
    /// <param name="color">Цвет</param>
    private void SetTextColor(Color color)
    {
        textCondition.color = color;
        textCounterCondition.color = color;
    }

    /// <summary>
    /// Установка шрифта локализации
    /// </summary>
    /// <param name="font">Ссылка на шрифт</param>
    public void SetFont(Font font)
    {
        textCondition.font = font;
        textCounterCondition.font = font;
    }
}

/// <summary>
/// Quit-confirmation dialog. It pauses the game while shown and, on quit, takes a life and clears
/// the three-step event progress.
/// </summary>
public class ViewWindowMatch3Exit : WindowViewBase
{
    /// <summary>Ссылка на кнопку продолжить</summary>
    [Tooltip("Ссылка на кнопку продолжить")] [SerializeField]
    private Button m_ButtonContinue;

    /// <summary>Ссылка на кнопку закончить игру</summary>
    [Tooltip("Ссылка на кнопку закончить игру")] [SerializeField]
    private Button m_ButtonQuit;

    /// <summary>Ссылка на текстовое поле уровня</summary>
    [Tooltip("Ссылка на текстовое поле уровня")] [SerializeField]
    private Text m_TextHeader;

    /// <summary>Ссылка на текстовое поле диалога выхода</summary>
    [Tooltip("Ссылка на текстовое поле диалога выхода")] [SerializeField]
    private Text m_TextLoseProgressAndLife;

    /// <summary>Ссылка на текстовое поле подтверждения выхода</summary>
    [Tooltip("Ссылка на текстовое поле подтверждения выхода")] [SerializeField]
    private Text m_TextWantToQuit;

    /// <summary>Ссылка на текстовое поле кнопки продолжить</summary>
    [Tooltip("Ссылка на текстовое поле кнопки продолжить")] [SerializeField]
    private Text m_ButtonContinueText;

    /// <summary>Ссылка на текстовое поле кнопки закончить игру</summary>
    [Tooltip("Ссылка на текстовое поле кнопки закончить игру")] [SerializeField]
    private Text m_ButtonQuitText;

    /// <summary>
    /// Shown only on levels that belong to the three-step game event.
    /// </summary>
    [SerializeField] private GameObject m_GameEventThreeStepsGO;

    /// <summary>Массив 2 условий победы</summary>
    [Tooltip("Массив 2 условий победы")] [SerializeField]
    private ConditionMatch3ExitWindowUI[] m_ConditionUI;

    /// <summary>
    /// Старт
    /// </summary>
    public sealed override void Start()
    {
        base.Start();

        // The close button is optional in the prefab, and Close here is empty, so tapping it does
        // nothing.
        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        m_ButtonContinue.onClick.AddListener(ContinueGame);
        m_ButtonQuit.onClick.AddListener(OnEndGame);
        // This is evaluated once in Start, not on every enable, so a pooled window keeps the value
        // from its first level.
        m_GameEventThreeStepsGO.SetActive(LevelDescription.Instance.IsLevelGameEventThreeStep());
    }

    /// <summary>
    /// Закрывает диалог
    /// </summary>
    public sealed override void Close()
    {
    }

    /// <summary>
    /// Продолжить игру
    /// </summary>
    private void ContinueGame()
    {
        PlaySound_ButtonClick();
        Continue();
    }

    /// <summary>
    /// Продолжить игру
    /// </summary>
    private void Continue()
    {
        // Time scale must be restored before closing, or the deactivate handlers and the board
        // would run frozen.
        PauseGame(false);
        // StartGame unsubscribes itself, so it fires on this deactivation only.
        OnDeactivateWindowEvent += StartGame;
        CloseDialog();
    }
    
    /// <summary>
    /// Закончить игру
    /// </summary>
    private void OnEndGame()
    {
        PlaySound_ButtonClick();
        // The time scale is reset before the scene change so the next scene does not start paused.
        PauseGame(false);
       
        Match3Manager.Instance.RemoveLifeFromLose();
        Match3Manager.Instance.ResetGameEventThreeStepProgress();
        // The location scene loads only when no marathon points are pending. Otherwise nothing is
        // subscribed here to change the scene.
        if (Match3Manager.GameEventMarathonPointsCount <= 0)
        {
            OnDeactivateWindowEvent += LoadLocationScene;
        }
        
        CloseDialog();
    }

    /// <summary>
    /// Закрытие диалога
    /// </summary>
    private void CloseDialog()
    {
        GameEventManager.Instance.CloseGameEventDialog();
        // Returning the window to the pool deactivates it, which raises OnDeactivateWindowEvent
        // and runs the handlers subscribed above.
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Exit.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Событие возвращение на кнопку хардварная на андроиде
    /// </summary>
    public sealed override void OnAndroidBackButton()
    {
        // The back button resumes play without the click sound, the same as Continue.
        Continue();
    }

    /// <summary>
    /// Загрузка сцены локации 
    /// </summary>
    private void LoadLocationScene()
    {
        OnDeactivateWindowEvent -= LoadLocationScene;
        Match3Manager.Instance.LoadLocationScene();
    }

    /// <summary>
    /// Старт игры
    /// </summary>
    private void StartGame()
    {
        OnDeactivateWindowEvent -= StartGame;
        Match3Manager.Instance.SetGameState(State.Playing);
    }

    /// <summary>
    /// Установка паузы
    /// </summary>
    /// <param name="value">Значения паузы</param>
    private void PauseGame(bool value)
    {
        // Pause is all-or-nothing: 0 freezes scaled time and 1 restores normal speed.
        Time.timeScale = (value == true) ? 0 : 1;
    }

    /// <summary>
    /// Отображения диалога
    /// </summary>
    private void ShowDialog()
    {
        // Removed at once so pausing happens once per show, even though OnEnable adds the handler
        // again each time.
        OnShowWindowEvent -= ShowDialog;
        PauseGame(true);
    }

    /// <summary>
    /// Событие при включение окна
    /// </summary>
    public sealed override void OnEnable()
    {
        base.OnEnable();
        GameEventManager.Instance.ShowGameEventDialog();
        OnShowWindowEvent += ShowDialog;
        m_TextHeader.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderM3LevelWithNumber(),false,Localization.IsIranStore());
        m_TextLoseProgressAndLife.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelM3LoseProgressAndLife(),false,Localization.IsIranStore());

        // Every row is hidden first, so rows left over from an earlier level do not show.
        for (int i = 0; i < m_ConditionUI.Length; i++)
        {
            m_ConditionUI[i].Init();
        }

        List<Match3VictoryCondition> serverCondition = Match3Manager.Instance.GetMatch3VictoryCondition();

        if (serverCondition != null)
        {
            // This assumes there are no more conditions than rows in m_ConditionUI, otherwise
            // indexing throws. For example, 3 conditions with 2 rows would throw.
            for (int i = 0; i < serverCondition.Count; i++)
            {
                // A goal counts as met when CurrentValue >= NeedValue. For example, 12/10 is met
                // and shown in the default colours.
                m_ConditionUI[i].Show(Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(serverCondition[i].Type),
                    WrapperUILocalization.Instance.GetLabelM3PreLoseAndExitCondition(serverCondition[i].Type, serverCondition[i].CurrentValue >= serverCondition[i].NeedValue),
                    serverCondition[i].CurrentValue + "/" + serverCondition[i].NeedValue,
                    serverCondition[i].CurrentValue >= serverCondition[i].NeedValue);
            }
        }
    }

    /// <summary>
    /// Воспроизведения звука нажатия кнопок
    /// </summary>
    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    /// <summary>
    /// Установка локализуемых данных
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        m_TextWantToQuit.SetTextAndWrap(WrapperUILocalization.Instance.GetLableWantToQuit(),false,Localization.IsIranStore());
        m_ButtonContinueText.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonContinue(),false,Localization.IsIranStore());
        m_ButtonQuitText.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonQuit(),false,Localization.IsIranStore());

        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextLoseProgressAndLife.font = Localization.GetCurrentFont;
        m_TextWantToQuit.font = Localization.GetCurrentFont;
        m_ButtonContinueText.font = Localization.GetCurrentFont;
        m_ButtonQuitText.font = Localization.GetCurrentFont;

        for (int i = 0; i < m_ConditionUI.Length; i++)
        {
            m_ConditionUI[i].SetFont(Localization.GetCurrentFont);
        }
    }
}
