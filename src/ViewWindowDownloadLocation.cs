/*
 * Window that offers to download a location. A caller sets the info text and the
 * OnPressButtonDownload callback, and a press disables the button, runs the callback and closes
 * the window. Closing clears the callback and pushes the window to the common-window pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowDownloadLocation : WindowViewBase
{
    [SerializeField]
    private Text textInfo;

    [SerializeField]
    private Button buttonDownload;

    [SerializeField]
    private Text textButtonDownload;

    public System.Action OnPressButtonDownload;

    public void SetTextInfo(string text)
    {
        textInfo.SetTextAndWrap(text, false, Localization.IsIranStore());
    }

    public override void OnEnable()
    {
        base.OnEnable();
        buttonDownload.interactable = true;
    }

    public override void Start()
    {
        base.Start();
        buttonClose.onClick.AddListener(Close);
        buttonDownload.onClick.AddListener(OnButtonDownload);
    }

    public override void Close()
    {
        OnPressButtonDownload = null;
        // The deactivate handler hides the close button and restores the default info text, so the
        // next opening starts with the default text and no close button.
        OnDeactivateWindowEvent += delegate ()
        {
            buttonClose.gameObject.SetActive(false);
            textInfo.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelDownloadLocation(), false, Localization.IsIranStore());
        };
        UnityPoolManager.Instance.Push(LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation, this);
    }

    public void OnButtonDownload()
    {
        // Disabled before the callback runs so a second tap cannot fire it again; OnEnable turns
        // it back on.
        buttonDownload.interactable = false;
        if(OnPressButtonDownload != null)
        {
            OnPressButtonDownload.Invoke();
        }
        Close();
    }

    protected override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowOpen();
    }

    protected override void PlaySound_CloseWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowClose();
    }

    public sealed override void SetLocalizationElements()
    {
        textInfo.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelDownloadLocation(), false, Localization.IsIranStore());
        textButtonDownload.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonDownload(), false, Localization.IsIranStore());

        textInfo.font = Localization.GetCurrentFont;
        textButtonDownload.font = Localization.GetCurrentFont;
    }
}
