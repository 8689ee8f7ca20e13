using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

#region ViewWindowMatch3Win
/// <summary>
/// Окно победы в уровне матч-3
/// </summary>
public class ViewWindowMatch3Win : WindowViewBase
{
    // Duration animation (scale, fade) resources and boosters image in GDD
    public static readonly float TIME_UNFADE_AND_SCALE_RESOURCES_AND_BOOSTER = 0.2f;
    // Time count resources and booster icon
    public static readonly float TIME_COUNTER_RESOURCES = 0.15f;
    // Duration unfade resources and boosters text in GDD
    public static readonly float TIME_UNFADE_RESOURCES_TEXT = 0.1f;
    // Time delay before show resources and booster icon
    public static readonly float TIME_DELAY_SHOW_RESOURCES_AND_BOOSTER = 0.3f;
    // Duration scale-size for resources and booster image in GDD when start show.
    public static readonly Vector3 START_SCALE_RESOURCES_AND_BOOSTER = new Vector3(2.5f, 2.5f, 2.5f);

    // Coefficient of time for victory animation, in the tomefactor approach
    static readonly float TIME_KOEF_VICTORY_ANIMATION = 0.3f;
    // Time to count the number of points
    static readonly float TIME_CONTER_ENERGY = 1f;

    // Duration unfade and scale victory header in GDD
    static readonly float TIME_UNFADE_AND_SCALE_VICTORY_HEADER = 0.3f;
    // Duration scale-size for victory header image in GDD when start show
    static readonly Vector3 START_SCALE_VICTORY_HEADER = new Vector3(1.5f, 1.5f, 1.5f);

    // Duration unfade and scale energy image in GDD
    static readonly float TIME_UNFADE_AND_SCALE_ENERGY_IMAGE_HEADER = 0.3f;
    // Duration scale-size for energy image in GDD when start show
    static readonly Vector3 START_SCALE_ENERGY_IMAGE_HEADER = new Vector3(1.5f, 1.5f, 1.5f);
    // Duration unfade energy counter in GDD
    static readonly float TIME_UNFADE_ENERGY_TEXT = 0.1f;

    [Tooltip("Ссылка на анимацию букв победы")]
    [SerializeField] private VictoryAnimation[] m_VictoryAnimation;                       // Victory letter animation array
    [Tooltip("Ссылка на рисунок хидера")]
    [SerializeField] private Image m_Header;                                              // Header image
    [Tooltip("Ссылка на рисунок партикловую систему")]
    [SerializeField] private ParticleSystem m_ParticleSystem;                             // Particle system
    [Tooltip("Ссылка на кнопку Continue")]
    [SerializeField] private Button m_ButtonContinue;                                     // Button continue
    [Tooltip("Ссылка на текстовое поле номера уровня")]
    [SerializeField] private Text m_TextLevelNumber;                                      // Text level number
    [Tooltip("Ссылка на рисункок энергии")]
    [SerializeField] private Image m_EnergyImage;                                         // Energy image
    [Tooltip("Ссылка на канвас груп счетчика энергии энергии")]
    [SerializeField] private CanvasGroup m_EnergyCountCanvasGroup;                        // Energy count CanvasGroup
    [Tooltip("Ссылка на текстовое поле энергии")]
    [SerializeField] private Text m_TextEnergy;                                           // Text energy
    [Tooltip("Ссылка на текстовое поле счетчика энергии")]
    [SerializeField] private Text m_TextEnergyCount;                                      // Text energy counter
    [Tooltip("Ссылка на текстовое поле ресурса")]
    [SerializeField] private Text m_TextResources;                                        // Text resources
    [Tooltip("Ссылка на текстовое поле кнопки Continue")]
    [SerializeField] private Text m_TextContinueButton;                                   // Text continue button
    [Tooltip("Ссылка на игровой объект панели ресурсов")]
    [SerializeField] private GameObject m_PanelResources;                                 // Game object Panel Resources
    [Tooltip("Ссылка на игровой объект панели бустеров")]
    [SerializeField] private GameObject m_PanelBooster;                                   // Game object Panel Booster
    [Tooltip("Ссылки на объекты ресурсов")]
    [SerializeField] private ResourcesMatch3WinWindow[] m_ResourcesMatch3WinWindow;       // Array of objects match3 win resources
    [Tooltip("Ссылки на объекты бустеров")]
    [SerializeField] private BoosterMatch3WinWindow[] m_BoosterMatch3WinWindow;           // Array of objects match3 win booster

