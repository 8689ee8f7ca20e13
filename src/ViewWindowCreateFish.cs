/*
 * Lets the player pick one of several fish icons and, on closing, turns that pick into the prefab
 * of the task's fish-creation event. Each ViewCellBuyFish cell, when clicked, moves the window's
 * shared selection image under itself and writes its sprite name into nameSelectFish.
 * InitInfoInWindow must run before Close: it stores the task and fills the cells' sprites, and
 * Close reads that task to find the event, maps the sprite name to a character name and returns
 * the window to the pool.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using NodeInspector.DialogueNodes;

/// <summary>
/// One selectable fish cell; its identity is the name of the sprite currently in its image.
/// </summary>
public class ViewCellBuyFish : MonoBehaviour
{
    [SerializeField] private Image m_imageCell;
    [SerializeField] private Text m_labelNameFish;
    [SerializeField] private Button m_btnSelectFish;
    [SerializeField] private ViewWindowCreateFish viewBuyFishWindow;

    private void Start()
    {
        m_btnSelectFish.onClick.AddListener(SelectButtonFish);
    }

    /// <summary>
    /// Reparents the shared highlight without keeping world position and makes it the first child,
    /// so it renders behind the cell's other children.
    /// </summary>
    public void SelectButtonFish()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        viewBuyFishWindow.GetSelectImage.transform.SetParent(transform, false);
        viewBuyFishWindow.GetSelectImage.transform.SetSiblingIndex(0);
        // The stored selection is the sprite's name, which Close maps to a character name.
        viewBuyFishWindow.nameSelectFish = m_imageCell.sprite.name;
    }

    

    public string GetNameCellFish()
    {
        return m_imageCell.sprite.name;
    }

    public Button GetBtnSelectFish { get { return m_btnSelectFish; } }
    public Image GetImageCell { get { return m_imageCell; } }
    public Text GetLabelNameFish { get { return m_labelNameFish; } }
    public ViewWindowCreateFish GetViewBuyFishWindow { get { return viewBuyFishWindow; } }
}

public class ViewWindowCreateFish : WindowViewBase
{
    [SerializeField] private Image m_selectFish;
    /// <summary>
    /// Cells in display order; index 0 is the default choice, and every entry needs a matching
    /// sprite in the task's imageObject.
    /// </summary>
    [SerializeField] private List<ViewCellBuyFish> m_viewCellBuyFish = new List<ViewCellBuyFish>();

    [SerializeField]
    private Text m_TextHeader;
    [SerializeField]
    private Text m_TextButtonCreate;

    /// <summary>
    /// Description an event must match in Close; being public, Unity can override it from the
    /// inspector.
    /// </summary>
    public string FindEventCreateObjectByDescription = "FishSimple";
    public string nameSelectFish;
    private TaskBuyObject m_taskBuyObject;

    #region getter/setter
    public Image GetSelectImage { get { return m_selectFish; } }
    #endregion getter/setter

    public override void Start()
    {
        base.Start();

        // Closing the window is what applies the chosen fish to the task.
        buttonClose.onClick.AddListener(Close);
        nameSelectFish = m_viewCellBuyFish[0].GetNameCellFish();
    }

    /// <summary>
    /// Each enable hides the skip button, keeps it hidden when the window deactivates, and resets
    /// the selection to the first cell.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        OnDeactivateWindowEvent += ViewUIButtons.Instance.GetViewButtonSkip.DisableButtonSkip;
        ViewUIButtons.Instance.GetViewButtonSkip.DisableButtonSkip();
        // Selecting cell 0 moves the highlight there and plays the click sound; the lines below
        // set the same name again.
        m_viewCellBuyFish[0].SelectButtonFish();
        nameSelectFish = string.Empty;
        nameSelectFish = m_viewCellBuyFish[0].GetNameCellFish();
    }

    /// <summary>
    /// Sprites are assigned by index, so imageObject must hold at least as many entries as there
    /// are cells or an out-of-range exception is thrown.
    /// </summary>
    public void InitInfoInWindow(TaskBuyObject taskBuyObject)
    {
        m_taskBuyObject = taskBuyObject;
        for(int i =0;i<m_viewCellBuyFish.Count;i++)
        {
            m_viewCellBuyFish[i].GetImageCell.sprite = taskBuyObject.imageObject[i];
        }

    }

    /// <summary>
    /// Only the first EventCreateObject with the matching description is changed; if none matches,
    /// the task is left as it is and the window is still pooled.
    /// </summary>
    public override void Close()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();

        foreach (var item in m_taskBuyObject.ActionCreate.Items)
        {
            if (item is EventCreateObject && ((EventCreateObject)item).Description == FindEventCreateObjectByDescription)
            {
                // Icon names map to character names with the same number, e.g.
                // "TA_UI_Icon_FishSimple07" selects "TA_Ch_FishSimple07"; an empty or unknown name
                // falls back to number 01.
                switch (nameSelectFish)
                {
                    case "TA_UI_Icon_FishSimple01":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple01");
                        break;
                    case "TA_UI_Icon_FishSimple02":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple02");
                        break;
                    case "TA_UI_Icon_FishSimple03":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple03");
                        break;
                    case "TA_UI_Icon_FishSimple04":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple04");
                        break;
                    case "TA_UI_Icon_FishSimple05":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple05");
                        break;
                    case "TA_UI_Icon_FishSimple06":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple06");
                        break;
                    case "TA_UI_Icon_FishSimple07":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple07");
                        break;
                    case "TA_UI_Icon_FishSimple08":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple08");
                        break;
                    case "TA_UI_Icon_FishSimple09":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple09");
                        break;
                    case "TA_UI_Icon_FishSimple10":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple10");
                        break;
                    case "TA_UI_Icon_FishSimple11":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple11");
                        break;
                    case "TA_UI_Icon_FishSimple12":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple12");
                        break;
                    case "TA_UI_Icon_FishSimple13":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple13");
                        break;
                    case "TA_UI_Icon_FishSimple14":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple14");
                        break;
                    case "TA_UI_Icon_FishSimple15":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple15");
                        break;
                    case "TA_UI_Icon_FishSimple16":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple16");
                        break;
                    case "TA_UI_Icon_FishSimple17":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple17");
                        break;
                    case "TA_UI_Icon_FishSimple18":
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple18");
                        break;
                    default:
                        ((EventCreateObject)item).Prefab = ObjectsManager.GetCharacters("TA_Ch_FishSimple01");
                        break;
                }

                // If the character lookup returns null, the number-01 prefab is loaded from
                // Resources instead.
                if (((EventCreateObject)item).Prefab == null)
                {
                    ((EventCreateObject)item).Prefab = Resources.Load<GameObject>("Prefabs/Location/TA_Ch_FishSimple01");
                }
                

                // Stops at the first match, so later events with the same description keep their
                // prefab.
                break;
            }
        }
        UnityPoolManager.Instance.Push(LoadWindowManager.eWindowNameInLocation.WindowCreateFish, GetUnityPoolElement);
    }


    /// <summary>
    /// Sets header and create-button text and font from the current localization, with the
    /// Iran-store wrap flag.
    /// </summary>
    public sealed override void SetLocalizationElements()
    {
        TextEx.SetTextAndWrap(m_TextHeader, WrapperUILocalization.Instance.GetHeaderCreate(), isShouldWrapForIran: Localization.IsIranStore());
        TextEx.SetTextAndWrap(m_TextButtonCreate, WrapperUILocalization.Instance.GetButtonCreate(), isShouldWrapForIran: Localization.IsIranStore());

        m_TextHeader.font = Localization.GetCurrentFont;
        m_TextButtonCreate.font = Localization.GetCurrentFont;
    }
}
