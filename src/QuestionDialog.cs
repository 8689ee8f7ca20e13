/*
 * Shows a question with yes, no and close buttons. Start puts it on top of the first Canvas found,
 * and Initialization sets the text and wires the buttons. No and close both run noAction. Each
 * button destroys the dialog and then runs its action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Диалог вопроса: текст и действия для ответов да и нет. Closing counts as no.
/// </summary>
public class QuestionDialog : MonoBehaviour
{
	[Tooltip("Ссылка на кнопку да")]
	[SerializeField]
	private Button m_YesButton;

	[Tooltip("Ссылка на кнопку нет")]
	[SerializeField]
	private Button m_NoButton;

	[Tooltip("Ссылка на кнопку закрыть")]
	[SerializeField]
	private Button m_CloseButton;

	[Tooltip("Ссылка на текстовое поле")]
	[SerializeField]
	private Text m_QuestionText;

	private void Start()
	{
		name = "QuestionDialog";
		transform.SetParent(FindObjectOfType<Canvas>().transform);
		GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.SetAsLastSibling();
	}

	public void Initialization(string question, UnityAction yesAction, UnityAction noAction)
	{
		// The text is wrapped through SetTextAndWrap, with its last flag set by
		// Localization.IsIranStore.
		m_QuestionText.SetTextAndWrap(question, false, Localization.IsIranStore());
		// Destroy only takes effect at the end of the frame, so the action still runs after
		// CloseDialog. Calling Initialization again would add a second set of listeners.
		m_YesButton.onClick.AddListener(() => { CloseDialog(); yesAction(); });
		m_NoButton.onClick.AddListener(() => { CloseDialog(); noAction(); });
		m_CloseButton.onClick.AddListener(() => { CloseDialog(); noAction(); });
	}

	private void CloseDialog()
	{
		Destroy(gameObject);
	}
}
