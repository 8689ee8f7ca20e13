/*
 * Lets the designer choose normal or hard difficulty for the edited level. It places itself on top
 * of the first Canvas, highlights the board's current difficulty in green, writes the chosen value
 * to the EditorGameBoard and then destroys itself. Initialization wires the buttons and must be
 * called for them to work.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDifficultDialog : MonoBehaviour
{
    [SerializeField]
    private Button m_NormalButton;
    [SerializeField]
    private Button m_HardButton;
    [SerializeField]
    private Button m_CloseButton;

    private void Start()
    {
        name = "LevelDifficultDialog";
        transform.SetParent(FindObjectOfType<Canvas>().transform);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.SetAsLastSibling();
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
    }

    private void Update()
    {
        // Pressing Return closes the dialog without changing the difficulty.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            CloseDialog();
        }
    }

    public void Initialization()
    {
        m_NormalButton.onClick.AddListener(SetDifficltyNormal);
        m_HardButton.onClick.AddListener(SetDifficltyHard);
        m_CloseButton.onClick.AddListener(CloseDialog);

        SetColorActiveDifficult();
    }

    private void SetColorActiveDifficult()
    {
        // Both buttons are reset to white first, so a difficulty other than the two handled cases
        // leaves neither button highlighted.
        m_NormalButton.GetComponent<Image>().color = Color.white;
        m_HardButton.GetComponent<Image>().color = Color.white;

        switch (Match3Manager.Instance.GameBoard.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL:
                m_NormalButton.GetComponent<Image>().color = Color.green;
                break;
            case LevelDifficultType.LEVEL_DIFFICULT_HARD:
                m_HardButton.GetComponent<Image>().color = Color.green;
                break;
        }
    }

    private void SetDifficltyNormal()
    {
        SetDifficlty(LevelDifficultType.LEVEL_DIFFICULT_NORMAL);
    }

    private void SetDifficltyHard()
    {
        SetDifficlty(LevelDifficultType.LEVEL_DIFFICULT_HARD);
    }

    /// <summary>
    /// The dialog closes right after writing the value, so the highlight is never refreshed after a
    /// choice.
    /// </summary>
    private void SetDifficlty(LevelDifficultType levelDifficult)
    {
        ((EditorGameBoard)Match3Manager.Instance.GameBoard).SetLevelDiffcultyType(levelDifficult);
        CloseDialog();
    }

    private void CloseDialog()
    {
        Destroy(this.gameObject);
    }
}
