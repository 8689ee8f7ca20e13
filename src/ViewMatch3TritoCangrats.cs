/*
 * Plays a one-shot congratulation. A character slides in sideways while tilting, then a congrats
 * image rises and fades while its matching sound plays, and finally the character tilts back and
 * slides out. Activate starts the slide-in, and its completion starts the popup and schedules the
 * exit after TIME_TRITO_SHOW. The popup and the character run on separate tweens, and each hides
 * its own object when its move finishes. A new Activate is ignored only while both objects are
 * active; otherwise it restarts the character from its start point.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Показывает трито, его анимацию и сообщения с поздравлением.
/// </summary>
public class ViewMatch3TritoCangrats : MonoBehaviour
{
    private const float TIME_TRITO_APPEAR = 0.4f;
    private const float TIME_TRITO_DISAPPEAR = 0.2f;
    private const float TIME_TRITO_SHOW = 0.7f;
    private const float TIME_FADE_UNFADE_CONGRATS = 0.3f;
    private const float TIME_SHOW_CONGRATS = 0.4f;
    private const float TRITO_ANGLER = 15f;

    [SerializeField] private RectTransform m_RectTransformTrito;
    [SerializeField] private GameObject m_TritoGO;
    [SerializeField] private RectTransform m_RectTransformCongrats;
    [SerializeField] private GameObject m_CongratsGO;
    [SerializeField] private Image m_CongratsImage;
    [SerializeField] private CanvasGroup m_CongratsCanvasGroup;
    private readonly float MOVE_Y_DISTANCE = 0.5f * GameBoardCell.CELL_SIZE * Match3Manager.PIXEL_PER_UNIT;
    private Vector3 m_StartPointCongratsPosition;
    private float m_TritoWidth;
    private float m_TritoHeight;
    private Tweener m_DoTweenerTrito;
    private Tweener m_DoTweenerRotateTrito;
    private Tweener m_TweenerFadeCongrats;
    private Tweener m_TweenerMoveCongrats;
    private Vector2 m_TritoStartPosition;
    private Vector2 m_TritoEndtPosition;

    private void Awake()
    {
        m_TritoWidth = m_RectTransformTrito.sizeDelta.x;
        m_TritoHeight = m_RectTransformTrito.sizeDelta.y;
        // Start and end x come from the character's width, not its scene x. It begins half a width
        // right of the parent origin and ends 0.22 widths left of it; for example, a width of 200
        // goes from 100 to -44. Its y stays as placed.
        m_TritoStartPosition = new Vector2(m_TritoWidth * 0.5f, m_RectTransformTrito.localPosition.y);
        m_TritoEndtPosition = new Vector2(-m_TritoWidth * 0.22f, m_RectTransformTrito.localPosition.y);
        m_StartPointCongratsPosition = m_RectTransformCongrats.localPosition;
        m_RectTransformCongrats.localPosition = m_StartPointCongratsPosition;
        m_TritoGO.SetActive(false);
        m_CongratsGO.SetActive(false);
    }

    public void Activate()
    {
        // Both objects must be active. During the slide-in the popup is still hidden, so a second
        // call at that time restarts the slide from the start point.
        if (m_TritoGO.activeInHierarchy == true && m_CongratsGO.activeInHierarchy == true)
        {
            return; // если уже в процессе активации, не нужно запускать заново
        }

        // Трито
        m_RectTransformTrito.localPosition = m_TritoStartPosition;
        m_RectTransformTrito.localEulerAngles = Vector3.zero;
        m_TritoGO.SetActive(true);
        // This tilt tween is not kept in a field. It lasts the same 0.4 s as the move, so both end
        // together at 15 degrees.
        m_RectTransformTrito.DOLocalRotate(new Vector3(0, 0, TRITO_ANGLER), TIME_TRITO_APPEAR);
        m_DoTweenerTrito = m_RectTransformTrito.DOLocalMove(
            m_TritoEndtPosition,
            TIME_TRITO_APPEAR).SetEase(Ease.InOutQuint).OnComplete
            (
            () =>
            {
                ShowCongrats();
                ShowTritoAndDeactivate(TIME_TRITO_SHOW); // Скрыть трито через TIME_TRITO_SHOW        
            }
            );
    }

    /// <summary>
    /// Держит трито на экране заданное время, затем поворачивает обратно и скрывает.
    /// </summary>
    /// <param name="timeShow">Время показа</param>
    private void ShowTritoAndDeactivate(float timeShow)
    {
        // The entry tween references are cleared before the exit tweens are stored. Both exit
        // tweens wait timeShow seconds and then take 0.2 s.
        KillTweenTrito();
        m_DoTweenerRotateTrito = m_RectTransformTrito.DOLocalRotate(Vector3.zero, TIME_TRITO_DISAPPEAR).SetDelay(timeShow);
        m_DoTweenerTrito = m_RectTransformTrito.DOLocalMove
                                (
                                  m_TritoStartPosition,
                                  TIME_TRITO_DISAPPEAR
                                ).SetDelay(timeShow).OnComplete
                                (
                                    () =>
                                    {
                                        KillTweenTrito();
                                        m_RectTransformTrito.gameObject.SetActive(false);
                                    }
                                );
    }

    private void ShowCongrats()
    {
        int speakIndex = 0;
        // The lookup reports through speakIndex which congrats it chose, and that index picks the
        // sound, so the image and the sound match.
        m_CongratsImage.sprite= Match3Manager.Instance.GamePieceInstance.GetSpriteCongratsM3Trito(out speakIndex);
        WrapperMatch3Sound.Instance.PlaySound_CongratsM3Trito(speakIndex);
        // Position and alpha are reset so that each popup starts invisible at the scene position.
        m_RectTransformCongrats.localPosition = m_StartPointCongratsPosition;
        m_CongratsCanvasGroup.alpha = 0f;
        m_CongratsGO.SetActive(true);
        // The popup fades in for 0.3 s, holds for 0.4 s and fades out for 0.3 s while the 1 s rise
        // runs. The rise hides the popup when it completes.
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
                    }
                );
    }

    private void ShowAndFadeCongrats()
    {
        KillTweenerFade();
        // The delay keeps the image fully visible for TIME_SHOW_CONGRATS before the fade-out
        // starts.
        m_TweenerFadeCongrats = m_CongratsCanvasGroup.DOFade(0f, TIME_FADE_UNFADE_CONGRATS).SetDelay(TIME_SHOW_CONGRATS);
    }

    /// <summary>
    /// Kills and clears both stored character tweens, the move and the rotate, so a new pair can be
    /// stored.
    /// </summary>
    private void KillTweenTrito()
    {
        if (m_DoTweenerTrito != null)
        {
            m_DoTweenerTrito.Kill();
            m_DoTweenerTrito = null;
        }

        m_DoTweenerTrito = null;
        if (m_DoTweenerRotateTrito != null)
        {
            m_DoTweenerRotateTrito.Kill();
            m_DoTweenerRotateTrito = null;
        }

        m_DoTweenerRotateTrito = null;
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
