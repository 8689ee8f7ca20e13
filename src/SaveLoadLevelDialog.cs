using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Диалог загрузки и сохранения уровня: список файлов в папке уровней, поле имени и кнопка действия.
/// A file row sets the name; the confirm button hands the name to the caller and closes the dialog.
/// </summary>
public class SaveLoadLevelDialog : MonoBehaviour
{
	[Tooltip("Ссылка на заголовок")]
	[SerializeField]
	private Text m_TitleText;

	[Tooltip("Ссылка на поле ввода имени файла")]
	[SerializeField]
	private InputField m_FileNameInputField;

	[Tooltip("Ссылка на кнопку подтверждения")]
	[SerializeField]
	private Button m_ConfirmButton;

	[Tooltip("Ссылка на текст кнопки подтверждения")]
	[SerializeField]
	private Text m_ConfirmButtonText;

	[Tooltip("Ссылка на кнопку закрыть")]
	[SerializeField]
	private Button m_CloseButton;

	[Tooltip("Ссылка на трансформ списка файлов")]
	[SerializeField]
	private Transform m_FileListTransform;

	[Tooltip("Префаб строки файла")]
	[SerializeField]
	private FileDialogEdit m_FilePrefab;

	private UnityAction<string> m_OkAction;

	public SaveLoadDialogID DialogID { get; private set; }

	private void Start()
	{
		name = "SaveLoadLevelDialog";
		transform.SetParent(FindObjectOfType<Canvas>().transform);
		GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.SetAsLastSibling();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Confirm();
		}
	}

	/// <summary>
	/// Lists the files under path that match pattern, by name without extension and in name order.
	/// editAction goes to each row's edit buttons (delete).
	/// </summary>
	public void Initialization(SaveLoadDialogID dialogID, string title, string buttonText, string path, string pattern, UnityAction<string> okAction, UnityAction<SaveLoadDialogID, string> editAction)
	{
		DialogID = dialogID;
		m_OkAction = okAction;
		m_TitleText.text = title;
		m_ConfirmButtonText.text = buttonText;
		m_ConfirmButton.onClick.AddListener(Confirm);
		m_CloseButton.onClick.AddListener(CloseDialog);

		if (!Directory.Exists(path))
			return;
		string[] files = Directory.GetFiles(path, pattern);
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			string fileName = Path.GetFileNameWithoutExtension(file);
			FileDialogEdit fileRow = Instantiate(m_FilePrefab, m_FileListTransform);
			fileRow.name = fileName;
			fileRow.GetComponentInChildren<Text>().text = fileName;
			fileRow.GetComponent<Button>().onClick.AddListener(() => SetLevelName(fileName));
			fileRow.SaveLoadLevelDialog = this;
			fileRow.EditAction = editAction;
		}
	}

	public void SetLevelName(string levelName)
	{
		m_FileNameInputField.text = levelName;
	}

	/// <summary>
	/// An empty name does nothing; otherwise the dialog closes and the caller gets the name.
	/// </summary>
	private void Confirm()
	{
		if (m_FileNameInputField.text.Trim() == string.Empty)
			return;
		CloseDialog();
		m_OkAction(m_FileNameInputField.text);
	}

	private void CloseDialog()
	{
		Destroy(gameObject);
	}
}
