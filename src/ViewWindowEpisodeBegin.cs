/*
 * Self-closing new-episode banner. On enable it shows itself, plays its sound and fades a shine
 * layer in over 0.5 s, then restarts the two image animations; after a 3.5 s delay it fades the
 * shine out over 0.5 s and closes, about 4.5 s in all. Closing pushes it back to the pool, where
 * OnPush resets it for the next show.
 */
using DG.Tweening;
using UnityEngine;

public class ViewWindowEpisodeBegin : WindowViewBase
{
    [SerializeField]
    private CanvasGroup shineCanvasGroup;

    [SerializeField]
    DOTweenAnimation newEpisodeImageEmergenceDOTAnimation;
    [SerializeField]
    DOTweenAnimation newEpisodeImageHideDOTAnimation;

    public sealed override void Start()
    {
        base.Start();
    }

    public void Init()
    {
        content.SetActive(true);
        InitCanvasGroup();
        cg.alpha = 1f;
        shineCanvasGroup.alpha = 0f;
    }

    /// <summary>
    /// Does not call base.OnEnable; it sets the state, canvas flags, sibling order and shown flag
    /// itself.
    /// </summary>
    public override void OnEnable()
    {
        _windowState = eWindowState.openingWindow;
        InitCanvasGroup();
        cg.blocksRaycasts = true;
        cg.interactable = true;

        gameObject.transform.SetAsLastSibling();
        IsWindowShown = true;
        ShowWindow();

        PlaySound_WindowOpenEpisodeNew();

        // Emergence image ( new episode )
        shineCanvasGroup.alpha = 0.0f;
        shineCanvasGroup.DOFade(1.0f, 0.5f).OnComplete(() =>
        {
            shineCanvasGroup.DOFade(0.0f, 0.5f).SetDelay(3.5f).OnComplete(() =>
            {
                Close();
            });
            newEpisodeImageEmergenceDOTAnimation.DORestart(false);
            newEpisodeImageHideDOTAnimation.DORestart(false);
        });
    }

    private void PlaySound_WindowOpenEpisodeNew()
    {
        WrapperUISound.Instance.PlaySound_WindowOpenEpisodeNew();
    }

    public override void OnPush()
    {
        InitCanvasGroup();
        pushTweener = null;
        UnityPoolObjectOnPush();
        content.transform.localScale = Vector3.one;
        cg.alpha = 1.0f;
        // Fires the deactivate callbacks during the pool push and resets the state to closed, with
        // alpha and scale set back for the next show.
        DeactivateWindow();
        _windowState = eWindowState.closeWindow;
        cg.blocksRaycasts = true;
        cg.interactable = true;
    }

    public sealed override void Close()
    {
        CloseWindow();
    }

    private void CloseWindow()
    {
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowEpisodeBegin.ToString(), this.GetUnityPoolElement);
    }

    public sealed override void SetLocalizationElements()
    {
    }
}
