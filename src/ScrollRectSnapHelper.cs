/*
 * Snaps a horizontal ScrollRect to evenly spaced pages. When a drag starts, the script records the
 * position and time and stops animating. When it ends, it rounds to the nearest page, and a fast,
 * long enough drag counts as a flick that moves one page further in the drag's direction. After
 * that, Update eases the scroll position toward the chosen page. It also keeps the title container
 * horizontally aligned with the planet container, and shows the location name on the first page
 * and hides it on the last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectSnapHelper : MonoBehaviour, IEndDragHandler, IBeginDragHandler, IDragHandler
{    
    public int NumberOfScreens = 3;
    [Tooltip("How fast does it tween to next page when Flick gesture is detected")]
    public float ThrowSpeed = 5f;
    [Tooltip("Percent scroll needs to be moved to detect Flick gesture")]
    public float FlickPercentThreshold = 0.05f;
    [Tooltip("Maximum time length from drag begin to drag end to clasify as a Flick gesture")]
    public float FlickTimeThreshold = 0.2f;
    
    private float screenStep;
    private float desiredScreenPos;
    private float dragStartPos;
    private float flickStartTimeStamp;
    private bool canAnimate;
    private ScrollRect scrollRect;
    
    [SerializeField] private GameObject containerTitle;
    [SerializeField] private GameObject containerPlanet;
    [SerializeField] private CanvasGroup m_CanvasGroupLocationName;
    
    private void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        // Needs NumberOfScreens of at least 2; for 3 screens the step is 0.5, so the pages sit at
        // 0, 0.5 and 1.
        screenStep = 1f / (NumberOfScreens - 1);

        desiredScreenPos = Mathf.Clamp01(desiredScreenPos + screenStep * Mathf.Sign(scrollRect.horizontalNormalizedPosition));

        // If the flag is set, EndDrag turns animation on and the next line aims it at page 0;
        // otherwise nothing animates until the first drag ends.
        if (PlayerPrefsRequest.GetBool("Flag_ExecutedTutorial_Planets"))
        {
            EndDrag();
        }
        desiredScreenPos = 0f;
    }

    /// <summary>
    /// Moves one page in the sign of direction, clamped to the ends; it has a visible effect only
    /// once canAnimate is true.
    /// </summary>
    public void Scroll(float direction) //1 or -1
    {
        desiredScreenPos = Mathf.Clamp01(desiredScreenPos + screenStep * Mathf.Sign(direction));
    }

    /// <summary>
    /// Left empty on purpose: implementing IDragHandler lets this object become the drag target, so
    /// begin and end drag events reach it.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
    }

    private void Update()
    {
        containerTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(containerPlanet.GetComponent<RectTransform>().anchoredPosition.x, containerTitle.GetComponent<RectTransform>().anchoredPosition.y);
      
        if (canAnimate)
        {
            // Covers a fraction of the remaining distance each frame, e.g. 5 × 0.02 = 0.1, or 10%,
            // which gives an easing-out motion.
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, desiredScreenPos, Time.deltaTime * ThrowSpeed);
            CheckLocationVisible();
        }
    }

    private void CheckLocationVisible()
    {
        // Exact comparisons hold because desiredScreenPos is only ever set to rounded or clamped
        // page values; middle pages leave alpha unchanged.
        if (desiredScreenPos == 0 && m_CanvasGroupLocationName.alpha == 0)
        {
            m_CanvasGroupLocationName.alpha = 1;
        }
        else if (desiredScreenPos == 1 && m_CanvasGroupLocationName.alpha == 1)
        {
            m_CanvasGroupLocationName.alpha = 0;
        }
    }
    public void OnBeginDrag(PointerEventData data)
    {
        StartDrag();
    }

    private void StartDrag()
    {
        canAnimate = false;
        dragStartPos = scrollRect.horizontalNormalizedPosition;
        flickStartTimeStamp = Time.time;
    }

    public void OnEndDrag(PointerEventData data)
    {
        EndDrag();
    }

    private void EndDrag()
    {
        // Snaps to the nearest page: 0.6 / 0.5 = 1.2, which rounds to 1 and gives 0.5.
        desiredScreenPos = Mathf.Round(scrollRect.horizontalNormalizedPosition / screenStep) * screenStep;

        // Example: moving from 0.5 to 0.58 within 0.1 s exceeds 0.05 in under 0.2 s, so the target
        // advances to 1.0.
        if (Time.time - flickStartTimeStamp < FlickTimeThreshold
            && Mathf.Abs(scrollRect.horizontalNormalizedPosition - dragStartPos) > FlickPercentThreshold)
        {
            desiredScreenPos = Mathf.Clamp01(desiredScreenPos + screenStep * Mathf.Sign(scrollRect.horizontalNormalizedPosition - dragStartPos));
        }
        canAnimate = true;
    }
}
