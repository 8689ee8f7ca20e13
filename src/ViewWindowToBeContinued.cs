/*
 * Shows an information window for when content runs out. A caller picks one of three Init methods
 * to fill the header and body before showing it. SetLocalizationElements only sets the OK button
 * label. The OK button, the close button and the Android back button all push the view back into
 * the pool without a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowToBeContinued : WindowViewBase
{
    [SerializeField]
    private Text textHeader;
    [SerializeField]
    private Text textInfo1;
    [SerializeField]
    private Button buttonOk;
    [SerializeField]
    private Text textButtonOk;

    public sealed override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        // The OK button does exactly what the close button does.
        buttonOk.onClick.AddListener(Close);
    }

    public sealed override void OnAndroidBackButton()
    {
        Close();
    }

    public void InitLastLevel()
    {
        TextEx.SetTextAndWrap(textHeader, WrapperUILocalization.Instance.GetHeaderCongrats(),false,Localization.IsIranStore());
        // Two localized strings are joined with a newline, so the body shows them on separate
        // lines: end-of-levels first, then wait-for-levels.
        string text = WrapperUILocalization.Instance.GetLabelPCEndLevels() + "\n" + WrapperUILocalization.Instance.GetLabelPCWaitLevels();
        TextEx.SetTextAndWrap(textInfo1, text,false,Localization.IsIranStore());
        // Each Init sets the header and body fonts itself, since SetLocalizationElements touches
        // only the button.
        textHeader.font = Localization.GetCurrentFont;
        textInfo1.font = Localization.GetCurrentFont;
    }

    public void InitLastLocation()
    {
        TextEx.SetTextAndWrap(textHeader, WrapperUILocalization.Instance.GetHeaderCongrats(),false,Localization.IsIranStore());
        // This is the same layout as InitLastLevel, with the texts about ending tasks and waiting
        // for adventures.
        string text = WrapperUILocalization.Instance.GetLabelPCEndTasks() + "\n" + WrapperUILocalization.Instance.GetLabelPCWaitAdventures();
        TextEx.SetTextAndWrap(textInfo1, text,false,Localization.IsIranStore());
        textHeader.font = Localization.GetCurrentFont;
        textInfo1.font = Localization.GetCurrentFont;
    }

    public void InitComingSoonLocation()
    {
        TextEx.SetTextAndWrap(textHeader, WrapperUILocalization.Instance.GetLabelComingSoon(),false,Localization.IsIranStore());
        // Only one line here; the header uses the coming-soon label instead of congratulations.
        string text = WrapperUILocalization.Instance.GetLabelPCWaitAdventures();
        TextEx.SetTextAndWrap(textInfo1, text,false,Localization.IsIranStore());
        textHeader.font = Localization.GetCurrentFont;
        textInfo1.font = Localization.GetCurrentFont;
    }

    public sealed override void Close()
    {
        CloseWindow();
    }

    private void CloseWindow()
    {
        // Pool key is the string name of WindowToBeContinued.
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString(), this);
    }

    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(textButtonOk, WrapperUILocalization.Instance.GetButtonOk(),false,Localization.IsIranStore());
        // The button text and font are set together here; the header and body are left to the Init
        // methods.
        textButtonOk.font = Localization.GetCurrentFont;
    }
}
