/*
 * Darkens the screen for a tutorial step and cuts a hole over a target through a movable mask,
 * optionally pointing at it with an arrow or showing popup text. It fades in over 0.4 s when
 * enabled, then fades out over 0.1 s when pushed before deactivating itself. The mask setters
 * place the hole in local or world space. Close restores raycast blocking on the background image,
 * so the next step starts from a blocking overlay.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using DG.Tweening;

public class ViewWindowForSelectObjectInTutorial : WindowViewBase
{
    #region SerializeFields

    [SerializeField]
    private GameObject _mask;

    [SerializeField]
    private GameObject _arrow;

    [SerializeField]
    private Sprite _circularMask;

    [SerializeField]
    private Sprite _rectangularMask;
    [SerializeField]
    private Image _maskImage;

    #endregion SerializeFields

    public GameObject GetArrow
    {
        get
        {
            return _arrow;
        }
    }

    #region private fields

    private bool _enableButtons;

    private Sequence sequence;

    #endregion private fields

    [SerializeField]
    ViewWindowTutorial _viewTutorialWindow;

    public ViewWindowTutorial GetViewTutorialWindow
    {
        get
        {
            return _viewTutorialWindow;
        }

        set
        {

        }
    }

    #region Methods

    #region basic methods

    public override void OnEnable()
    {
        cg = gameObject.GetComponent<CanvasGroup>();

        if (cg == null)
        {
            cg = gameObject.AddComponent<CanvasGroup>();
        }

        cg.alpha = 0f;
        // Any running fade is killed before a new one starts, so an enable right after a push does
        // not finish the earlier fade-out.
        sequence.Kill();
        sequence = DOTween.Sequence();
        // SetSpeedBased has no effect on a sequence, so the 0.4 stays a duration.
        sequence.Append
            (
                DOTween.To(() => cg.alpha, i => cg.alpha = i, 1f, 0.4f).OnComplete
                (() =>
                {
                })).SetSpeedBased();
        gameObject.transform.SetAsLastSibling();
    }

    public override void OnPush()
    {
        sequence.Kill();
        sequence = DOTween.Sequence();
        sequence.Append
            (
                DOTween.To(() => cg.alpha, i => cg.alpha = i, 0f, 0.1f).OnComplete
                (() =>
                {
                    // The object and the window are deactivated only once the fade-out ends.
                    gameObject.SetActive(false);
                    DeactivateWindow();
                })).SetSpeedBased();
    }

    public override void Start()
    {
    }

    #endregion basic methods

    public override void OnDisable()
    {
        // Stops the content and fade tweens so no fade callback runs on a disabled window.
        base.OnDisable();
        content.transform.DOKill();
        sequence.Kill();
    }

    public override void Close()
    {
        if (_enableButtons)
        {
            _enableButtons = false;
        }
        // Undoes the raycastTarget = false that the mask setters can apply.
        gameObject.GetComponent<Image>().raycastTarget = true;

        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial, this);
    }

    public void ActivateDialogPopupAndSetText(string text)
    {
        _viewTutorialWindow.SetTextInPopup(text);
        gameObject.GetComponent<Image>().enabled = true;
        _mask.SetActive(true);
    }

    public override void Initialize()
    {
		ViewUIButtons.Instance.GetViewButtonSkip.HideButtonSkip();
    }

    public void SetMaskSprite(eMaskSprite maskType)
    {
        // Circular masks are drawn as simple images, while rectangular ones are sliced so their
        // border keeps its shape at any size. Any other value leaves the sprite unchanged.
        switch (maskType)
        {
            case eMaskSprite.Circular:
                _maskImage.sprite = _circularMask;
                _maskImage.type = Image.Type.Simple;
                break;

            case eMaskSprite.Rectangular:
                _maskImage.sprite = _rectangularMask;
                _maskImage.type = Image.Type.Sliced;
                break;
        }
    }

    /// <summary>
    /// Places the hole in the parent's local space, hides the arrow and sets _enableButtons.
    /// Passing true lets taps reach whatever lies under the overlay.
    /// </summary>
    public void SetPositionMask(Vector2 position, Vector2 size, bool deactiveRaycastTarget = false)
    {
        _mask.GetComponent<RectTransform>().sizeDelta = size;
        _mask.transform.localPosition = position;
        _arrow.SetActive(false);
        if (deactiveRaycastTarget)
        {
            gameObject.GetComponent<Image>().raycastTarget = false;
        }
        _enableButtons = true;
    }

    //for quest
    public void SetPositionMaskForTaskTutorial(Vector2 position, Vector2 size, bool deactiveRaycastTarget = false)
    {
        _mask.GetComponent<RectTransform>().sizeDelta = size;
        // Unlike SetPositionMask, this positions the hole in world space and shows the arrow.
        _mask.transform.position = position;
        if (deactiveRaycastTarget)
        {
            gameObject.GetComponent<Image>().raycastTarget = false;
        }

        _arrow.SetActive(true);
    }

    public void SetPositionMaskForTaskTutorial(Vector2 position, Vector2 size, Vector2 arrowOffset, bool deactiveRaycastTarget = false)
    {
        SetPositionMaskForTaskTutorial(position, size, deactiveRaycastTarget);
        RectTransform arrowRect = _arrow.GetComponent<RectTransform>();
        // The offset is added to the arrow's current local position, and nothing here resets it.
        // Repeated calls therefore add up: an offset of (10, 0) applied twice moves the arrow 20
        // to the right.
        arrowRect.transform.localPosition += new Vector3(arrowOffset.x, arrowOffset.y, 0f);
    }
    #endregion Methods
}
