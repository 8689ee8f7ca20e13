using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows translated subtitles over a video, timed from the moment TryShowVideoSubtitles is called;
/// the subtitles run only in the ITS_RALLEZA_VERSION build.
/// </summary>
public class ViewVideoSubtitle : MonoBehaviour
{
    [SerializeField] private int m_VideoSubtitileLoaderIndex;
    [SerializeField] private Text m_TextSubtitle;
    [SerializeField] private CanvasGroup m_TextSubtitleCanvasGroup;

    private static readonly float TIME_DEALY_BEETWEEN_TEXT = 0.3f;
    private static readonly float TIME_FADE_TEXT = 0.3f;
    private static readonly float TIME_UNFADE_TEXT = 0.5f;
    private List<VideoSubtitlesData> m_VideoSubtitlesData;
    private float m_StartTime;
    private int m_VideoSubtitleIndex;
    private Coroutine m_ShowVideoSubtitlesCoroutine;
    private Tweener m_Tweener;

    private void Awake()
    {
        m_VideoSubtitlesData = VideoSubtitlesDescription.Instance.GetSubtitlesData(m_VideoSubtitileLoaderIndex);
        m_TextSubtitleCanvasGroup.alpha = 0f;
        m_VideoSubtitleIndex = 0;

        m_TextSubtitle.font = Localization.GetCurrentFont;
    }

    public void TryShowVideoSubtitles()
    {
        if (!ViewLogoCompany.ITS_RALLEZA_VERSION)
        {
            return;
        }

        // A run that is already in progress is not started a second time; call Stop first to
        // restart.
        if (m_ShowVideoSubtitlesCoroutine != null)
        {
            return;
        }

        m_ShowVideoSubtitlesCoroutine = StartCoroutine(ShowVideoSubtitlesCoroutine());
    }

    public void Stop()
    {
        if (m_ShowVideoSubtitlesCoroutine != null)
        {
            StopCoroutine(m_ShowVideoSubtitlesCoroutine);
        }

        m_ShowVideoSubtitlesCoroutine = null;

        StopTweeener();

        m_Tweener = m_TextSubtitleCanvasGroup.DOFade(0f, TIME_FADE_TEXT);
    }

    private IEnumerator ShowVideoSubtitlesCoroutine()
    {
        m_StartTime = Time.time;
        m_VideoSubtitleIndex = 0;

        // Each entry's time is a delay counted from m_StartTime, not the gap from the previous
        // entry.
        float timeDelay = GetTimeSubtitleDelay();

        // A negative delay means the list is used up and the loop ends; an empty list ends it
        // before anything is shown.
        while (timeDelay >= 0f)
        {
            if (Time.time - m_StartTime >= timeDelay)
            {
                // The index is raised before the text is read, so GetTextVideoSubtitle reads entry
                // index - 1.
                m_VideoSubtitleIndex += 1;
                timeDelay = GetTimeSubtitleDelay();

                ShowVideoSubtitles();
            }

            yield return null;
        }

        m_ShowVideoSubtitlesCoroutine = null;
    }

    /// <summary>
    /// The old text fades out for 0.3 s, the new text is set, and after a 0.3 s pause it fades in
    /// for 0.5 s.
    /// </summary>
    private void ShowVideoSubtitles()
    {
        StopTweeener();

        m_Tweener = m_TextSubtitleCanvasGroup.DOFade(0f, TIME_FADE_TEXT).OnComplete(() =>
        {
            SetText(GetTextVideoSubtitle());

            UnfadeVideoSubtitle();
        });
    }

    private void UnfadeVideoSubtitle()
    {
        StopTweeener();

        m_Tweener = m_TextSubtitleCanvasGroup.DOFade(1f, TIME_UNFADE_TEXT).SetDelay(TIME_DEALY_BEETWEEN_TEXT);
    }

    private void StopTweeener()
    {
        if (m_Tweener != null)
        {
            m_Tweener.Kill();
        }

        m_Tweener = null;
    }

    private float GetTimeSubtitleDelay()
    {
        //При окончании видеоролика мы набираем m_VideoSubtitleIndex до тех пор пока это значение не будет больше количесвта элементов в массиве m_VideoSubtitlesData.
        //В случае данного условия мы отдаем m_VideoSubtitlesData[m_VideoSubtitleIndex]  заведомо  не существующему (и/или) не верному элементу массива.
        //В результа чего у нас слетает вся логика.
        //Поэтому в случае если m_VideoSubtitleIndex больше количества элементов моссива возвращаем -1.
        if (m_VideoSubtitleIndex < m_VideoSubtitlesData.Count)
        {
            // The fade-out and pause are subtracted so the text becomes visible at the entry's
            // time; for example a time of 2.0 starts the change at 1.4 s, and values below 0.6 are
            // clamped to 0.
            float time = m_VideoSubtitlesData[m_VideoSubtitleIndex].time - TIME_FADE_TEXT - TIME_DEALY_BEETWEEN_TEXT;
            return time > 0f ? time : 0f;
        }
        else
        {
            return -1f;
        }
    }

    private string GetTextVideoSubtitle()
    {
        // The bound is Count + 1 because the index is one ahead of the entry being shown.
        return m_VideoSubtitleIndex < (m_VideoSubtitlesData.Count + 1) ? Localization.GetLocalizationStrign(m_VideoSubtitlesData[m_VideoSubtitleIndex - 1].key) : string.Empty;
    }

    private void SetText(string text)
    {
        TextEx.SetTextAndWrap(m_TextSubtitle, text, isShouldWrapForIran: Localization.IsIranStore());
    }
}
