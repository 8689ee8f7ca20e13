/*
 * Runs a dialog that asks which game mode a new level should use and hands the choice to a
 * caller-supplied callback. Start shows a hint with the board's size caps, places the dialog on
 * top of the first Canvas found and wires the cancel and close buttons. Initialization adds the
 * create handler, which reports the mode picked in the toggle group and then destroys the dialog.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CreateNewLevelDialog : MonoBehaviour
{
    [Tooltip("Ссылка на кнопку потверждения создания уровня")]
    [SerializeField]
    private Button m_CreateButton;
    [Tooltip("Ссылка на кнопку отмены")]
    [SerializeField]
    private Button m_CancelButton;
    [Tooltip("Ссылка на кнопку закрыть")]
    [SerializeField]
    private Button m_CloseButton;
    [Tooltip("Ссылка на текст подсказки")]
    [SerializeField]
    private Text m_TooltipText;

    [Tooltip("Ссылка на тогл групу выбора игрового режима")]
    [SerializeField]
    private ToggleGroup m_ToggleGroup;

    /// <summary>
    /// Both dimensions are set to GameBoard's maximums in Start.
    /// </summary>
    private int m_CurrentGameBoardColumn;
    private int m_CurrentGameBoardRow;

    private void Start()
    {
        // The hint text shows the largest board size a level may have.
        TextEx.SetTextAndWrap(m_TooltipText, $"(Max Size: {GameBoard.MAX_COLUMN} x {GameBoard.MAX_ROW} )", false, Localization.IsIranStore());

        m_CurrentGameBoardColumn = GameBoard.MAX_COLUMN;
        m_CurrentGameBoardRow = GameBoard.MAX_ROW;

        this.name = "CreateNewLevelDialog";
        // Places the dialog under the canvas and fills it in the same way as the other editor
        // dialogs.
        this.transform.SetParent(GameObject.FindObjectOfType<Canvas>().transform);
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        this.transform.SetAsLastSibling();

        m_CancelButton.onClick.AddListener(CloseDialog);
        this.m_CloseButton.onClick.AddListener(CloseDialog);
    }

    private void CloseDialog()
    {
        Destroy(this.gameObject);
    }

    public void Initialization(UnityAction<GameType> confirmAction)
    {
        // The callback runs before the dialog is destroyed, so it sees the dialog still in place
        // and gets a mode read while the toggles exist.
        m_CreateButton.onClick.AddListener(() =>
        {
            confirmAction.Invoke(GetGameType());
            CloseDialog();
        });
        m_CancelButton.onClick.AddListener(() =>
        {
            CloseDialog();
        });
    }

    /// <summary>
    /// Maps the first active toggle's GameObject name to a game mode: SwapGame gives SWAP and
    /// ChainGame gives CHAIN.
    /// </summary>
    private GameType GetGameType()
    {
        Toggle toggle = m_ToggleGroup.ActiveToggles().FirstOrDefault();

        switch (toggle.name)
        {
            case "SwapGame":
                return GameType.SWAP;
            case "ChainGame":
                return GameType.CHAIN;
            default:
                // Any other name is logged and defaults to SWAP, so level creation still proceeds.
                Debug.LogError("=== CreateNewLevelDialog GetGameType not found game type = " + toggle.name);
                return GameType.SWAP;
        }
    }
}
