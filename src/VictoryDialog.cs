/*
 * Editor dialog that gathers the active victory conditions from its panel and passes them to the
 * editor game board as one list. Initialization must be called to hook up the buttons. Confirm and
 * the Enter key both save, while close and cancel only destroy the dialog. Like the other dialogs,
 * Start puts it under the Canvas and draws it on top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Классы, которые будут появляться в момент редактирования Match3
/// </summary>

public class VictoryDialog : MonoBehaviour
{
    #region Constants

    public static readonly int MAX_VICTORY_CONDITION_COUNT = 2;

    #endregion

    #region Inspector

    /// <summary>
    /// This static field is shared by every instance, and each new dialog resets it to zero in
    /// Awake.
    /// </summary>
    public static int VICTORY_CONDITION_COUNT;

    [Tooltip("Ссылка на панель условия победы")]
    [SerializeField]
    private Image m_ConditionPanel;
    [Tooltip("Ссылка на кнопку подтверждения")]
    [SerializeField]
    private Button m_ConfirmButton;
    [Tooltip("Ссылка на кнопку закрыть")]
    [SerializeField]
    private Button m_CloseButton;
    [Tooltip("Ссылка на кнопку отменить")]
    [SerializeField]
    private Button m_CancelButton;

    #endregion

    #region Unity

    private void Awake()
    {
        VICTORY_CONDITION_COUNT = 0;
    }

    private void Start()
    {
        name = "VictoryConditionDialog";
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
            SaveVictoryCondition();
        }
    }

    public void Initialization()
    {
        m_ConfirmButton.onClick.AddListener(SaveVictoryCondition);
        m_CloseButton.onClick.AddListener(CloseDialog);
        m_CancelButton.onClick.AddListener(CloseDialog);
    }

    #endregion

    #region Private

    private void SaveVictoryCondition()
    {
        // A new list is built on each save. For example, with two conditions and only the second
        // active, the list holds one VictoryData made from that condition's type and count. With
        // none active, an empty list is still passed to SaveVictoryData.
        List<VictoryData> _victoryDatas = new List<VictoryData>();
        EditorVictoryCondition[] victoryConditions = m_ConditionPanel.GetComponentsInChildren<EditorVictoryCondition>();
        for (int i = 0; i < victoryConditions.Length; i++)
        {
            if(victoryConditions[i].Active)
            {
                _victoryDatas.Add(new VictoryData(victoryConditions[i].VictoryType, victoryConditions[i].VictoryCount));
            }
        }
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveVictoryData(_victoryDatas);
        // Closing after the save means a second Enter press cannot save again from this dialog.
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
