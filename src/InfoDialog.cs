/*
 * Shows a message placed on top of the first Canvas found. It has a confirm button and a close
 * button, and both run the same optional callback and then destroy the dialog. Initialization sets
 * the text and wires both buttons, so it must be called before either button does anything.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Класс отображения информационного диалогового окна,
/// текст которого передается при создании, а так же 
/// действие при подтверждении, которое так же передается при создании.
/// </summary> 
public class InfoDialog : MonoBehaviour
{
    [Tooltip("Ссылка на кнопку ок")]
    [SerializeField]
    private Button m_ConfirmButton;

    [Tooltip("Ссылка на кнопку закрыть")]
    [SerializeField]
    private Button m_CloseButton;

    [Tooltip("Ссылка на текстовое поле")]
    [SerializeField]
    private Text m_InfoText;

    private void Start()
    {
        name = "InfoDialog";
        // Clearing sizeDelta makes the rect's size follow its anchors inside the canvas.
        transform.SetParent(FindObjectOfType<Canvas>().transform);
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Each call adds new listeners, so a second call would run okAction twice per click; a null
    /// okAction simply closes the dialog.
    /// </summary>
    public void Initialization(string question, UnityAction okAction = null)
    {
        m_InfoText.SetTextAndWrap(question, false, Localization.IsIranStore());
        m_ConfirmButton.onClick.AddListener(() => {
            if (okAction != null) { okAction(); }
            CloseDialog();
        });

        m_CloseButton.onClick.AddListener(() => {
            if (okAction != null) { okAction(); }
            CloseDialog();
        });
    }

    private void CloseDialog()
    {
        Destroy(gameObject);
    }
}
