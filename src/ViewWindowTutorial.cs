/*
 * Shows a tutorial popup whose position, pivot, background and tap-to-continue button are set by
 * the caller through Init. Close does not push the view to the pool. It only adds a handler to
 * OnDeactivateWindowEvent, and that handler removes itself when the event fires. OnPush
 * deactivates the window at once, with no animation. On CAFE_BAZAAR builds the tutorial text is
 * applied again 0.1 seconds after it is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowTutorial : WindowViewBase
{
    [Tooltip("Ссылка на рисунок бекграунд")]
    [SerializeField]
    private Image m_TutorialWindowBackgroundImage;

    [Tooltip("Ссылка на RectTransform окна")]
    [SerializeField]
    private RectTransform m_WindowRectTransform;

    [Tooltip("Ссылка на текстовое поле туториала")]
    [SerializeField]
    private Text m_TextTutorial;

    [Tooltip("Ссылка на текстовое поле тапнуть чтобы продолжить")]
    [SerializeField]
    private Text m_TextTapToContinue;

    [Tooltip("Ссылка на кнопку закрыть туториал")]
    [SerializeField]
    private Button m_ButtonCloseTutorial;

    public override void Start()
    {
        base.Start();

        if (buttonClose != null)
        {
            buttonClose.onClick.AddListener(Close);
        }

        // The close-tutorial button is shown only when Init is called with showTapToContinue true,
        // so this listener is reachable only then.
        m_ButtonCloseTutorial.onClick.AddListener(Close);
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnPush()
    {
        // DeactivateWindow runs before the object is switched off.
        DeactivateWindow();
        gameObject.SetActive(false);
    }

    public override void Close()
    {
        // Each Close adds one handler, and each raised event removes one.
        OnDeactivateWindowEvent += OnCloseTutorialWindow;
    }

    private void OnCloseTutorialWindow()
    {
        // Removing itself inside the handler limits it to a single run per Close.
        OnDeactivateWindowEvent -= OnCloseTutorialWindow;
    }

    public void SetTextInPopup(string tutorialText)
    {
        // An empty string leaves the previous text in place; a null string is not equal to
        // string.Empty, so it is passed on to SetTextAndWrap.
        if (tutorialText != string.Empty)
        {
            TextEx.SetTextAndWrap(m_TextTutorial, tutorialText,false,Localization.IsIranStore());

            CheckIranText(tutorialText);
        }
    }

    private void CheckIranText(string message)
    {
        if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
        {
            // The coroutine re-applies the same message after 0.1 seconds; the coroutine stops if
            // the object is deactivated before then.
            StartCoroutine(SetIranTextCoroutine(message));
        }
    }

    private System.Collections.IEnumerator SetIranTextCoroutine(string message)
    {
        yield return new WaitForSeconds(0.1f);
        TextEx.SetTextAndWrap(m_TextTutorial, message, false, Localization.IsIranStore());
    }

    /// <summary>
    /// The steps run in this order: visibility of the background and tap-to-continue button, the
    /// pivot with an anchoredPosition reset, then the content's local position.
    /// </summary>
    public void Init(bool showTutorialBackround, bool showTapToContinue, Vector3 windowPosition, UIPivot windowPivot, string tutorialText = "")
    {
        m_TutorialWindowBackgroundImage.enabled = showTutorialBackround;
        m_ButtonCloseTutorial.gameObject.SetActive(showTapToContinue);
        m_TextTapToContinue.gameObject.SetActive(showTapToContinue);
        SetWindowPivot(windowPivot);
        // Builds a new Vector3 from the same three components, so the result equals
        // windowPosition.
        content.gameObject.transform.localPosition = new Vector3(windowPosition.x, windowPosition.y, windowPosition.z);
        if (tutorialText != string.Empty)
        {
            TextEx.SetTextAndWrap(m_TextTutorial, tutorialText,false,Localization.IsIranStore());
            
            CheckIranText(tutorialText);
        }
    }

    /// <summary>
    /// Unlike the longer overload, this one sets the content's world position, keeps the pivot and
    /// visibility as they are, and writes the text even when it is empty.
    /// </summary>
    public void Init(Vector3 windowPosition, string tutorialText = "")
    {
        content.gameObject.transform.position = new Vector3(windowPosition.x, windowPosition.y, windowPosition.z);
        TextEx.SetTextAndWrap(m_TextTutorial, tutorialText,false,Localization.IsIranStore());
        CheckIranText(tutorialText);
    }

    /// <summary>
    /// Pivots are in normalized rect coordinates: (0,0) is bottom-left and (1,1) is top-right. For
    /// example, UI_PIVOT_CENTER_BOTTOM gives (0.5, 0), so the rect extends upward from its
    /// position.
    /// </summary>
    private void SetWindowPivot(UIPivot windowPivot)
    {
        switch (windowPivot)
        {
            case UIPivot.UI_PIVOT_CENTER:
                m_WindowRectTransform.pivot = new Vector2(0.5f, 0.5f);
                break;
            case UIPivot.UI_PIVOT_CENTER_BOTTOM:
                m_WindowRectTransform.pivot = new Vector2(0.5f, 0);
                break;
            case UIPivot.UI_PIVOT_CENTER_TOP:
                m_WindowRectTransform.pivot = new Vector2(0.5f, 1);
                break;
            case UIPivot.UI_PIVOT_CENTER_LEFT:
                m_WindowRectTransform.pivot = new Vector2(0, 0.5f);
                break;
            case UIPivot.UI_PIVOT_CENTER_RIGTH:
                m_WindowRectTransform.pivot = new Vector2(1, 0.5f);
                break;
            case UIPivot.UI_PIVOT_TOP_RIGTH:
                m_WindowRectTransform.pivot = new Vector2(1, 1);
                break;
            case UIPivot.UI_PIVOT_TOP_LEFT:
                m_WindowRectTransform.pivot = new Vector2(0, 1);
                break;
            case UIPivot.UI_PIVOT_BOTTOM_LEFT:
                m_WindowRectTransform.pivot = new Vector2(0, 0);
                break;
            case UIPivot.UI_PIVOT_BOTTOM_RIGTH:
                m_WindowRectTransform.pivot = new Vector2(1, 0);
                break;
            // Any value not listed keeps the current pivot.
            default:
                break;
        }
        // Runs for every case, including default, so the window rect always lands on its anchors
        // after the pivot change.
        m_WindowRectTransform.anchoredPosition = Vector2.zero;
    }

    public sealed override void SetLocalizationElements()
    {
        // Only the tap-to-continue label is localized here; the tutorial text itself comes from
        // Init or SetTextInPopup, and only its font is set.
        TextEx.SetTextAndWrap(m_TextTapToContinue, WrapperUILocalization.Instance.GetTutorial_M3TapToContinue(),false,Localization.IsIranStore());
        m_TextTutorial.font = Localization.GetCurrentFont;
        m_TextTapToContinue.font = Localization.GetCurrentFont;
    }
}
