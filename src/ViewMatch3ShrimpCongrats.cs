/*
 * Runs a shrimp character and a "+N" popup that react to destroyed board items. Each Activate adds
 * one to two counters: m_CounterDestroyedItems, the number to show, and m_ShowShrimpCounter, the
 * requests not yet eaten. While the shrimp is hidden, Activate slides it up and opens its mouth
 * through the animator; while it is visible, Activate only counts. Deactivate plays the eat
 * animation and takes away one request. When none remain, it shows the total, which rises and
 * fades, and the shrimp then slides away or stays, depending on whether new requests arrived.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Показывает креветку, её анимацию и сообщение с числом уничтоженных элементов.
/// </summary>
public class ViewMatch3ShrimpCongrats : MonoBehaviour
{
    private const float TIME_SHRIMP_APPEAR = 0.4f;
    private const float TIME_SHRIMP_DISAPPEAR = 0.2f;
    private const float TIME_FADE_UNFADE_CONGRATS = 0.3f;
    private const float TIME_SHOW_CONGRATS = 0.4f;

    [SerializeField] private RectTransform m_RectTransformShrimp;
    [SerializeField] private GameObject m_ShrimpGO;
    [SerializeField] private RectTransform m_RectTransformCongrats;
    [SerializeField] private GameObject m_CongratsGO;
    [SerializeField] private Text m_CongratsText;
    [SerializeField] private CanvasGroup m_CongratsCanvasGroup;
    [SerializeField] private Animator m_Animator;
    /// <summary>
    /// The popup rises by half a cell, in pixels, during its one-second move.
    /// </summary>
    private readonly float MOVE_Y_DISTANCE = 0.5f * GameBoardCell.CELL_SIZE * Match3Manager.PIXEL_PER_UNIT;
    private Vector3 m_StartPointCongratsPosition;
    private float m_ShrimpHeight;
    private Tweener m_DoTweenerShrimp;
    private Tweener m_TweenerFadeCongrats;
    private Tweener m_TweenerMoveCongrats;
    private Vector2 m_ShrimpStartPosition;
    private Vector2 m_ShrimpEndPosition;
    private int m_CounterDestroyedItems = 0;
    private int m_ShowShrimpCounter = 0;

    private void Awake()
    {
        m_ShrimpHeight = m_RectTransformShrimp.sizeDelta.y;
        // The slide starts 1.2 shrimp heights below the position placed in the scene, and that
        // scene position is where the slide ends.
        m_ShrimpStartPosition = new Vector2(m_RectTransformShrimp.localPosition.x, m_RectTransformShrimp.localPosition.y - 1.2f * m_ShrimpHeight);
        m_ShrimpEndPosition = new Vector2(m_RectTransformShrimp.localPosition.x, m_RectTransformShrimp.localPosition.y);
        m_StartPointCongratsPosition = m_RectTransformCongrats.localPosition;
        m_RectTransformCongrats.localPosition = m_StartPointCongratsPosition;
        m_ShrimpGO.SetActive(false);
        m_CongratsGO.SetActive(false);
        m_CounterDestroyedItems = 0;
        m_ShowShrimpCounter = 0;
    }

    private void IncrementCounterDestroyedItems()
    {
        m_CounterDestroyedItems++;
        m_ShowShrimpCounter++;
    }

    public void Activate()
    {
        IncrementCounterDestroyedItems();

        if (m_ShrimpGO.activeInHierarchy == true)
        {
            return; // если уже в процессе активации, не нужно запускать заново
        }

        // Креветка
        ShowShrimp();

        // This is only reached after the shrimp was hidden. If more than one request is counted at
        // that point, the mouth opens at once instead of waiting for the slide.
        if (m_ShowShrimpCounter > 1 && m_Animator.GetBool("Open") == false && m_Animator.GetBool("Eat") == false)
        {
            m_Animator.SetBool("Open", true); // Есть ещё запрошенные показы, рот открыть сразу
        }
    }

    /// <summary>
    /// Показать креветку. По окончании появления открывается рот.
    /// </summary>
    private void ShowShrimp()
    {
        m_RectTransformShrimp.localPosition = m_ShrimpStartPosition;
        m_ShrimpGO.SetActive(true);
        // The 0.4 s slide uses InOutQuint easing, and the mouth opens only when it completes.
        m_DoTweenerShrimp = m_RectTransformShrimp.DOLocalMove(m_ShrimpEndPosition, TIME_SHRIMP_APPEAR).SetEase(Ease.InOutQuint).OnComplete
            (
            () =>
            {
                m_Animator.SetBool("Open", true); // Рот открыт                
            }
            );
    }

    /// <summary>
    /// Открыть рот, если есть ещё запрошенные показы креветки.
    /// </summary>
    public void CheckOpenMouth()
    {
        // This opens the mouth again only while requests are still counted; with none left it
        // leaves the animator as it is.
        if (m_ShowShrimpCounter > 0)
        {
            m_Animator.SetBool("Open", true);
        }        
    }

    /// <summary>
    /// Запустить анимацию поедания. Если запросов в очереди больше нет, показать поздравление.
    /// </summary>
    public void Deactivate()
    {
        // No method in this class sets Open or Eat back to false.
        if (m_Animator.GetBool("Eat") == false)
        {
            m_Animator.SetBool("Eat", true);
        }

        // Each call uses up one request. With 3 pending, the first two calls return early and only
        // the third shows the popup.
        m_ShowShrimpCounter--;

        if (m_ShowShrimpCounter > 0)
        {
            return; // Есть еще запрошенные показы в очереди, поздравление пока не показывать
        }

        ShowCongrats();
    }

    private void ShowCongrats()
    {
        // The number shown is the total since the last popup. For example, five Activate calls
        // before the last Deactivate show "+5".
        TextEx.SetTextAndWrap(m_CongratsText, "+" + m_CounterDestroyedItems.ToString(), false, Localization.IsIranStore());
        m_CounterDestroyedItems = 0; // Значение показано, сбрасываем счётчик
        // Killing both tweens and resetting position and alpha makes a new popup start from the
        // start point at zero alpha, even while the previous one is still running.
        KillTweenerFade();
        KillTweenerMove();
        m_RectTransformCongrats.localPosition = m_StartPointCongratsPosition;
        m_CongratsCanvasGroup.alpha = 0f;
        m_CongratsGO.SetActive(true);
        // The popup fades in for 0.3 s, holds for 0.4 s and fades out for 0.3 s, all alongside the
        // 1 s rise. So it is transparent before the move ends and hides it.
        m_TweenerFadeCongrats = m_CongratsCanvasGroup.DOFade(1f, TIME_FADE_UNFADE_CONGRATS).OnComplete
            (
             () =>
             {
                 ShowAndFadeCongrats();
             }
            );
        m_TweenerMoveCongrats = m_RectTransformCongrats.DOLocalMove
                (
                    new Vector3(m_RectTransformCongrats.localPosition.x, m_RectTransformCongrats.localPosition.y + MOVE_Y_DISTANCE, m_RectTransformCongrats.localPosition.z),
                    1f
                 ).OnComplete
                 (
                    () =>
                    {
                        KillTweenerMove();
                        m_CongratsGO.SetActive(false);
                        TryHideShrimp();
                    }
                );
    }

    private void TryHideShrimp()
    {
        // The shrimp stays up only when both counters are non-zero, meaning new items arrived and
        // requests are pending. Otherwise it slides down in 0.2 s.
        if (m_CounterDestroyedItems != 0 && m_ShowShrimpCounter > 0)
        {
            return; // Появились новые уничтоженные элементы, креветку не скрывать
        }

        m_DoTweenerShrimp = m_RectTransformShrimp.DOLocalMove(m_ShrimpStartPosition, TIME_SHRIMP_DISAPPEAR).OnComplete
            (
            () =>
            {
                // The same check runs again after the slide, because Activate can still count
                // during the 0.2 s hide. In that case the shrimp slides back up instead of being
                // deactivated.
                if (m_CounterDestroyedItems != 0 && m_ShowShrimpCounter > 0)
                {
                    KillTweenShrimp();
                    ShowShrimp();
                }
                else
                {
                    KillTweenShrimp();
                    m_RectTransformShrimp.gameObject.SetActive(false);
                }
            }
            );
    }

    private void ShowAndFadeCongrats()
    {
        KillTweenerFade();
        m_TweenerFadeCongrats = m_CongratsCanvasGroup.DOFade(0f, TIME_FADE_UNFADE_CONGRATS).SetDelay(TIME_SHOW_CONGRATS);
    }

    private void KillTweenShrimp()
    {
        if (m_DoTweenerShrimp != null)
        {
            m_DoTweenerShrimp.Kill();
            m_DoTweenerShrimp = null;
        }

        m_DoTweenerShrimp = null;
    }

    private void KillTweenerFade()
    {
        if (m_TweenerFadeCongrats != null)
        {
            m_TweenerFadeCongrats.Kill();
        }

        m_TweenerFadeCongrats = null;
    }

    private void KillTweenerMove()
    {
        if (m_TweenerMoveCongrats != null)
        {
            m_TweenerMoveCongrats.Kill();
        }

        m_TweenerMoveCongrats = null;
    }
}
