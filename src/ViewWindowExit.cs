/*
 * Shows a quit confirmation. The quit button ends the application, while the continue button and
 * Android back both return the window to the pool through Close.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class ViewWindowExit : WindowViewBase
{
    #region SerializeFields

    [SerializeField]
    private Button m_ButtonQuit;

    [SerializeField]
    private Button m_ButtonContinue;

    [SerializeField]
    private Text m_TextHeader;

    [SerializeField]
    private Text m_TextWantToQuit;

    [SerializeField]
    private Text m_TextButtonQuit;

    [SerializeField]
    private Text m_TextButtonContinue;

    #endregion SerializeFields

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void Start()
    {
        base.Start();
        // Start runs once per component, so these listeners are attached once for the window's
        // life, not on each enable.
        m_ButtonQuit.onClick.AddListener(OnButtonQuit);
        m_ButtonContinue.onClick.AddListener(Close);
    }

    public sealed override void OnAndroidBackButton()
    {
        Close();
    }

    private void OnButtonQuit()
    {
        Application.Quit();
    }

    public override void Close()
    {
        // Closing only hands the window back to the pool; no state is reset here.
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowExit, this);
    }

    /// <summary>
    /// Every label takes its text and the current font from localization each time this is called.
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        m_TextHeader.SetTextAndWrap(WrapperUILocalization.Instance.GetHeaderExit(), false, Localization.IsIranStore());
        m_TextWantToQuit.SetTextAndWrap(WrapperUILocalization.Instance.GetLableWantToQuit(), false, Localization.IsIranStore());
        m_TextButtonQuit.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonQuit(), false, Localization.IsIranStore());
        m_TextButtonContinue.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonContinue(), false, Localization.IsIranStore());
        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextWantToQuit.font = Localization.GetCurrentFont;
        m_TextButtonQuit.font = Localization.GetCurrentFont;
        m_TextButtonContinue.font = Localization.GetCurrentFont;
    }
}
