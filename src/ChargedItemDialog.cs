/*
 * Runs a modal editor dialog that edits the board's additional charge speed as a whole-number
 * percent. It is placed under the first Canvas in the same way as the other dialogs, and
 * Initialization wires the buttons and the field and loads the board's current value. Confirm or
 * Return saves through an EditorGameBoard cast and closes the dialog, while Close discards the
 * edit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChargedItemDialog : MonoBehaviour
{
    [SerializeField]
    private InputField m_ChargedItemInputField;

    [Tooltip("Ссылка на кнопку подтверждения")]
    [SerializeField]
    private Button m_ConfirmButton;
    [Tooltip("Ссылка на кнопку закрыть")]
    [SerializeField]
    private Button m_CloseButton;

    /// <summary>
    /// Holds the clamped percent that will be saved. It changes only in SetAdditionalChargeSpeed.
    /// </summary>
    private int m_ChargedItemPercentLimit;

    private void Start()
    {
        this.name = "ChargedItemDialog";
        this.transform.SetParent(GameObject.FindObjectOfType<Canvas>().transform);
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        this.transform.SetAsLastSibling();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SaveAdditionalChargeSpeed();
        }
    }

    public void Initialization()
    {
        this.m_ConfirmButton.onClick.AddListener(SaveAdditionalChargeSpeed);
        this.m_CloseButton.onClick.AddListener(CloseDialog);

        // The handler rereads the field itself so that empty input can be replaced before parsing.
        m_ChargedItemInputField.onEndEdit.AddListener(a => OnChargedItemPercentEndEdit(m_ChargedItemInputField));

        SetAdditionalChargeSpeed(Match3Manager.Instance.GameBoard.AdditionalChargeSpeed);
    }

    private void OnChargedItemPercentEndEdit(InputField ChargedItemPercentInputField)
    {
        if (ChargedItemPercentInputField.text == string.Empty)
        {
            // Empty input means no extra speed, so it becomes 0.
            ChargedItemPercentInputField.text = 0.ToString();
        }

        SetAdditionalChargeSpeed(int.Parse(ChargedItemPercentInputField.text));
    }

    private void SetAdditionalChargeSpeed(int percent)
    {
        // The lower bound is -100 and there is no upper bound: -150 becomes -100, and 40 stays 40.
        m_ChargedItemPercentLimit = percent <= -100 ? -100 : percent;
        m_ChargedItemInputField.text = m_ChargedItemPercentLimit.ToString();
    }

    private void SaveAdditionalChargeSpeed()
    {
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveAdditionalChargeSpeed(m_ChargedItemPercentLimit);
        CloseDialog();
    }

    private void CloseDialog()
    {
        Destroy(this.gameObject);
    }
}
