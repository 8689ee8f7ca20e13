/*
 * Each instance is one square of a match-3 board. Init places the cell, reads its level data, and
 * spawns its pooled pieces under the cell transform: walls, tile or carpet, tile block, block,
 * portal and a starting item. The cell holds a single Content piece, and SetContent is where it
 * changes; clearing or filling content also asks the item path walker singleton to reserve or
 * release the paths that cross this cell. Spawn cells run a coroutine that refills the empty cell
 * on every fixed step. Item types come from weighted random draws over GameBoard's probability
 * lists, and many predicates combine the lock counter, portal and path reservations with the
 * content's state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBoardCell : MonoBehaviour
{
    /// <summary>
    /// Side length of a cell in world units. Every local offset below is derived from it: walls sit
    /// half a cell from the centre (0.86), the exit arrow sits 0.75 of a cell below it (-1.29), and
    /// half borders sit a quarter cell along the edge (0.43).
    /// </summary>
    public static readonly float CELL_SIZE = 1.72f;

    /// <summary>
    /// Used in Init when the chessColor argument is true, so that neighbouring cells can alternate
    /// sprites.
    /// </summary>
    [SerializeField]
    [Tooltip("Спрайт ячейки игрового поля 1")]
    protected Sprite m_CellSprite_1;

    /// <summary>
    /// Used in Init when chessColor is false.
    /// </summary>
    [SerializeField]
    [Tooltip("Спрайт ячейки игрового поля 2, для шахматного порядка")]
    protected Sprite m_CellSprite_2;

    /// <summary>
    /// Fetched once in Init from GameBoard.GetSpawnItemsData, and read only by
    /// GetSimpleItemTypeToSpawn. Any random item generation before Init therefore has no list to
    /// draw from.
    /// </summary>
    private List<ItemProbabilityData> m_ItemsSpawnProbabilityDataList;
    /// <summary>
    /// A cell owns only the wall on its right edge and the wall on its bottom edge. A wall on the
    /// left or top edge belongs to the left or top neighbour, and IsWallOnTheWay and
    /// ShowHintWallCantMoveToDirection read it there.
    /// </summary>
    protected Wall             m_RightWall;
    protected Wall             m_BottomWall;

    /// <summary>
    /// Holds the paths that CreateItemWalkerPath creates on this cell. Init replaces it with a new
    /// empty list, so any path created before Init is dropped. IsLockedCellByItemPathWalker and
    /// SetContent both read it.
    /// </summary>
    protected List<GameBoardPath> m_ItemWalkerPathListForCurrentCell;

    /// <summary>
    /// Written only through SetIsCanCreateCarpet. TryCreateCarpet lays a carpet only while this
    /// flag is true.
    /// </summary>
    private bool               m_IsCanGenerateCarpet;


    #region Properties

    public bool HasContent { get { return Content != null; } private set { } }

    public bool IsSpawnCell { get; protected set; }

    public bool IsExitCell { get; protected set; }

    public int Row { get; private set; }

    public int Column { get; private set; }

    public GameBoardPiece Content { get; private set; }

    public bool HasRightWall { get { return m_RightWall != null; } private set { } }

    public bool HasBottomWall { get { return m_BottomWall != null; } private set { } }

    public Portal Portal { get; protected set; }

    public bool HasPortal { get { return Portal != null; } private set { } }

    public bool HasInPortal { get { return Portal != null && Portal.IsInPortal(); } private set { } }

    public bool HasOutPortal { get { return Portal != null && !Portal.IsInPortal(); } private set { } }

    public bool IsWalkerPortal { get; private set; }

    public bool MovementSideFlag { get; private set; }

    public bool TakeMovementSideFlag { get; private set; }

    public GameBoard GameBoard { get; private set; }

    public bool CanFillOnStart { get; protected set; }

    /// <summary>
    /// With several paths, the first one not yet passed decides, and if every path has been passed
    /// the cell is free. Example: for paths [passed, not passed and reserved], the loop skips the
    /// first and returns true from the second. With exactly one path, its reservation decides even
    /// after it has been passed.
    /// </summary>
    public bool IsLockedCellByItemPathWalker
    {
        get
        {
            if (m_ItemWalkerPathListForCurrentCell.Count > 1)
            {
                for (int i = 0; i < m_ItemWalkerPathListForCurrentCell.Count; i++)
                {
                    if (!m_ItemWalkerPathListForCurrentCell[i].IsPassedPath)
                        return m_ItemWalkerPathListForCurrentCell[i].IsReservedByWalkerItemPath;
                }

                return false;
            }
            else if (m_ItemWalkerPathListForCurrentCell.Count == 1)
                return m_ItemWalkerPathListForCurrentCell[0].IsReservedByWalkerItemPath;

            return false;
        }
        private set { }
    }

    /// <summary>
    /// Any nonzero counter value reads as locked. Each Lock* call must be matched by its UnLock*
    /// call, or the cell stays locked and Spawn never refills it.
    /// </summary>
    public bool IsLocked { get { return IsLockedCounter != 0; } private set { } }

    /// <summary>
    /// Also used as a threshold in the explosion-piece checks, where a piece's life must be greater
    /// than this count.
    /// </summary>
    private int IsLockedCounter { get; set; }

    public bool HasCarpet { get { return Carpet != null; } private set { } }

    public Tile       Tile      { get; protected set; }
    public TileBlock  TileBlock { get; protected set; }
    protected Carpet  Carpet    { get; set; }

    protected Treasure TreasureContent { get; set; }

    public bool IsExistCell { get; protected set; }

    public Transform CellTransform { get; private set; }

    #endregion


    #region Init

    /// <summary>
    /// Sets up the cell in a fixed order. The transform is cached first because every spawned piece
    /// is parented to CellTransform. Level flags are copied, the lock counter and walker-portal
    /// flag are reset, and the path list is recreated. Only then are pieces created, since
    /// SetContent reads the path list's Count.
    /// </summary>
    public virtual void Init(GameBoard gameBoard, Vector3 position, Transform parent, int col, int row, GameBoardCellData cellData, bool chessColor)
    {
        CellTransform = GetComponent<Transform>();

        this.GameBoard = gameBoard;
        this.Column    = col; 
        this.Row       = row;

        CellTransform.position       = position;
        this.gameObject.name         = "Cell(" + col + "," + row + ")";
        CellTransform.parent         = parent;
        IsSpawnCell                  = cellData.isSpawn;
        IsExitCell                   = cellData.isExit;
        // Passing false always stores the flag, so this clears any earlier carpet permission
        // regardless of IsExistCell, which is assigned a few lines later.
        SetIsCanCreateCarpet(false);

        m_ItemsSpawnProbabilityDataList = GameBoard.GetSpawnItemsData();
        
        IsExistCell                  = cellData.isExist;
        CanFillOnStart               = cellData.canFillOnStart;

        SetMovementSideFlag(false);
        SetTakeMovementSideFlag(true);

        IsLockedCounter              = 0;

        IsWalkerPortal = false;

        // A non-existing cell keeps its GameObject but shows no sprite and receives none of the
        // pieces created in the block below.
        if (!IsExistCell)
            GetComponent<SpriteRenderer>().sprite = null;

        // The exit arrow is created before and independently of the IsExistCell check.
        if (IsExitCell)
            CreateExitIngredientIcon();

        m_ItemWalkerPathListForCurrentCell = new List<GameBoardPath>();


        if (IsExistCell)
        {
            if (chessColor)
                GetComponent<SpriteRenderer>().sprite = m_CellSprite_1;
            else
                GetComponent<SpriteRenderer>().sprite = m_CellSprite_2;

            // CreateTile and CreateCarpet both read cellData.tile. A positive value makes a tile
            // with that life, a negative value makes a carpet, and zero makes neither.
            CreateWall(cellData);
            CreateTile(cellData.tile);
            CreateCarpet(cellData.tile);
            CreateTileBlock(cellData);
            CreateBlock(cellData);
            CreatePortal(cellData.portalId);

            // The level item is generated only when none of the creation steps above has already
            // put something into Content.
            if (cellData.content != ItemType.ITEM_NONE && !HasContent)
                GenerateItem(true, cellData.content);
        }
    }

    /// <summary>
    /// Picks a type, takes an item from the pool and initialises it on this cell. ITEM_NONE means a
    /// weighted random type, ITEM_RANDOM means a plain simple type, and any other value is used as
    /// given. On first board generation it also adds covers and marks from the cell data. An
    /// occupied cell only logs an error; generation still goes ahead.
    /// </summary>
    public virtual Item GenerateItem(bool itsFirstTimeGameBoardGenerate = false, ItemType type = ItemType.ITEM_NONE, GameBoardCellData data = null, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        if (HasContent)
        {
            Debug.LogError("==== GameBoardCell.GenerateItem() : Cell (" + Column + ", " + Row + ") has content");
        }

        // Example: with type ITEM_RANDOM this line keeps ITEM_RANDOM, because that value is not
        // ITEM_NONE, and the next check replaces it with a simple type.
        ItemType itemTypeToSpawn = (type == ItemType.ITEM_NONE) ? GetItemTypeToSpawn() : type;

        if (type == ItemType.ITEM_RANDOM)
            itemTypeToSpawn = GetSimpleItemTypeToSpawn();

        // Applies only to the random first fill taken from the level description. If the draw is a
        // trash item and the cell has ice, locks or a traveler in its level data, the loop keeps
        // drawing until the result is not trash.
        if (itsFirstTimeGameBoardGenerate && type == ItemType.ITEM_NONE && data == null)
        {
            if (itemTypeToSpawn == ItemType.ITEM_TRASH_1 || itemTypeToSpawn == ItemType.ITEM_TRASH_2 || itemTypeToSpawn == ItemType.ITEM_TRASH_3)
            {
                GameBoardCellData cellData = LevelDescription.Instance.GetCellType(Column, Row);

                if (cellData != null && (cellData.ice > 0 || cellData.locks > 0 || cellData.traveler > 0))
                {
                    while (itemTypeToSpawn == ItemType.ITEM_TRASH_1 || itemTypeToSpawn == ItemType.ITEM_TRASH_2 ||
                           itemTypeToSpawn == ItemType.ITEM_TRASH_3)
                    {
                        itemTypeToSpawn = GetItemTypeToSpawn();
                    }
                }
            }
        }


        // The cover type handed to Item.Init is 1 on every path through this method.
        int typeCover = 1;        

        GameObject itemGo    = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetItemPrefab(itemTypeToSpawn), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Item       itemPiece = itemGo.GetComponent<Item>();
        itemPiece.Init(itsFirstTimeGameBoardGenerate, this, typeCover, (int)itemTypeToSpawn, isImmediatelyGenerateInCell, showBoosterAppearAnimation);

        if (itsFirstTimeGameBoardGenerate)
        {
            // Explicit data, as passed by TryCreateItemFromBlock, takes priority over the level
            // description's entry for this column and row.
            GameBoardCellData initCellData = (data == null) ? LevelDescription.Instance.GetCellType(Column, Row) : data;

            CreateCover(itemPiece, initCellData, true);
            CreateMark(itemPiece, initCellData, true);
        }
        return itemPiece;
    }

    /// <summary>
    /// QuietClear runs before the reference is dropped. SetContent(null) may then ask the item path
    /// walker to reserve a path through the now empty cell.
    /// </summary>
    public void Clear()
    {
        if (Content)
        {
            Content.QuietClear();
            SetContent(null);
        }
    }


    /// <summary>
    /// A traveler cover is removed from the board's traveler registry before the content is
    /// cleared. This mirrors GameBoard.AddTraveler in CreateCover.
    /// </summary>
    public void ClearFromFirstGameBoardGenerate()
    {
        if (Content && Content.HasChildCover)
        {
            GameBoardPiece cover = Content.TryGetCoverTraveler();

            if (cover != null)
            {
                GameBoard.RemoveTraveler((TravelerCover)cover);
            }
        }

        Clear();
    }

    public virtual void CreateExitIngredientIcon()
    {
        // The arrow is spawned in the pool root, then reparented to this cell, and placed 0.75 of
        // a cell below its centre.
        GameObject arrowGo         = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetIngredientArrowPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        arrowGo.transform.SetParent(transform);
        arrowGo.transform.localPosition = new Vector3(0.0f, -GameBoardCell.CELL_SIZE * 0.75f, 0.0f);
    }

    /// <summary>
    /// Traveler and ice covers are created only when the parent is an item. Lock and occupant
    /// covers ignore parentIsItem, so a BLOCK_OCCUPANT block, which calls this with false, can get
    /// only those two. Each cover's Init receives the layer count from the cell data, and a null
    /// cellData creates nothing.
    /// </summary>
    private void CreateCover(GameBoardPiece parentPiece, GameBoardCellData cellData, bool parentIsItem)
    {
        if (cellData != null && cellData.traveler > 0 && parentIsItem)
        {
            GameObject   coverTravelerGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverTravelerPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            TravelerCover cover           = coverTravelerGo.GetComponent<TravelerCover>();

            // The cover is attached to the parent before Init, and Init is given the parent's
            // transform.
            parentPiece.AddChildCover(cover);
            cover.Init(cellData.traveler, parentPiece.transform);

            //Если появился Путешественник в начале игры
            GameBoard.AddTraveler(cover);
        }

        if (cellData != null && cellData.ice > 0 && parentIsItem)
        {
            GameObject      coverIceGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverIcePrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece cover      = coverIceGo.GetComponent<GameBoardPiece>();

            parentPiece.AddChildCover(cover);
            cover.Init(cellData.ice, parentPiece.transform);
        }

        if (cellData != null && cellData.locks > 0)
        {
            GameObject       coverLockGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverLockPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece   cover       = coverLockGo.GetComponent<GameBoardPiece>();

            parentPiece.AddChildCover(cover);
            cover.Init(cellData.locks, parentPiece.transform);
        }

        if (cellData != null && cellData.locksOccupant > 0)
        {
            // The occupant cover is attached to Content, not to parentPiece, so Content must
            // already be set when this branch runs.
            CreateCoverOccupant();
        }
    }

    /// <summary>
    /// Attaches a one-layer occupant cover to the current content. Content must not be null.
    /// </summary>
    public void CreateCoverOccupant()
    {
        GameObject coverOccupantGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCoverOccupantPrefab(),Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        GameBoardPiece cover = coverOccupantGO.GetComponent<GameBoardPiece>();

        Content.AddChildCover(cover);
        cover.Init(1, Content.transform);
    }

    /// <summary>
    /// The mark is parented to the piece's sprite renderer transform rather than to the piece's
    /// root, and only item parents with a positive mark count get one.
    /// </summary>
    private void CreateMark(GameBoardPiece parentPiece, GameBoardCellData cellData, bool parentIsItem)
    {
        if (cellData != null && cellData.mark > 0 && parentIsItem)
        {
            GameObject       markGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetMarkPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            GameBoardPiece   mark   = markGo.GetComponent<GameBoardPiece>();

            parentPiece.CreateMark(mark);

            mark.Init(cellData.mark, parentPiece.GetSpriteRenderer().transform);
        }
    }

    /// <summary>
    /// Builds throwaway cell data with mark = 1 and reuses CreateMark. An empty cell gets nothing.
    /// </summary>
    public void GenerateMark()
    {
        if (HasContent)
        {
            GameBoardCellData cellData = new GameBoardCellData();
            cellData.mark = 1;

            CreateMark(Content, cellData, true);
        }
    }

    #endregion


    #region GetNeighbour

    /// <summary>
    /// The direction is the column and row difference between the two cells. Example: from (2,3) to
    /// (2,4) gives (0,1), which checks fromCell's own bottom wall. Only unit steps, including
    /// diagonals, match a case in IsWallOnTheWay; any larger step returns false.
    /// </summary>
    public static bool IsWallOnPath(GameBoardCell fromCell, GameBoardCell toCell, out Direction direction)
    {
        int addX = toCell.Column - fromCell.Column;
        int addY = toCell.Row - fromCell.Row;
        direction = new Direction(addX, addY);

        if (fromCell.IsWallOnTheWay(direction))
            return true;

        return false;
    }

    /// <summary>
    /// Neighbours are fetched up front. A null neighbour at the board edge counts as having no
    /// wall. Positive y points toward the next row down, since (0,1) tests this cell's bottom wall.
    /// </summary>
    public bool IsWallOnTheWay(Direction direction)
    {
        GameBoardCell topCell         = GameBoard.GetNeighbourTopCell(this);
        GameBoardCell bottomCell      = GameBoard.GetNeighbourBottomCell(this);
        GameBoardCell rightCell       = GameBoard.GetNeighbourRightCell(this);
        GameBoardCell leftCell        = GameBoard.GetNeighbourLeftCell(this);
        GameBoardCell bottomLeftCell  = GameBoard.GetNeighbourBottomLeftCell(this);
        GameBoardCell topRightCell    = GameBoard.GetNeighbourTopRightCell(this);
        GameBoardCell topLeftCell     = GameBoard.GetNeighbourTopLeftCell(this);

        // Straight moves test exactly one wall: the one on this cell's own edge, or the one held
        // by the neighbour that owns the shared edge.
        if (direction.x == 0 && direction.y == 1)
        {
            if (HasBottomWall)
                return true;
        }

        else if (direction.x == 0 && direction.y == -1)
        {
            if (topCell && topCell.HasBottomWall)
                return true;
        }

        else if (direction.x == -1 && direction.y == 0)
        {
            if (leftCell && leftCell.HasRightWall)
                return true;
        }

        else if (direction.x == 1 && direction.y == 0)
        {
            if (HasRightWall)
                return true;
        }

        else if (direction.x == 1 && direction.y == 1)
        {
            // A diagonal step is blocked only when both two-step routes are blocked. For (1,1),
            // the first test covers right-then-down (own right wall or the right neighbour's
            // bottom wall), and the second covers down-then-right (the bottom neighbour's right
            // wall or own bottom wall).
            if (HasRightWall || (rightCell && rightCell.HasBottomWall)  )
            {
                if ((bottomCell && bottomCell.HasRightWall) || HasBottomWall)
                    return true;
            }
        }

        else if (direction.x == -1 && direction.y == 1)
        {
            // For (-1,1): the left-then-down route is blocked by the left neighbour's right or
            // bottom wall, and the down-then-left route by own bottom wall or the bottom-left
            // neighbour's right wall.
            if (leftCell && (leftCell.HasRightWall || leftCell.HasBottomWall))
            {
                if (HasBottomWall || (bottomLeftCell && bottomLeftCell.HasRightWall))
                    return true;
            }
        }

        else if (direction.x == 1 && direction.y == -1)
        {
            // For (1,-1): the right-then-up route is blocked by own right wall or the top-right
            // neighbour's bottom wall, and the up-then-right route by the top neighbour's bottom
            // or right wall.
            if (HasRightWall || (topRightCell && topRightCell.HasBottomWall))
            {
                if (topCell && (topCell.HasRightWall || topCell.HasBottomWall))
                    return true;
            }
        }

        else if (direction.x == -1 && direction.y == -1)
        {
            // For (-1,-1): the up-then-left route is blocked by the top neighbour's bottom wall or
            // the top-left neighbour's right wall, and the left-then-up route by the top-left
            // neighbour's bottom wall or the left neighbour's right wall.
            if ((topCell && topCell.HasBottomWall) || (topLeftCell && topLeftCell.HasRightWall))
            {
                if ((topLeftCell && topLeftCell.HasBottomWall) || (leftCell && leftCell.HasRightWall))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same edge ownership as IsWallOnTheWay but handles only the four straight
    /// directions. For a diagonal, or when no wall is found, it shows nothing. Neighbours' private
    /// wall fields can be reached directly because they belong to the same class.
    /// </summary>
    public void ShowHintWallCantMoveToDirection(Direction direction)
    {
        GameBoardCell topCell    = GameBoard.GetNeighbourTopCell(this);
        GameBoardCell bottomCell = GameBoard.GetNeighbourBottomCell(this);
        GameBoardCell rightCell  = GameBoard.GetNeighbourRightCell(this);
        GameBoardCell leftCell   = GameBoard.GetNeighbourLeftCell(this);

        if (direction.x == 0 && direction.y == 1)
        {
            if (HasBottomWall)
            {
                m_BottomWall.ShowHintWallCantMoveToDirection(direction);
                return;
            }
        }

        else if (direction.x == 0 && direction.y == -1)
        {
            if (topCell && topCell.HasBottomWall)
            {
                topCell.m_BottomWall.ShowHintWallCantMoveToDirection(direction);
                return;
            }
        }

        else if (direction.x == -1 && direction.y == 0)
        {
            if (leftCell && leftCell.HasRightWall)
            {
                leftCell.m_RightWall.ShowHintWallCantMoveToDirection(direction);
                return;
            }
        }

        else if (direction.x == 1 && direction.y == 0)
        {
            if (HasRightWall)
            {
                m_RightWall.ShowHintWallCantMoveToDirection(direction);
                return;
            }
        }
    }

    #endregion


    /// <summary>
    /// Only spawn cells start the loop. Each call starts another coroutine.
    /// </summary>
    public void StartSpawn()
    {
        if (IsSpawnCell)
            StartCoroutine(Spawn());
    }

    /// <summary>
    /// Runs until Unity stops the coroutine, for example when the component is disabled or
    /// destroyed. On each fixed step it generates a random item only if the cell is empty, has a
    /// zero lock count, is not reserved by the item path walker, and the manager is in a playing or
    /// booster, pre-reward or tutorial state.
    /// </summary>
    IEnumerator Spawn()
    {
        while(true)
        {
            if (!HasContent && !IsLocked && !IsLockedCellByItemPathWalker)
            {
                if (Match3Manager.Instance.IsPlayingOrBoosterState ||
                    Match3Manager.Instance.IsPreRewardState ||
                    Match3Manager.Instance.IsTutorialState)
                {
                    GenerateItem();
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Forwards the board's update tick to the content piece, and does nothing for an empty cell.
    /// </summary>
    public void SyncUpdate()
    {
        if (HasContent)
            Content.SyncUpdate();
    }

    #region Wall

    /// <summary>
    /// A nonzero value creates a wall with that life. A wall that already exists is kept, so
    /// calling this twice does not stack walls.
    /// </summary>
    private void CreateWall(GameBoardCellData cellData)
    {
        if (cellData.wallBottom != 0 && m_BottomWall == null)
        {
            CreateBottomWall(cellData.wallBottom);
        }
        if (cellData.wallRight != 0 && m_RightWall == null)
        {
            CreateRightWall(cellData.wallRight);
        }
    }

    /// <summary>
    /// The right wall sits half a cell (0.86) to the right of the centre with no rotation, in the
    /// cell's local space.
    /// </summary>
    protected void CreateRightWall(int life)
    {
        m_RightWall = CreateWall(new Vector3(CELL_SIZE * 0.5f, 0, 0.0f), 0, life);
    }

    /// <summary>
    /// The bottom wall sits half a cell (0.86) below the centre and is rotated 270 degrees, so the
    /// same prefab lies along the horizontal edge.
    /// </summary>
    protected void CreateBottomWall(int life)
    {
        m_BottomWall = CreateWall(new Vector3(0, -CELL_SIZE * 0.5f, 0.0f), 270, life);
    }

    /// <summary>
    /// The prefab is chosen by life, and Wall.Init parents the wall to this cell at the given local
    /// position.
    /// </summary>
    private Wall CreateWall(Vector3 position, float rotation, int life)
    {
        GameObject  wallGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWallPrefab(life), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Wall        wall   = wallGo.GetComponent<Wall>();
        wall.Init(position, rotation, life, CellTransform);

        return wall;
    }

    /// <summary>
    /// The reference is cleared only when DestroyGamePiece reports true. When it returns false, the
    /// wall stays referenced and still blocks movement.
    /// </summary>
    private void DestroyWall(ref Wall wall)
    {
        if (wall)
        {
            if (wall.DestroyGamePiece(this))
            {
                wall = null;
            }
        }
    }

    public void DestroyRightWall()
    {
        DestroyWall(ref m_RightWall);
    }

    public void DestroyBottomWall()
    {
        DestroyWall(ref m_BottomWall);
    }

    #endregion


    #region Tile

    /// <summary>
    /// Zero and negative values create no tile here. Negative values are handled as a carpet by
    /// CreateCarpet.
    /// </summary>
    protected virtual void CreateTile(int tileLife)
    {
        if (tileLife > 0)
        {
            CreateTileGO(tileLife, false, Direction.None);
        }
    }

    /// <summary>
    /// Does nothing when a tile already exists, so an extra call cannot replace a damaged tile.
    /// </summary>
    private void CreateTileGO(int tileLife, bool playAppearAnimation, Direction direction)
    {
        if (Tile == null)
        {
            GameObject tileGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetTilePrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            Tile = tileGo.GetComponent<Tile>();
            Tile.Init(tileLife, CellTransform, playAppearAnimation, direction);
        }
    }

    /// <summary>
    /// Always creates a one-life tile with its appear animation, oriented by direction. It still
    /// does nothing if a tile is present.
    /// </summary>
    public void CreateTileFromBlockTileContainer(Direction direction)
    {
        CreateTileGO(1, true, direction);
    }

    #endregion

    #region Carpet

    /// <summary>
    /// The negative value from the level data is passed into Carpet.Init unchanged. Example: tile =
    /// -1 gives a carpet initialised with -1.
    /// </summary>
    protected virtual void CreateCarpet(int carpetLife)
    {
        if (carpetLife < 0)
        {
            CreateCarpetGO(carpetLife, false);
        }
    }

    /// <summary>
    /// Does nothing while a carpet exists, which keeps one carpet per cell. The carpet also
    /// receives this cell.
    /// </summary>
    private void CreateCarpetGO(int carpetLife, bool playAppearAnimation)
    {
        if (Carpet == null)
        {
            GameObject  carpetGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetCarpetPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            Carpet               = carpetGo.GetComponent<Carpet>();
            Carpet.Init(carpetLife, CellTransform, playAppearAnimation, this);
        }
    }

    /// <summary>
    /// The tile is damaged only while no tile block covers it. When the tile is destroyed, a
    /// victory tile is counted and any treasure is released. The carpet attempt follows, and the
    /// tile block is hit last. Because of this order, the call that destroys a tile block does not
    /// also damage the tile under it; that tile is first hit on the next call.
    /// </summary>
    public void DestroyTileOrCreateCarpet()
    {
        if (Tile && TileBlock == null)
        {
            if (Tile.DestroyGamePiece(this))
            {
                Tile = null;
                Match3Manager.Instance.AddVictoryTile();
                ResetTreasureContent();
            }
        }

        TryCreateCarpet();

        if (TileBlock)
        {
            if (TileBlock.DestroyGamePiece(this))
            {
                // The board registry and the victory counter both read TileBlock before the
                // reference is cleared.
                GameBoard.RemoveBlockTile(TileBlock);
                Match3Manager.Instance.AddVictoryTileBlock(TileBlock.TileBlockType);
                TileBlock = null;
            }
        }
    }

    private void TryCreateCarpet()
    {
        // All four conditions are needed. The permission flag comes from SetIsCanCreateCarpet, the
        // cell must have no carpet yet, the cell must exist, and the level's victory condition
        // must be carpets. A new carpet has one life, plays its appear animation and counts toward
        // victory.
        if (m_IsCanGenerateCarpet && Carpet == null && IsExistCell && Match3Manager.Instance.IsVictoryConditionIsCarpet())
        {
            CreateCarpetGO(1, true);
            Match3Manager.Instance.AddVictoryCarpet();
        }
    }

    /// <summary>
    /// The request can be refused by SetIsCanCreateCarpet. In that case the flag keeps its previous
    /// value and TryCreateCarpet may do nothing.
    /// </summary>
    public void TryCreateCarpetFromSwapComboItem()
    {
        SetIsCanCreateCarpet(true);
        TryCreateCarpet();
    }

    #endregion


    #region Block

    private void CreateTileBlock(GameBoardCellData cellData)
    {
        if (cellData.tileBlock != TileType.TILE_NONE)
        {
            // A tile block life of 0 in the level data is read as 1.
            int life = cellData.tileBlockLife == 0 ? 1 : cellData.tileBlockLife;

            CreateTileBlock(cellData.tileBlock, life);
        }
    }

    /// <summary>
    /// Spawns the block, points TileBlock at it and registers it with the board.
    /// DestroyTileOrCreateCarpet later removes it from that registry.
    /// </summary>
    public void CreateTileBlock(TileType tileType, int life = 1, bool showAppearAnimation = false)
    {
        GameObject blockGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetTileBlockPrefab(tileType), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        TileBlock = blockGo.GetComponent<TileBlock>();
        TileBlock.Init(tileType, life, CellTransform, this, showAppearAnimation);

        GameBoard.AddTileBlock(TileBlock);
    }

    private void CreateBlock(GameBoardCellData cellData)
    {
        // Level data creates only block types ordered below BLOCK_HAMM here. Types above it are
        // created by TryCreateBlockBig, and BLOCK_HAMM itself matches neither method. A life of 0
        // becomes 1.
        if (cellData.block != BlockType.BLOCK_NONE && cellData.block < BlockType.BLOCK_HAMM)
        {
            int life = cellData.blockLife == 0 ? 1 : cellData.blockLife;

            CreateBlock(cellData.block, life, cellData);
        }
    }

    /// <summary>
    /// Initialises the block as a stable piece hosted by this cell, stores its initial data, tags
    /// it as a simple block of the given block type, adds occupant covers, finishes instantiation
    /// and registers it with the board.
    /// </summary>
    protected virtual void CreateBlock(BlockType blockType, int life = 1, GameBoardCellData cellData = null)
    {
        GameObject blockGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetBlocksPrefab(blockType), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);

        GameBoardPiece block = blockGo.GetComponent<GameBoardPiece>(); 
        block.Init(life, CellTransform);
        block.SetHostingCell(this, false);
        block.SetPieceIsStable(true);

        // For an unmovable hole, random content is resolved to a concrete simple type now. This
        // changes the caller's cellData object before it is stored on the block.
        if (cellData != null && cellData.content == ItemType.ITEM_RANDOM && blockType == BlockType.BLOCK_UNMOVABLE_HOLE)
            cellData.content = GetSimpleItemTypeToSpawn();

        block.SetInitialCellData(cellData);

        block.SetType(Item.TYPE_BLOCK_SIMPLE);
        block.SetBlockType((int)blockType);

        if (cellData != null && blockType == BlockType.BLOCK_OCCUPANT)
        {
            CreateCover(block, cellData, false);
        }

        block.CompleteInstantiateGameBoardPiece();
        
        GameBoard.AddBlock(block);
    }

    /// <summary>
    /// Unlike the level-data path, this passes blockLife unchanged, with no 0-to-1 default, and
    /// passes no cell data, so the block gets no covers or initial data.
    /// </summary>
    public void TryCreateBlockBig(GameBoardCellData cellData)
    {
        if (cellData != null && cellData.block != BlockType.BLOCK_NONE && cellData.block > BlockType.BLOCK_HAMM)
        {
            CreateBlock(cellData.block, cellData.blockLife);
        }
    }
    
    public virtual void SetBlockBigContent(GameBoardPiece piece)
    {
        SetContent(piece);
    }

    public virtual void ResetBlockBigContent()
    {
        SetContent(null);
    }

    #endregion


    #region Portal

    /// <summary>
    /// A portal id of 0 means no portal. Any other id creates a level portal.
    /// </summary>
    protected virtual void CreatePortal(int portalId)
    {
        if (portalId != 0)
        {
            GameObject portalGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetPortalPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            Portal = portalGo.GetComponent<Portal>();
            Portal.Init(this, portalId, CellTransform);
        }
    }

    /// <summary>
    /// The direction is encoded in the sign of the id: an in-portal gets the negated
    /// WALKER_PORTAL_ID and an out-portal the positive one. IsWalkerPortal then blocks empty-cell
    /// carpet permission in SetIsCanCreateCarpet.
    /// </summary>
    public void CreateWalkerPortal(bool isInPortal)
    {
        GameObject portalGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWalkerPortalPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Portal = portalGo.GetComponent<Portal>();

        int walkerPortalId = isInPortal ? -global::Portal.WALKER_PORTAL_ID : global::Portal.WALKER_PORTAL_ID;
        Portal.Init(this, walkerPortalId, CellTransform);

        IsWalkerPortal = true;
    }

    /// <summary>
    /// Portal must be set when this is called. The reference and flag are cleared whatever
    /// DestroyGamePiece returns.
    /// </summary>
    public void RemoveWalkerPortal()
    {
        Portal.DestroyGamePiece(this);
        Portal = null;
        IsWalkerPortal = false;
    }

    #endregion


    #region Treasure

    /// <summary>
    /// Keeps no reference to the new treasure; it only receives the cell transform and coordinates.
    /// TreasureContent changes only through SetTreasureContent.
    /// </summary>
    public virtual void CreateTreasure(TreasureType treasureType)
    {
        GameObject treasureGo = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetTreasurePrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Treasure   treasure   = treasureGo.GetComponent<Treasure>();
        treasure.Init(treasureType, CellTransform, Column, Row);
    }

    /// <summary>
    /// A treasure is held only while a tile covers the cell. Without a tile it is released at once,
    /// and DestroyTileOrCreateCarpet releases it when the tile is destroyed.
    /// </summary>
    public virtual void SetTreasureContent(Treasure treasure)
    {
        TreasureContent = treasure;

        if (Tile == null)
        {
            ResetTreasureContent();
        }
    }

    /// <summary>
    /// Tells the treasure to clear this cell before dropping the reference. Calling it with no
    /// treasure only leaves the field null.
    /// </summary>
    private void ResetTreasureContent()
    {
        if (TreasureContent != null)
        {
            TreasureContent.ClearTreasureCell();
        }

        TreasureContent = null;
    }

    public Treasure GetTreasureContent()
    {
        return TreasureContent;
    }
    #endregion

    #region Content

    /// <summary>
    /// Explicit content other than gold is generated with this data. Otherwise, if the data has
    /// ice, locks or a traveler, a random item is generated with the same data so that those covers
    /// have an item to sit on. With neither, nothing is generated.
    /// </summary>
    public void TryCreateItemFromBlock(GameBoardCellData cellData)
    {
        if (cellData != null)
        {
            if (cellData.content != ItemType.ITEM_NONE && cellData.content != ItemType.ITEM_GOLD)
            {
                GenerateItem(true, cellData.content, cellData);
            }
            else if (cellData.ice > 0 || cellData.locks > 0 || cellData.traveler > 0)
            {
                GenerateItem(true, ItemType.ITEM_NONE, cellData);
            }
        }
    }

    public void ResetBlockContent()
    {
        SetContent(null);
    }

    /// <summary>
    /// Hands the match to the content piece, together with this cell. An empty cell ignores the
    /// call.
    /// </summary>
    public void TryDestroyingContentFromMatch(int itemType, Item destroyedFromItem, Direction direction)
    {
        if (HasContent)
        {
            Content.TryDestroyingGamePieceFromMatch(itemType, this, destroyedFromItem, direction);
        }
    }

    /// <summary>
    /// Item content is skipped. Any other content gets a pre-destroy with an empty direction.
    /// </summary>
    public void PreDestroyGameBoardPieceFromMatch(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE)
    {
        if ((HasContent) && (!Content.IsGamePieceItem()))
        {
            Content.PreDestroyGameBoardPiece(whoDestroyMeType, new Direction());
        }
    }

    /// <summary>
    /// Every content change goes through here. When the cell empties while it has paths, the walker
    /// exists and the game is playing, booster or tutorial, the walker is asked to reserve a path.
    /// When a piece arrives in a cell locked by the walker, each reserved path of this cell is
    /// released.
    /// </summary>
    public void SetContent(GameBoardPiece piece)
    {
        Content = piece;

        if (piece == null && m_ItemWalkerPathListForCurrentCell.Count > 0 && ItemPathWalker.ItemPathWalkerInstance)
        {
            if (Match3Manager.Instance.IsPlayingOrBoosterState || Match3Manager.Instance.IsTutorialState)
                ItemPathWalker.ItemPathWalkerInstance.TryReservedItemWalkerPath();
        }

        if (piece && IsLockedCellByItemPathWalker && ItemPathWalker.ItemPathWalkerInstance)
        {
            for (int i = 0; i < m_ItemWalkerPathListForCurrentCell.Count; i++)
            {
                if (m_ItemWalkerPathListForCurrentCell[i].IsReservedByWalkerItemPath)
                    ItemPathWalker.ItemPathWalkerInstance.TryUnreservedItemWalkerPath(m_ItemWalkerPathListForCurrentCell[i]);
            }
        }
    }

    #endregion


    #region Item Generate


    /// <summary>
    /// A weighted draw: sum the weights, scale Random.value by the sum, then walk the list
    /// subtracting weights. Example: weights 2, 1, 1 and value 0.6 give 2.4; this is above 2,
    /// leaving 0.4, which is at most 1, so the second type wins. The last entry covers float
    /// leftovers. An empty list makes that index -1, which throws.
    /// </summary>
    public ItemType GetIngredientTypeToSpawn()
    {
        List<IngredientSpawnCondition> ingredientSpawnCondition = GameBoard.GetIngredientSpawnConditionList();

        float normalizedProbability = 0;
        for (int i = 0; i < ingredientSpawnCondition.Count; i++)
        {
            normalizedProbability += ingredientSpawnCondition[i].Probability;
        }

        float randomValue = Random.value * normalizedProbability;
        for (int i = 0; i < ingredientSpawnCondition.Count; i++)
        {
            if (randomValue <= ingredientSpawnCondition[i].Probability)
                return ingredientSpawnCondition[i].Type;

            randomValue -= ingredientSpawnCondition[i].Probability;
        }

        return ingredientSpawnCondition[ingredientSpawnCondition.Count - 1].Type;
    }

    /// <summary>
    /// Same weighted draw as GetIngredientTypeToSpawn, over the board's explosion-item data. A
    /// total of 0 always picks the first entry, because 0 is at most every non-negative weight.
    /// </summary>
    private ItemType GetItemExplosionTypeToSpawn()
    {
        List<ItemExplosionProbabilityData> itemsSpawnProbabilityData = GameBoard.GetSpawnItemExplosionData();

        float normalizedProbability = 0;
        for (int i = 0; i < itemsSpawnProbabilityData.Count; i++)
        {
            normalizedProbability += itemsSpawnProbabilityData[i].probability;
        }

        float randomValue = Random.value * normalizedProbability;
        for (int i = 0; i < itemsSpawnProbabilityData.Count; i++)
        {
            if (randomValue <= itemsSpawnProbabilityData[i].probability)
                return itemsSpawnProbabilityData[i].type;

            randomValue -= itemsSpawnProbabilityData[i].probability;
        }

        return itemsSpawnProbabilityData[itemsSpawnProbabilityData.Count - 1].type;
    }

    /// <summary>
    /// Ingredients are tried first, then explosion items, and simple items are the fallback. Each
    /// roll uses &lt;=, so a chance of 0 still passes whenever the draw itself is 0.
    /// </summary>
    private ItemType GetItemTypeToSpawn()
    {
        if (GameBoard.CanGenerateIngredient() && Random.Range (0, GameBoard.MAX_INGREDIENT_PERCENT_CHANCE) <= GameBoard.IngredientChance)
        {
            return GetIngredientTypeToSpawn();
        }

        if (GameBoard.CanGenerateItemExplosion() && Random.Range(0, GameBoard.MAX_ITEM_EXPLOSION_PERCENT_CHANCE) <= GameBoard.ItemExplosionChance)
        {
            return GetItemExplosionTypeToSpawn();
        }

        return GetSimpleItemTypeToSpawn();
    }

    /// <summary>
    /// Same weighted draw, over the list cached in Init, and the only draw that does not depend on
    /// a board permission check.
    /// </summary>
    private ItemType GetSimpleItemTypeToSpawn()
    {
        float normalizedProbability = 0;
        for (int i = 0; i < m_ItemsSpawnProbabilityDataList.Count; i++)
        {
            normalizedProbability += m_ItemsSpawnProbabilityDataList[i].probability;
        }

        float randomValue = Random.value * normalizedProbability;
        for (int i = 0; i < m_ItemsSpawnProbabilityDataList.Count; i++)
        {
            if (randomValue <= m_ItemsSpawnProbabilityDataList[i].probability)
                return m_ItemsSpawnProbabilityDataList[i].type;

            randomValue -= m_ItemsSpawnProbabilityDataList[i].probability;
        }

        return m_ItemsSpawnProbabilityDataList[m_ItemsSpawnProbabilityDataList.Count - 1].type;
    }
    #endregion


    #region Movement

    /// <summary>
    /// Init sets this flag to false. Nothing in this class reads it.
    /// </summary>
    public void SetMovementSideFlag(bool value)
    {
        MovementSideFlag = value;
    }

    /// <summary>
    /// Init sets this flag to true.
    /// </summary>
    public void SetTakeMovementSideFlag(bool value)
    {
        TakeMovementSideFlag = value;
    }
    #endregion


    #region Occupants

    /// <summary>
    /// The cell is cleared first in every case. Both occupant types produce a plain BLOCK_OCCUPANT
    /// with one life and no cell data, so no covers are added; other block types leave the cell
    /// empty.
    /// </summary>
    public void CreateOccupants(BlockType type)
    {
        Clear();

        switch (type)
        {
            case BlockType.BLOCK_OCCUPANT: case BlockType.BLOCK_OCCUPANT_UNDESTROYABLE:
                CreateBlock(BlockType.BLOCK_OCCUPANT);
                break;
        }
    }

    #endregion Occupants


    #region OtherFunction

    /// <summary>
    /// True only for a stable Item with a positive type, no cover, not being destroyed, not a
    /// combo-4 or combo-5 item, and a cell not reserved by the item path walker.
    /// </summary>
    public bool CanGrabCell()
    {
        if (HasContent && Content.IsStable && Content is Item && Content.Type > 0 && !Content.HasChildCover && !Content.IsDestroyingProcess && Content.Type != Item.TYPE_ITEM_SIMPLE_COMBO4 && Content.Type != Item.TYPE_ITEM_SIMPLE_COMBO5 && !IsLockedCellByItemPathWalker)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The same as CanGrabCell, but the content also must not carry a mark.
    /// </summary>
    public bool CanGrabCellFromOccupant()
    {
        if (CanGrabCell() && HasContent && !Content.HasMark)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The cell must have no tile block. Besides positive-typed items, trash and extra-move items
    /// qualify, and the same cover, destruction, combo and walker-lock exclusions as CanGrabCell
    /// apply.
    /// </summary>
    public bool CanGrabCellFromTileBlockOccupantCover()
    {
        if (TileBlock == null && HasContent && Content.IsStable)
        {
            if ((Content is Item && Content.Type > 0) || (IsHasContentAndContentIsTrashItem() || IsHasContentAndContentIsExtraMoveItem()))
            {
                if (!Content.HasChildCover && !Content.IsDestroyingProcess && Content.Type != Item.TYPE_ITEM_SIMPLE_COMBO4 && Content.Type != Item.TYPE_ITEM_SIMPLE_COMBO5 && !IsLockedCellByItemPathWalker)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public virtual void CreateItemWalkerPath()
    {
        // Paths are instantiated rather than taken from the pool, and each one is initialised with
        // this cell before it joins the list.
        GameObject pathGo = Instantiate(Match3Manager.Instance.GamePieceInstance.GetPathPrefab());
        GameBoardPath path = pathGo.GetComponent<GameBoardPath>();
        path.Init(this);
        
        m_ItemWalkerPathListForCurrentCell.Add(path);
    }

    /// <summary>
    /// Calls DestroyPath on every path, then empties the list, so IsLockedCellByItemPathWalker
    /// reads false afterwards.
    /// </summary>
    public void RemoveItemWalkerPath()
    {
        for (int i = 0; i < m_ItemWalkerPathListForCurrentCell.Count; i++)
        {
            m_ItemWalkerPathListForCurrentCell[i].DestroyPath();
        }
        m_ItemWalkerPathListForCurrentCell.Clear();
    }

    #endregion OtherFunction

    #region SetBorder
    /// <summary>
    /// Draws the board outline from this cell's view, using only whether each of the eight
    /// neighbour lookups returns a cell. Straight borders, outer corners, inner corners and
    /// half-length pieces are added in turn. Offsets come from CELL_SIZE and Border.BORDER_SIZE.
    /// Example: the bottom border sits at y = -0.86 - BORDER_SIZE.
    /// </summary>
    public void SetBorders()
    {

        // A full-width straight border is used only when the whole side row is empty and both
        // perpendicular neighbours exist. When a perpendicular neighbour is missing, the corner
        // branches below add the pieces instead.
        if (!GameBoard.GetNeighbourBottomCell(this) && !GameBoard.GetNeighbourBottomLeftCell(this) && !GameBoard.GetNeighbourBottomRightCell(this) && GameBoard.GetNeighbourLeftCell(this) && GameBoard.GetNeighbourRightCell(this))
        {
            CreateBorder(BorderType.BORDER_HORIZONTAL, new Vector3(0, -CELL_SIZE * 0.5f - Border.BORDER_SIZE, 0));
        }

        if (!GameBoard.GetNeighbourTopCell(this) && !GameBoard.GetNeighbourTopLeftCell(this) && !GameBoard.GetNeighbourTopRightCell(this) && GameBoard.GetNeighbourLeftCell(this) && GameBoard.GetNeighbourRightCell(this))
        {
            CreateBorder(BorderType.BORDER_HORIZONTAL, new Vector3(0, CELL_SIZE * 0.5f + Border.BORDER_SIZE, 0));
        }

        if (!GameBoard.GetNeighbourLeftCell(this) && !GameBoard.GetNeighbourTopLeftCell(this) && !GameBoard.GetNeighbourBottomLeftCell(this) && GameBoard.GetNeighbourTopCell(this) && GameBoard.GetNeighbourBottomCell(this))
        {
            CreateBorder(BorderType.BORDER_VERTICAL, new Vector3(-CELL_SIZE * 0.5f - Border.BORDER_SIZE, 0, 0));
        }

        if (!GameBoard.GetNeighbourRightCell(this) && !GameBoard.GetNeighbourTopRightCell(this) && !GameBoard.GetNeighbourBottomRightCell(this) && GameBoard.GetNeighbourTopCell(this) && GameBoard.GetNeighbourBottomCell(this))
        {
            CreateBorder(BorderType.BORDER_VERTICAL, new Vector3(CELL_SIZE * 0.5f + Border.BORDER_SIZE, 0, 0));
        }

        // An outer corner needs both side neighbours and the diagonal between them to be missing.
        // The half pieces then fill the part of each adjoining edge that no straight border
        // covers. Example: with the bottom neighbour present but bottom-left missing, the left
        // edge gets a half piece centred a quarter cell down.
        if (!GameBoard.GetNeighbourTopCell(this) && !GameBoard.GetNeighbourTopLeftCell(this) && !GameBoard.GetNeighbourLeftCell(this))
        {
            CreateBorder(BorderType.BORDER_OUTER_TOP_LEFT, new Vector3(-CELL_SIZE * 0.5f, CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourBottomLeftCell(this) && GameBoard.GetNeighbourBottomCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(-CELL_SIZE * 0.5f - Border.BORDER_SIZE, -CELL_SIZE * 0.25f, 0));
            }

            if (!GameBoard.GetNeighbourTopRightCell(this) && GameBoard.GetNeighbourRightCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(CELL_SIZE * 0.25f, CELL_SIZE * 0.5f + Border.BORDER_SIZE, 0));
            }
        }

        if (!GameBoard.GetNeighbourBottomCell(this) && !GameBoard.GetNeighbourBottomLeftCell(this) && !GameBoard.GetNeighbourLeftCell(this))
        {
            CreateBorder(BorderType.BORDER_OUTER_BOTTOM_LEFT, new Vector3(-CELL_SIZE * 0.5f, -CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourTopLeftCell(this) && GameBoard.GetNeighbourTopCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(-CELL_SIZE * 0.5f - Border.BORDER_SIZE, CELL_SIZE * 0.25f, 0));
            }

            if (!GameBoard.GetNeighbourBottomRightCell(this) && GameBoard.GetNeighbourRightCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(CELL_SIZE * 0.25f, -CELL_SIZE * 0.5f - Border.BORDER_SIZE, 0));
            }
        }

        if (!GameBoard.GetNeighbourTopCell(this) && !GameBoard.GetNeighbourTopRightCell(this) && !GameBoard.GetNeighbourRightCell(this))
        {
            CreateBorder(BorderType.BORDER_OUTER_TOP_RIGHT, new Vector3(CELL_SIZE * 0.5f, CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourBottomRightCell(this) && GameBoard.GetNeighbourBottomCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(CELL_SIZE * 0.5f + Border.BORDER_SIZE, -CELL_SIZE * 0.25f, 0));
            }

            if (!GameBoard.GetNeighbourTopLeftCell(this) && GameBoard.GetNeighbourLeftCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(-CELL_SIZE * 0.25f, CELL_SIZE * 0.5f + Border.BORDER_SIZE, 0));
            }
        }

        if (!GameBoard.GetNeighbourBottomCell(this) && !GameBoard.GetNeighbourBottomRightCell(this) && !GameBoard.GetNeighbourRightCell(this))
        {
            CreateBorder(BorderType.BORDER_OUTER_BOTTOM_RIGHT, new Vector3(CELL_SIZE * 0.5f, -CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourTopRightCell(this) && GameBoard.GetNeighbourTopCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(CELL_SIZE * 0.5f + Border.BORDER_SIZE, CELL_SIZE * 0.25f, 0));
            }

            if (!GameBoard.GetNeighbourBottomLeftCell(this) && GameBoard.GetNeighbourLeftCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(-CELL_SIZE * 0.25f, -CELL_SIZE * 0.5f - Border.BORDER_SIZE, 0));
            }
        }

        // Concave corner: this side neighbour is missing while the diagonal beyond it exists. The
        // corner piece sits on this cell's corner, with a half vertical piece added when the other
        // half of the edge is also open.
        if (!GameBoard.GetNeighbourRightCell(this) && GameBoard.GetNeighbourTopRightCell(this))
        {
            CreateBorder(BorderType.BORDER_INNER_TOP_LEFT, new Vector3(CELL_SIZE * 0.5f, CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourBottomRightCell(this) && GameBoard.GetNeighbourBottomCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(CELL_SIZE * 0.5f + Border.BORDER_SIZE, -CELL_SIZE * 0.25f, 0));
            }
        }

        if (!GameBoard.GetNeighbourRightCell(this) && GameBoard.GetNeighbourBottomRightCell(this))
        {
            CreateBorder(BorderType.BORDER_INNER_BOTTOM_LEFT, new Vector3(CELL_SIZE * 0.5f, -CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourTopRightCell(this) && GameBoard.GetNeighbourTopCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(CELL_SIZE * 0.5f + Border.BORDER_SIZE, CELL_SIZE * 0.25f, 0));
            }
        }

        if (!GameBoard.GetNeighbourLeftCell(this) && GameBoard.GetNeighbourBottomLeftCell(this))
        {
            CreateBorder(BorderType.BORDER_INNER_BOTTOM_RIGHT, new Vector3(-CELL_SIZE * 0.5f, -CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourTopLeftCell(this) && GameBoard.GetNeighbourTopCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(-CELL_SIZE * 0.5f - Border.BORDER_SIZE, CELL_SIZE * 0.25f, 0));
            }
        }

        if (!GameBoard.GetNeighbourLeftCell(this) && GameBoard.GetNeighbourTopLeftCell(this))
        {
            CreateBorder(BorderType.BORDER_INNER_TOP_RIGHT, new Vector3(-CELL_SIZE * 0.5f, CELL_SIZE * 0.5f, 0));
            if (!GameBoard.GetNeighbourBottomLeftCell(this) && GameBoard.GetNeighbourBottomCell(this))
            {
                CreateBorder(BorderType.BORDER_HALF_VERTICAL, new Vector3(-CELL_SIZE * 0.5f - Border.BORDER_SIZE, -CELL_SIZE * 0.25f, 0));
            }
        }

        //Нахождение краев 

        if (!GameBoard.GetNeighbourBottomCell(this) && !GameBoard.GetNeighbourBottomRightCell(this) && GameBoard.GetNeighbourRightCell(this) && GameBoard.GetNeighbourBottomLeftCell(this))
        {
            // A side row that is only half open gets a half piece on the open half. Example:
            // bottom and bottom-right missing, with right and bottom-left present, gives a half
            // border under the right half at x = 0.43.
            CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(CELL_SIZE * 0.25f, -CELL_SIZE * 0.5f - Border.BORDER_SIZE, 0));
        }

        if (!GameBoard.GetNeighbourBottomCell(this) && !GameBoard.GetNeighbourBottomLeftCell(this) && GameBoard.GetNeighbourLeftCell(this) && GameBoard.GetNeighbourBottomRightCell(this))
        {
            CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(-CELL_SIZE * 0.25f, -CELL_SIZE * 0.5f - Border.BORDER_SIZE, 0));
        }

        if (!GameBoard.GetNeighbourTopCell(this) && !GameBoard.GetNeighbourTopRightCell(this) && GameBoard.GetNeighbourRightCell(this) && GameBoard.GetNeighbourTopLeftCell(this))
        {
            CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(CELL_SIZE * 0.25f, CELL_SIZE * 0.5f + Border.BORDER_SIZE, 0));
        }

        if (!GameBoard.GetNeighbourTopCell(this) && !GameBoard.GetNeighbourTopLeftCell(this) && GameBoard.GetNeighbourLeftCell(this) && GameBoard.GetNeighbourTopRightCell(this))
        {
            CreateBorder(BorderType.BORDER_HALF_HORIZONTAL, new Vector3(-CELL_SIZE * 0.25f, CELL_SIZE * 0.5f + Border.BORDER_SIZE, 0));
        }
    }

    /// <summary>
    /// Borders are instantiated rather than pooled. Border.Init parents each one to this cell at
    /// the given local position.
    /// </summary>
    private void CreateBorder(BorderType type, Vector3 position)
    {
        GameObject borderGo = Instantiate(Match3Manager.Instance.GamePieceInstance.GetBorderPrefab());
        Border border = borderGo.GetComponent<Border>();
        border.Init(type, CellTransform, position);
    }

    #endregion SetBorder

    #region Locked

    /// <summary>
    /// The counter is shared by grow, trash and explosion-piece locks, so the cell stays locked
    /// until every one of them has been undone.
    /// </summary>
    public void IncrementLockedCounter()
    {
        IsLockedCounter++;
    }

    public void DecrementLockedCounter()
    {
        IsLockedCounter--;
    }

    #endregion Locked

    #region ComboMechanics

    /// <summary>
    /// Content absorbs the hit when present. Only an empty cell passes it on to the tile, carpet
    /// and tile block logic.
    /// </summary>
    public void DestroyCellContentByComboItem(WhoDestroyMeType type)
    {
        if (HasContent)
        {
            Content.DestroyGamePiece(this, type);
        }
        else
        {
            DestroyTileOrCreateCarpet();
        }
    }

    public bool IsHasContentAndContenIsItemAndCanBeSwapped()
    {
        return HasContent && Content.IsGamePieceItemAndCanBeSwapped();
    }

    public bool IsHasContentAndContentHasMark()
    {
        return HasContent && Content.HasMark;
    }

    public bool IsHasContentAndContentIsSimpleItem()
    {
        return HasContent && Content.IsGamePieceIsSimpleItem();
    }

    public bool IsHasContentAndContentIsExtraMoveItem()
    {
        return HasContent && Content.IsGamePieceIsExtraMoveItem();
    }

    public bool IsHasContentAndContentIsTrashItem()
    {
        return HasContent && Content.IsGamePieceIsTrashItem();
    }

    public bool IsHasContentAndContentIsChargedItem()
    {
        return HasContent && Content.IsGamePieceIsChargedItem();
    }

    /// <summary>
    /// Also needs the board to report a neighbour with a swapped item.
    /// </summary>
    public bool IsGameBoardPieceChargedItemCanBeSwappedWithNeightbourCells()
    {
        if (HasContent && Content.IsGamePieceItemAndCanBeSwapped() && GameBoard.IsNeightbourCellsExistWithSwappedItem(this))
            return true;

        return false;
    }

    /// <summary>
    /// Relies on the ordering of the Item type constants: every type below TYPE_ITEM_HINT counts,
    /// except the destroyed-combo marker. Covered or dying items do not count.
    /// </summary>
    public bool ContentIsComboItem()
    {
        return HasContent && Content.Type != Item.TYPE_ITEM_COMBO_DESTROYED && !Content.IsDestroyingProcess && !Content.HasChildCover && Content is Item && Content.Type < Item.TYPE_ITEM_HINT;
    }

    #endregion Combo

    #region Hints

    /// <summary>
    /// Safe to call on any cell; content that is not an Item is ignored.
    /// </summary>
    public void ResetHint()
    {
        if (Content != null && Content is Item)
            ((Item)Content).ResetHint();
    }

    /// <summary>
    /// Content must be a non-null Item. Otherwise the cast or the call throws.
    /// </summary>
    public void SetHint(Direction direction)
    {
        ((Item)Content).SetHint(direction);
    }

    /// <summary>
    /// Has the same precondition as SetHint.
    /// </summary>
    public void SetBoosterChangeItemHint()
    {
        ((Item)Content).SetBoosterChangeItemHint();
    }

    #endregion Hints

    #region VictoryTutorial

    /// <summary>
    /// The delay is passed through unchanged. A cell without a tile shows nothing.
    /// </summary>
    public void ShowVictoryConditionHintTile(float delay)
    {
        if (Tile)
        {
            Tile.ShowVictoryConditionWithDelay(delay);
        }
    }

    public void ShowVictoryConditionHintItemGold(float delay)
    {
        // Only a simple-type block whose block type is BLOCK_GOLD shows the hint.
        if (HasContent && Content.Type == Item.TYPE_BLOCK_SIMPLE && Content.BlockType == (int)BlockType.BLOCK_GOLD)
        {
            Content.ShowVictoryConditionWithDelay(delay);
        }
    }

    public void ShowVictoryConditionHintIngredient(float delay)
    {
        if (HasContent && Content.IsGamePieceItem())
        {
            // Only the three ingredient item types show the hint.
            if (Content.Type == Item.TYPE_INGREDIENT_1 || Content.Type == Item.TYPE_INGREDIENT_2 || Content.Type == Item.TYPE_INGREDIENT_3)
            {
                Content.ShowVictoryConditionWithDelay(delay);
            }
        }
    }

    #endregion VictoryTutorial

    #region VictoryItemTypes Methods

    /// <summary>
    /// Grow and trash locks use the same shared counter, so they must be undone by the matching
    /// UnLock* call and not reset directly.
    /// </summary>
    public void LockCellByGrowItem()
    {
        IncrementLockedCounter();
    }

    public void LockCellByTrashItem()
    {
        IncrementLockedCounter();
    }

    public void UnLockCellByGrowItem()
    {
        DecrementLockedCounter();
    }

    public void UnLockCellByTrashItem()
    {
        DecrementLockedCounter();
    }

    public void LockCellByItemExplosionPiece()
    {
        IncrementLockedCounter();
    }

    public void UnLockCellByItemExplosionPiece()
    {
        DecrementLockedCounter();
    }

    /// <summary>
    /// Portals, locks and walker reservations rule the cell out. An empty cell qualifies. A filled
    /// cell needs a swappable simple item with no mark, not appearing or being destroyed, and not
    /// already a grow item.
    /// </summary>
    public bool IsHasPotentialGenerateGrowItem()
    {
        if (HasPortal || IsLocked || IsLockedCellByItemPathWalker)
        {
            return false;
        }

        if (!HasContent)
        {
            return true;
        }

        if (HasContent && 
            IsHasContentAndContenIsItemAndCanBeSwapped() && 
            IsHasContentAndContentIsSimpleItem() && 
            !Content.HasMark && 
            !Content.IsDestroyingProcess && 
            !Content.IsAppearProcess && 
            Content.Type != (int)BlockGrow.TYPE_GROW_BLOCK_ITEM)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same rules as the grow check, except that the excluded content is an item that is already
    /// trash.
    /// </summary>
    public bool IsHasPotentialGenerateTrashItem()
    {
        if ((HasPortal) || (IsLocked) || (IsLockedCellByItemPathWalker))
        {
            return false;
        }

        if (!HasContent)
        {
            return true;
        }

        if (HasContent && 
            IsHasContentAndContenIsItemAndCanBeSwapped() && 
            IsHasContentAndContentIsSimpleItem() && 
            !Content.HasMark && 
            !Content.IsDestroyingProcess && 
            !Content.IsAppearProcess && 
            !Content.IsGamePieceIsTrashItem())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the grow and trash checks, an empty cell never qualifies, because a mark needs an
    /// item to sit on.
    /// </summary>
    public bool IsHasPotentialGenerateMark()
    {
        if (HasPortal || IsLocked || IsLockedCellByItemPathWalker)
        {
            return false;
        }

        if (HasContent && IsHasContentAndContenIsItemAndCanBeSwapped() && IsHasContentAndContentIsSimpleItem() && !Content.HasMark && !Content.IsDestroyingProcess && !Content.IsAppearProcess)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Portals are allowed here. The cell needs uncovered, swappable content that is a simple,
    /// trash or extra-move item and is neither appearing nor being destroyed.
    /// </summary>
    public bool IsHasPotentialTileCreateCover()
    {
        if (IsLocked || IsLockedCellByItemPathWalker)
        {
            return false;
        }

        if (!HasContent)
        {
            return false;
        }

        if (HasContent && Content.HasChildCover)
        {
            return false;
        }

        if (HasContent && IsHasContentAndContenIsItemAndCanBeSwapped())
        {
            if ((IsHasContentAndContentIsSimpleItem() || IsHasContentAndContentIsTrashItem() || IsHasContentAndContentIsExtraMoveItem()))
            {
                if (!Content.IsDestroyingProcess && !Content.IsAppearProcess)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Clears this cell, then generates the grow item in the cell passed in, placed immediately
    /// without the first-generation rules. An item that reports no potential to move is handed to
    /// OnItemFallen.
    /// </summary>
    public void GenerateGrowItem(GameBoardCell cell)
    {
        Clear();
        Item item = cell.GenerateItem(false, BlockGrow.TYPE_GROW_BLOCK_ITEM, null, true);
        if (!item.ItemHasPotentialAbilityToMove())
            Match3Manager.Instance.GameBoard.Mechanics.OnItemFallen(item);
    }

    /// <summary>
    /// Passing false always stores the flag. True is stored only for an existing cell whose content
    /// can produce a carpet, or that is empty and not a walker portal; otherwise the request is
    /// ignored and the old value stays.
    /// </summary>
    public void SetIsCanCreateCarpet(bool value)
    {
        if (value)
        {
            if (IsExistCell)
            {
                if (IsCanGenerateCarpet() || (!HasContent && !IsWalkerPortal))
                {
                    m_IsCanGenerateCarpet = value;
                }
            }
        }
        else
        {
            m_IsCanGenerateCarpet = value;
        }
    }

    public bool IsCarpetWillBeCreatedInThisCell()
    {
        return m_IsCanGenerateCarpet;
    }

    /// <summary>
    /// The content must be on its last life (at most 1), carry no cover and allow carpet
    /// generation.
    /// </summary>
    private bool IsCanGenerateCarpet()
    {
        if (IsExistCell && 
            HasContent && 
            Content.LifeGameBoardPiece <= 1 && 
            !Content.HasChildCover && 
            Content.IsCanGererateCarpetFromGamePiece())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The same rules as IsCanGenerateCarpet, plus a carpet must already exist in this cell.
    /// </summary>
    public bool IsCanLayOutCarpet()
    {
        if (IsExistCell && 
            Carpet != null && 
            HasContent && 
            Content.LifeGameBoardPiece <= 1 && 
            !Content.HasChildCover && 
            Content.IsCanGererateCarpetFromGamePiece())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// On a non-first search, an empty cell next to a swapped item qualifies. Otherwise the cell
    /// needs a swappable, unmarked simple item that is stable in appearance, sits next to a swapped
    /// item, and whose type the board is not already destroying with a charged combo.
    /// </summary>
    public bool IsHasPotentialGenerateChargedItem(bool isCalledFromFirstSearch = true)
    {
        if (HasPortal || IsLocked || IsLockedCellByItemPathWalker)
        {
            return false;
        }

        if (!isCalledFromFirstSearch && !HasContent && Match3Manager.Instance.GameBoard.IsNeightbourCellsExistWithSwappedItem(this))
        {
            return true;
        }

        if (HasContent && IsHasContentAndContenIsItemAndCanBeSwapped() && IsHasContentAndContentIsSimpleItem() && !Match3Manager.Instance.GameBoard.IsNowDestroyingItemTypeByComboItemCharged(Content.Type) && Match3Manager.Instance.GameBoard.IsNeightbourCellsExistWithSwappedItem(this) && !IsHasContentAndContentHasMark() && !Content.IsDestroyingProcess && !Content.IsAppearProcess)
            return true;

        return false;
    }

    #endregion VictoryItemTypes Methods

    #region ItemExplosionPieceChecker

    /// <summary>
    /// Only a simple item of exactly the requested type qualifies, and only in a free cell.
    /// </summary>
    public bool IsHasPotentialPlaceExplosionItemPieceOnItem(int type)
    {
        if ((HasPortal) || (IsLocked) || (IsLockedCellByItemPathWalker) || (!HasContent))
        {
            return false;
        }

        if (HasContent && Content.IsGamePieceIsSimpleItem() && Content.Type == type && !Content.IsDestroyingProcess && !Content.IsAppearProcess)
        {
            return true;
        }

        return false;
    }

    public bool IsHasPotentialPlaceExplosionItemPieceOnItemTrash()
    {
        if ((HasPortal) || (IsLocked) || (IsLockedCellByItemPathWalker) || (!HasContent))
        {
            return false;
        }

        if (HasContent)
        {
            // Only the three trash item types qualify, and only when they are neither appearing
            // nor being destroyed.
            if (Content.Type == BlockTrash.TYPE_TRASH_BLOCK_ITEM_1 || Content.Type == BlockTrash.TYPE_TRASH_BLOCK_ITEM_2 || Content.Type == BlockTrash.TYPE_TRASH_BLOCK_ITEM_3)
            {
                if (!Content.IsDestroyingProcess && !Content.IsAppearProcess)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Portals and walker reservations are not checked here. Instead the block's life must exceed
    /// the lock count. Example: a block with 2 life passes with one lock and fails with two.
    /// </summary>
    public bool IsHasPotentialPlaceExplosionItemPieceOnBlock(int type)
    {
        if (HasContent && !Content.IsDestroyingProcess && Content.Type == Item.TYPE_BLOCK_SIMPLE && Content.BlockType == type && (Content.LifeGameBoardPiece > IsLockedCounter))
        {
            return true;
        }

        return false;
    }

    public bool IsHasPotentialPlaceExplosionItemPieceOnMark()
    {
        // The same life-against-lock test, applied to any content that carries a mark.
        if (HasContent && !Content.IsDestroyingProcess && Content.HasMark && (Content.LifeGameBoardPiece > IsLockedCounter))
        {
            return true;
        }

        return false;
    }

    public bool IsHasPotentialPlaceExplosionItemPieceOnTraveler()
    {
        // Compares the top cover's life, not the item's, with the lock count.
        if (HasContent && !Content.IsDestroyingProcess && Content.HasChildCover && Content.TryGetCoverTraveler() != null && Content.GetTopCover().LifeGameBoardPiece > IsLockedCounter)
        {
            return true;
        }

        return false;
    }

    public bool IsHasPotentialPlaceExplosionItemPieceOnTreasure()
    {
        // Compares the tile's life with the lock count. The content must be settled, neither
        // appearing nor being destroyed.
        if (TreasureContent != null && Tile != null && HasContent && !Content.IsDestroyingProcess && !Content.IsAppearProcess && Tile.LifeGameBoardPiece > IsLockedCounter)
        {
            return true;
        }

        return false;
    }

    public bool IsHasPotentialPlaceExplosionItemPieceOnTile()
    {
        if ((HasPortal) || (IsLocked) || (IsLockedCellByItemPathWalker) || (!HasContent))
        {
            return false;
        }

        // Any settled content in a free cell over a tile qualifies.
        if (HasContent && !Content.IsDestroyingProcess && !Content.IsAppearProcess && Tile != null)
        {
            return true;
        }

        return false;
    }

    public bool IsHasPotentialPlaceExplosionItemPieceOnIngredient()
    {
        if ((HasPortal) || (IsLocked) || (IsLockedCellByItemPathWalker) || (!HasContent))
        {
            return false;
        }

        // Returns true for settled content that is not one of the three ingredient types.
        if (HasContent && !Content.IsDestroyingProcess && !Content.IsAppearProcess && Content.Type != Item.TYPE_INGREDIENT_1 && Content.Type != Item.TYPE_INGREDIENT_2 && Content.Type != Item.TYPE_INGREDIENT_3)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps a victory type to the matching check. A victory type with several block kinds passes if
    /// any of them passes, and both occupant victory types test BLOCK_OCCUPANT.
    /// </summary>
    public bool IsHasPotentialPlaceItemExplosionPiece(VictoryType victoryType)
    {
        switch (victoryType)
        {
            case VictoryType.VICTORY_ITEM_1:
                return IsHasPotentialPlaceExplosionItemPieceOnItem(Item.TYPE_ITEM_SIMPLE_1);
            case VictoryType.VICTORY_ITEM_2:
                return IsHasPotentialPlaceExplosionItemPieceOnItem(Item.TYPE_ITEM_SIMPLE_2);
            case VictoryType.VICTORY_ITEM_3:
                return IsHasPotentialPlaceExplosionItemPieceOnItem(Item.TYPE_ITEM_SIMPLE_3);
            case VictoryType.VICTORY_ITEM_4:
                return IsHasPotentialPlaceExplosionItemPieceOnItem(Item.TYPE_ITEM_SIMPLE_4);
            case VictoryType.VICTORY_ITEM_5:
                return IsHasPotentialPlaceExplosionItemPieceOnItem(Item.TYPE_ITEM_SIMPLE_5);
            case VictoryType.VICTORY_ITEM_6:
                return IsHasPotentialPlaceExplosionItemPieceOnItem(Item.TYPE_ITEM_SIMPLE_6);
            case VictoryType.VICTORY_ITEM_TRASH:
                return IsHasPotentialPlaceExplosionItemPieceOnItemTrash();
            case VictoryType.VICTORY_TILE:
                return IsHasPotentialPlaceExplosionItemPieceOnTile();
            case VictoryType.VICTORY_TREASURE:
                return IsHasPotentialPlaceExplosionItemPieceOnTreasure();
            case VictoryType.VICTORY_CAGE:
                return IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_CAGE_MIDDLE);
            case VictoryType.VICTORY_BLOCK_ROTATION:
                return IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_CHOCOLATE_SELFMOVE_CR) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_CHOCOLATE_SELFMOVE_CW) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_CHOCOLATE_DASH_CR) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_CHOCOLATE_DASH_CW);
            case VictoryType.VICTORY_OCCUPANT:
            case VictoryType.VICTORY_OCCUPANT_LIMIT:
                return IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_OCCUPANT);
            case VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR:
                return IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLORED_1) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLORED_2) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLORED_3) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLORED_4) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLORED_5) ||
                    IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLORED_6);
            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
                return IsHasPotentialPlaceExplosionItemPieceOnBlock((int)BlockType.BLOCK_GROW_COLORED_3);
            case VictoryType.VICTORY_MARK:
                return IsHasPotentialPlaceExplosionItemPieceOnMark();
            case VictoryType.VICTORY_COVER_TRAVELER:
                return IsHasPotentialPlaceExplosionItemPieceOnTraveler();
            default:
                // A victory type not listed accepts every cell.
                return true;
        }
    }
    #endregion ItemExplosionPieceChecker
}
