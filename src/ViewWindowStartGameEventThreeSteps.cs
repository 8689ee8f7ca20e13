/*
 * Shows the start dialog for the three-steps game event. Each frame, Update refreshes the
 * countdown from GameEventManager for THREE_STEPS. It closes the dialog on its own when that event
 * stops being active. The close button, the play button and the Android back button all route to
 * CloseDialog, which pushes the view back into UnityPoolManager; only the two buttons play a click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowStartGameEventThreeSteps : WindowViewBase
{
    [Tooltip("Ссылка на кнопку играть")]
    [SerializeField]
    private Button m_ButtonPlay;

    [Tooltip("Ссылка на текстовое поле заголовка")]
    [SerializeField]
    private Text m_TextHeader;

    [Tooltip("Ссылка на текстовое поле кнопки играть")]
    [SerializeField]
    private Text m_TextButtonPlay;

    [SerializeField]
    private Text m_TextTooltip;

    [SerializeField]
    private Text m_TextTimer;

    public sealed override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        m_ButtonPlay.onClick.AddListener(Play);
    }


    public override void OnEnable()
    {
        base.OnEnable();
    }

    public sealed override void Close()
    {
        PlaySound_ButtonClick();
        CloseGameEventWindow();
    }

    private void CloseGameEventWindow()
    {
        CloseDialog();
    }

    private void Play()
    {
        PlaySound_ButtonClick();
        // Play only closes the dialog; starting the event happens nowhere in this class.
        CloseDialog();
    }

    public override void Update()
    {
        base.Update();

        // Rewritten on every frame, so the timer text stays current for as long as the window is
        // enabled.
        TextEx.SetTextAndWrap(m_TextTimer, GameEventManager.Instance.GetTimerText(GameEventType.THREE_STEPS),false,Localization.IsIranStore());

        // When GameEventManager reports the event as inactive, the dialog closes silently without
        // user input.
        if (!GameEventManager.Instance.GetGameEvent(GameEventType.THREE_STEPS).IsGameEventActive())
        {
            CloseDialog();
            return;
        }
    }

    private void CloseDialog()
    {
        // Pool key is the string name of WindowStartGameEventThreeSteps.
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventThreeSteps.ToString(), this);
    }

    public sealed override void OnAndroidBackButton()
    {
        // The back button skips the click sound.
        CloseGameEventWindow();
    }

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderEventThreeSteps(),false,Localization.IsIranStore());
        // The play button reuses the generic OK label.
        TextEx.SetTextAndWrap(m_TextButtonPlay, WrapperUILocalization.Instance.GetButtonOk(),false,Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextTooltip, WrapperUILocalization.Instance.GetLabelTooltipEventStartThreeSteps(),false,Localization.IsIranStore());

        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextButtonPlay.font = Localization.GetCurrentFont;
        m_TextTooltip.font = Localization.GetCurrentFont;
        // The timer gets its font here, but its text is written by Update.
        m_TextTimer.font = Localization.GetCurrentFont;
    }
}
