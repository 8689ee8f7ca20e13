using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Класс отображения кнопок редактирования файла, которые находятся в меню сохранения или загрузки.
/// </summary>
public class FileDialogEdit : MonoBehaviour
{
    [Tooltip("Ссылка на кнопку редактования")]
    [SerializeField]
    private Button m_EditButton;

    [Tooltip("Ссылка на кнопку удалить")]
    [SerializeField]
    private Button m_DeleteButton;

    /// <summary>
    /// Ссылка на диалоговое окно сохранения или загрузки, для того чтобы правильно закрыть его после удаления файла.
    /// </summary>
    public SaveLoadLevelDialog SaveLoadLevelDialog { get; internal set; }
    /// <summary>
    /// Действие при редактирования файла, отсылает тип файла и его имя.
    /// </summary>
    public UnityAction<SaveLoadDialogID, string> EditAction { get; set; }

    private void Start()
    {
        m_EditButton.onClick.AddListener(OnEditClick);
        m_DeleteButton.onClick.AddListener(OnDeleteClick);

        // The delete button starts hidden, and the edit button shows or hides it.
        m_DeleteButton.gameObject.SetActive(false);
    }

    private void OnEditClick()
    {
        if (!m_DeleteButton.gameObject.activeSelf)
        {
            m_DeleteButton.gameObject.SetActive(true);
        }
        else
        {
            m_DeleteButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when no EditAction is assigned.
    /// </summary>
    private void OnDeleteClick()
    {
        if (EditAction != null)
        {
            // Destroy is deferred to the end of the frame, so the dialog's DialogID can still be
            // read on the next line.
            Destroy(SaveLoadLevelDialog.gameObject);
            EditAction(SaveLoadLevelDialog.DialogID, this.name);
        }
    }
}
