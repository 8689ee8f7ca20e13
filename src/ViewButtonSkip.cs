/*
 * A skip button whose label follows the current language and which hides itself when pressed. A
 * press sets alpha to zero and disables interaction without deactivating the object, so the public
 * methods can show it again. EnableButtonSkip and DisableButtonSkip move the button to the finish
 * or start target position and restore visibility. A CanvasGroup is fetched or added lazily before
 * any alpha change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewButtonSkip : MonoBehaviour
{
    [SerializeField]
    private Transform _targetStartPosBtn;
    [SerializeField]
    private Transform _targetFinishPosBtn;

    [SerializeField]
    private Button _btnSkipAction;
    [SerializeField]
    protected Text m_TexSkipButton;

    [SerializeField]
    private DOTweenAnimation DOTanimation;

    private CanvasGroup _canvasGroup;
    // Use this for initialization
    void Start()
    {
        // The handler is removed in OnDestroy, so a language change after destruction does not
        // reach this object.
        Localization.OnLanguageChage += OnLanguageChange;
        _btnSkipAction.onClick.AddListener(OnBthSkipAction);
    }

    private void OnDestroy()
    {
        Localization.OnLanguageChage -= OnLanguageChange;
    }

    private void OnLanguageChange()
    {
        m_TexSkipButton.font = Localization.GetCurrentFont;
        m_TexSkipButton.SetTextAndWrap(WrapperUILocalization.Instance.GetButtonSkip(), false, Localization.IsIranStore());
    }

    private void OnEnable()
    {
        OnLanguageChange();
    }

    /// <summary>
    /// Reuses an existing CanvasGroup or adds one, so the show and hide methods work even if the
    /// object has none.
    /// </summary>
    private void IfNeedAddCanvasGroup()
    {
        if (_canvasGroup == null)
        {
            _canvasGroup = gameObject.GetComponent<CanvasGroup>();
            if (_canvasGroup == null)
            {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }
    }

    private void OnBthSkipAction()
    {
        _btnSkipAction.interactable = false;
        IfNeedAddCanvasGroup();
        _canvasGroup.alpha = 0;
    }

    #region public methodes

    /// <summary>
    /// The label starts at zero scale and grows to full size over one second, using the ease curve
    /// of the attached DOTweenAnimation.
    /// </summary>
    public void EnableButtonSkip()
    {
        m_TexSkipButton.gameObject.transform.localScale = Vector3.zero;
        _btnSkipAction.gameObject.transform.localPosition = _targetFinishPosBtn.localPosition;
        m_TexSkipButton.gameObject.transform.DOScale(1, 1).SetEase(DOTanimation.easeCurve);
        IfNeedAddCanvasGroup();
        _canvasGroup.alpha = 1;
        _btnSkipAction.interactable = true;
    }

    public void DisableButtonSkip()
    {
        IfNeedAddCanvasGroup();
        _btnSkipAction.gameObject.transform.localPosition = _targetStartPosBtn.localPosition;
        _canvasGroup.alpha = 1;
        _btnSkipAction.interactable = true;
    }

    public void ShowButtonSkip()
    {
        IfNeedAddCanvasGroup();
        _canvasGroup.alpha = 1;
        _btnSkipAction.interactable = true;
    }

    public void HideButtonSkip()
    {
        IfNeedAddCanvasGroup();
        _canvasGroup.alpha = 0;
        _btnSkipAction.interactable = false;
    }

    #endregion
}