    /// <summary>
    /// Set once in Awake to 0 or 1, and used by every letter-animation call after that.
    /// </summary>
    private int m_VictoryAnimationIndex;                // Index victory animation in array

    /// <summary>
    /// Reset to zero in OnEnable, then built from the base energy reward plus every soft reward.
    /// The counter animates up to this total.
    /// </summary>
    private int m_EnergyCount;                          // Count energy
    /// <summary>
    /// Holds ShowEnergyImageCoroutine at first and FillEnergyCoroutine later; stopping it works for
    /// either.
    /// </summary>
    private Coroutine m_EnergyCoroutine;                // Energy coroutine
    /// <summary>
    /// Started only when the congrats window is due; it closes this window by itself once the intro
    /// animations are over.
    /// </summary>
    private Coroutine m_GameEventWindowCoroutine;       // Coroutine to show window GameEventCongrats

    private Tweener[] m_TweenerImageEnergy;             // Tweener for apparition of the energy image
    private Tweener m_TweenerEnergyText;                // Tweener for apparition of the energy counter
    private Tweener[] m_TweenerHeader;                  // Tweener for animation scale-size and unfade header

    private GameEventType m_GameEventType;              // Game event type
    private int m_GameEventPhase;                       // GameEvent phase value
    private int m_GameEventMaxPhase;                    // GameEvent maximum phase for current game event
    /// <summary>
    /// Recomputed on each enable by CheckGameEventComplete. Read on close to choose between the
    /// congrats window and the location scene.
    /// </summary>
    private bool m_NeedShowGameEventCongratsWindow;     // Necessity show window GameEventCongrats
    private float m_DelayBeforeShowEventGameCongrats;   // Delay before show window GameEventCongrats

    #region Game flow
    /// <summary>
    /// Подготовить компоненты перед/For Awake
    /// </summary>
    private void Awake()
    {
        // One store platform gets the second letter animation and every other platform gets the
        // first. The array therefore needs at least two entries. Only the chosen entry stays
        // active, so every later call must use m_VictoryAnimationIndex.
        if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
        {
            m_VictoryAnimationIndex = 1;
            m_VictoryAnimation[0].gameObject.SetActive(false);
            m_VictoryAnimation[1].gameObject.SetActive(true);
        }
        else
        {
            m_VictoryAnimation[0].gameObject.SetActive(true);
            m_VictoryAnimation[1].gameObject.SetActive(false);
            m_VictoryAnimationIndex = 0;
        }
    }

    /// <summary>
    /// Подготовить компоненты перед/For Start
    /// </summary>
    public sealed override void Start()
    {
        base.Start();
        // Подключаем собитие
        if (buttonClose != null)
        {
            // The close button is optional. When present it takes the same path as Continue, click
            // sound included.
            buttonClose.onClick.AddListener(Close);
        }
        m_ButtonContinue.onClick.AddListener(GoToLocationOrShowGameEventCongratsWindow);
    }

    public sealed override void Close()
    {
        // Closing always goes through the continue flow, so it ends in either the location scene
        // or the event window, never a plain hide.
        GoToLocationOrShowGameEventCongratsWindow();
    }

    /// <summary>
    /// Действие на кнопку назад для Android
    /// </summary>
    public sealed override void OnAndroidBackButton()
    {
        // Unlike Continue, the back button plays no click sound.
        CloseDialogAndLoadLocationOrShowGameEventCongratsWindow();
    }

    /// <summary>
    /// Перейти на окаётку или показать окно GameEventCongrats
    /// </summary>
    private void GoToLocationOrShowGameEventCongratsWindow()
    {
        PlaySound_ButtonClick();
        CloseDialogAndLoadLocationOrShowGameEventCongratsWindow();
    }

