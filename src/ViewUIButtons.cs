/*
 * Slides three UI groups (top, bottom, right) between the local positions recorded in Start and
 * the positions of three target transforms, each with a 0.5-second DOTween move, and exposes the
 * component through a static Instance. Callers pass a mark and a desired state to
 * SetUIButtonState. Stored requests are ranked viewUIButtons < delayedReward < tutorialMode <
 * actionMode, and the highest one chooses between EnableAllButtons and DisableAllButtons. Hiding
 * also hides the pooled task panel window and shows the skip button; showing hides the skip button
 * and runs the task panel's show coroutine.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ViewUIButtons : MonoBehaviour
{
    public enum UIButtonStateControlMark
    {
        viewUIButtons,
        actionMode,
        delayedReward,
        tutorialMode
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
    /// after it is destroyed; OnEnable reads it through Instance, which works because Awake runs
    /// first.
    /// </summary>
    private static ViewUIButtons m_instance;

    [SerializeField]
    private GameObject contentUp;

    [SerializeField]
    private GameObject contentButtom;

    [SerializeField]
    private GameObject contenRight;

    [SerializeField]
    private Transform targetButtom;

    [SerializeField]
    private Transform targetUp;

    [SerializeField]
    private Transform targetRight;

    [SerializeField]
    private ViewButtonSkip viewButtonSkip;

    [SerializeField]
    private ViewButtonDebugLevelSelector _viewButtonDebugLevelSelector;

    [SerializeField]
    private InterceptorOfLocationClickEvents interceptorOfLocationClickEvents;

    private Vector3 startPosUp;
    private Vector3 startPosBottom;
    private Vector3 startPosRight;

    private ViewWindowTaskPanel viewTaskWindowPanel;

    /// <summary>
    /// Fixed rank of each mark, filled in InitStateControlOnBasisOfPriorities; the larger number
    /// wins when several marks hold a request.
    /// </summary>
    private Dictionary<UIButtonStateControlMark, int> uiButtonStateControlPriorities;
    /// <summary>
    /// Pending requests, at most one per mark: setting a mark again with the other state removes
    /// its entry instead of storing the new value.
    /// </summary>
    private List<KeyValuePair<UIButtonStateControlMark, bool>> savedStateMarkList;

    private int k;

    public static ViewUIButtons Instance
    {
        get
        {
            return m_instance;
        }
        set { }
    }

    public ViewButtonDebugLevelSelector GetViewButtonDebugLevelSelector
    {
        get
        {
            return _viewButtonDebugLevelSelector;
        }
    }

    public InterceptorOfLocationClickEvents GetInterceptorOfLocationClickEvents
    {
        get
        {
            return interceptorOfLocationClickEvents;
        }
    }

    public ViewButtonSkip GetViewButtonSkip
    {
        get
        {
            return viewButtonSkip;
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }

    private void OnEnable()
    {
        // Rebuilding here drops any requests stored before the component was last disabled, and
        // the UI then starts hidden.
        InitStateControlOnBasisOfPriorities();

        DisableAllButtons();
        Instance.GetViewButtonSkip.HideButtonSkip();
    }

    private void Start()
    {
        // Recorded as the groups stand when Start runs; EnableAllButtons tweens back to these.
        startPosUp = contentUp.transform.localPosition;
        startPosBottom = contentButtom.transform.localPosition;
        startPosRight = contenRight.transform.localPosition;
    }

    private void InitStateControlOnBasisOfPriorities()
    {
        savedStateMarkList = new List<KeyValuePair<UIButtonStateControlMark, bool>>();

        uiButtonStateControlPriorities =
            new Dictionary<UIButtonStateControlMark, int>();
        uiButtonStateControlPriorities.Add(UIButtonStateControlMark.viewUIButtons, 0);
        uiButtonStateControlPriorities.Add(UIButtonStateControlMark.delayedReward, 1);
        uiButtonStateControlPriorities.Add(UIButtonStateControlMark.tutorialMode, 2);
        uiButtonStateControlPriorities.Add(UIButtonStateControlMark.actionMode, 3);
    }

    public void SetUIButtonState(UIButtonStateControlMark mark, bool state)
    {
        // An existing entry with the opposite state cancels that mark's request; the same state
        // again is only logged and leaves the list unchanged.
        int index = savedStateMarkList.FindIndex(item => item.Key == mark);
        if(index != -1)
        {
            if(savedStateMarkList[index].Value != state)
            {
                savedStateMarkList.RemoveAt(index);
            }
            else
            {
                Debug.LogError("[ViewUIButtons:SetUIButtonState]: Duplicate state in SetUIButtonState. Mark: " +
                    mark + ", state: " + state);
            }
        }
        else
        {
            savedStateMarkList.Add(new KeyValuePair<UIButtonStateControlMark, bool>(mark, state));
        }

        // The highest-ranked stored mark decides. Example: with delayedReward=false (rank 1) and
        // actionMode=true (rank 3) stored, the buttons show; a later actionMode=false removes
        // actionMode's entry, leaving delayedReward=false, so they hide.
        if (savedStateMarkList.Count > 0)
        {
            KeyValuePair<UIButtonStateControlMark, bool> markAndStateWithGreatestPriority =
                savedStateMarkList[0];
            for (int k = 1; k < savedStateMarkList.Count; k++)
            {
                if (uiButtonStateControlPriorities[savedStateMarkList[k].Key] >
                    uiButtonStateControlPriorities[markAndStateWithGreatestPriority.Key])
                {
                    markAndStateWithGreatestPriority = savedStateMarkList[k];
                }
            }

            if (markAndStateWithGreatestPriority.Value)
            {
                EnableAllButtons();
            }
            else
            {
                DisableAllButtons();
            }
        }
        else
        {
            // With no stored request, for example after the last one was cancelled, the state
            // passed in this call is applied directly.
            if(state)
            {
                EnableAllButtons();
            }
            else
            {
                DisableAllButtons();
            }
        }
    }

    private void DisableAllButtons()
    {
        contentUp.transform.DOLocalMove(targetUp.transform.localPosition, 0.5f);
        contentButtom.transform.DOLocalMove(targetButtom.transform.localPosition, 0.5f);
        contenRight.transform.DOLocalMove(targetRight.transform.localPosition, 0.5f);

        // The task panel is looked up in the pool lazily and cached; if the pool returns nothing,
        // the panel is skipped and the lookup is retried on the next call.
        if (viewTaskWindowPanel == null)
        {
            ViewWindowControllerBase window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskPanel);
            if (window != null)
            {
                viewTaskWindowPanel = window.GetViewWindow() as ViewWindowTaskPanel;
            }
        }
        if (viewTaskWindowPanel != null)
        {
            viewTaskWindowPanel.HideWindow();
        }

        viewButtonSkip.EnableButtonSkip();
    }

    private void EnableAllButtons()
    {
        viewButtonSkip.DisableButtonSkip();
        contentUp.transform.DOLocalMove(startPosUp, 0.5f);
        contentButtom.transform.DOLocalMove(startPosBottom, 0.5f);
        contenRight.transform.DOLocalMove(startPosRight, 0.5f);

        // As on the hide path, showing just skips the task panel if the pool has no such window yet.
        if (viewTaskWindowPanel == null)
        {
            ViewWindowControllerBase window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskPanel);
            if (window != null)
            {
                viewTaskWindowPanel = window.GetViewWindow() as ViewWindowTaskPanel;
            }
        }
        if (viewTaskWindowPanel != null)
        {
            // The panel's show routine is a coroutine and runs on this component.
            StartCoroutine(viewTaskWindowPanel.IShowWindow());
        }
    }
}
