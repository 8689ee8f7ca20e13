/*
 * Runs a modal editor dialog that sets a boss's life value and attack item type, then writes both
 * to the editor game board. Start puts the dialog under the first Canvas found, centres it and
 * raises it above its siblings. Initialization must be called separately: it wires the buttons and
 * the input field, and loads the board's current life value. The confirm button or the Return key
 * saves through an EditorGameBoard cast and destroys the dialog, while Close destroys it without
 * saving.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BossDialog : MonoBehaviour
{
    [Tooltip("Ссылка на кнопку подтверждения")]
    [SerializeField]
    private Button m_ConfirmButton;
    [Tooltip("Ссылка на кнопку закрыть")]
    [SerializeField]
    private Button m_CloseButton;

    [SerializeField]
    private InputField m_LifeLimitInputField;

    [SerializeField]
    private ToggleGroup m_ToggleGroup;

    private int m_LifeLimit;

    private void Start()
    {
        this.name = "BossDialog";
        this.transform.SetParent(GameObject.FindObjectOfType<Canvas>().transform);
        // A zero sizeDelta makes the rect exactly span its anchors, so its size comes from the
        // anchor setup alone.
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        // Being the last sibling makes the dialog draw over every other child of the canvas.
        this.transform.SetAsLastSibling();
    }

    private void Update()
    {
        // Return is polled each frame and does the same as the confirm button, saving whatever
        // m_LifeLimit holds at that moment.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SaveBossData();
        }
    }

    public void Initialization()
    {
        this.m_ConfirmButton.onClick.AddListener(SaveBossData);
        this.m_CloseButton.onClick.AddListener(CloseDialog);

        // The submitted string is ignored and the field's own text is read, so the empty-text
        // handling below can rewrite it first.
        m_LifeLimitInputField.onEndEdit.AddListener(a => OnLifeLimitEndEdit(m_LifeLimitInputField));

        SetLifeLimit(Match3Manager.Instance.GameBoard.BossDataLife);
    }

    private void OnLifeLimitEndEdit(InputField MoveLimitInputField)
    {
        // An empty field is refilled with LevelDescription.MIN_MOVE_LIMIT before parsing, and
        // SetLifeLimit still clamps the parsed value.
        if (MoveLimitInputField.text == string.Empty)
        {
            MoveLimitInputField.text = LevelDescription.MIN_MOVE_LIMIT.ToString();
        }

        SetLifeLimit(int.Parse(MoveLimitInputField.text));
    }

    private void SetLifeLimit(int limit)
    {
        // Clamps the life value to at least 1: 0 or -5 become 1, and 250 stays 250.
        m_LifeLimit = limit < 1 ? 1 : limit;
        // Writing the clamped value back keeps the field in step with what will be saved.
        m_LifeLimitInputField.text = m_LifeLimit.ToString();
    }

    private void SaveBossData()
    {
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveBossData(GetBossAttackItemType(), m_LifeLimit);
        CloseDialog();
    }

    private void CloseDialog()
    {
        Destroy(this.gameObject);
    }

    private ItemType GetBossAttackItemType()
    {
        // The attack type is taken from the name of the toggle group's first active toggle, not
        // from its label.
        Toggle toggle = m_ToggleGroup.ActiveToggles().FirstOrDefault();

        switch (toggle.name)
        {
            case "Item_1":
                return ItemType.ITEM_1;
            case "Item_2":
                return ItemType.ITEM_2;
            case "Item_3":
                return ItemType.ITEM_3;
            case "Item_4":
                return ItemType.ITEM_4;
            case "Item_5":
                return ItemType.ITEM_5;
            case "Item_6":
                return ItemType.ITEM_6;
            // An unknown toggle name is logged and falls back to ITEM_1, so the save still goes
            // ahead.
            default:
                Debug.LogError("=== BossDialog GetBossAttackItemType not found type = " + toggle.name);
                return ItemType.ITEM_1;
        }
    }
}
