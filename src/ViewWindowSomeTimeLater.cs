/*
 * Shows a fade-in, fade-out transition window. On enable the CanvasGroup fades in over m_FadeTime,
 * the content scales in, and the window moves to the top of its parent. When the fade-in ends it
 * calls ShowWindow and, if autoClose is set, Close. Close waits m_Delay, fades out and pushes the
 * view back to the pool. With the default 0.5 and 0.5, an auto-closing window is fully shown at
 * 0.5 s and pooled at about 1.5 s.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewWindowSomeTimeLater : WindowViewBase
{
    [SerializeField]
    private Text m_TextSomeTimeLater;
    [SerializeField]
    private CanvasGroup m_Fader;
    [SerializeField]
    private float m_Delay = 0.5f;
    [SerializeField]
    private float m_FadeTime = 0.5f;

    public bool autoClose = true;

    // останавливаем анимацию
    public void TweenKill()
    {
        // DOKill does not complete the tweens by default, so their OnComplete callbacks, including
        // the pool push, are skipped.
        m_Fader.DOKill();
    }

    public override void OnEnable()
    {
        // The inherited state is set here directly, because base.OnEnable is not called.
        _windowState = eWindowState.openingWindow;

        m_Fader.DOFade(1, m_FadeTime).SetEase(Ease.Linear).OnComplete(() => {
            ShowWindow();
            if (autoClose)
            {
                Close();
            }
        });
        if (content != null)
        {
            // From() tweens from scaleFrom back to the content's current scale, at a speed rather
            // than over a fixed duration.
            content.transform.DOScale(scaleFrom, speed).From().SetSpeedBased().SetEase(Ease.Linear);
        }
        // childCount is one past the last index, which places this window last among its siblings,
        // so it is drawn above them.
        transform.SetSiblingIndex(transform.parent.transform.childCount);
    }

    public override void Close()
    {
        Debug.Log("Show window complete - set up hide");
        m_Fader.DOFade(0, m_FadeTime).SetDelay(m_Delay).OnComplete(() => {
            Debug.Log("Call close window");
            UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater.ToString(), this);
        });
    }


    protected sealed override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_Timer();
    }

    protected sealed override void PlaySound_CloseWindow()
    {

    }

    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextSomeTimeLater, WrapperUILocalization.Instance.GetLabelSomeTimeLater(),false,Localization.IsIranStore());

        m_TextSomeTimeLater.font = Localization.GetCurrentFont;
    }
}
