/*
 * Slides a window's content in and out with DOTween. StartPush puts the content at
 * m_startTartget's world position. OnEnable then moves it to local zero and, when it arrives,
 * plays the show sound and calls ShowWindow. OnPush moves it back to the target's local position
 * and deactivates the object once that move ends.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ViewWindowMovesBase : WindowViewBase
{
    [SerializeField]
    private Transform m_startTartget;

    [SerializeField]
    protected Ease m_easeEnableWindow;

    [SerializeField]
    private Ease m_easeDisableWindow;

    [SerializeField]
    protected float m_speedEnableWindow = 5;

    [SerializeField]
    private float m_speedDisableWindow = 5;
    
    public override void OnEnable()
    {
        // SetSpeedBased makes the second argument a speed in units per second instead of a
        // duration, so the default 5 gives 500 local units per second.
        content.transform.DOLocalMove(Vector3.zero, m_speedEnableWindow * 100).SetSpeedBased().SetEase(m_easeEnableWindow)
            .OnComplete(() => 
            {
                PlaySound_ShowWindow();
                ShowWindow();
            });

        PlaySound_OpenWindow();

        // On CAFE_BAZAAR builds the localized texts are applied a second time after a 0.1 second
        // delay.
        if(ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
        {
            CheckIranText();
        }
    }

    private void CheckIranText()
    {
        StartCoroutine(ChangeIranTextCoroutine());
    }

    private IEnumerator ChangeIranTextCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        SetLocalizationElements();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void StartPush()
    {
        content.transform.position = m_startTartget.transform.position;
    }

    public override void OnPush()
    {
        if (content != null)
        {
            PlaySound_CloseWindow();

            // Uses the same ×100 speed scaling as OnEnable, with its own speed and ease fields.
            content.transform.DOLocalMove(m_startTartget.localPosition, m_speedDisableWindow * 100).SetSpeedBased().SetEase(m_easeDisableWindow)
            .OnComplete(() => 
            {
                // The object is deactivated only after the slide-out completes, so the move stays
                // visible until it ends.
                gameObject.SetActive(false);
                DeactivateWindow();
            });
        }
    }
}