    /// <summary>
    /// Закрыть диалоговое окно и перейти на локацию или показать окно GameEventCongrats
    /// </summary>
    private void CloseDialogAndLoadLocationOrShowGameEventCongratsWindow()
    {
        // Subscribe before CloseDialog so the handler is in place when the deactivate event fires.
        // The handler removes itself, so each close leads to one load.
        OnDeactivateWindowEvent += LoadLocationSceneOrShowGameEventCongrats;
        CloseDialog();
    }

    /// <summary>
    /// Закрыть диалоговое окно
    /// </summary>
    private void CloseDialog()
    {
        // Stop every tween and coroutine before the window goes back to the pool, so no callback
        // fires later on the pooled object.
        StopPlayVictoryAnimation();
        StopTweenerEnergy();
        StopEnergyCounterCoroutine();
        StopShowResourcesAndBoosters();
        // Остановить корутину ожидания если она работает
        if (m_GameEventWindowCoroutine != null)
        {
            StopCoroutine(m_GameEventWindowCoroutine);
        }
        // Cleared even when nothing was running, so a later close never stops a stale handle.
        m_GameEventWindowCoroutine = null;
        // Закрыть окно GameEvet
        GameEventManager.Instance.CloseGameEventDialog();
        // Положить не пул
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Win.ToString(), GetUnityPoolElement);
    }

    /// <summary>
    /// Остановить анимацию победы
    /// </summary>
    private void StopPlayVictoryAnimation()
    {
        // Остановим анимацию заголовка
        if (m_TweenerHeader != null)
        {
            // Still null if the window closes before OnShowWindow has created the header tweens.
            for (int i = 0; i < m_TweenerHeader.Length; i++)
            {
                m_TweenerHeader[i].Kill();
                m_TweenerHeader[i] = null;
            }
            m_TweenerHeader = null;
        }
        // Snap the header to its end state, opaque and at unit scale, so a close cut short leaves
        // no half-animated header. OnEnable fades it out again.
        FadeHeader(1.0f);
        m_Header.transform.localScale = Vector3.one;
        // Остановить анимацию букв 
        m_VictoryAnimation[m_VictoryAnimationIndex].Cancel();
        // Остановим анимацию партиклов 
        m_ParticleSystem.Stop();
        // Остановить звук партиклов победы
        WrapperUISound.Instance.StopPlayLoopSound_VictoryFireworks();
    }

    /// <summary>
    /// Загрузить локацию или показать окно GameEventCongrats
    /// </summary>
    private void LoadLocationSceneOrShowGameEventCongrats()
    {
        // Unsubscribe first so this runs only once per close, even though the window object is
        // reused.
        OnDeactivateWindowEvent -= LoadLocationSceneOrShowGameEventCongrats;

        // The flag was fixed in OnEnable. The event window opens only after this window has
        // deactivated.
        if (m_NeedShowGameEventCongratsWindow)
        {
            ShowWindowGameEventCongrats();
        }
        else
        {
            Match3Manager.Instance.LoadLocationScene();
        }
    }

    /// <summary>
    /// Показать окно GameEventCongrats
    /// </summary>
    private void ShowWindowGameEventCongrats()
    {
        // Only KING_SHELLS has its own congrats window; any other type falls back to the location
        // scene.
        switch (m_GameEventType)
        {
            case GameEventType.KING_SHELLS:
                ViewWindowMatch3EventCongrats viewWindowMatch3EventCongrats = (UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
                    LoadWindowManager.eWindowNameInMatch3.WindowMatch3EventCongrats)).GetViewWindow() as ViewWindowMatch3EventCongrats;
                // Init runs before Pop so the pooled window already has the event type and phases
                // when it appears.
                viewWindowMatch3EventCongrats.Init(m_GameEventType, m_GameEventPhase, m_GameEventMaxPhase);
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3EventCongrats.ToString());
                break;

            default:
                Match3Manager.Instance.LoadLocationScene();
                break;
        }
    }

    /// <summary>
    /// Играть звук открытия диалогового окна
    /// </summary>
    protected sealed override void PlaySound_OpenWindow()
    {
        WrapperUISound.Instance.PlaySound_WindowOpenWin();
    }

    /// <summary>
    /// Подготовить диалоговое окно перед показом
    /// </summary>
    public sealed override void OnEnable()
    {
        // The steps below reset every field, because the window comes back from the pool still
        // holding values from its last showing.
        base.OnEnable();
        // Показать панель GameEvent
        GameEventManager.Instance.ShowGameEventDialog();
        // Сбросить задержку перед показом окна GameEventCongrats
        m_DelayBeforeShowEventGameCongrats = 0;
        // Спрячем заголовок
        FadeHeader(0);
        m_VictoryAnimation[m_VictoryAnimationIndex].Init();
        // Reset before the base energy and the soft rewards are added. For example, a base of 10
        // plus soft rewards of 5 and 3 makes the counter run up to 18.
        m_EnergyCount = 0;
        TextEx.SetTextAndWrap(m_TextEnergyCount, "0", false, Localization.IsIranStore());
        // Спрячем все не открытые призы 
        for (int i = 0; i < m_ResourcesMatch3WinWindow.Length; i++)
        {
            // Slots must be cleared before OpenReward, which fills the first slot whose IsOpened
            // is false.
            m_ResourcesMatch3WinWindow[i].Init();
        }
        for (int i = 0; i < m_BoosterMatch3WinWindow.Length; i++)
        {
            m_BoosterMatch3WinWindow[i].Init();
        }
        // Panels stay hidden until OpenResources, OpenBooster or OpenPathTarget turns one on, so a
        // panel with no prize never shows.
        m_PanelResources.SetActive(false);
        m_PanelBooster.SetActive(false);
        // Спрячем энергию
        m_EnergyImage.transform.localScale = Vector3.zero;
        FadeEnergyText(0);
        // The base energy is added on every win, before any soft rewards.
        UpdateEnergyCount(ShellRewardManager.REWARD_ENERGY_COUNT);
        // Покажем текст заголовка
        TextEx.SetTextAndWrap(m_TextLevelNumber, WrapperUILocalization.Instance.GetHeaderM3LevelWithNumber(), false, Localization.IsIranStore());
        // Покажем полученые призы
        if (Match3Manager.Instance.ShellRewardManager != null)
        {
            // When ShellRewardManager is null, only the base energy is shown.
            List<RewardProperties> rewardProperties = Match3Manager.Instance.ShellRewardManager.GetOpenedReward();
            for (int i = 0; i < rewardProperties.Count; i++)
            {
                OpenReward(rewardProperties[i].RewardType, rewardProperties[i].GetRewardCount());
            }
        }
        // Проверить награду за путь до цели
        CheckPathTargetReward();
        // Animations wait for the base class show event. OnShowWindow unsubscribes itself, so they
        // start once per showing.
        OnShowWindowEvent += OnShowWindow;
        // Проверить завершение игрового ивента
        CheckGameEventComplete();
    }

    /// <summary>
    /// Проверить завершение игрового ивента
    /// </summary>
    private void CheckGameEventComplete()
    {
        // Only the KING_SHELLS event is checked; the phase values it returns are kept for the
        // congrats window.
        m_GameEventType = GameEventType.KING_SHELLS;
        m_NeedShowGameEventCongratsWindow = false;
        if (GameEventManager.Instance.IsGameEventConditionComplete(m_GameEventType, out m_GameEventPhase, out m_GameEventMaxPhase))
        {
            // A level for which IsLevelGameEventThreeStep is true never sets the flag here, even
            // when the condition is complete.
            if (!LevelDescription.Instance.IsLevelGameEventThreeStep())
            {
                m_NeedShowGameEventCongratsWindow = true;
            }
        }
    }
    
    /// <summary>
    /// Coroutine закрытия диалогового окна и загрузки локации or показа окна GameEventCongrats
    /// </summary>
    /// <param name="time">Время</param>
    /// <returns></returns>
    System.Collections.IEnumerator ShowGameEventWindowCoroutine(float time)
    {
        // Started from OnShowWindow with the total intro time, so the window closes itself after
        // the animations.
        yield return new WaitForSeconds(time);
        CloseDialogAndLoadLocationOrShowGameEventCongratsWindow();
    }

    /// <summary>
    /// Получить время до показа окна GameEventCongrats
    /// </summary>
    /// <returns></returns>
    float GetTimeDelayBeforeShowGameEventCongrats()
    {
        // Follows the show sequence: header, scaled letter time, energy count, one delay per
        // opened prize, then 0.5 s for the window. With a 2 s letter animation and 3 opened prizes
        // this gives 0.3 + 0.6 + 1 + 0.9 + 0.5 = 3.3 s. Keep it in step when the sequence changes.
        float time = 0;
        // Время анимации заголовка
        time += TIME_UNFADE_AND_SCALE_VICTORY_HEADER;
        // Время анимации перемещения букв
        time += m_VictoryAnimation[m_VictoryAnimationIndex].GetTimeVictoryAnimation() * TIME_KOEF_VICTORY_ANIMATION;
        // Время увеличения счетчика энергии
        time += TIME_CONTER_ENERGY;
        // Посчитать открытые элементы 
        int countOpenedResourcesAndBoosters = 0;
        for (int i = 0; i < m_ResourcesMatch3WinWindow.Length; i++)
        {
            if (m_ResourcesMatch3WinWindow[i].IsOpened)
            {
                countOpenedResourcesAndBoosters++;
            }
        }
        for (int i = 0; i < m_BoosterMatch3WinWindow.Length; i++)
        {
            if (m_BoosterMatch3WinWindow[i].IsOpened)
            {
                countOpenedResourcesAndBoosters++;
            }
        }
        time += TIME_DELAY_SHOW_RESOURCES_AND_BOOSTER * countOpenedResourcesAndBoosters;
        // Время показа диалогового окна
        time += 0.5f;
        return time;
    }
    #endregion

    #region UI operations
    /// <summary>
    /// Изменение прозрачности заголовка
    /// </summary>
    void FadeHeader(float alpha)
    {
        Color color = m_Header.color;
        color.a = alpha;
        m_Header.color = color;
    }

    /// <summary>
    /// Изменение прозрачности рисунка энергии
    /// </summary>
    void FadeEnergyImage(float alpha)
    {
        Color color = m_EnergyImage.color;
        color.a = alpha;
        m_EnergyImage.color = color;
    }

    /// <summary>
    /// Изменение прозрачности счетчика энергии
    /// </summary>
    void FadeEnergyText(float alpha)
    {
        // The CanvasGroup alpha fades the counter together with all its children.
        m_EnergyCountCanvasGroup.alpha = alpha;
    }

    private void OnShowWindow()
    {
        // Unsubscribe at once so a later show event cannot start a second set of animations.
        OnShowWindowEvent -= OnShowWindow;
        UnFadeAndScaleVictoryHeader();
        // The energy image waits for the letters in its own coroutine while the header tweens run
        // alongside.
        m_EnergyCoroutine = StartCoroutine(ShowEnergyImageCoroutine());
        // Если требуется показать окно GameEventCongrats
        if (m_NeedShowGameEventCongratsWindow)
        {
            // Computed now, after OnEnable has opened the prize slots, so the opened count is
            // final.
            m_GameEventWindowCoroutine = StartCoroutine(ShowGameEventWindowCoroutine(GetTimeDelayBeforeShowGameEventCongrats()));
        }
    }
    /// <summary>
    /// Проявить и увалечить заголовок
    /// </summary>
    void UnFadeAndScaleVictoryHeader()
    {
        // The header starts enlarged and shrinks to unit scale while it fades in from the alpha of
        // 0 set in OnEnable.
        m_Header.transform.localScale = START_SCALE_VICTORY_HEADER;
        // Анимация размера и прозрачности заголовка
        m_TweenerHeader = new Tweener[2];
        m_TweenerHeader[0] = m_Header.transform.DOScale((Vector3.one), TIME_UNFADE_AND_SCALE_VICTORY_HEADER).SetEase(Ease.OutBounce);
        // Particles, the firework loop and the letter animation start only when the fade
        // completes.
        m_TweenerHeader[1] = m_Header.DOFade(1, TIME_UNFADE_AND_SCALE_VICTORY_HEADER).SetEase(Ease.Linear).OnComplete(() => 
        {
            // Анимация перемещает букв слова victory
            m_ParticleSystem.Play();
            WrapperUISound.Instance.PlayLoopSound_VictoryFireworks();
            m_VictoryAnimation[m_VictoryAnimationIndex].Show();
        });
    }

    /// <summary>
    /// Coroutine показа энергии
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator ShowEnergyImageCoroutine()
    {
        // Ожидание окончания анимации слов victory
        yield return new WaitForSeconds(m_VictoryAnimation[m_VictoryAnimationIndex].GetTimeVictoryAnimation() * TIME_KOEF_VICTORY_ANIMATION);
        // It has waited the same scaled letter time that GetTimeDelayBeforeShowGameEventCongrats
        // counts. The image then starts enlarged and fully transparent.
        m_EnergyImage.transform.localScale = START_SCALE_ENERGY_IMAGE_HEADER;
        FadeEnergyImage(0);
        StopCoroutine(m_EnergyCoroutine);
        // Анимация проявления рисунка энергии
        m_TweenerImageEnergy = new Tweener[2];
        m_TweenerImageEnergy[0] = m_EnergyImage.transform.DOScale((Vector3.one), TIME_UNFADE_AND_SCALE_ENERGY_IMAGE_HEADER).SetEase(Ease.OutBounce);
        // The counter fades in only after the image has faded in, and the count starts only after
        // that.
        m_TweenerImageEnergy[1] = m_EnergyImage.DOFade(1, TIME_UNFADE_AND_SCALE_ENERGY_IMAGE_HEADER).SetEase(Ease.Linear).OnComplete(() => 
        {
            UnFadeEnergyText();
        });
    }

    /// <summary>
    /// Показать открытые призы
    /// </summary>
    private void ShowOpenedResourcesAndBoosters()
    {
        // One index runs across both panels, so boosters continue the sequence after resources.
        // With two opened resources, the first opened booster gets index 2.
        int index = 0;
        // Анимация проявления открытых призов
        for (int i = 0; i < m_ResourcesMatch3WinWindow.Length; i++)
        {
            if (m_ResourcesMatch3WinWindow[i].IsOpened)
            {
                // Показать ресурсы
                m_ResourcesMatch3WinWindow[i].ShowResources(index);
                index++;
            }
        }
        for (int i = 0; i < m_BoosterMatch3WinWindow.Length; i++)
        {
            if (m_BoosterMatch3WinWindow[i].IsOpened)
            {
                // Показать бустеры
                m_BoosterMatch3WinWindow[i].ShowBooster(index);
                index++;
            }
        }
    }

    /// <summary>
    /// Проявить счетчик энергии
    /// </summary>
    private void UnFadeEnergyText()
    {
        // The count starts from this tween's completion, so killing the tween in StopTweenerEnergy
        // also keeps the count from starting.
        m_TweenerEnergyText = m_EnergyCountCanvasGroup.DOFade(1, TIME_UNFADE_ENERGY_TEXT).OnComplete(() => 
        {
            m_EnergyCoroutine = StartCoroutine(FillEnergyCoroutine());
        });
    }

    /// <summary>
    /// Coroutine анимации энергии
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator FillEnergyCoroutine()
    {
        m_EnergyCountCanvasGroup.alpha = 1.0f;
        // Prizes begin to appear as the counter starts counting.
        ShowOpenedResourcesAndBoosters();
        WrapperUISound.Instance.PlayLoopSound_WinEnergyCounter();
        int score = 0;
        int start = score;
        float timer = 0;
        while (timer < TIME_CONTER_ENERGY)
        {
            float progress = timer / TIME_CONTER_ENERGY;
            // The cast truncates, so the loop never shows the exact total. At 40 energy and
            // progress 0.99 it shows 39; the call after the loop writes the final value.
            score = (int)Mathf.Lerp(start, m_EnergyCount, progress);
            TextEx.SetTextAndWrap(m_TextEnergyCount, score.ToString(), false, Localization.IsIranStore());
            yield return null;
            // Time advances after the yield, so the first frame always shows 0.
            timer += Time.deltaTime;
        }
        // Called from inside the coroutine: it stops this coroutine, ends the counter sound and
        // writes the full total.
        StopEnergyCounterCoroutine();
    }

    /// <summary>
    /// Остановить coroutine анимации энергии
    /// </summary>
    private void StopEnergyCounterCoroutine()
    {
        // Остановить звук счетчика энергии
        WrapperUISound.Instance.StopPlayLoopSound_WinEnergyCounter();
        // With either coroutine still held, the counter jumps to the full total and becomes
        // visible. With no handle, before OnShowWindow or after the count finished, the text is
        // left as it is.
        if (m_EnergyCoroutine != null)
        {
            StopCoroutine(m_EnergyCoroutine);
            m_EnergyCountCanvasGroup.alpha = 1.0f;
            TextEx.SetTextAndWrap(m_TextEnergyCount, m_EnergyCount.ToString(), false, Localization.IsIranStore());
        }
        m_EnergyCoroutine = null;
    }

    /// <summary>
    /// Остановить анимацию энергии
    /// </summary>
    private void StopTweenerEnergy()
    {
        // Остановим анимацию рисунка энергии
        if (m_TweenerImageEnergy != null)
        {
            // Null until ShowEnergyImageCoroutine has created the image tweens.
            for (int i = 0; i < m_TweenerImageEnergy.Length; i++)
            {
                m_TweenerImageEnergy[i].Kill();
                m_TweenerImageEnergy[i] = null;
            }
            m_TweenerImageEnergy = null;
        }
        if (m_TweenerEnergyText != null)
        {
            m_TweenerEnergyText.Kill();
        }
        m_TweenerEnergyText = null;
        // The image is left at full scale and opacity whether or not its animation ran.
        m_EnergyImage.transform.localScale = Vector3.one;
        FadeEnergyImage(1);
    }

    /// <summary>
    /// Остановить анимацию призов
    /// </summary>
    private void StopShowResourcesAndBoosters()
    {
        for (int i = 0; i < m_ResourcesMatch3WinWindow.Length; i++)
        {
            // Only opened slots have a show animation to cancel.
            if (m_ResourcesMatch3WinWindow[i].IsOpened)
            {
                m_ResourcesMatch3WinWindow[i].Cancel();
            }
        }
        for (int i = 0; i < m_BoosterMatch3WinWindow.Length; i++)
        {
            if (m_BoosterMatch3WinWindow[i].IsOpened)
            {
                m_BoosterMatch3WinWindow[i].Cancel();
            }
        }
    }

    /// <summary>
    /// Адаптировать путь до цели, для награды
    /// </summary>
    private void CheckPathTargetReward()
    {
        // Если условие достигнутой цели цели — путь - добавить награду и сохранить информацию
        if (Match3Manager.Instance)
        {
            // Проверить сохранение пути до цели
            List<Match3VictoryCondition> victoryConditions = Match3Manager.Instance.GetMatch3VictoryCondition();
            if (victoryConditions != null)
            {
                // Every path-target condition opens a booster slot and saves. This runs after the
                // reward loop in OnEnable, so it takes the next free booster slot.
                for (int i = 0; i < victoryConditions.Count; i++)
                {
                    if (victoryConditions[i].Type == VictoryType.VICTORY_ITEM_PATH_TARGET)
                    {
                        OpenPathTarget();
                        // Сохранить информацию в базу
                            Match3Manager.Instance.SavePathTargetToDatabase();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Открыть приз
    /// </summary>
    /// <param name="rewardType">Тип приза</param>
    /// <param name="value">Количество приза</param>
    private void OpenReward(eCollectables rewardType, int value)
    {
        switch (rewardType)
        {
            // Soft rewards only add to the energy counter and take no slot.
            case eCollectables.soft:
                UpdateEnergyCount(value);
                break;
            // Hard currency shares the resources panel with the five resources.
            case eCollectables.hard:
            case eCollectables.resource_1:
            case eCollectables.resource_2:
            case eCollectables.resource_3:
            case eCollectables.resource_4:
            case eCollectables.resource_5:
                OpenResources(rewardType, value);
                break;
            case eCollectables.booster_Hummer:
            case eCollectables.booster_ChangeItem:
            case eCollectables.booster_Combo_S_M:
            case eCollectables.booster_Combo_XXL:
            case eCollectables.booster_Combo_L_XXL:
                OpenBooster(rewardType, value);
                break;
            // Unknown types are logged and not shown.
            default:
                Debug.LogError("=== ViewMatch3WinWindow ShowReward not found RewardType = " + rewardType);
                break;
        }
    }

    /// <summary>
    /// Открыть ресурс
    /// </summary>
    /// <param name="rewardType">Тип приза</param>
    /// <param name="value">Количество приза</param>
    private void OpenResources(eCollectables rewardType, int value)
    {
        // The panel turns on even when every slot is taken. Extra rewards then get no slot and are
        // not shown.
        if (m_PanelResources.activeInHierarchy == false)
        {
            m_PanelResources.SetActive(true);
        }

        // Slots fill in array order; the first slot with IsOpened false takes the reward.
        for (int i = 0; i < m_ResourcesMatch3WinWindow.Length; i++)
        {
            if (m_ResourcesMatch3WinWindow[i].IsOpened == false)
            {
                m_ResourcesMatch3WinWindow[i].OpenResources(rewardType, value, this);
                break;
            }
        }
    }

    /// <summary>
    /// Открыть бустер
    /// </summary>
    /// <param name="rewardType">Тип приза</param>
    /// <param name="value">Количество приза</param>
    private void OpenBooster(eCollectables rewardType, int value)
    {
        if (m_PanelBooster.activeInHierarchy == false)
        {
            m_PanelBooster.SetActive(true);
        }

        for (int i = 0; i < m_BoosterMatch3WinWindow.Length; i++)
        {
            if (m_BoosterMatch3WinWindow[i].IsOpened == false)
            {
                // The slot receives only whether the count is positive, not the count itself.
                m_BoosterMatch3WinWindow[i].OpenBooster(rewardType, value > 0);
                break;
            }
        }
    }

    /// <summary>
    /// Открыть путь до цели
    /// </summary>
    private void OpenPathTarget()
    {
        if (m_PanelBooster.activeInHierarchy == false)
        {
            m_PanelBooster.SetActive(true);
        }

        // Path targets share the booster slots with booster rewards, so both draw on the same free
        // slots.
        for (int i = 0; i < m_BoosterMatch3WinWindow.Length; i++)
        {
            if (m_BoosterMatch3WinWindow[i].IsOpened == false)
            {
                m_BoosterMatch3WinWindow[i].OpenPathTarget();
                break;
            }
        }
    }

    /// <summary>
    /// Обновить количество энергии
    /// </summary>
    /// <param name="value">Значение энергии</param>
    private void UpdateEnergyCount(int value)
    {
        // Accumulates. OnEnable resets the total to 0 and then adds the base reward.
        m_EnergyCount += value;
    }
    #endregion

    /// <summary>
    /// Проиграть звук при нажатии на кноку
    /// </summary>
    private void PlaySound_ButtonClick()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    /// <summary>
    /// Установить локализацию
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextContinueButton, WrapperUILocalization.Instance.GetButtonContinue(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextEnergy, WrapperUILocalization.Instance.GetLabelM3MagicEnergy(), false, Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextResources, WrapperUILocalization.Instance.GetLabelGems(), false, Localization.IsIranStore());

        m_TextLevelNumber.font = Localization.GetCurrentFont;
        m_TextContinueButton.font = Localization.GetCurrentFont;
        m_TextEnergy.font = Localization.GetCurrentFont;
        m_TextEnergyCount.font = Localization.GetCurrentFont;
        m_TextResources.font = Localization.GetCurrentFont;

        // Only resource slots receive the current font; booster slots are left unchanged.
        for (int i = 0; i < m_ResourcesMatch3WinWindow.Length; i++)
        {
            m_ResourcesMatch3WinWindow[i].SetFont(Localization.GetCurrentFont);
        }
    }
}
#endregion
