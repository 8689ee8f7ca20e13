/*
 * Represents one editable cell of the level editor board. Clicks and drops on the cell read the
 * editor's selected tool and route to a TryCreate or Remove method, which adds or removes one
 * layer of content: item, block, floor tile, cover, mark, wall, portal, walker path, treasure, or
 * a spawn, exit or can't-fill flag. Most placement methods are toggles: the same type and life
 * removes the piece, anything else despawns the old piece to SimplePool and spawns a new one,
 * within rules on which layers may coexist. Init builds the layers from a GameBoardCellData and
 * GetCellData writes them back, so each life value must survive that round trip. Static state on
 * this class and on EditorGameBoard links the cells: the clone source, the remembered boss block
 * and the global portal counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Клетка игрового поля только для редактора.
/// </summary>
public class EditorGameBoardCell : GameBoardCell, IDropHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

    /// <summary>
    /// Source cell for the clone tool. Because it is static, every cell shares one value.
    /// Ctrl+click with CLONE_OBJECT stores a cell here, and a plain click on another cell copies
    /// from it in TryCreateClone. It stays null until the first Ctrl+click, and in that case a
    /// clone click only empties the target cell.
    /// </summary>
    public static EditorGameBoardCell m_CellForClone;

    #region Константы
    /// <summary>
    /// Alpha given to a spawned block's sprite. The colour's RGB is kept and only alpha changes, so
    /// a fully opaque block becomes 0.7 opaque.
    /// </summary>
    private static readonly float BLOCK_COLOR_ALPHA =    0.7f;                           // Альфа-канал блоков.
    /// <summary>
    /// CreateCarpet uses this value too, not only CreateTile.
    /// </summary>
    private static readonly float TILE_COLOR_ALPHA  =    0.7f;                           // Альфа-канал тайлов.
    /// <summary>
    /// Name given to the coloured marker child under a portal. GetSpriteRendererPortalIcon finds
    /// the marker by this exact name, so a marker with any other name would not be found and a
    /// second one would be created.
    /// </summary>
    private static readonly string PORTAL_ICON_NAME = "PortalIconName";

    /// <summary>
    /// CreateBlock compares the integer value of the BlockType against this bound. For a type above
    /// 100, the setup after spawning runs only once m_BlockBig has been set.
    /// </summary>
    private static readonly int LAST_SIMPLE_BLOCK_TYPE      = 100;                      // Типы блоков выше этого значения - большие блоки.
    /// <summary>
    /// TryCreateItem, TryCreateMark and the cover methods compare item types against this bound.
    /// Placing an item of value -31 or below strips the covers and the mark, and an existing one
    /// stops marks and covers from being added; -30 itself does not count.
    /// </summary>
    private static readonly int TECHNICAL_ITEM_TYPE_BOUND   = -30;                      // Типы предметов ниже этого значения - технические.
    /// <summary>
    /// RemoveBlock removes an item of either of these two types together with its block, unless it
    /// is told to keep the item.
    /// </summary>
    private static readonly int BLOCK_BOUND_ITEM_TYPE_1     = -19;                      // Типы предметов, удаляемых вместе с блоком.
    private static readonly int BLOCK_BOUND_ITEM_TYPE_2     = -25;

    #endregion

    #region Переменные

    private SpriteRenderer m_SpriteRenderer;

    /// <summary>
    /// Twelve colours for portal markers. ChangeGlobalPortalIdAndSetPortalIconColor indexes them
    /// with the global portal counter and wraps around, so counter 12 reuses index 0 and counter 13
    /// reuses index 1.
    /// </summary>
    private Color[] portalColor = { Color.grey, Color.red, Color.white, Color.blue, Color.green,
                                    Color.magenta, Color.yellow, Color.cyan, new Color(0f, 0.5f, 1f),
                                            new Color(0.5f, 0f, 1f), new Color(1f, 0f, 0.5f), new Color(1f, 0.5f, 0f),
                                        };
    #endregion

    #region Getters
    
    /// <summary>
    /// Checkerboard flag taken from Init. EdiCell uses it to choose between the two cell sprites
    /// when a removed cell is restored.
    /// </summary>
    private bool                ChessColor                  { get; set; }

    /// <summary>
    /// The current item. RemoveItem, GetCellData, the placement rules for marks and covers, and the
    /// clone tool all read it.
    /// </summary>
    private GameBoardPiece      m_Item                      { get; set; }
    /// <summary>
    /// The board sets this through SetBlockBigContent when a big block covers the cell. While it is
    /// set, no item, mark or cover can be placed, and a TryCreateBlock click only removes.
    /// </summary>
    private BlockBig            m_BlockBig                  { get; set; }
    /// <summary>
    /// Block on this cell, public so the clone tool can read another cell's block. RemoveBlock may
    /// briefly point it at the big block before clearing both references.
    /// </summary>
    public GameBoardPiece      m_Block                     { get; private set; }
    private GameBoardPiece      m_Ice                       { get; set; }
    private GameBoardPiece      m_Lock                      { get; set; }
    /// <summary>
    /// Occupant cover. TryCreateOccupantkCover always creates it together with a
    /// TILE_OCCUPANT_COVER tile block, and RemoveLockOccupantCover removes the two together.
    /// </summary>
    private GameBoardPiece      m_LockOccupant              { get; set; }
    public GameBoardPiece      m_Traveler                  { get; set; }

    // Признак клетки ингредиента.
    private GameObject          m_SpawnIcon                 { get; set; }

    // Выход для ингредиентов.
    private GameObject          m_ExitIngredientIcon        { get; set; }

    // Пометка о том, что не заполняется контент на клетке при старте.
    private GameObject          m_CantFillOnStartIcon       { get; set; }

    // Метки
    public GameBoardPiece      Mark                        { get; private set; }

    #endregion

    #region Методы

    /// <summary>
    /// Builds the editor-only layers after the base class has set up the cell. Covers, mark, spawn
    /// icon and can't-fill icon all come from cellData, so a loaded cell shows the same layers that
    /// GetCellData later writes back. The cached sprite renderer is used later for the hover colour
    /// and for blanking or restoring the cell sprite.
    /// </summary>
    public override void Init(GameBoard gameBoard, Vector3 position, Transform parent, int col, int row, GameBoardCellData cellData, bool chessColor)
    {
        base.Init(gameBoard, position, parent, col, row, cellData, chessColor);

        ChessColor = chessColor;

        m_SpriteRenderer = this.GetComponent<SpriteRenderer>();

        // A count above zero spawns that cover with the count as its life; a zero leaves the cover
        // out.
        CreateCovers (cellData.locks, cellData.ice, cellData.traveler, cellData.locksOccupant);
        CreateMark (cellData.mark);
        CreateSpawnIcon ();
        CreateCantGenerateContentOnStartIcon ();        
    }

    /// <summary>
    /// The spawn marker appears only while the spawn flag is set. TryCreateSpawn despawns the old
    /// icon before calling this, so toggling the flag off leaves no icon.
    /// </summary>
    private void CreateSpawnIcon ()
    {
        if (IsSpawnCell)
        {
            // The pooled icon is spawned under the pool root and then reparented to the cell, so
            // it moves with the cell. It sits 0.6 of a cell above the centre.
            m_SpawnIcon = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEditorSpawnIconPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            m_SpawnIcon.transform.parent = this.transform;
            m_SpawnIcon.transform.localPosition = new Vector3(0, CELL_SIZE*0.6f, 0);
        }        
    }

    /// <summary>
    /// Same pattern as the spawn icon, shown only while IsExitCell is set and placed 0.65 of a cell
    /// below the centre.
    /// </summary>
    public sealed override void CreateExitIngredientIcon()
    {
        if (IsExitCell)
        {
            m_ExitIngredientIcon = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEditorExitIconPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            m_ExitIngredientIcon.transform.parent = this.transform;
            m_ExitIngredientIcon.transform.localPosition = new Vector3(0, -CELL_SIZE*0.65f);
        }
    }

    /// <summary>
    /// Adds a centred marker when the cell is flagged not to be filled at start; it adds nothing
    /// when CanFillOnStart is true.
    /// </summary>
    private void CreateCantGenerateContentOnStartIcon()
    {
        if (!CanFillOnStart)
        {
            m_CantFillOnStartIcon = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEditorCantFillOnStartIconPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            m_CantFillOnStartIcon.transform.position = Vector3.zero;
            m_CantFillOnStartIcon.transform.parent = this.transform;
            m_CantFillOnStartIcon.transform.localPosition = Vector3.zero;
        }                
    }

    /// <summary>
    /// Spawns up to four covers from life counts and skips any count that is zero or below. Each
    /// piece stores its count as LifeGameBoardPiece, which GetCellData reads back. The TryCreate
    /// cover methods pass a single non-zero argument, so one click adds one cover.
    /// </summary>
    private void CreateCovers(int locks, int ice, int traveler, int locksOccupant)
    {
        if (traveler > 0)
        {
            GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverTravelerPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            TravelerCover cover = pref.GetComponent<TravelerCover>();
            cover.Init(traveler, this.transform);
            m_Traveler = cover;
        }

        if (locks > 0)
        {
            GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverLockPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece lockPiece = pref.GetComponent<GameBoardPiece>();
            lockPiece.Init(locks, this.transform);
            m_Lock = lockPiece;
        }

        if (locksOccupant > 0)
        {
            GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverOccupantPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece occupant = pref.GetComponent<GameBoardPiece>();
            occupant.Init(locksOccupant, this.transform);
            m_LockOccupant = occupant;
        }

        if (ice > 0)
        {
            GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverIcePrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece icePiece = pref.GetComponent<GameBoardPiece>();
            icePiece.Init(ice, this.transform);
            m_Ice = icePiece;
        }
    }

    /// <summary>
    /// Spawns a mark only for a positive value. The value becomes the mark's life, and that life is
    /// what GetCellData saves.
    /// </summary>
    private void CreateMark(int mark)
    {
        if (mark > 0 )
        {
            GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetMarkPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece pr = pref.GetComponent<GameBoardPiece>();
            pr.Init(mark, this.transform);
            this.Mark = pr;
        }
    }

    // Добавление контента: БЛОК.
    protected sealed override void CreateBlock(BlockType blockType, int life = 1, GameBoardCellData cellData = null)
    {
        // Only one boss block may exist: if the board already remembers a boss, nothing is
        // spawned. RemoveBlock clears that reference when the boss is removed.
        if (blockType == BlockType.BLOCK_BIG_BOSS && EditorGameBoard.BLOCK_BIG_BOSS != null)
        {
            return;
        }

        // The piece is spawned and given its life before any type check, so the life is already
        // set if the method returns early below.
        GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetBlocksPrefab(blockType), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        GameBoardPiece pr = pref.GetComponent<GameBoardPiece>();
        pr.Init(life, this.transform);


        // For big-block types the rest of the setup runs only after the board has assigned
        // m_BlockBig through SetBlockBigContent. Otherwise the method stops here without storing
        // the piece in m_Block.
        if ((int) blockType > LAST_SIMPLE_BLOCK_TYPE && m_BlockBig == null) 
        { 
            return; 
        }

        /// Столкновения из редактора убираем для редактора. 
        ///=============================================================

        BoxCollider2D box = pref.GetComponent<BoxCollider2D>();
        if (box)
            box.enabled = false;

        ///============================================================


        pr.SetType((int)blockType);
        // Type and BlockType get the same value. GetCellData saves BlockType, TryCreateBlock
        // compares BlockType for its toggle, and it compares Type to decide whether a block-bound
        // item is kept.
        pr.SetBlockType((int)blockType);
        pr.CompleteInstantiateGameBoardPiece();

        SpriteRenderer spr = pr.GetComponent<SpriteRenderer>();
        Color col = spr.color;
        // Only alpha changes: a white sprite (1,1,1,1) becomes (1,1,1,0.7).
        col.a = BLOCK_COLOR_ALPHA;
        spr.color = col;

        m_Block = pr;


        // Registering the boss on the board is what makes the check at the top of this method
        // refuse a second boss.
        if (blockType == BlockType.BLOCK_BIG_BOSS)
        {
            /// Нужно дополнительно запомнить, тк изначально мы добавим еще 2 кусочка и поменяем типы. 
            /// Это был сделано для того, чтобы не удалялась рамка с клетки
            ///=============================================================
            EditorGameBoard.BLOCK_BIG_BOSS = pr;
        }
    }

    // Добавление контента: ПРЕДМЕТ.
    public sealed override Item GenerateItem(bool itsFirstTimeGameBoardGenerate = false, ItemType type = ItemType.ITEM_NONE, GameBoardCellData data = null, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        // Every item placed in the editor gets life 1 and is initialised in this cell as a
        // first-time generation. The item type selects the prefab.
        ItemType itemType = type;
        int life = 1;

        /// Элементы для просчета
        ///=================================================
        GameObject pref = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetItemPrefab(itemType), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Item item = pref.GetComponent<Item>();
        item.Init(itsFirstTimeGameBoardGenerate, this, life, (int) itemType, isImmediatelyGenerateInCell, false);

        /// Столкновения из редактора убираем для редактора. 
        ///=============================================================
        BoxCollider2D box = pref.GetComponent<BoxCollider2D>();
        if (box)
            box.enabled = false;

        ///============================================================

        m_Item = item;
        return item;
    }

    // Добавление контента: ПЛИТКА.
    protected sealed override void CreateTile(int tileLife)
    {
        // The base class creates the tile; this method only lowers its alpha, and only when a tile
        // was actually created.
        base.CreateTile(tileLife);

        if (this.Tile != null)
        {
            SpriteRenderer spr = this.Tile.GetComponent<SpriteRenderer>();
            Color col = spr.color;
            col.a = TILE_COLOR_ALPHA;
            spr.color = col;
        }
    }

    // Добавление контента: КОВЕР.
    protected sealed override void CreateCarpet(int carpetLife)
    {
        // Same as for tiles, and it uses the tile alpha.
        base.CreateCarpet(carpetLife);

        if (this.Carpet != null)
        {
            SpriteRenderer spr = this.Carpet.GetComponent<SpriteRenderer>();
            Color col = spr.color;
            col.a = TILE_COLOR_ALPHA;
            spr.color = col;
        }
    }

    // Сброс границ.
    public void ResetBorders()
    {
        // Border children are gathered in one pass and destroyed in a second. They are destroyed
        // with Destroy rather than returned to the pool.
        List<Border> destObjs = new List<Border>();

        for (int i = 0; i < this.transform.childCount; i++)
        {
            Border pr = this.transform.GetChild(i).GetComponent<Border>();

            if (pr)
            {
                destObjs.Add(pr);
            }
        }

        foreach (var border in destObjs)
        {
            Destroy(border.gameObject);
        }
    }

    /// <summary>
    /// Portal id 0 means no portal. Any other id, negative for an in portal or positive for an out
    /// portal, raises the global counter if needed and gives the portal a coloured marker.
    /// </summary>
    protected sealed override void CreatePortal(int portalId)
    {
        base.CreatePortal (portalId);

        if (portalId != 0)
        {
            ChangeGlobalPortalIdAndSetPortalIconColor(portalId);
        }            
    }

    #region Удаление контента

    /// <summary>
    /// Clears the spawn flag as well as the icon, so the cell stops being a spawn cell.
    /// </summary>
    private void RemoveSpawn()
    {
        IsSpawnCell = false;
            
        if (m_SpawnIcon != null)
        {
            SimplePool.Despawn(m_SpawnIcon);
            this.m_SpawnIcon = null;
        }
    }

    /// <summary>
    /// Public, and it also clears the exit flag along with the icon.
    /// </summary>
    public void RemoveExitIngredient()
    {
        IsExitCell = false;

        if (m_ExitIngredientIcon != null)
        {
            SimplePool.Despawn(m_ExitIngredientIcon);
            this.m_ExitIngredientIcon = null;
        }    
    }

    /// <summary>
    /// Restores the default that the cell is filled at start, then drops the marker.
    /// </summary>
    private void RemoveCantFillCellOnStart()
    {
        CanFillOnStart = true;

        if (m_CantFillOnStartIcon != null)
        {
            SimplePool.Despawn(m_CantFillOnStartIcon);
            this.m_CantFillOnStartIcon = null;
        }    
    }

    /// <summary>
    /// Each Remove method from here on despawns its piece to SimplePool and nulls the reference.
    /// When nothing is there it does nothing, which is why ClearCellContent can call them all in a
    /// row.
    /// </summary>
    private void RemoveLockCover()
    {
        if (m_Lock != null)
        {
            SimplePool.Despawn(m_Lock.gameObject);
            this.m_Lock = null;
        }
    }

    /// <summary>
    /// Removes the helper tile block together with the occupant cover, because
    /// TryCreateOccupantkCover always places both. RemoveTileBlock reuses this method, so removing
    /// a tile block also removes any occupant cover.
    /// </summary>
    private void RemoveLockOccupantCover()
    {
        if (this.TileBlock != null)
        {            
            SimplePool.Despawn(this.TileBlock.gameObject);
            this.TileBlock = null;
        } 

        if (m_LockOccupant != null)
        {            
            SimplePool.Despawn(m_LockOccupant.gameObject);
            this.m_LockOccupant = null;
        }        
    }

    private void RemoveIceCover()
    {
        if (m_Ice != null)
        {
            SimplePool.Despawn(m_Ice.gameObject);
            this.m_Ice = null;
        }
    }

    private void RemoveTravelerCover()
    {
        if (m_Traveler != null)
        {
            SimplePool.Despawn(m_Traveler.gameObject);
            this.m_Traveler = null;
        }
    }

    private void RemoveTile()
    {
        if (this.Tile != null)
        {
            SimplePool.Despawn (this.Tile.gameObject);
            this.Tile = null;
        }
    }

    private void RemoveCarpet()
    {
        if (this.Carpet != null)
        {
            SimplePool.Despawn (this.Carpet.gameObject);
            this.Carpet = null;
        }
    }

    private void RemoveTileBlock()
    {
        RemoveLockOccupantCover ();
    }

    private void RemoveMark()
    {
        if (this.Mark != null)
        {
            SimplePool.Despawn (this.Mark.gameObject);
            this.Mark = null;
        }
    }

    /// <summary>
    /// Removes a normal block or a big block. When dontDestroyItem is true, an item of a
    /// block-bound type is kept; TryCreateBlock passes true when the new block has the same Type as
    /// the old one.
    /// </summary>
    private void RemoveBlock (bool dontDestroyItem = false)
    {
        if (m_Block != null || m_BlockBig != null)
        {        
            // Предметы, которые существуют только на блоке, удаляем вместе с ним
            if (m_Item != null)
            {
                if (m_Item.Type == BLOCK_BOUND_ITEM_TYPE_1 || m_Item.Type == BLOCK_BOUND_ITEM_TYPE_2)
                {
                    if (!dontDestroyItem)
                    {
                        RemoveItem();
                    }
                }
            }
            
            if (m_BlockBig != null)
            {
                // If the big block on this cell is the board's remembered boss, the board forgets
                // it, so CreateBlock can place a boss again later.
                if (EditorGameBoard.BLOCK_BIG_BOSS != null)
                {
                    if (EditorGameBoard.BLOCK_BIG_BOSS == m_BlockBig)
                    {
                        EditorGameBoard.BLOCK_BIG_BOSS = null;
                    }
                }
            }
            
            // destroy block
            if (m_Block == null)
            {
                // Falls back to the big block, so one despawn path handles both kinds of block.
                m_Block = m_BlockBig;
            }
            
            SimplePool.Despawn(m_Block.gameObject);
            // After the despawn, a BlockBig also has DestroyBigBlockFromEditor called on it.
            if (m_Block is BlockBig)
            {
                ((BlockBig)m_Block).DestroyBigBlockFromEditor();
            }
            // Both references are cleared, whichever one held the block.
            this.m_Block = null;
            this.m_BlockBig = null;
        }        
    }

    /// <summary>
    /// If a block is present, the mark is removed too. This matches TryCreateMark, which only
    /// allows a mark on a block cell while it holds an item. SetContent(null) clears the base
    /// cell's content reference as well.
    /// </summary>
    public void RemoveItem()
    {
        if (m_Item != null)
        {
            if (m_Block != null)
            {
                RemoveMark();
            }
                
            SimplePool.Despawn(m_Item.gameObject);
            this.m_Item = null;

            SetContent(null);
        }
    }

    private void RemoveRightWall()
    {
        if (m_RightWall != null)
        {
            SimplePool.Despawn(m_RightWall.gameObject);
            this.m_RightWall = null;
        }
    }

    private void RemoveBottomWall()
    {
        if (m_BottomWall != null)
        {
            SimplePool.Despawn(m_BottomWall.gameObject);
            this.m_BottomWall = null;
        }
    }

    /// <summary>
    /// Despawns only this cell's portal. Removing both ends of an in/out pair goes through
    /// EditorGameBoard.RemoveInOutPortals, as ClearCellContent and TryDeletePortal do.
    /// </summary>
    public void RemovePortal()
    {
        if (Portal)
        {
            SimplePool.Despawn(this.Portal.gameObject);
            this.Portal = null;
        }
    }

    #endregion

    /// <summary>
    /// Writes the cell's current editor state into a new GameBoardCellData. Because it starts from
    /// LevelDescription's default instance, any field not set here keeps its default value. Each
    /// cover, mark, wall, tile and block life is read back from LifeGameBoardPiece, so it matches
    /// what Init and the Create methods were given.
    /// </summary>
    public GameBoardCellData GetCellData()
    {
        // Создаем инстант для обеспечения будущих обновлений программы
        GameBoardCellData newCellData = LevelDescription.Instance.GenerateDefaultCellData();
        
        newCellData.isExist                 = IsExistCell;
        newCellData.canFillOnStart          = this.CanFillOnStart;
        newCellData.isSpawn                 = this.IsSpawnCell;
        newCellData.isExit                  = this.IsExitCell;
        newCellData.locks                   = m_Lock == null ? 0 : m_Lock.LifeGameBoardPiece;
        newCellData.locksOccupant           = m_LockOccupant == null ? 0 : m_LockOccupant.LifeGameBoardPiece;
        newCellData.ice                     = m_Ice == null ? 0 : m_Ice.LifeGameBoardPiece;
        newCellData.traveler                = m_Traveler == null ? 0 : m_Traveler.LifeGameBoardPiece;
        newCellData.content                 = m_Item == null ? 0 : (ItemType)m_Item.Type;        

        // This branch decides the final content value: a missing item and both occupant item types
        // are saved as ITEM_NONE, and any other item is saved as its own type.
        if (m_Item != null && m_Item.Type != (int)ItemType.ITEM_OCCUPANT && m_Item.Type != (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            newCellData.content = (ItemType) m_Item.Type;
        else
            newCellData.content = ItemType.ITEM_NONE;

        // Tile and carpet share the tile field. If both exist, the tile wins. A carpet is saved
        // with its own life, and the editor creates carpets with life -1.
        if (this.Tile == null && this.Carpet == null)
        {
            newCellData.tile = 0;
        }
        else if (this.Tile != null)
        {
            newCellData.tile                = this.Tile.LifeGameBoardPiece;
        }
        else if (this.Carpet != null)
        {
            newCellData.tile = this.Carpet.LifeGameBoardPiece;
        }
               
        newCellData.mark                    = this.Mark == null ? 0 : this.Mark.LifeGameBoardPiece;
        newCellData.wallRight               = m_RightWall == null ? 0 : m_RightWall.LifeGameBoardPiece;
        newCellData.wallBottom              = m_BottomWall == null ? 0 : m_BottomWall.LifeGameBoardPiece;        
		// Block type and life are read only from m_Block. A big block referenced only through
		// m_BlockBig is saved as no block.
		newCellData.block					= m_Block == null ? 0 : (BlockType)m_Block.BlockType;
		newCellData.blockLife				= m_Block == null ? 0 : m_Block.LifeGameBoardPiece;

		newCellData.tileBlock					= this.TileBlock == null ? 0 : this.TileBlock.TileBlockType;
		newCellData.tileBlockLife				= this.TileBlock == null ? 0 : this.TileBlock.LifeGameBoardPiece;

        // A portal whose absolute id equals the walker portal id is saved as 0, so only in/out
        // portals are written. In portals keep their sign: an in portal with id -4 is saved as -4.
        if (this.Portal == null || ((this.Portal) && System.Math.Abs(this.Portal.PortalId) == System.Math.Abs(Portal.WALKER_PORTAL_ID)))
        {
            newCellData.portalId = 0;
        }
        else
        {
            newCellData.portalId = this.Portal.PortalId;
        }
        return newCellData;
    }
    #endregion

    #region
	// Очистка содержимого ячейки.
    private void ClearCellContent()
    {
        // The portal pair is removed first through the board, which works from this cell's portal
        // id. Walker path and treasure links go next, then the layers. Because the item is removed
        // before the block, RemoveBlock's block-bound item step finds nothing to do. Spawn and
        // exit flags are not touched here.
        if (this.Portal)
        {
            ((EditorGameBoard)this.GameBoard).RemoveInOutPortals (this.Portal.PortalId);
        }
        RemoveWalkerPath ();
        RemoveTreasure ();
        RemoveTreasureFromAllVariants ();
        RemoveCantFillCellOnStart();
        RemoveItem();
        RemoveTile();
        RemoveCarpet();
        RemoveTileBlock();
        RemoveMark();

        RemoveBlock ();

        RemoveLockCover();
        // RemoveTileBlock above has already done this, so this call finds nothing left.
        RemoveLockOccupantCover ();
        RemoveIceCover();
        RemoveTravelerCover();

        RemoveBottomWall();
        RemoveRightWall();   
    }

    /// <summary>
    /// Replaces this cell's content with a copy of m_CellForClone. It clears everything, including
    /// the spawn and exit flags, then replays each layer the source has through the same TryCreate
    /// methods a click uses, so the placement rules still apply. Because the cell starts empty,
    /// each TryCreate adds rather than toggles off. Portals, walker path, treasure and the spawn
    /// and exit flags are not copied.
    /// </summary>
    private void TryCreateClone () 
    {
        ClearCellContent ();
        
        RemoveSpawn();
        RemoveExitIngredient();

        if (m_CellForClone != null)
        {
            if (m_CellForClone.m_Item != null)
            {
                TryCreateItem ((ItemType)m_CellForClone.m_Item.Type);
            }

            if (m_CellForClone.Tile != null)
            {
                TryCreateTile (m_CellForClone.Tile.LifeGameBoardPiece);
            }

            if (m_CellForClone.Carpet != null)
            {
                // A carpet is always recreated with life -1, the same value the CARPET tool uses.
                TryCreateCarpet (-1);
            }

            if (m_CellForClone.TileBlock != null)
            {
                TryCreateTileBlock (m_CellForClone.TileBlock.TileBlockType, m_CellForClone.TileBlock.LifeGameBoardPiece);
            }

            if (m_CellForClone.Mark != null)
            {
                TryCreateMark (m_CellForClone.Mark.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_Block != null)
            {
                TryCreateBlock ((BlockType)m_CellForClone.m_Block.BlockType, m_CellForClone.m_Block.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_Lock != null)
            {
                TryCreateLockCover (m_CellForClone.m_Lock.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_LockOccupant != null)
            {
                TryCreateOccupantkCover (m_CellForClone.m_LockOccupant.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_Ice != null)
            {
                TryCreateIceCover (m_CellForClone.m_Ice.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_Traveler != null)
            {
                TryCreateTravelerCover (m_CellForClone.m_Traveler.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_RightWall != null)
            {
                TryCreateRightWall (m_CellForClone.m_RightWall.LifeGameBoardPiece);
            }

            if (m_CellForClone.m_BottomWall != null)
            {
                TryCreateBottomWall (m_CellForClone.m_BottomWall.LifeGameBoardPiece);
            }
        }

    }

    // Удаление контента клетки.
    void DeleteObject()
    {
        // Only an existing cell holds content. Spawn and exit flags are left as they are.
        if (IsExistCell)
        {
            ClearCellContent ();
        }
    }

    // Добавление клетки
    void EdiCell()
    {
        // Toggles whether the cell exists. Removing it clears the content and blanks the sprite;
        // restoring it picks one of the two sprites from the checkerboard flag. In both cases the
        // board then resets and recreates the borders.
        if (IsExistCell)
        {
            DeleteObject ();
            IsExistCell = false;
            m_SpriteRenderer.sprite = null;
            
            ((EditorGameBoard)(this.GameBoard)).ResetBordersAndCreateNewBorders();
        }
        else if (!IsExistCell)
        {
            IsExistCell = true;

            if (ChessColor)
            {
                m_SpriteRenderer.sprite = m_CellSprite_1;
            }
            else
            {
                m_SpriteRenderer.sprite = m_CellSprite_2;
            }
            
            ((EditorGameBoard)(this.GameBoard)).ResetBordersAndCreateNewBorders();
        }
    }

    /// Добавление признака "заполнить сразу при инициализации" или удаление этого признака.
    private void TryFillCellOnStart()
    {
        // The flag flips only when the cell is not a spawn cell. The old marker is despawned
        // first, and CreateCantGenerateContentOnStartIcon adds a new one only if the flag is now
        // false.
        if (!IsSpawnCell)
        {
            CanFillOnStart = !CanFillOnStart;

            if (m_CantFillOnStartIcon != null)
            {
                SimplePool.Despawn(m_CantFillOnStartIcon);
                this.m_CantFillOnStartIcon = null;
            }

            CreateCantGenerateContentOnStartIcon ();
        }   

        // A cell that is not filled at start loses its item, block, covers and mark. Tiles,
        // carpet, walls and portals stay.
        if (!CanFillOnStart)
        {
            RemoveItem();
            RemoveBlock ();
            RemoveLockCover ();
            RemoveLockOccupantCover ();
            RemoveMark();
            RemoveIceCover ();
            RemoveTravelerCover ();
        }
    }

    // Добавление признака клетки ингредиента или его удаление.
    private void TryCreateSpawn()
    {
        // A spawn cell must be filled at start, have no portal and not be an exit. When all three
        // hold, the flag toggles and the icon is rebuilt to match.
        if ((CanFillOnStart) && !this.Portal && !IsExitCell)
        {
            IsSpawnCell = !IsSpawnCell;           

            if (m_SpawnIcon != null)
            {
                SimplePool.Despawn(m_SpawnIcon);
                this.m_SpawnIcon = null;
            }
            CreateSpawnIcon();
        }        
    }

    private void TryCreateExitIngredient()
    {
        // An exit needs no portal on this cell, no spawn flag on this cell, and at least one entry
        // in the board's spawn-ingredient data.
        if (!this.Portal && !IsSpawnCell && ((EditorGameBoard)GameBoard).GetSpawnIngredientsData().Count > 0)
        {
            IsExitCell = !IsExitCell;

            if (m_ExitIngredientIcon != null)
            {
                SimplePool.Despawn(m_ExitIngredientIcon);
                this.m_ExitIngredientIcon = null;
            } 
            CreateExitIngredientIcon();
        }    
    }

    // Спавн предмета
    private void TryCreateItem(ItemType type)
    {   
        // A random item is accepted only on a cell that has a block.
        if (type == ItemType.ITEM_RANDOM )
        {
            if (m_Block == null )
            {
                return;
            }
        }

        // Nothing can be placed while a big block covers the cell.
        if (m_BlockBig)
        {
            return;
        }

        /// не можем ставить предмет, только маркер
        if (m_Item != null)
        {
            // An occupant item on the cell cannot be replaced from here.
            if (m_Item.Type == (int)ItemType.ITEM_OCCUPANT || m_Item.Type == (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            {
                return;
            }
        }

        /// технические элементы не должны быть на БЛОКЕ, или РАМКЕ
        if ((int)type < TECHNICAL_ITEM_TYPE_BOUND || 
            type == ItemType.ITEM_PATH_TARGET || 
            type == ItemType.ITEM_PATH_WALKER)
        {
            // Technical items (value -31 or below) and the two walker-path items strip the covers
            // and the mark before placement.
            RemoveIceCover ();
            RemoveLockCover ();
            RemoveLockOccupantCover ();
            RemoveTravelerCover ();
            RemoveMark ();
        }

        // Clicking with the type already on the cell removes that item.
        if ((m_Item != null && (int)type == m_Item.Type))
        {
            RemoveItem();
        }
        else
        {
            // A gold item is placed only on a plain BLOCK; on any other cell the click does
            // nothing. Both outcomes return early, so the swap match check below is skipped for
            // gold.
            if (type == ItemType.ITEM_GOLD)
            {
                if (m_Block != null && m_Block.BlockType == (int)BlockType.BLOCK)
                {
                    RemoveItem ();
                    GenerateItem (true, type);
                }
                return;
            }
            // Any other item needs the cell to be filled at start, and if a block is present it
            // must not be an occupant type.
            if ((CanFillOnStart && m_Block == null) ||
                (CanFillOnStart && m_Block != null && !IsBlockTypeOcucupant ((BlockType)m_Block.BlockType) )
                )
            {
                RemoveItem ();
                GenerateItem (true, type);
            }
        }        
    
        // после проставления айтема, сразу провека матчей
        if (LevelDescription.Instance.GameType == GameType.GAME_SWAP)
        {
            GameBoardMechanics mech = ((EditorGameBoard)this.GameBoard).Mechanics;
            if (((SwapMechanics)mech).IsMatchOnTheBoard(new Item[0]))
            {
                RemoveItem();
            }
        }
    }

    // Спавн плитки
    private void TryCreateTile(int life)
    {
        // Tile, carpet and tile block share one floor slot. A tile click with the same life
        // removes the tile; any other click clears all three and then creates the tile. Clearing
        // the tile block also removes an occupant cover.
        if (this.Tile != null && this.Tile.LifeGameBoardPiece == life)
        {
            RemoveTile();
        }
        else
        {
            RemoveTile();
            RemoveCarpet();
            RemoveTileBlock ();
            CreateTile(life);
        }
    }

    // Спавн ковра
    private void TryCreateCarpet(int life)
    {
        // Uses the same exclusive floor slot as TryCreateTile, with the toggle keyed on carpet
        // life.
        if (this.Carpet != null && this.Carpet.LifeGameBoardPiece == life)
        {
            RemoveCarpet();
        }
        else
        {
            RemoveTile();
            RemoveCarpet();
            RemoveTileBlock ();
            CreateCarpet(life);
        }
    }


    // Спавн тайловых блоков
    private void TryCreateTileBlock(TileType type, int life)
    {
        // The toggle compares both type and life. Any other click replaces the whole floor slot
        // with the new tile block.
        if (this.TileBlock != null && this.TileBlock.TileBlockType == type && life == this.TileBlock.LifeGameBoardPiece)
        {
            RemoveTileBlock();
        }
        else
        {
            RemoveTile();
            RemoveCarpet();
            RemoveTileBlock();
            CreateTileBlock(type, life, false);
        }
    }

    // Спавн маркера
    private void TryCreateMark(int life)
    {
        // No mark can go under a big block.
        if (m_BlockBig)
        {
            return;
        }

        // A cell with a block takes a mark only if it also holds an item.
        if (m_Block && m_Item == null)
        {
            return;
        }

        if (m_Item != null)
        {
            //технические элементы трогать не можем
            if (m_Item.Type < TECHNICAL_ITEM_TYPE_BOUND || 
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT || 
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            {
                return;
            }
        }

        // The same life removes the mark. A different life replaces it, but only if the cell is
        // filled at start.
        if (this.Mark != null && life == this.Mark.LifeGameBoardPiece)
        {
            RemoveMark();
        }
        else
        {
            if (CanFillOnStart)
            {                
                RemoveMark ();
                CreateMark (life);
            }
        }
    }

    /// <summary>
    /// Occupant block types cannot share the cell with an item: TryCreateBlock clears the item for
    /// them, and TryCreateItem refuses to place one on them.
    /// </summary>
    private bool IsBlockTypeOcucupant (BlockType type)
    {
        if (type == BlockType.BLOCK_OCCUPANT_UNDESTROYABLE || type == BlockType.BLOCK_OCCUPANT)
        {
            return true;
        }

        return false;
    }

    // Спавн блоков
    private void TryCreateBlock(BlockType type, int life)
    {
        ///1) Если есть блок и на нем был маркер, то удалим маркер
        ///=====================================================
        if (this.Mark != null && m_Item == null)
        {
            // A mark on a cell with no item is removed on every block click. This happens before
            // the toggle decision, and even when CanFillOnStart later stops a new block from being
            // placed.
            RemoveMark ();
        }

        ///2) Удаление блока
        ///===================================================
        if ((m_Block != null && (int)type == m_Block.BlockType && life == m_Block.LifeGameBoardPiece) || m_BlockBig)
        {
            // A block of the same type and life, or any big block, means this click removes.
            RemoveBlock ();
        }
        ///3) Спавн блока
        ///==================================================
        else
        {
            // A new block is placed only on a cell that is filled at start.
            if (CanFillOnStart)
            {
                if (IsBlockTypeOcucupant ((BlockType)type))
                {
                    RemoveItem ();
                }

                // The block-bound item is kept only when the old block's Type equals the new type.
                // Changing BLOCK life 1 to BLOCK life 2 keeps it; changing BLOCK to BLOCK_CAGE
                // removes it.
                RemoveBlock ((m_Block != null && (int)type == m_Block.Type));
                CreateBlock (type, life);

                // A hole block gets a random item at once if the cell has none. TryCreateItem's
                // random check needs a block, and CreateBlock has just stored one.
                if (type == BlockType.BLOCK_UNMOVABLE_HOLE && m_Item == null)
                {
                    TryCreateItem (ItemType.ITEM_RANDOM);
                }
            }
        }
    }

    /// <summary>
    /// True when a block, an item or a big block is present. Tiles, covers, marks and walls do not
    /// count.
    /// </summary>
    public bool IsEditorCellNotEmpty()
    {
        if (m_Block != null || m_Item != null || m_BlockBig != null)
        {
            return true;
        }
        return false;
    }

    /// Рандом будет генерить именно блоки, а не елементы. На них не могут спавниться элементы поэтому такой подход
    ///=========================================================
    public sealed override void SetBlockBigContent (GameBoardPiece piece)
    {
        // The board calls this when a big block takes over the cell. The cast assumes the piece is
        // a BlockBig.
        m_BlockBig = (BlockBig) piece;
    }

    /// <summary>
    /// Clears both block references without despawning anything.
    /// </summary>
    public sealed override void ResetBlockBigContent ()
    {
        m_BlockBig = null;
        m_Block = null;
    }

    /// <summary>
    /// Uses the same guards as the other covers, but it first lays a TILE_OCCUPANT_COVER tile block
    /// with life 1. Through TryCreateTileBlock, that replaces any tile or carpet on the cell.
    /// </summary>
    private void TryCreateOccupantkCover(int life)
    {
        if (m_BlockBig)
        {
            return;
        }

        /// не можем ставить камни если уже есть итем
        if (m_Item != null)
        {
            if (m_Item.Type < TECHNICAL_ITEM_TYPE_BOUND ||
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT ||
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            {
                return;
            }
        }

        // The same life removes the cover, and the helper tile block goes with it.
        if (m_LockOccupant != null && life == m_LockOccupant.LifeGameBoardPiece)
        {
            RemoveLockOccupantCover ();
        }
        else
        {
            if (CanFillOnStart)
            {
                RemoveLockOccupantCover ();
                TryCreateTileBlock (TileType.TILE_OCCUPANT_COVER, 1);   // спавним вспомогательное что бы на камне можно было ставить итем
                CreateCovers (0,0,0,life);
            }
        }
    }

    // Спавн обложки замка
    private void TryCreateLockCover(int life)
    {
        if (m_BlockBig)
        {
            return;
        }

        /// не можем ставить камни если уже есть итем
        if (m_Item != null)
        {
            //технические элементы трогать не можем
            if (m_Item.Type < TECHNICAL_ITEM_TYPE_BOUND ||
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT ||
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            {
                return;
            }
        }

        // The same life removes the lock; any other life replaces it on a cell filled at start.
        // For example, with a life-2 lock, COVER_LOCK_3 swaps in a life-3 lock, and a later
        // COVER_LOCK_3 click removes it.
        if (m_Lock != null && life == m_Lock.LifeGameBoardPiece)
        {
            RemoveLockCover();
        }
        else
        {
            if (CanFillOnStart)
            {
                RemoveLockCover();
                CreateCovers(life,0,0,0);
            }
        }
    }

    // Спавн обложки льда
    private void TryCreateIceCover(int life)
    {
        if (m_BlockBig)
        {
            return;
        }

        /// не можем ставить камни если уже есть итем
        if (m_Item != null)
        {
            //технические элементы трогать не можем
            if (m_Item.Type < TECHNICAL_ITEM_TYPE_BOUND || 
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT || 
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            {
                return;
            }
        }
        
        // Same remove-or-replace rule as the lock, applied to ice.
        if (m_Ice != null && life == m_Ice.LifeGameBoardPiece)
        {
            RemoveIceCover();
        }
        else
        {
            if (CanFillOnStart)
            {
                RemoveIceCover();
                CreateCovers(0,life,0,0);
            }
        }
    }

    // Спавн обложки путника
    private void TryCreateTravelerCover(int life)
    {
        if (m_BlockBig)
        {
            return;
        }

        /// не можем ставить камни если уже есть итем
        if (m_Item != null)
        {
            //технические элементы трогать не можем
            if (m_Item.Type < TECHNICAL_ITEM_TYPE_BOUND || 
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT || 
                m_Item.Type == (int)ItemType.ITEM_OCCUPANT_UNDESTROYABLE)
            {
                return;
            }
        }

        // Same remove-or-replace rule, applied to the traveler cover.
        if (m_Traveler != null && life == m_Traveler.LifeGameBoardPiece)
        {
            RemoveTravelerCover();
        }
        else
        {
            if (CanFillOnStart)
            {
                RemoveTravelerCover();
                CreateCovers(0,0,life,0);
            }
        }
    }

    // Спавн правой стены.
    private void TryCreateRightWall(int life)
    {
        // The same life removes the wall. Otherwise the old wall is removed and a new one is
        // created only if a right-hand neighbour exists, so on the rightmost column the click only
        // removes. Undestroyable walls arrive with life -1.
        if (m_RightWall != null && m_RightWall.LifeGameBoardPiece == life)
        {
            RemoveRightWall();
        }
        else
        {
            RemoveRightWall();

            if (this.GameBoard.GetNeighbourRightCell(this))
            {
                CreateRightWall(life);
            }                      
        }
    }

    // Спавн нижней стены.
    private void TryCreateBottomWall(int life)
    {
        // Bottom-wall counterpart: the new wall needs a neighbour below.
        if (m_BottomWall != null && m_BottomWall.LifeGameBoardPiece == life)
        {
            RemoveBottomWall();
        }
        else
        {
            RemoveBottomWall();

            if (this.GameBoard.GetNeighbourBottomCell(this))
            {
                CreateBottomWall(life);
            }
        }
    }

    /// ///////////// Walker

    private void TryCreateWalkerPath()
    {
        /// если не первая и последняя ячейка то добавим
        if (m_ItemWalkerPathListForCurrentCell.Count >= 2)
        {
            // A cell already holding two path entries cannot be added again.
            return;
        }

        // The same cell cannot be appended twice in a row.
        if (this == ((EditorGameBoard)GameBoard).GetLastWalkerItemPathCell())
        {
            return;
        }    
        if (HasPortal)
        {
            return;
        }

        // The board keeps the path order, and the last two cells drive the adjacency checks below.
        // When the path is still empty both checks are skipped, so the first cell can be anywhere.
        EditorGameBoardCell lastCell = ((EditorGameBoard)GameBoard).GetLastWalkerItemPathCell();
        EditorGameBoardCell nextLastCell = ((EditorGameBoard)GameBoard).GetBeforeLastItemWalkerPathCell();
        if (lastCell != null)
        {
            // если предпоследней клетки нет и следующая клетка не соседняя
            if (nextLastCell == null && !GameBoard.IsNeighbourCell (this, lastCell))
            {
                return;
            }
            // если у предпоследней ячейки есть портал и следующая ячейка не является соседней
            if (nextLastCell != null && nextLastCell.HasPortal && !GameBoard.IsNeighbourCell (this, lastCell))
            {
                return;
            }
        }

        ((EditorGameBoard)GameBoard).RemovePathTarget ();
        // Any path target on the board is removed before the new step is added.
        CreateItemWalkerPath ();     
    }

    /// перегружаем. он вызывается из ассетов и не смотря ни на что добавляет. 
    /// Пролема в том, что добавиться нужно только после проверки, иначе редактор вылетает.
    public sealed override void CreateItemWalkerPath()
    {
        // The base class adds the path item to this cell, and the board then records the cell at
        // the end of its ordered path.
        base.CreateItemWalkerPath();

        ((EditorGameBoard)GameBoard).AddWalkerItemPath (this);
    }

    private void RemoveWalkerPath ()
    {
        /// в список добавляем всегда. И удалть старый список нужно всегда
        ((EditorGameBoard)GameBoard).RemoveItemWalkerPath(this);
    }

    public void ResetCellItemWalkerPath ()
    {
        // Only a walker portal is removed, meaning one whose absolute id equals WALKER_PORTAL_ID;
        // in/out portals stay. Path objects are destroyed rather than pooled, and the list is
        // emptied.
        if (this.Portal && Mathf.Abs (this.Portal.PortalId) == Portal.WALKER_PORTAL_ID)
        {
            RemovePortal ();
        }
        
        for (int j = 0; j < m_ItemWalkerPathListForCurrentCell.Count; j++)
        {
            Destroy(m_ItemWalkerPathListForCurrentCell[j].gameObject);
        }
        
        m_ItemWalkerPathListForCurrentCell.Clear();
    }

    /// Порталы и им подобные
    ///=========================================================

    private void TryDeletePortal ()
    {
        // Walker portals are skipped here. For an in/out portal, the board removes both ends by
        // id.
        if (this.Portal && Mathf.Abs (this.Portal.PortalId) != Portal.WALKER_PORTAL_ID)
            ((EditorGameBoard)GameBoard).RemoveInOutPortals (this.Portal.PortalId);
    }

    private void TryCreatePortal (bool isInPortal = false)
    {
        // A cell holds at most one portal and loses its spawn and exit flags when it gets one. An
        // in portal first raises the counter and takes its negative; an out portal takes the
        // counter as it is. For example, with the counter at 3, PORTAL_IN gives -4 and sets the
        // counter to 4, and PORTAL_OUT then gives 4.
        if (!this.Portal) 
        {
            RemoveSpawn ();
            RemoveExitIngredient ();
            if (isInPortal)
            { 
                EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID++; 
                CreatePortal (-EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID);

                // Afterwards the editor switches off the in-portal tool; the branch below does the
                // same for the out-portal tool.
                Match3Editor.Instance.OffInPortal ();
            }
            else 
            { 
                CreatePortal (EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID);

                Match3Editor.Instance.OffOutPortal (); 
            }
        }
    }

    /// treasure
    ///=========================================================

    /// создание тайлов перед созданием сокровищ
    private void TryCreateTreasure(TreasureType type)
    {
        // Creates the treasure only if the cell has none. Then every cell the treasure covers gets
        // a tile with life 2 unless it already has a tile, so a repeat click only fills in missing
        // tiles.
        if (TreasureContent == null)
        {
            CreateTreasure (type);
        }

        if (TreasureContent)
        {
            List<EditorGameBoardCell> newCells = TreasureContent.GetCellsContainTreasureFromEditor ();

            for (int i = 0; i < newCells.Count; i++)
            {
                if (newCells[i].Tile == null)
                {
                    newCells[i].CreateTile (2);
                }
            }
        }
    }

    // Override for editor. We needed store var on cell and in board
    public override void CreateTreasure (TreasureType treasureType)
    {
        /// если нет вариантов ассета то создаем
        if (((EditorGameBoard)GameBoard).GetListTreasure().Count == 0)
        {
            // The board must hold at least one treasure variant, so the editor adds one when the
            // list is empty.
            Match3Editor.Instance.CreateTreasureVariant ();
        }

        base.CreateTreasure (treasureType);

        // The board registers the treasure under its type and this cell only if creation
        // succeeded.
        if (TreasureContent != null)
        {
            ((EditorGameBoard)GameBoard).AddTreasure (treasureType, this, TreasureContent);
        }
    }

    // Удаление сокровища на этой клетке.
    private void RemoveTreasure()
    {
        if (TreasureContent != null)
        {
            // Removes only this cell's treasure object. The board-wide variants are cleaned
            // separately by RemoveTreasureFromAllVariants.
            TreasureContent.DestroyTreasureFromEditor ();
        }
    }
    // Удаление сокровища на этой клетке со всех варинатов ассета
    private void RemoveTreasureFromAllVariants()
    {
        ((EditorGameBoard)GameBoard).RemoveTreasureCellFromAllVariants (Column, Row);
    }

    // Override for editor. We have to support link with cell.
    public override void SetTreasureContent (Treasure treasure)
    {
        // Besides storing the reference, it adds this cell to the treasure's cell list, which
        // TryCreateTreasure later reads to lay tiles on all covered cells.
        TreasureContent = treasure;

        if (TreasureContent != null)
        {
            TreasureContent.AddCellContainThisTreasureFromEditor (this);
        }
    }

    // Override for editor. We have to support link with cell.
    public void ResetTreasureContent ()
    {
        TreasureContent = null;
    }

    // Override for editor. We have to support link with cell.
    public void OnTreasureContent (Treasure treasure)
    {
        // Unlike SetTreasureContent, this does not add the cell to the treasure's cell list.
        TreasureContent = treasure;
    }
    ///===========================================================

    private SpriteRenderer GetSpriteRendererPortalIcon()
    {
        // Linear search of the portal's direct children by name, so Portal must not be null.
        // Returns null when no marker has been created yet.
        for (int i = 0, count = this.Portal.transform.childCount; i < count; i++)
        {
            if (this.Portal.transform.GetChild(i).name == PORTAL_ICON_NAME)
            {
                return this.Portal.transform.GetChild(i).GetComponent<SpriteRenderer>();
            }            
        }

        return null;
    }

    private void ChangeGlobalPortalIdAndSetPortalIconColor(int portalId)
    {
        // The counter only grows, to the largest absolute portal id seen. After a portal with id
        // -7 or 7 is placed, the next in portal gets -8.
        if (EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID < System.Math.Abs (portalId))
        {
            EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID = System.Math.Abs (portalId);
        }

        SpriteRenderer sprRrenderer = GetSpriteRendererPortalIcon ();

        if (sprRrenderer == null)
        {
            // The marker is created with Instantiate, not taken from the pool. It is parented to
            // the portal, 0.4 of a cell right of centre, and found again later by its name.
            GameObject pr = GameObject.Instantiate(Match3Manager.Instance.GamePieceInstance.GetEditorPortalIconPrefab());
            pr.name = PORTAL_ICON_NAME;

            sprRrenderer = pr.GetComponent<SpriteRenderer> ();
            pr.transform.SetParent (this.Portal.transform);
            pr.transform.localPosition = new Vector3 (CELL_SIZE * 0.4f, 0);
        }

        // The colour comes from the global counter, not from this portal's own id. Below 12 the
        // counter is the index; otherwise the index is the counter modulo 12, so a counter of 14
        // gives index 2.
        int colorIndex = EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID < portalColor.Length ? EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID: 
                            EditorGameBoard.GLOBAL_EDITOR_PORTAL_ID%portalColor.Length;

        sprRrenderer.color = portalColor[colorIndex];
    }

#endregion

    #region Wrappers

    /// <summary>
    /// Returns ITEM_NONE when the cell has no item.
    /// </summary>
    public ItemType GetItemType()
    {
        if (m_Item)
        {
            return (ItemType) m_Item.Type;
        }

        return ItemType.ITEM_NONE;
    }

    /// <summary>
    /// Returns BLOCK_NONE when m_Block is empty; m_BlockBig is not checked.
    /// </summary>
    public BlockType GetBlockType()
    {
        if (m_Block)
        {
            return (BlockType)m_Block.BlockType;
        }

        return BlockType.BLOCK_NONE;
    }

    #endregion

        #region Methods

    /// <summary>
    /// Dropping onto the cell does the same as clicking it.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        CreateGameBoardPiece ();
    }

    // Mouse over on cell.
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The cell turns green only while a tool is selected; leaving the cell always resets it to
        // white.
        if (Match3Editor.CurrentGameBoardPieceEditor != GameBoardPieceInstanceEditor.NONE)
        {
            m_SpriteRenderer.color = Color.green;
        }
    }

    // Exit mouse from cell.
    public void OnPointerExit(PointerEventData eventData)
    {
        m_SpriteRenderer.color = Color.white;
    }

    // Click on cell.
    public void OnPointerClick(PointerEventData eventData)
    {
        CreateGameBoardPiece ();
    }

    /// <summary>
    /// Runs the editor's selected tool on this cell. A cell that does not exist reacts only to
    /// EDIT_CELL; every other tool needs an existing cell.
    /// </summary>
    private void CreateGameBoardPiece()
    {
        // Создать
        if (!IsExistCell && Match3Editor.CurrentGameBoardPieceEditor == GameBoardPieceInstanceEditor.EDIT_CELL)
        {
            EdiCell ();
        }
        else if (IsExistCell)
        {
            switch (Match3Editor.CurrentGameBoardPieceEditor)
            {
                case GameBoardPieceInstanceEditor.SPAWN:                TryCreateSpawn ();                              break;
                case GameBoardPieceInstanceEditor.INGREDIENT_EXIT:      TryCreateExitIngredient();                      break;
                case GameBoardPieceInstanceEditor.EDIT_CELL:            EdiCell ();                                     break;
                case GameBoardPieceInstanceEditor.DELETE_OBJECT:        DeleteObject ();                                break;
                case GameBoardPieceInstanceEditor.CANT_FILL_CELL_ON_START:  TryFillCellOnStart();                                  break;
                
                case GameBoardPieceInstanceEditor.DELETE_ITEMS:          RemoveItem ();                                          break;
                case GameBoardPieceInstanceEditor.DELETE_BLOCKS:         RemoveBlock ();                                         break;
                // Removing the tile block also removes an occupant cover.
                case GameBoardPieceInstanceEditor.DELETE_TILES:   
                    RemoveTile (); 
                    RemoveTileBlock (); 
                    break;
                // Occupant covers are not part of this group; DELETE_TILES removes them through
                // the tile block.
                case GameBoardPieceInstanceEditor.DELETE_COVERS:        RemoveLockCover ();     RemoveIceCover ();     RemoveTravelerCover ();                  break;
                case GameBoardPieceInstanceEditor.DELETE_WALLS:              RemoveRightWall ();     RemoveBottomWall ();    break;

                case GameBoardPieceInstanceEditor.DELETE_TREASURE:      RemoveTreasure ();                              break;

                case GameBoardPieceInstanceEditor.ITEM_1:                   TryCreateItem (ItemType.ITEM_1);                break;
                case GameBoardPieceInstanceEditor.ITEM_2:                   TryCreateItem (ItemType.ITEM_2);                break;
                case GameBoardPieceInstanceEditor.ITEM_3:                   TryCreateItem (ItemType.ITEM_3);                break;
                case GameBoardPieceInstanceEditor.ITEM_4:                   TryCreateItem (ItemType.ITEM_4);                break;
                case GameBoardPieceInstanceEditor.ITEM_5:                   TryCreateItem (ItemType.ITEM_5);                break;
                case GameBoardPieceInstanceEditor.ITEM_6:                   TryCreateItem (ItemType.ITEM_6);                break;

                case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_1:         TryCreateItem (ItemType.ITEM_EXPLOSION_1);      break;
                case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_2:         TryCreateItem (ItemType.ITEM_EXPLOSION_2);      break;
                case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_3:         TryCreateItem (ItemType.ITEM_EXPLOSION_3);      break;
                case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_4:         TryCreateItem (ItemType.ITEM_EXPLOSION_4);      break;
                case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_5:         TryCreateItem (ItemType.ITEM_EXPLOSION_5);      break;
                case GameBoardPieceInstanceEditor.ITEM_EXPLOSION_6:         TryCreateItem (ItemType.ITEM_EXPLOSION_6);      break;

                case GameBoardPieceInstanceEditor.ITEM_RANDOM:              TryCreateItem (ItemType.ITEM_RANDOM);           break;
                case GameBoardPieceInstanceEditor.ITEM_TRASH_1:             TryCreateItem (ItemType.ITEM_TRASH_1);          break;
                case GameBoardPieceInstanceEditor.ITEM_TRASH_2:             TryCreateItem (ItemType.ITEM_TRASH_2);          break;
                case GameBoardPieceInstanceEditor.ITEM_TRASH_3:             TryCreateItem (ItemType.ITEM_TRASH_3);          break;
                case GameBoardPieceInstanceEditor.ITEM_GOLD:                TryCreateItem (ItemType.ITEM_GOLD);             break;

                case GameBoardPieceInstanceEditor.ITEM_COMBO_L:             TryCreateItem (ItemType.ITEM_COMBO_L);          break;
                case GameBoardPieceInstanceEditor.ITEM_COMBO_M:             TryCreateItem (ItemType.ITEM_COMBO_M);          break;
                case GameBoardPieceInstanceEditor.ITEM_COMBO_S:             TryCreateItem (ItemType.ITEM_COMBO_S);          break;
                case GameBoardPieceInstanceEditor.ITEM_COMBO_XL:            TryCreateItem (ItemType.ITEM_COMBO_XL);         break;
                case GameBoardPieceInstanceEditor.ITEM_COMBO_CHARGED:       TryCreateItem (ItemType.ITEM_COMBO_CHARGED);    break;

                case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_1:        TryCreateItem (ItemType.ITEM_INGREDIENT_1);     break;
                case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_2:        TryCreateItem (ItemType.ITEM_INGREDIENT_2);     break;
                case GameBoardPieceInstanceEditor.ITEM_INGREDIENT_3:        TryCreateItem (ItemType.ITEM_INGREDIENT_3);     break;

                case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_1:        TryCreateItem (ItemType.ITEM_EXTRA_MOVE_1);     break;
                case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_2:        TryCreateItem (ItemType.ITEM_EXTRA_MOVE_2);     break;
                case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_3:        TryCreateItem (ItemType.ITEM_EXTRA_MOVE_3);     break;
                case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_4:        TryCreateItem (ItemType.ITEM_EXTRA_MOVE_4);     break;
                case GameBoardPieceInstanceEditor.ITEM_EXTRA_MOVE_5:        TryCreateItem (ItemType.ITEM_EXTRA_MOVE_5);     break;

                case GameBoardPieceInstanceEditor.TILE_1:                   TryCreateTile (1);                              break;
                case GameBoardPieceInstanceEditor.TILE_2:                   TryCreateTile (2);                              break;
                case GameBoardPieceInstanceEditor.CARPET:                   TryCreateCarpet (-1);                           break;
                case GameBoardPieceInstanceEditor.TILE_BLOCK_OCCUPANT_COVER:TryCreateTileBlock(TileType.TILE_OCCUPANT_COVER,1);break;

                case GameBoardPieceInstanceEditor.MARK:                    TryCreateMark (1);                              break;

                case GameBoardPieceInstanceEditor.BLOCK_1:                  TryCreateBlock (BlockType.BLOCK, 1);            break;
                case GameBoardPieceInstanceEditor.BLOCK_2:                  TryCreateBlock (BlockType.BLOCK, 2);            break;
                case GameBoardPieceInstanceEditor.BLOCK_3:                  TryCreateBlock (BlockType.BLOCK, 3);            break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_1:        TryCreateBlock (BlockType.BLOCK_UNMOVABLE, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_2:        TryCreateBlock (BlockType.BLOCK_UNMOVABLE, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_3:        TryCreateBlock (BlockType.BLOCK_UNMOVABLE, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_4:        TryCreateBlock (BlockType.BLOCK_UNMOVABLE, 4);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_1:   TryCreateBlock (BlockType.BLOCK_UNMOVABLE_HOLE, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_2:   TryCreateBlock (BlockType.BLOCK_UNMOVABLE_HOLE, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_3:   TryCreateBlock (BlockType.BLOCK_UNMOVABLE_HOLE, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_HOLE_4:   TryCreateBlock (BlockType.BLOCK_UNMOVABLE_HOLE, 4);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_1_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_1, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_1_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_1, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_1_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_1, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_2_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_2, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_2_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_2, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_2_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_2, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_3_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_3, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_3_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_3, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_3_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_3, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_4_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_4, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_4_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_4, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_4_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_4, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_5_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_5, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_5_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_5, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_5_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_5, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_6_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_6, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_6_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_6, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_COLOR_6_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_COLOR_6, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_UP_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_UP, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_UP_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_UP, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_UP_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_UP, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_RIGHT_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_RIGHT_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_RIGHT_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_DOWN_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_DOWN_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_DOWN_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_LEFT_1: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT, 1);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_LEFT_2: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT, 2);  break;
                case GameBoardPieceInstanceEditor.BLOCK_UNMOVABLE_ROTATION_LEFT_3: TryCreateBlock (BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT, 3);  break;
                case GameBoardPieceInstanceEditor.BLOCK_HARD_1:             TryCreateBlock (BlockType.BLOCK_HARD, 1);       break;
                case GameBoardPieceInstanceEditor.BLOCK_HARD_2:             TryCreateBlock (BlockType.BLOCK_HARD, 2);       break;
                case GameBoardPieceInstanceEditor.BLOCK_HARD_MOVABLE_1:     TryCreateBlock (BlockType.BLOCK_HARD_MOVABLE, 1); break;
                case GameBoardPieceInstanceEditor.BLOCK_HARD_MOVABLE_2:     TryCreateBlock (BlockType.BLOCK_HARD_MOVABLE, 2); break;
                case GameBoardPieceInstanceEditor.BLOCK_CAGE_1:             TryCreateBlock (BlockType.BLOCK_CAGE, 1);       break;
                case GameBoardPieceInstanceEditor.BLOCK_CAGE_2:             TryCreateBlock (BlockType.BLOCK_CAGE, 2);       break;
                case GameBoardPieceInstanceEditor.BLOCK_CAGE_3:             TryCreateBlock (BlockType.BLOCK_CAGE, 3);       break;
                case GameBoardPieceInstanceEditor.BLOCK_CAGE_4:             TryCreateBlock (BlockType.BLOCK_CAGE, 4);       break;
                case GameBoardPieceInstanceEditor.BLOCK_CAGE_5:             TryCreateBlock (BlockType.BLOCK_CAGE, 5);       break;
                case GameBoardPieceInstanceEditor.BLOCK_CAGE_UNLIMIT:       TryCreateBlock (BlockType.BLOCK_CAGE, 100);     break;
                case GameBoardPieceInstanceEditor.BLOCK_GROW:               TryCreateBlock (BlockType.BLOCK_GROW, 3);       break;
                case GameBoardPieceInstanceEditor.BLOCK_OCCUPANT:           TryCreateBlock (BlockType.BLOCK_OCCUPANT, 1);       break;
                case GameBoardPieceInstanceEditor.BLOCK_OCCUPANT_UNDESTROYABLE: TryCreateBlock (BlockType.BLOCK_OCCUPANT_UNDESTROYABLE, 1);       break;
                case GameBoardPieceInstanceEditor.BLOCK_GROW_COLOR:         TryCreateBlock (BlockType.BLOCK_GROW_COLOR, 2); break;
                case GameBoardPieceInstanceEditor.BLOCK_TILE_CONTAINER_1:   TryCreateBlock (BlockType.BLOCK_TILE_CONTAINER, 1); break;
                case GameBoardPieceInstanceEditor.BLOCK_TILE_CONTAINER_2:   TryCreateBlock (BlockType.BLOCK_TILE_CONTAINER, 2); break;
                case GameBoardPieceInstanceEditor.BLOCK_TILE_CONTAINER_3:   TryCreateBlock (BlockType.BLOCK_TILE_CONTAINER, 3); break;
                case GameBoardPieceInstanceEditor.BLOCK_GROUP:              TryCreateBlock (BlockType.BLOCK_GROUP, 2); break;
                case GameBoardPieceInstanceEditor.BLOCK_BIG_FOUR_LOCK:      TryCreateBlock (BlockType.BLOCK_BIG_FOUR_LOCK, 4); break;
                // Boss life comes from the board's BossDataLife, and CreateBlock refuses a second
                // boss.
                case GameBoardPieceInstanceEditor.BLOCK_BIG_BOSS:           TryCreateBlock (BlockType.BLOCK_BIG_BOSS, GameBoard.BossDataLife); break;
                case GameBoardPieceInstanceEditor.BLOCK_BIG_GENERATE_MARK:  TryCreateBlock (BlockType.BLOCK_BIG_GENERATE_MARK, 1); break;
                    
                case GameBoardPieceInstanceEditor.COVER_LOCK_1:             TryCreateLockCover (1);                         break;
                case GameBoardPieceInstanceEditor.COVER_LOCK_2:             TryCreateLockCover (2);                         break;
                case GameBoardPieceInstanceEditor.COVER_LOCK_3:             TryCreateLockCover (3);                         break;
                case GameBoardPieceInstanceEditor.COVER_OCCUPANT:           TryCreateOccupantkCover (1);                        break;
                case GameBoardPieceInstanceEditor.COVER_ICE_1:              TryCreateIceCover (1);                          break;
                case GameBoardPieceInstanceEditor.COVER_ICE_2:              TryCreateIceCover (2);                          break;
                case GameBoardPieceInstanceEditor.COVER_ICE_3:              TryCreateIceCover (3);                          break;
                case GameBoardPieceInstanceEditor.COVER_TRAVELER_1:         TryCreateTravelerCover (1);                     break;
                case GameBoardPieceInstanceEditor.COVER_TRAVELER_2:         TryCreateTravelerCover (2);                     break;
                case GameBoardPieceInstanceEditor.COVER_TRAVELER_3:         TryCreateTravelerCover (3);                     break;

                case GameBoardPieceInstanceEditor.WALL_VERTICAL_1:          TryCreateRightWall (1);                             break;
                case GameBoardPieceInstanceEditor.WALL_VERTICAL_2:          TryCreateRightWall (2);                             break;
                case GameBoardPieceInstanceEditor.WALL_VERTICAL_3:          TryCreateRightWall (3);                             break;
                case GameBoardPieceInstanceEditor.WALL_HORIZONTAL_1:        TryCreateBottomWall (1);                            break;
                case GameBoardPieceInstanceEditor.WALL_HORIZONTAL_2:        TryCreateBottomWall (2);                            break;
                case GameBoardPieceInstanceEditor.WALL_HORIZONTAL_3:        TryCreateBottomWall (3);                            break;
                // Undestroyable walls are stored with life -1.
                case GameBoardPieceInstanceEditor.WALL_UNDESTROYABLE_VERTICAL:        TryCreateRightWall (-1);                          break;
                case GameBoardPieceInstanceEditor.WALL_UNDESTROYABLE_HORIZONTAL:      TryCreateBottomWall (-1);                           break;

                case GameBoardPieceInstanceEditor.PORTAL_IN:                TryCreatePortal (true);                         break;
                case GameBoardPieceInstanceEditor.PORTAL_OUT:               TryCreatePortal (false);                        break;
                case GameBoardPieceInstanceEditor.DELETE_PORTAL:
                    // After the deletion, the editor resets the selected tool.
                    TryDeletePortal ();
                    Match3Editor.Instance.ResetEditorCanvasGameBoardPiece ();
                    break;

                case GameBoardPieceInstanceEditor.WALKER_PATH:              TryCreateWalkerPath ();                         break;
                case GameBoardPieceInstanceEditor.DELETE_WALKER_PATH:       RemoveWalkerPath ();                            break;

                case GameBoardPieceInstanceEditor.TREASURE_1_2:             TryCreateTreasure (TreasureType.TREASURE_TYPE_1);  break;
                case GameBoardPieceInstanceEditor.TREASURE_1_2_HORIZONTAL:  TryCreateTreasure (TreasureType.TREASURE_TYPE_2);  break;
                case GameBoardPieceInstanceEditor.TREASURE_2_3:             TryCreateTreasure (TreasureType.TREASURE_TYPE_3);  break;
                case GameBoardPieceInstanceEditor.TREASURE_2_3_HORIZONTAL:  TryCreateTreasure (TreasureType.TREASURE_TYPE_4);  break;
                case GameBoardPieceInstanceEditor.TREASURE_2_4:             TryCreateTreasure (TreasureType.TREASURE_TYPE_5);  break;
                case GameBoardPieceInstanceEditor.TREASURE_2_4_HORIZONTAL:  TryCreateTreasure (TreasureType.TREASURE_TYPE_6);  break;
                case GameBoardPieceInstanceEditor.TREASURE_3_4:             TryCreateTreasure (TreasureType.TREASURE_TYPE_7);  break;
                case GameBoardPieceInstanceEditor.TREASURE_3_4_HORIZONTAL:  TryCreateTreasure (TreasureType.TREASURE_TYPE_8);  break;
                
                case GameBoardPieceInstanceEditor.CLONE_OBJECT:
                    // Holding either Ctrl key makes this cell the clone source; a plain click
                    // copies the stored source into this cell.
                    if (Input.GetKey (KeyCode.LeftControl) || Input.GetKey (KeyCode.RightControl))
                    {
                        m_CellForClone = this;
                    }
                    else
                    {
                        TryCreateClone();
                    }
                    break;
            }
        }
    }
    #endregion
}
