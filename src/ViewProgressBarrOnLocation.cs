/*
 * Shows the current episode's task progress as a slider and label, and reports overall location
 * progress to RequestPlanet. One live instance is exposed through Instance, set in Awake and
 * cleared in OnDestroy. UpdateProgress either jumps to the current values or tweens the slider; if
 * the episode has advanced, it then plays an episode-change animation that swaps in the new
 * episode's numbers. OnFinishAllAnimation runs once after a delay and is then cleared, and the
 * label is rebuilt when the language changes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewProgressBarrOnLocation : MonoBehaviour
{
    private static ViewProgressBarrOnLocation _instance;

    public Transform MoveIconTaskTarget;

    [SerializeField]
    private Slider _sliderProgress;

    [SerializeField]
    private Text labelProgress;

    [SerializeField]
    private DOTweenAnimation progressBarrAnimation;

    [SerializeField]
    private DOTweenAnimation iconComplatePrizeAnimation;

    /// <summary>
    /// Overall location progress as a whole percent, sent at the end of UpdateProgress.
    /// </summary>
    private int newAllProgress;

    /// <summary>
    /// Episode shown on the bar; on the animated path it stays the old episode until the slider
    /// tween completes.
    /// </summary>
    private int currentEpisode;

    /// <summary>
    /// Recreated when missing or no longer active, and killed in OnDestroy.
    /// </summary>
    private Sequence sequence; 

    /// <summary>
    /// Assignments are discarded; only Awake sets the instance.
    /// </summary>
    public static ViewProgressBarrOnLocation Instance {
        get {
            return _instance;
        }
        set {
        }
    }

    private int currentProgress;

    [SerializeField]
    private Transform targetProgressBarrPos;

    /// <summary>
    /// Rest position taken in Start; ChangeEpisode moves the bar back here at the end.
    /// </summary>
    private Vector3 startProgressBarrPos;
    private string localizedEpisodeText;
    private float episodeProgress;

    /// <summary>
    /// One-shot callback: WaitForFinishAllAnimation invokes it and then clears it, so it must be
    /// assigned again before each update that should report.
    /// </summary>
    public System.Action OnFinishAllAnimation;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        Localization.OnLanguageChage -= OnLanguageChange;
        if (sequence != null)
        {
            sequence.Kill(false);
        }

        _instance = null;
    }

    private void OnEnable() {
    }

    private void Start()
    {
        startProgressBarrPos = gameObject.transform.localPosition;
        _sliderProgress.value = 0;
        sequence = DOTween.Sequence();
        SetLocalizedEpisodeText();
        // Unsubscribed in OnDestroy.
        Localization.OnLanguageChage += OnLanguageChange;
    }

    public void UpdateProgress(bool playAnimation = true)
    {
        if (playAnimation)
        {
            int newCurrentEpisode = TaskManager.Instance.GetCurrentEpisode();
            // Counts are read for currentEpisode, the episode still on screen; the new episode's
            // counts are read only after the tween, if the episode changed.
            int completedEpisodTasks = TaskManager.Instance.GetCompletedEpisodTasks(currentEpisode);
            int countEpisodTasks = TaskManager.Instance.GetCountEpisodTasks(currentEpisode);
            // Fraction of tasks done, for example 3 of 4 gives 3 * 0.25 = 0.75.
            episodeProgress = ((float) completedEpisodTasks) * (1f / countEpisodTasks);
            if (episodeProgress <= 0f)
            {
                episodeProgress = 0f;
            }


            TextEx.SetTextAndWrap(labelProgress, GenerateLabelProgress(localizedEpisodeText, currentEpisode, episodeProgress),false, Localization.IsIranStore());

            // A new sequence is made when the last one has finished or been killed.
            if (sequence == null || !sequence.IsActive())
            {
                sequence = DOTween.Sequence();
            }

            // Tweens the slider to the fraction over 0.3 s and rebuilds the label from the
            // slider's live value each update, so the percent counts up with the bar.
            sequence.Append(DOTween.To(() => _sliderProgress.value, i => _sliderProgress.value = i, episodeProgress, 0.3f).OnUpdate(
                () =>
                {
                    TextEx.SetTextAndWrap(labelProgress, GenerateLabelProgress(localizedEpisodeText, currentEpisode, _sliderProgress.value), false, Localization.IsIranStore());
                }).OnComplete(() =>
            {
                // An advanced episode gets the change animation with the new episode's fraction
                // and a 2 s wait before the callback; otherwise the wait is 0.5 s.
                if (currentEpisode < newCurrentEpisode)
                {
                    currentEpisode = newCurrentEpisode;
                    completedEpisodTasks = TaskManager.Instance.GetCompletedEpisodTasks(currentEpisode);
                    countEpisodTasks = TaskManager.Instance.GetCountEpisodTasks(currentEpisode);
                    episodeProgress = ((float)completedEpisodTasks) * (1f / countEpisodTasks);

                    ChangeEpisode(newCurrentEpisode, episodeProgress);
                    StartCoroutine(WaitForFinishAllAnimation(2f));
                }
                else
                {
                    StartCoroutine(WaitForFinishAllAnimation(0.5f));
                }

                currentEpisode = newCurrentEpisode;
            }));
            
            WrapperUISound.Instance.PlaySound_AddChapterTimer();
        }
        else
        {
            // Hides the bar when the completed count equals the total task count, and shows it
            // otherwise.
            if (TaskManager.Instance.GetComplateModelTask == TaskManager.Instance.GetCountTask)
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
            }

            currentEpisode = TaskManager.Instance.GetCurrentEpisode();
            int completedEpisodTasks = TaskManager.Instance.GetCompletedEpisodTasks(currentEpisode);
            int countEpisodTasks = TaskManager.Instance.GetCountEpisodTasks(currentEpisode);
            episodeProgress = ((float)completedEpisodTasks) * (1f / countEpisodTasks);
            if (episodeProgress <= 0f)
            {
                episodeProgress = 0f;
            }

            // The fraction was already read for episode 0; only the displayed number becomes 1.
            if (currentEpisode == 0)
            {
                currentEpisode = 1;
            }

            TextEx.SetTextAndWrap(labelProgress, GenerateLabelProgress(localizedEpisodeText, currentEpisode, episodeProgress),false, Localization.IsIranStore());
            _sliderProgress.value = episodeProgress;
        }

        // Overall percent leaves the first task out: 5 of 11 done gives (5 - 1) / (11 - 1) = 0.4,
        // so 40; 0 done gives -0.1, which casts to -10 and is clamped to 0.
        float num = (TaskManager.Instance.GetComplateModelTask - 1) * (1f / (TaskManager.Instance.GetCountTask - 1));
        newAllProgress = (int)(num * 100f);
        if (this.newAllProgress <= 0) {
            newAllProgress = 0;
        }

        RequestPlanet.UpdateProgressByLocationId(RequestPlanet.GetModelActiveLocation.location_name, newAllProgress);
    }

    /// <summary>
    /// Plays the prize icon, then drops the bar 100 units over 0.15 s after 0.1 s and moves it to
    /// targetProgressBarrPos over 0.4 s. There it swaps in the given episode's label and slider
    /// value without tweening and hides the icon, then returns to the start position over 0.3 s and
    /// restarts progressBarrAnimation.
    /// </summary>
    private void ChangeEpisode(int episode, float progress)
    {
        iconComplatePrizeAnimation.DORestart();
        iconComplatePrizeAnimation.gameObject.SetActive(true);

        PlaySound_HUDProgressbarDisappear();
        gameObject.transform.DOLocalMove(gameObject.transform.localPosition + new Vector3(0, -100, 0), 0.15f).SetDelay(0.1f)
            .OnComplete(() =>
            {
                transform.DOLocalMove(targetProgressBarrPos.transform.localPosition, 0.4f).OnComplete(() =>
                {
                    PlaySound_HUDProgressbarAppear();

                    TextEx.SetTextAndWrap(labelProgress, GenerateLabelProgress(localizedEpisodeText, episode, progress), false, Localization.IsIranStore());
                    iconComplatePrizeAnimation.gameObject.SetActive(false);
                    this._sliderProgress.value = progress;

                    gameObject.transform.DOLocalMove(startProgressBarrPos + new Vector3(0, 0, 0), 0.3f).OnComplete(
                        () =>
                        {
                            progressBarrAnimation.DORestart();
                        });
                });
            });
    }

    /// <summary>
    /// Joins the header, episode number and truncated percent with spaces and a dash, so progress
    /// 0.756 shows as 75%.
    /// </summary>
    private string GenerateLabelProgress(string episodeText, int episodeNumber, float progress)
    {
        return episodeText + "  " + episodeNumber + "  -  " + ((int)(progress * 100)).ToString() + "%";
    }



    private IEnumerator WaitForFinishAllAnimation(float time)
    {
        yield return new WaitForSeconds(time);
        if (OnFinishAllAnimation != null)
        {
            OnFinishAllAnimation();
            OnFinishAllAnimation = null;
        }
    }

    private void PlaySound_HUDProgressbarAppear()
    {
        WrapperUISound.Instance.PlaySound_HUDProgressbarAppear();
    }

    private void PlaySound_HUDProgressbarDisappear()
    {
        WrapperUISound.Instance.PlaySound_HUDProgressbarDisappear();
    }

    private void OnDisable()
    {
        // The slider is zeroed on disable, so the next animated update tweens up from empty.
        _sliderProgress.value = 0f;
    }

    public void SetLocalizedEpisodeText()
    {
        localizedEpisodeText = WrapperUILocalization.Instance.GetHeaderEpisode();
    }

    /// <summary>
    /// Rebuilds the label from the stored episode and fraction, not the slider's mid-tween value.
    /// </summary>
    private void OnLanguageChange()
    {
        SetLocalizedEpisodeText();
        TextEx.SetTextAndWrap(labelProgress, GenerateLabelProgress(localizedEpisodeText, currentEpisode, episodeProgress), false, Localization.IsIranStore());
    }
}
