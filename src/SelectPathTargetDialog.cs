/*
 * Editor dialog that lets the user pick path target types from slot components under a panel and
 * saves them to the editor game board. Initialization must be called to hook up the confirm and
 * close buttons. On Start the dialog puts itself under the scene's Canvas and in front of it.
 * Confirming, by button or the Enter key, saves and then destroys the dialog; closing destroys it
 * without saving.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Классы, которые будут появляться в момент редактирования Match3
/// </summary>
public class SelectPathTargetDialog : MonoBehaviour
{
    #region Inspector

    [Tooltip("Ссылка на кнопку подтверждения")]
    [SerializeField]
    private Button m_ConfirmButton;
    [Tooltip("Ссылка на кнопку закрыть")]
    [SerializeField]
    private Button m_CloseButton;
    [Tooltip("Ссылка на панель целей")]
    [SerializeField]
    private Image m_PathTargerPanel;

    #endregion

    #region Unity

    private void Start()
    {
        name = "SelectPathTargetDialog";
        transform.SetParent(FindObjectOfType<Canvas>().transform);
        // A zero sizeDelta makes the rect exactly fill the area between its anchors.
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        // Being the last sibling makes the dialog draw above the other children of the Canvas.
        transform.SetAsLastSibling();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SavePathTarget();
        }
    }

    public void Initialization()
    {
        m_ConfirmButton.onClick.AddListener(SavePathTarget);
        m_CloseButton.onClick.AddListener(CloseDialog);
    }

    public void DeactivateAllSlots()
    {
        // Only slots currently under the panel are found; each one is reset.
        EditorSelectPathTarget[] targets = m_PathTargerPanel.GetComponentsInChildren<EditorSelectPathTarget>();
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].Deactivate();
        }
    }

    #endregion

    #region Private

    private void SavePathTarget()
    {
        EditorSelectPathTarget[] targets = m_PathTargerPanel.GetComponentsInChildren<EditorSelectPathTarget>();
        for (int i = 0; i < targets.Length; i++)
        {
            // Each active slot causes its own save call, so three active slots give three calls.
            // With none active, nothing is saved but the dialog still closes.
            if(targets[i].Active)
            {
                ((EditorGameBoard)Match3Manager.Instance.GameBoard).SavePathTargetTypeData(targets[i].PathTargetType);
            }
        }
        CloseDialog();
    }

    /// <summary>
    /// Закрыть окно
    /// </summary>
    private void CloseDialog()
    {
        Destroy(gameObject);
    }

    #endregion
}
