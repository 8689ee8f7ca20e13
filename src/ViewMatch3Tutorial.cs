/*
 * Drives the match-3 tutorial overlay: a dimming panel faded through a CanvasGroup, a text window,
 * a close button, a booster panel, an animated hand, and pooled highlight shapes, arrows and
 * cell-click markers. ResetTutorial hides everything and zeroes alpha. Callers then place shapes,
 * arrows, the hand or the booster panel, and ShowTutorial fades the overlay in and lays out the
 * window. ChangeTutorialWindowText rewrites a visible window without a fade. FadeUITutorial fades
 * out, frees the pooled items when the fade ends and then runs its callback; the close button goes
 * through it to the tutorial manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewMatch3Tutorial : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of each overlay fade and booster-panel scale tween in this class.
    /// </summary>
    private const float TIME_FADE_UNFADE_TUTORIAL = 0.3f;
    /// <summary>
    /// Base sorting order. The fade panel sits at 20 and the window at 22. The close button sits at
    /// 21 or 19, depending on the tap-to-continue option, which puts it above or below the fade
    /// panel.
    /// </summary>
    private const int DEFAULT_SORTING_ORDER_UI_TUTORIAL = 20;
    [SerializeField] private GameObject m_TutorialFadePanelGO;
    [SerializeField] private CanvasGroup m_CanvasGroup;
    [Tooltip("Ссылка на игровой объект окна туториала")] [SerializeField] 
    private GameObject m_TutorialWindowGO;
    [Tooltip("Ссылка на RectTransform окна туториала")] [SerializeField] 
    private RectTransform m_TutorialWindowRectTransform;
    [Tooltip("Ссылка на кнопку закрыть туториал")] [SerializeField] 
    private Button m_TutorialButtonClose;
    [SerializeField] private Canvas m_CanvasTutorialButtonClose;
    [Tooltip("Ссылка на текстовое поле туториала")] [SerializeField] 
    private Text m_TutorialText;
    [Tooltip("Ссылка на текстовое поле тапнуть чтобы продолжить")] [SerializeField] 
    private Text m_TapToContinueText;
    [Tooltip("Ссылка на игровой объкет панели бустера")] [SerializeField] 
    private GameObject m_WindowBoosterPanelGO;
    [Tooltip("Ссылка на RectTransform панели бустера")] [SerializeField] 
    private RectTransform m_WindowBoosterPanelRectTransform;
    [SerializeField] private GameObject m_Match3TutorialHand;
    [SerializeField] private Animation m_HandTutorialAnimation;
    [SerializeField] private RectTransform m_HandTutorialAnimationRectTransform;
    /// <summary>
    /// Pools of highlight cut-outs, arrows and markers. Each Show call takes the first entry whose
    /// IsShowed is false.
    /// </summary>
    [SerializeField] private ShapeViewMatch3Tutorial[] m_TutorialRectShape;
    [SerializeField] private TutorialArrow[] m_TutorialArrow;
    /// <summary>
    /// Indexed by direction in ShowTutorialHand: 0 right, 1 left, 2 down, 3 up, 4 none. It must
    /// hold at least five clips.
    /// </summary>
    [SerializeField] private AnimationClip[] m_TutorialClipHandUIAnimation;
    [SerializeField] private Match3CellClickTranslator[] m_TutorialCellClickTranslator;
    /// <summary>
    /// Cached in Start, and ShowTutorialHand reads it, so Start has to run before the hand is
    /// shown.
    /// </summary>
    private RectTransform m_Match3TutorialHandRectTransform;
    /// <summary>
    /// Only the overlay fade tween is tracked here. KillTweeen stops it before a new fade starts,
    /// so a fade-in and a fade-out do not both drive alpha.
    /// </summary>
    private Tweener m_TweeenerFade;

    private void Start()
    {
        // The overlay starts hidden, and ShowTutorial activates it.
        m_TutorialFadePanelGO.SetActive(false);
        m_TutorialButtonClose.onClick.AddListener(() =>
            {
                // Pressing the close button fades the overlay out and calls the tutorial manager's
                // handler once the fade completes.
                FadeUITutorial(Match3TutorialManager.Instance.OnFadedUITutorial);
            });
        // устанавливаем порядковый номер для отображения поверх основных объектов Match3
        m_TutorialFadePanelGO.GetComponent<Canvas>().sortingOrder = DEFAULT_SORTING_ORDER_UI_TUTORIAL;
        // The window is two orders above the fade panel, so it renders over the dimmed background.
        m_TutorialWindowGO.GetComponent<Canvas>().sortingOrder = DEFAULT_SORTING_ORDER_UI_TUTORIAL + 2;
        m_CanvasTutorialButtonClose.sortingOrder = DEFAULT_SORTING_ORDER_UI_TUTORIAL;

        m_Match3TutorialHandRectTransform = m_Match3TutorialHand.GetComponent<RectTransform>();
    }

    public void ResetTutorial()
    {
        // Hides every overlay part. The close button is switched back on so the next step starts
        // from it visible.
        m_TutorialWindowGO.SetActive(false);
        m_WindowBoosterPanelGO.SetActive(false);
        m_TutorialButtonClose.gameObject.SetActive(true);
        m_TutorialFadePanelGO.SetActive(false);
        m_Match3TutorialHand.SetActive(false);

        // Starting from alpha 0 means the next ShowTutorial fades in from fully transparent.
        m_CanvasGroup.alpha = 0f;

        ResetRectAndCircleShapeAndTutorialArrow();
    }

    /// <summary>
    /// Calls Init on every shape, arrow and cell-click marker, which frees their slots for the next
    /// Show calls.
    /// </summary>
    private void ResetRectAndCircleShapeAndTutorialArrow()
    {
        for (int i = 0; i < m_TutorialRectShape.Length; i++)
        {
            m_TutorialRectShape[i].Init();
        }

        for (int i = 0; i < m_TutorialArrow.Length; i++)
        {
            m_TutorialArrow[i].Init();
        }

        for (int i = 0; i < m_TutorialCellClickTranslator.Length; i++)
        {
            m_TutorialCellClickTranslator[i].Init();
        }
    }

    /// <summary>
    /// Shows a marker in the first free slot. If every slot is already shown, the call does
    /// nothing. ShowCustomShape and ShowTutorialArrow use the same first-free search.
    /// </summary>
    public void ShowCellClickTranslator(Vector3 worldPosition)
    {
        for (int i = 0; i < m_TutorialCellClickTranslator.Length; i++)
        {
            if (!m_TutorialCellClickTranslator[i].IsShowed)
            {
                m_TutorialCellClickTranslator[i].Show(worldPosition);
                break;
            }
        }
    }

    /// <summary> Показать вырез произвольный спрайт Match3 Tutorial </summary>
    /// <param name="sprite"> спрайт для маски </param>
    /// <param name="worldPosition"> позиция в мировых координатах маски на экране </param>/// 
    /// /// <param name="isClickable"> можно или нет кликать на эту область, исходя из этого нужно выключать и включать игроку ввод </param>
    public void ShowCustomShape(Sprite sprite, Vector3 worldPosition, bool isClickable = false)
    {
        for (int i = 0; i < m_TutorialRectShape.Length; i++)
        {
            if (!m_TutorialRectShape[i].IsShowed)
            {
                m_TutorialRectShape[i].Show(sprite, worldPosition, isClickable);
                break;
            }
        }
    }

    /// <summary>
    /// Same slot search as the other overload, but it also passes an explicit width and height for
    /// the cut-out.
    /// </summary>
    public void ShowCustomShape(Sprite sprite, Vector3 worldPosition, float width, float height, bool isClickable = false)
    {
        for (int i = 0; i < m_TutorialRectShape.Length; i++)
        {
            if (!m_TutorialRectShape[i].IsShowed)
            {
                m_TutorialRectShape[i].Show(sprite, worldPosition, width, height, isClickable);
                break;
            }
        }
    }

    /// <summary> Показать стрелку туториала </summary>
    /// <param name="worldPosition"> позиция в мировых координатах, куда показываем стрелку </param>
    /// <param name="direction"> направление вращения стрелки туториала </param>
    public void ShowTutorialArrow(Vector3 worldPosition, Direction direction)
    {
        for (int i = 0; i < m_TutorialArrow.Length; i++)
        {
            if (!m_TutorialArrow[i].IsShowed)
            {
                m_TutorialArrow[i].Show(worldPosition, direction);
                break;
            }
        }
    }

    /// <summary>
    /// Only activates the panel. ShowTutorial scales it in from zero when it is active, so call
    /// this before ShowTutorial.
    /// </summary>
    public void ShowBoosterPanel()
    {
        m_WindowBoosterPanelGO.SetActive(true);
    }

    /// <summary>
    /// Converts the world position to UI pixels. For example, (1.5, -2) becomes (1.5 ×
    /// PIXEL_PER_UNIT, -2 × PIXEL_PER_UNIT). It then resets the animated child to the origin at
    /// unit scale and picks the clip by direction.
    /// </summary>
    public void ShowTutorialHand(Vector3 worldPosition, Direction direction)
    {
        m_Match3TutorialHand.SetActive(true);
        m_Match3TutorialHandRectTransform.anchoredPosition = new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);
        m_HandTutorialAnimationRectTransform.anchoredPosition = Vector3.zero;
        m_HandTutorialAnimationRectTransform.localScale = Vector3.one;
        m_Match3TutorialHand.SetActive(true);

        if (direction == Direction.Down)
        {
            m_HandTutorialAnimation.clip = m_TutorialClipHandUIAnimation[2];
        }
        else if (direction == Direction.Up)
        {
            m_HandTutorialAnimation.clip = m_TutorialClipHandUIAnimation[3];
        }
        else if (direction == Direction.Left)
        {
            m_HandTutorialAnimation.clip = m_TutorialClipHandUIAnimation[1];
        }
        else if (direction == Direction.Right)
        {
            m_HandTutorialAnimation.clip = m_TutorialClipHandUIAnimation[0];
        }
        else if (direction == Direction.None)
        {
            m_HandTutorialAnimation.clip = m_TutorialClipHandUIAnimation[4];
        }
        else
        {
            // Any other direction logs an error, and Play then runs whichever clip was set before.
            Debug.LogError($"=== ViewMatch3Tutorial not found animation hand for tutorial direction = {direction}");
        }

        m_HandTutorialAnimation.Play();
    }

    /// <summary> Показать туториал окно </summary>
    /// <param name="showTutorialWindow"> если true - значит показываем текстовое окно туториала </param>
    /// <param name="showCloseButtonOnAllScreen"> если true - показать кнопку крестика закрыть туториал (если WindowMessage - игрок и так можны закрыть) </param>
    /// <param name="showTapToContinueText"> если true - показать надпись (Нажмите чтобы продолжить)</param>
    /// <param name="tutorialWindowPosition"> позиция окна спавна туториал </param>
    /// <param name="windowPivot"> точка привязки окна туториала </param>
    /// <param name="tutorialText"> текст окна туториала </param>
    public void ShowTutorial(bool showTutorialWindow, bool showCloseButtonOnAllScreen, bool showTapToContinueText, Vector3 tutorialWindowPosition, UIPivot windowPivot, string tutorialText = "")
    {
        // Kills a running fade-out first. Otherwise its OnComplete could still free the shapes and
        // fire its callback after this fade-in has started.
        KillTweeen();
        m_TutorialFadePanelGO.SetActive(true);
        // Tweens alpha from its current value to 1 over 0.3 seconds.
        m_TweeenerFade = m_CanvasGroup.DOFade(1.0f, TIME_FADE_UNFADE_TUTORIAL);

        if (m_WindowBoosterPanelGO.activeInHierarchy)
        {
            // A booster panel activated before this call pops in by scaling from 0 to 1.
            m_WindowBoosterPanelRectTransform.localScale = Vector3.zero;
            m_WindowBoosterPanelRectTransform.DOScale(1.0f, TIME_FADE_UNFADE_TUTORIAL);
        }

        if (showTutorialWindow)
        {
            m_TutorialWindowGO.SetActive(true);
            m_TutorialButtonClose.gameObject.SetActive(showCloseButtonOnAllScreen);
            // With tap-to-continue, the close button goes to 21, drawn above the fade panel at 20.
            // Without it, the button drops to 19, beneath the panel.
            m_CanvasTutorialButtonClose.sortingOrder = showTapToContinueText ? DEFAULT_SORTING_ORDER_UI_TUTORIAL + 1 : DEFAULT_SORTING_ORDER_UI_TUTORIAL - 1;
            m_TapToContinueText.gameObject.SetActive(showTapToContinueText);
            m_TapToContinueText.SetTextAndWrap(WrapperUILocalization.Instance.GetTutorial_M3TapToContinue(), false, Localization.IsIranStore());
            // SetWindowPivot resets anchoredPosition to zero, so the position has to be applied
            // after it, as the next line does.
            SetWindowPivot(windowPivot);
            m_TutorialWindowRectTransform.anchoredPosition = new Vector2(tutorialWindowPosition.x * Match3Manager.PIXEL_PER_UNIT, tutorialWindowPosition.y * Match3Manager.PIXEL_PER_UNIT);

            // An empty string, which is the default, keeps whatever text the window already holds.
            if (tutorialText != string.Empty)
            {
                m_TutorialText.SetTextAndWrap(tutorialText, false, Localization.IsIranStore());
                CheckIranText(tutorialText);
            }
        }
    }
    
    /// <summary>
    /// Updates a window that is already shown, without a fade and without changing sorting order.
    /// The pivot-then-position order and the empty-text rule are the same as in ShowTutorial.
    /// </summary>
    public void ChangeTutorialWindowText(bool showCloseButtonOnAllScreen, bool showTapToContinueText, Vector3 tutorialWindowPosition, UIPivot windowPivot, string tutorialText = "")
    {
        m_TutorialButtonClose.gameObject.SetActive(showCloseButtonOnAllScreen);
        SetWindowPivot(windowPivot);
        m_TutorialWindowRectTransform.anchoredPosition = new Vector2(tutorialWindowPosition.x * Match3Manager.PIXEL_PER_UNIT, tutorialWindowPosition.y * Match3Manager.PIXEL_PER_UNIT);
        m_TapToContinueText.gameObject.SetActive(showTapToContinueText);
        m_TapToContinueText.SetTextAndWrap(WrapperUILocalization.Instance.GetTutorial_M3TapToContinue(), false, Localization.IsIranStore());

        if (tutorialText != string.Empty)
        {
            m_TutorialText.SetTextAndWrap(tutorialText, false, Localization.IsIranStore());
            CheckIranText(tutorialText);
        }
    }

    /// <summary>
    /// For the one store platform checked here, the same text is applied a second time after a
    /// short delay.
    /// </summary>
    private void CheckIranText(string message)
    {
        if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
        {
            StartCoroutine(SetIranTextCoroutine(message));
        }
    }

    private IEnumerator SetIranTextCoroutine(string message)
    {
        // Waits 0.1 seconds, then reapplies the same message with the same wrap settings.
        yield return new WaitForSeconds(0.1f);
        m_TutorialText.SetTextAndWrap(message,false,Localization.IsIranStore());
    }
    
    /// <summary>
    /// Maps the pivot enum to normalized pivot coordinates. For example, CENTER_BOTTOM gives (0.5,
    /// 0), so the anchored position marks the midpoint of the window's bottom edge. A value not
    /// listed keeps the previous pivot.
    /// </summary>
    private void SetWindowPivot(UIPivot windowPivot)
    {
        switch (windowPivot)
        {
            case UIPivot.UI_PIVOT_CENTER: 
                m_TutorialWindowRectTransform.pivot = new Vector2(0.5f, 0.5f);
                break;
            case UIPivot.UI_PIVOT_CENTER_BOTTOM: 
                m_TutorialWindowRectTransform.pivot = new Vector2(0.5f, 0.0f);
                break;
            case UIPivot.UI_PIVOT_CENTER_TOP: 
                m_TutorialWindowRectTransform.pivot = new Vector2(0.5f, 1.0f);
                break;
            case UIPivot.UI_PIVOT_CENTER_LEFT: 
                m_TutorialWindowRectTransform.pivot = new Vector2(0.0f, 0.5f);
                break;
            case UIPivot.UI_PIVOT_CENTER_RIGTH: 
                m_TutorialWindowRectTransform.pivot = new Vector2(1.0f, 0.5f);
                break;
            case UIPivot.UI_PIVOT_TOP_RIGTH: 
                m_TutorialWindowRectTransform.pivot = new Vector2(1.0f, 1.0f);
                break;
            case UIPivot.UI_PIVOT_TOP_LEFT:
                m_TutorialWindowRectTransform.pivot = new Vector2(0.0f, 1.0f);
                break;
            case UIPivot.UI_PIVOT_BOTTOM_LEFT: 
                m_TutorialWindowRectTransform.pivot = new Vector2(0.0f, 0.0f);
                break;
            case UIPivot.UI_PIVOT_BOTTOM_RIGTH: 
                m_TutorialWindowRectTransform.pivot = new Vector2(1.0f, 0.0f);
                break;
        }
        // Callers set the real position after this call returns.
        m_TutorialWindowRectTransform.anchoredPosition = Vector2.zero;
    }
    
    /// <summary>
    /// Shrinks an active booster panel and fades alpha to 0. Only when the fade completes does it
    /// free the pooled shapes, arrows and markers and invoke the callback, which may be null. The
    /// fade panel stays active; DeactivateUITutorial hides it.
    /// </summary>
    public void FadeUITutorial(Action callback)
    {
        KillTweeen();

        if (m_WindowBoosterPanelGO.activeInHierarchy)
        {
            m_WindowBoosterPanelRectTransform.DOScale(0.0f, TIME_FADE_UNFADE_TUTORIAL);
        }
        
        m_TweeenerFade = m_CanvasGroup.DOFade(0.0f, TIME_FADE_UNFADE_TUTORIAL).OnComplete(() =>
            {
                ResetRectAndCircleShapeAndTutorialArrow();
                callback?.Invoke();
            });
    }

    /// <summary>
    /// DOTween's Kill does not run OnComplete, so a killed fade-out never frees the pooled items or
    /// fires its callback.
    /// </summary>
    private void KillTweeen()
    {
        if (m_TweeenerFade != null)
        {
            m_TweeenerFade.Kill();
        }
        
        m_TweeenerFade = null;
    }

    /// <summary>
    /// Hides the fade panel immediately. The window, hand and other parts keep their current state.
    /// </summary>
    public void DeactivateUITutorial()
    {
        m_TutorialFadePanelGO.SetActive(false);
        
    }
}
