/*
 * Shows a pooled dialog for the failed three-steps game event. Each time it is enabled it saves
 * false through GameEventThreeStepsManager.SaveIsNeedShowDialogGameEventThreeStepsFail. The close
 * button, the continue button and the Android back button all end in CloseDialog, which pushes
 * this view back into UnityPoolManager. Close and Continue play a click sound first; the back
 * button does not.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowGameEventThreeStepsFail : WindowViewBase
{
    [Tooltip("Ссылка на кнопку играть")]
    [SerializeField]
    private Button m_ButtonContinue;

    [Tooltip("Ссылка на текстовое поле заголовка")]
    [SerializeField]
    private Text m_TextHeader;

    [Tooltip("Ссылка на текстовое поле кнопки играть")]
    [SerializeField]
    private Text m_TextButtonContinue;

    [SerializeField]
    private Text m_TextTooltip;

    public sealed override void Start()
	{
        base.Start();

        // buttonClose is inherited and may be unassigned in the prefab, so its listener is added
        // only when it exists.
        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        m_ButtonContinue.onClick.AddListener(Continue);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // OnEnable runs again whenever the pooled view is reused, so the stored flag is reset on
        // every showing, not just the first.
        GameEventThreeStepsManager.SaveIsNeedShowDialogGameEventThreeStepsFail(false);
    }

    public sealed override void Close()
    {
        PlaySound_ButtonClick();
        // CloseGameEventWindow only forwards to CloseDialog, so Close and the back button share
        // one pooling path.
        CloseGameEventWindow();
    }

    private void CloseGameEventWindow()
    {        
        CloseDialog();
    }

    private void Continue()
    {
        PlaySound_ButtonClick();
        CloseDialog();
    }

    private void CloseDialog()
    {
        // The pool key is the string name of the enum value, not the enum itself.
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail.ToString(), this);
    }

    public sealed override void OnAndroidBackButton()
    {
        // No click sound on this path, unlike Close and Continue.
        CloseGameEventWindow();
    }

    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    protected sealed override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowEventKittenIncomplete();
    }

    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderEventIsComplete(),false,Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextButtonContinue, WrapperUILocalization.Instance.GetButtonContinue(),false,Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextTooltip, WrapperUILocalization.Instance.GetLabelTooltipEventThreeStepsFail(),false,Localization.IsIranStore());

        // Fonts are set after the texts, so all three fields use the current localization font.
        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextButtonContinue.font = Localization.GetCurrentFont;
        m_TextTooltip.font = Localization.GetCurrentFont;
    }
}
