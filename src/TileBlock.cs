/*
 * A blocking board piece that records its type and cell and gives itself and its cover a depth
 * based on the cell. Each time it loses life it plays a sound and spawns a pooled effect chosen by
 * type and life. GetOccupateCell picks a random neighbour that can take a cover and has no wall in
 * between. ShowAppearAnimation is an empty hook that subclasses fill in.
 */
using UnityEngine;

public class TileBlock : GameBoardPiece
{
    /// <summary>
    /// Number of neighbour directions tried, also used as the modulus for the random start.
    /// </summary>
    private readonly int DIRECTION_OCCUPATE_CELL = 4;
    private readonly float KOEF_Z_OFFSET = 1000f;

    public TileType TileBlockType { get; private set; }

    public GameBoardCell CellTile { get; private set; }

    [SerializeField]
    private Transform m_CoverTransform;

    public void Init(TileType tileBlockType, int life, Transform parent, GameBoardCell cell, bool showAppearAnimation)
    {
        base.Init(life, parent);

        // Depth comes from the parent's GameBoardCell component, so this works before CellTile is
        // assigned.
        SetZPositionForTile();

        TileBlockType = tileBlockType;
        CellTile = cell;

        if(showAppearAnimation)
        {
            ShowAppearAnimation();
        }
    }

    private void SetZPositionForTile()
    {
        GameBoardCell cell = m_Transform.parent.gameObject.GetComponent<GameBoardCell>();
        if (cell != null)
        {
            m_Transform.localPosition = new Vector3(0f, 0f, -(cell.Column * GameBoard.MAX_ROW + cell.Row) / KOEF_Z_OFFSET);
            // The cover gets the same cell-based z as the block.
            m_CoverTransform.localPosition = new Vector3(0f, 0f, -(cell.Column * GameBoard.MAX_ROW + cell.Row) / KOEF_Z_OFFSET);
        }
    }

    /// <summary>
    /// Empty here. Init calls it only when requested, after the type and cell are set.
    /// </summary>
    public virtual void ShowAppearAnimation()
    {

    }

    public GameBoardCell GetOccupateCell()
    {
        GameBoardCell topCell = CellTile.GameBoard.GetNeighbourTopCell(CellTile);
        GameBoardCell rightCell = CellTile.GameBoard.GetNeighbourRightCell(CellTile);
        GameBoardCell bottomCell = CellTile.GameBoard.GetNeighbourBottomCell(CellTile);
        GameBoardCell leftCell = CellTile.GameBoard.GetNeighbourLeftCell(CellTile);        

        int randomDirection = Random.Range(0, DIRECTION_OCCUPATE_CELL);

        for (int i = 0; i < DIRECTION_OCCUPATE_CELL; i++)
        {
            // Adding i to the previous value still visits each direction once. A start of 2 gives
            // 2, 3, 1, 0, meaning bottom, left, right, top.
            randomDirection = (randomDirection + i) % DIRECTION_OCCUPATE_CELL;

            switch (randomDirection)
            {
                case 0:
                    // A neighbour qualifies when Unity's implicit bool finds it non-null, it
                    // accepts the cover, and no wall blocks that side. The first neighbour that
                    // qualifies is returned.
                    if (topCell && topCell.CanGrabCellFromTileBlockOccupantCover() && !CellTile.IsWallOnTheWay(Direction.Up))
                    {
                        return topCell;
                    }
                    break;
                case 1:
                    if (rightCell && rightCell.CanGrabCellFromTileBlockOccupantCover() && !CellTile.IsWallOnTheWay(Direction.Right))
                    {
                        return rightCell;
                    }
                    break;
                case 2:
                    if (bottomCell && bottomCell.CanGrabCellFromTileBlockOccupantCover() && !CellTile.IsWallOnTheWay(Direction.Down))
                    {
                        return bottomCell;
                    }
                    break;
                case 3:
                    if (leftCell && leftCell.CanGrabCellFromTileBlockOccupantCover() && !CellTile.IsWallOnTheWay(Direction.Left))
                    {
                        return leftCell;
                    }
                    break;
                default:
                    break;
            }
        }

        // No direction qualified.
        return null;
    }

    protected sealed override void OnLifeDowngrade()
    {
        WrapperMatch3Sound.Instance.PlaySound_DestroyTileBlock(LifeGameBoardPiece);

        // The effect prefab depends on both the block type and the current life.
        GameObject obj = SimplePool.Spawn(
            Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyTileBlockPrefab(TileBlockType, LifeGameBoardPiece),
            Vector3.zero,
            Quaternion.identity,
            Match3Manager.Instance.GamePoolTransform
        );

        if (obj != null)
        {
            Effects effects = obj.GetComponent<Effects>();

            effects.Init(transform.parent.transform);
        }
    }
}
