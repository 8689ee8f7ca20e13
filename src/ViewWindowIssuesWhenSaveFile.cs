/*
 * Shows a retry dialog when saving a file fails. A caller assigns OnClickButtonRetry after the
 * window is enabled, because OnEnable clears it. Tapping retry pushes the window back into the
 * pool and then runs the callback at most once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowIssuesWhenSaveFile : WindowViewBase
{
    [SerializeField] Text textInfo;
    [SerializeField] Button buttonRetry;
    [SerializeField] Text textButtonRetry;

    public Action OnClickButtonRetry;

    public override void OnEnable()
    {
        base.OnEnable();

        // The pooled view keeps field values between showings, so a callback left from an earlier
        // showing is dropped here.
        OnClickButtonRetry = null;
    }

    public override void Start()
    {
        base.Start();

        buttonRetry.onClick.AddListener(OnButtonRetry);
    }

    public override void Close()
    {
        // Close plays no sound, and both sound overrides below are empty, so this window opens and
        // closes silently.
        UnityPoolManager.Instance.Push(LoadWindowManager.eLoadCommonWindow.WindowIssuesWhenSaveFile, this);
    }

    public void OnButtonRetry()
    {
        // The window is pushed back before the callback runs, so the callback sees it already
        // closed.
        Close();
        Action callback = OnClickButtonRetry;
        if (callback != null)
        {
            // Cleared before the call so a second tap does not repeat the retry.
            OnClickButtonRetry = null;
            callback();
        }
    }

    protected override void PlaySound_OpenWindow()
    {

    }

    protected override void PlaySound_CloseWindow()
    {

    }
    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(textInfo, WrapperUILocalization.Instance.GetLabelDiskFull(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(textButtonRetry, WrapperUILocalization.Instance.GetButtonRetry(), false, Localization.IsIranStore());

        textInfo.font = Localization.GetCurrentFont;
        textButtonRetry.font = Localization.GetCurrentFont;
    }
}
