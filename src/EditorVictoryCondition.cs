/*
 * Shows one victory condition in the level editor's victory list and lets the designer switch it
 * on or off and set its target count. On Start it inspects the editor board and its spawn lists
 * through Match3Manager.Instance.GameBoard. It hides itself when the level holds nothing this
 * condition could count, and for board-derived types it fills VictoryCount from a cell count and
 * locks the input field. It then takes saved counts and the active state from the board's
 * GameVictoryData. Activation goes through the static VictoryDialog.VICTORY_CONDITION_COUNT, which
 * every instance shares and which is capped by MAX_VICTORY_CONDITION_COUNT.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Класс отвечает за выполнение условия победы.
/// </summary>
public class EditorVictoryCondition : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Copied into the public VictoryType property at the top of Start; everything after that point
    /// reads either one, and the two match.
    /// </summary>
    [Tooltip("Тип победы, устанавливаем в редакторе")]
    [SerializeField]
    private VictoryType m_VictoryType;

    /// <summary>
    /// Start locks this field for the types whose count it computes from the board, except
    /// VICTORY_MARK when BLOCK_BIG_GENERATE_MARK blocks exist.
    /// </summary>
    [Tooltip("Поле ввода колличества значений для даного типа победы")]
    [SerializeField]
    private InputField m_VictoryCountInputField;

    /// <summary>
    /// Start only ever turns this object on, and only when this condition is still active in the
    /// hierarchy; nothing in this class turns it off.
    /// </summary>
    [Tooltip("Ссылка на текстовое поле заголовка категории, к которму имеет отношение даный тип победы ")]
    [SerializeField]
    private GameObject m_TitleText;

    /// <summary>
    /// Тип победы.
    /// </summary>
    public VictoryType VictoryType { get; private set; }

    /// <summary>
    /// Колличество нужных значений для даного типа победы.
    /// </summary>
    public int VictoryCount { get; private set; }

    /// <summary>
    /// Активен ли данный тип победы.
    /// </summary>
    public bool Active { get; private set; }

    /// <summary>
    /// Needs the board and its spawn lists to be loaded already, since every check below reads the
    /// current state of Match3Manager.Instance.GameBoard and casts it to EditorGameBoard or
    /// EditorGameBoardCell.
    /// </summary>
    private void Start()
    {
        VictoryType = m_VictoryType;
        // The anonymous delegate drops the string that onEndEdit passes and hands the field itself
        // to the handler, which then reads the field's text.
        m_VictoryCountInputField.onEndEdit.AddListener(delegate { OnVictoryCountEndEdit((InputField)m_VictoryCountInputField); });

        // Each case hides this object with SetActive(false) when the level has nothing that could
        // satisfy the condition; Start keeps running afterwards, so VictoryCount is still set and
        // the loading loop below still runs for a hidden condition.
        switch (m_VictoryType)
        {
            case VictoryType.VICTORY_ITEM_1:
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_1)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_ITEM_2:
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_2)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_ITEM_3:
                // Hidden only when both sources are absent, that is ITEM_3 is not in the spawn
                // list and there is no BLOCK_GROW block on the board; either one keeps the
                // condition visible.
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_3) && !CheckExistBlockOnGameBoard(BlockType.BLOCK_GROW)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_ITEM_4:
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_4)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_ITEM_5:
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_5)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_ITEM_6:
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_6)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_ITEM_TRASH:
                // Any one of the three trash item types in the spawn list is enough to keep the
                // condition visible.
                if (!CheckItemExistInListSpawnItems(ItemType.ITEM_TRASH_1) && !CheckItemExistInListSpawnItems(ItemType.ITEM_TRASH_2) && !CheckItemExistInListSpawnItems(ItemType.ITEM_TRASH_3)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_INGREDIENT_1:
                if (!CheckIngredientExistInListSpawnIngredients(ItemType.ITEM_INGREDIENT_1)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_INGREDIENT_2:
                if (!CheckIngredientExistInListSpawnIngredients(ItemType.ITEM_INGREDIENT_2)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_INGREDIENT_3:
                if (!CheckIngredientExistInListSpawnIngredients(ItemType.ITEM_INGREDIENT_3)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_TILE:
                // The target is every cell that has a tile plus the cells around tile containers;
                // for example, 5 tiled cells and one container away from the edges with
                // TILE_RADIUS 1 give 5 + 5 = 10.
                int tileCount = GetTileCountOnGameBoard();
                tileCount += GetTileCountFromBlockTileContainer();
                if (tileCount == 0) { gameObject.SetActive(false); }
                VictoryCount = tileCount;
                // The count is computed rather than typed, so the field is locked; the loading
                // loop below also skips this type, so the computed value survives.
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_ITEM_GOLD:
                int goldCount = GetGoldCountOnGameBoard();
                if (goldCount == 0) { gameObject.SetActive(false); }
                VictoryCount = goldCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_TREASURE:
                int treasureCount = GetTreasureCountOnGameBoard();
                if (treasureCount == 0) { gameObject.SetActive(false); }
                VictoryCount = treasureCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_ITEM_PATH_TARGET:
                if (!CheckExistWalkerItemPathOnGameBoard()) { gameObject.SetActive(false); }
                // The count is fixed at 1 and the field stays editable, but the loading loop skips
                // this type, so a saved value never replaces the 1 during Start.
                VictoryCount = 1;
                break;
            case VictoryType.VICTORY_CAGE:
                if (!CheckExistBlockOnGameBoard(BlockType.BLOCK_CAGE)) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_OCCUPANT:
                // Two checks can hide this condition: the helper returns false when any
                // BLOCK_OCCUPANT_LIMIT block exists or when no BLOCK_OCCUPANT exists, and the
                // count check below hides it again on zero occupants.
                if (!CheckExistSimpleOccupantBlockOnGameBoard()) { gameObject.SetActive(false); }
                int occupantCount = GetBlockCountOnGameBoard(BlockType.BLOCK_OCCUPANT);
                if (occupantCount == 0) { gameObject.SetActive(false); }
                VictoryCount = occupantCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_OCCUPANT_LIMIT:
                // Visible only when at least one BLOCK_OCCUPANT_LIMIT block is on the board; the
                // count comes from the designer or from saved data.
                if (!CheckExistOccupantBlockUndestroyableOnGameBoard()) { gameObject.SetActive(false); }
                break;
            case VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR:
                // Sums the six unmovable colour block types into one target; for example, 3 blocks
                // of colour 1 and 2 of colour 4 give 5.
                int unmovableColorCount = GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_COLOR_1)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_COLOR_2)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_COLOR_3)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_COLOR_4)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_COLOR_5)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_COLOR_6);
                if (unmovableColorCount == 0) { gameObject.SetActive(false); }
                VictoryCount = unmovableColorCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_BLOCK_ROTATION:
                // All four rotation directions count toward a single target.
                int blockRotationCount = GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT)
                    + GetBlockCountOnGameBoard(BlockType.BLOCK_UNMOVABLE_ROTATION_UP);
                if (blockRotationCount == 0) { gameObject.SetActive(false); }
                VictoryCount = blockRotationCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_BIG_BOSS:
                int bigBossCount = GetBlockCountOnGameBoard(BlockType.BLOCK_BIG_BOSS);
                if (bigBossCount == 0) { gameObject.SetActive(false); }
                VictoryCount = bigBossCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_COVER_TRAVELER:
                int travelerCount = GetTravelerOnGameBoard();
                if (travelerCount == 0) { gameObject.SetActive(false); }
                VictoryCount = travelerCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_MARK:
                int markCount = GetMarkCountOnGameBoard();
                // BLOCK_BIG_GENERATE_MARK blocks keep the condition visible even with zero marks
                // on the board; it is hidden only when both counts are zero.
                if (markCount == 0 && GetBlockCountOnGameBoard(BlockType.BLOCK_BIG_GENERATE_MARK) == 0) { gameObject.SetActive(false); }
                VictoryCount = markCount;
                m_VictoryCountInputField.interactable = false;
                // With generator blocks present the field is reopened. For example, 0 marks and 2
                // generators leave the condition visible with count 0 and an editable field, and
                // the loading loop then fills the count from saved data.
                if (GetBlockCountOnGameBoard(BlockType.BLOCK_BIG_GENERATE_MARK) > 0) { m_VictoryCountInputField.interactable = true; }
                break;
            case VictoryType.VICTORY_CARPET:
                // The helper counts existing cells whose HasCarpet is false, so the target equals
                // that number of cells.
                int carpetCount = GetCarpetCountOnGameBoard();
                if (carpetCount == 0) { gameObject.SetActive(false); }
                VictoryCount = carpetCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
                int growColorCount = GetBlockCountOnGameBoard(BlockType.BLOCK_GROW_COLOR);
                if (growColorCount == 0) { gameObject.SetActive(false); }
                VictoryCount = growColorCount;
                m_VictoryCountInputField.interactable = false;
                break;
            case VictoryType.VICTORY_TILE_OCCUPANT_COVER:
                // Counts cells whose TileBlock has the type TILE_OCCUPANT_COVER.
                int tileOccupantCoverCount = GetTileBlockCountOnGameBoard(TileType.TILE_OCCUPANT_COVER);
                if (tileOccupantCoverCount == 0) { gameObject.SetActive(false); }
                VictoryCount = tileOccupantCoverCount;
                m_VictoryCountInputField.interactable = false;
                break;
            default:
                break;
        }

        // activeInHierarchy is false both when a case above hid this object and when a parent is
        // inactive; in either case the title is left as it was.
        if (gameObject.activeInHierarchy) { m_TitleText.SetActive(true); }

        // Делаем активными задания победы, которые есть в текущем уровне.
        for (int i = 0; i < Match3Manager.Instance.GameBoard.GameVictoryData.Count; i++)
        {
            // GameVictoryData holds the level's saved conditions. Each entry whose type matches
            // this one may overwrite VictoryCount and switches the condition on.
            VictoryData victoryData = Match3Manager.Instance.GameBoard.GameVictoryData[i];

            // Because && binds tighter than ||, this reads as (type matches and is not one of the
            // twelve listed types) or (type matches, is VICTORY_MARK and generator blocks exist).
            // Saved values therefore replace only designer-set counts, plus the mark count when
            // its field is editable.
            if (victoryData.type == VictoryType
                && victoryData.type != VictoryType.VICTORY_TILE
                && victoryData.type != VictoryType.VICTORY_TREASURE
                && victoryData.type != VictoryType.VICTORY_ITEM_PATH_TARGET
                && victoryData.type != VictoryType.VICTORY_ITEM_GOLD
                && victoryData.type != VictoryType.VICTORY_MARK
                && victoryData.type != VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR
                && victoryData.type != VictoryType.VICTORY_COVER_TRAVELER
                && victoryData.type != VictoryType.VICTORY_BLOCK_ROTATION
                && victoryData.type != VictoryType.VICTORY_CARPET
                && victoryData.type != VictoryType.VICTORY_OCCUPANT
                && victoryData.type != VictoryType.VICTORY_BLOCK_GROW_COLOR
                && victoryData.type != VictoryType.VICTORY_TILE_OCCUPANT_COVER
                || (victoryData.type == VictoryType && victoryData.type == VictoryType.VICTORY_MARK && GetBlockCountOnGameBoard(BlockType.BLOCK_BIG_GENERATE_MARK) > 0))
            {
                VictoryCount = victoryData.value;
            }

            // Runs once for every matching entry, and each call tries to take a slot from the
            // shared counter. At the cap Activate does nothing, so the condition can stay inactive
            // even though the level lists it.
            if (victoryData.type == VictoryType) { Activate(); }
        }

        // Pushes the final count into the field's text, so the field shows a computed, saved or
        // default 0 value alike.
        SetVictoryCount(VictoryCount);
    }

    /// <summary>
    /// The parameter shadows the field of the same name; given the delegate in Start, both refer to
    /// the same InputField.
    /// </summary>
    private void OnVictoryCountEndEdit(InputField m_VictoryCountInputField)
    {
        // An emptied field is reset to "0" so that int.Parse receives digits; any other text goes
        // to int.Parse as typed.
        if (m_VictoryCountInputField.text == string.Empty)
        {
            m_VictoryCountInputField.text = "0";
        }

        SetVictoryCount(int.Parse(m_VictoryCountInputField.text)); // Устанавливаем колличество значений
        // The !Active guard keeps repeated edits from taking more than one slot in the shared
        // counter.
        if (!Active) { Activate(); } // Делаем текущее условие активным.
    }
    /// <summary>
    /// Функция вызывается при изменение колличества нужных значений для даного типа победы.
    /// </summary>
    private void SetVictoryCount(int value)
    {
        // Sets the property before the text so the two agree; this runs both at the end of Start
        // and after each edit.
        VictoryCount = value;

        // Unity's bool conversion skips the text update when the field is unassigned or destroyed.
        if (m_VictoryCountInputField)
        {
            m_VictoryCountInputField.text = value.ToString();
        }
    }

    /// <summary>
    /// Takes a slot in the static VictoryDialog.VICTORY_CONDITION_COUNT only while the count is
    /// below MAX_VICTORY_CONDITION_COUNT; at the cap, Active and the colour stay unchanged. It does
    /// not check Active itself, so callers must avoid counting the same condition twice.
    /// </summary>
    public void Activate()
    {
        if (VictoryDialog.VICTORY_CONDITION_COUNT < VictoryDialog.MAX_VICTORY_CONDITION_COUNT)
        {
            Active = true;
            // Expects an Image on this object; green marks the condition as chosen.
            transform.GetComponent<Image>().color = Color.green;

            VictoryDialog.VICTORY_CONDITION_COUNT++; // Увеличиваем колличества текущих условий победы, которые выбрал игрок.
        }
    }

    /// <summary>
    /// Clears the flag and restores white but leaves VICTORY_CONDITION_COUNT unchanged, so a caller
    /// that frees a slot must decrement the counter itself, as OnPointerClick does.
    /// </summary>
    public void Deactivate()
    {
        Active = false;

        if (transform.GetComponent<Image>())
        {
            transform.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Делаем активным или неактивным данное условие победы.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicking an active condition frees its slot and deactivates it; clicking an inactive one
        // tries to take a slot and silently does nothing at the cap.
        if (Active)
        {
            VictoryDialog.VICTORY_CONDITION_COUNT--; // Уменшаем колличество текущих доступных условий победы.
            Deactivate();
        }
        else
        {
            Activate();
        }
    }

    /// <summary>
    /// Linear search of the editor board's spawn list by item type: true on the first match, false
    /// when there is no match or the list is empty.
    /// </summary>
    private bool CheckItemExistInListSpawnItems(ItemType type)
    {
        var listSpawnItems = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListSpawnItems();

        for (int i = 0; i < listSpawnItems.Count; i++)
        {
            if (listSpawnItems[i].type == type) { return true; }
        }

        return false;
    }

    /// <summary>
    /// The same search over the ingredient spawn list.
    /// </summary>
    private bool CheckIngredientExistInListSpawnIngredients(ItemType type)
    {
        var listSpawnIngredients = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListSpawnIngredients();

        for (int i = 0; i < listSpawnIngredients.Count; i++)
        {
            if (listSpawnIngredients[i].type == type) { return true; }
        }

        return false;
    }

    /// <summary>
    /// Scans every column and row up to MAX_COLUMN by MAX_ROW and counts existing cells that hold a
    /// Tile; null cells are skipped. Most helpers below use the same grid scan.
    /// </summary>
    private int GetTileCountOnGameBoard()
    {
        int tileCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && gameBoard.GetCell(column, row).Tile != null)
                {
                    tileCount++;
                }
            }
        }

        return tileCount;
    }

    /// <summary>
    /// Counts existing cells whose HasCarpet is false, meaning cells that still have no carpet.
    /// </summary>
    private int GetCarpetCountOnGameBoard()
    {
        int carpetCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && !gameBoard.GetCell(column, row).HasCarpet)
                {
                    carpetCount++;
                }
            }
        }

        return carpetCount;
    }

    /// <summary>
    /// Counts cells whose editor block has the given type. BlockType is stored as an int, so the
    /// enum is cast before comparing, and every existing cell is cast to EditorGameBoardCell.
    /// </summary>
    private int GetBlockCountOnGameBoard(BlockType type)
    {
        int blockCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).m_Block != null)
                {
                    EditorGameBoardCell block = (EditorGameBoardCell)gameBoard.GetCell(column, row);
                    if (block.m_Block.BlockType == (int)type)
                    {
                        blockCount++;
                    }
                }
            }
        }

        return blockCount;
    }

    /// <summary>
    /// Counts cells that have a TileBlock of the given TileType.
    /// </summary>
    private int GetTileBlockCountOnGameBoard(TileType type)
    {
        int blockCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && gameBoard.GetCell(column, row).TileBlock != null && gameBoard.GetCell(column, row).TileBlock.TileBlockType == type)
                {
                    blockCount++;
                }
            }
        }

        return blockCount;
    }

    /// <summary>
    /// Counts cells that hold any traveler.
    /// </summary>
    private int GetTravelerOnGameBoard()
    {
        int travelerCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).m_Traveler != null)
                {
                    travelerCount++;
                }
            }
        }

        return travelerCount;
    }

    /// <summary>
    /// Counts cells that hold a Mark.
    /// </summary>
    private int GetMarkCountOnGameBoard()
    {
        int markCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).Mark != null)
                {
                    markCount++;
                }
            }
        }

        return markCount;
    }

    /// <summary>
    /// Absolute value, used for the Manhattan distance in GetTileCountFromBlockTileContainer.
    /// </summary>
    private int ABS(int value)
    {
        return value > 0 ? value : -value;
    }

    /// <summary>
    /// Collects each BLOCK_TILE_CONTAINER cell plus every cell within Manhattan distance
    /// TILE_RADIUS of it, and returns the size of that collection.
    /// </summary>
    private int GetTileCountFromBlockTileContainer()
    {
        System.Collections.Generic.List<GameBoardCell> tileList = new System.Collections.Generic.List<GameBoardCell>();
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).GetBlockType() == BlockType.BLOCK_TILE_CONTAINER)
                {
                    GameBoardCell cell = gameBoard.GetCell(column, row);
                    tileList.Add(cell);

                    // For each radius r, the i and k loops walk the square of side 2r+1 centred on
                    // the container and keep only the offsets where |dx| + |dy| == r, which is the
                    // ring at that distance. r = 1 gives 4 cells and r = 2 gives 8, so radius 2
                    // covers 1 + 4 + 8 = 13 cells away from the edges.
                    for (int radius = 1; radius <= BlockTileContainer.TILE_RADIUS; radius++)
                    {
                        for (int i = 0; i <= radius * 2; i++)
                        {
                            for (int k = 0; k <= radius * 2; k++)
                            {
                                if (ABS(i - radius) + ABS(k - radius) == radius)
                                {
                                    GameBoardCell tempCell = Match3Manager.Instance.GameBoard.GetCell(cell.Column + i - radius, cell.Row + k - radius);
                                    // Positions where GetCell returns null are skipped, and
                                    // Contains stops a neighbour cell shared by two containers'
                                    // areas from being counted twice.
                                    if (tempCell != null && tempCell != cell && !tileList.Contains(tempCell))
                                    {
                                        tileList.Add(tempCell);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return tileList.Count;
    }

    /// <summary>
    /// Counts cells whose item is ITEM_GOLD.
    /// </summary>
    private int GetGoldCountOnGameBoard()
    {
        int itemGoldCount = 0;
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).GetItemType() == ItemType.ITEM_GOLD)
                {
                    itemGoldCount++;
                }
            }
        }

        return itemGoldCount;
    }

    private int GetTreasureCountOnGameBoard()
    {
        int treasureCount = 0;
        var listTreasure = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListTreasure();

        // Guards index 0: with no treasure lists the count stays 0, and Start then hides the
        // condition.
        if (listTreasure.Count > 0)
        {
            treasureCount = listTreasure[0].Count; // Ищем только первый ряд треасурий поэтому везде листы - нулевые, по идее, ренк треасурий не может больше чем 1 подряд
        }

        return treasureCount;
    }

    /// <summary>
    /// The same scan as GetBlockCountOnGameBoard, but it returns true at the first block of the
    /// type and false when none is found.
    /// </summary>
    private bool CheckExistBlockOnGameBoard(BlockType type)
    {
        EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).m_Block != null)
                {
                    EditorGameBoardCell block = (EditorGameBoardCell)gameBoard.GetCell(column, row);
                    if (block.m_Block.BlockType == (int)type)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the board has at least one BLOCK_OCCUPANT and no BLOCK_OCCUPANT_LIMIT. A
    /// limit block returns false at once, whatever was seen before it, so the scan order does not
    /// change the result.
    /// </summary>
    private bool CheckExistSimpleOccupantBlockOnGameBoard()
    {
        EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;
        bool occupantBlock = false;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).m_Block != null)
                {
                    EditorGameBoardCell block = (EditorGameBoardCell)gameBoard.GetCell(column, row);
                    if (block.m_Block.BlockType == (int)BlockType.BLOCK_OCCUPANT)
                    {
                        occupantBlock = true;
                    }
                    else if (block.m_Block.BlockType == (int)BlockType.BLOCK_OCCUPANT_LIMIT)
                    {
                        return false;
                    }
                }
            }
        }

        return occupantBlock;
    }

    /// <summary>
    /// True at the first BLOCK_OCCUPANT_LIMIT block found, false when there is none.
    /// </summary>
    private bool CheckExistOccupantBlockUndestroyableOnGameBoard()
    {
        EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && ((EditorGameBoardCell)gameBoard.GetCell(column, row)).m_Block != null)
                {
                    EditorGameBoardCell block = (EditorGameBoardCell)gameBoard.GetCell(column, row);
                    if (block.m_Block.BlockType == (int)BlockType.BLOCK_OCCUPANT_LIMIT)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when the editor board's walker path list is not empty.
    /// </summary>
    private bool CheckExistWalkerItemPathOnGameBoard()
    {
        EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;
        var listItemWalkerTarget = gameBoard.GetListItemWalkerPath();
        return listItemWalkerTarget.Count > 0;
    }
}
