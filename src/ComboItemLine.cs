/*
 * A line-clearing combo piece: when it is destroyed, it spawns up to two pooled line explosions
 * running in opposite directions along one axis. VirtualDestroyGameBoardPiece runs a pre-destroy
 * pass that picks the axis and marks cells with PreDestroyLineItemsExplosion objects. It stores
 * the direction it picked in m_PreDestroyDirection, and DestroyGamePiece then uses that direction
 * once. OnLifeDowngrade turns the final m_Direction into the spawned explosions.
 */
using UnityEngine;

public class ComboItemLine : ComboItem
{
    private Direction m_Direction;
    private Direction m_PreDestroyDirection;
    /// <summary>
    /// Indices 0–1 form the vertical pair and 2–3 the horizontal pair, and the integer Random.Range
    /// excludes its upper bound.
    /// </summary>
    private Direction[] m_AllDirectionArray = new Direction[4] { Direction.Down, Direction.Up, Direction.Left, Direction.Right };

    public sealed override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType, Direction direction)
    {
        m_Direction = direction;

        // A direction the pre-destroy pass rolled is kept, so the blast clears the cells it marked.
        if (m_PreDestroyDirection != Direction.None)
        {
            m_Direction = m_PreDestroyDirection;
            // Reset so that a later destroy with no fresh pre-destroy pass goes back to the
            // direction passed in or to a new random roll.
            m_PreDestroyDirection = Direction.None;
        }
        // Получаем случайное напрвление, вместо дефолтного для свапов
        else if (whoDestroyMeType == WhoDestroyMeType.LINE_HORIZONTAL)
        {
            // Example: LINE_HORIZONTAL gives Range(0,2), which returns 0 or 1, so the direction is
            // Down or Up and the blast runs along the column.
            m_Direction = m_AllDirectionArray[UnityEngine.Random.Range(0, 2)];
        }
        else if (whoDestroyMeType == WhoDestroyMeType.LINE_VERTICAL)
        {
            m_Direction = m_AllDirectionArray[UnityEngine.Random.Range(2, 4)];
        }

        return base.DestroyGamePiece(cell, whoDestroyMeType, m_Direction);
    }

    /// <summary>
    /// Left empty, so this piece adds no neighbour destruction of its own. Its reach comes only
    /// from the line explosions.
    /// </summary>
    protected sealed override void TryDestroyNeightbourContent(WhoDestroyMeType whoDestroyMeType, GameBoardCell cell)
    {
    }

    protected sealed override void OnLifeDowngrade()
    {
        if (m_Direction == Direction.None)
        {
            // A missing direction defaults to the horizontal axis.
            m_Direction = Direction.Left;
        }

        if (m_Direction == Direction.Down || m_Direction == Direction.Up)
        {
            GenerateLine(Direction.Down);
            GenerateLine(Direction.Up);
        }
        else
        {
            GenerateLine(Direction.Left);
            GenerateLine(Direction.Right);
        }

        base.OnLifeDowngrade();
    }

    private void GenerateLine(Direction direction)
    {
        // The pooled prefab is chosen by the piece's item type. The last Init argument is true
        // when the hosting cell can lay carpet or will get one.
        GameObject lineInstanceGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetComboItemLineDestroy((ItemType)Type), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        if (lineInstanceGO != null)
        {
            LineItemsExplosion currentComponentGenerator = lineInstanceGO.GetComponent<LineItemsExplosion>();
            currentComponentGenerator.Init(LineExplosionType.ONE, HostingCell, direction, (ItemType)Type, HostingCell.IsCanLayOutCarpet() || HostingCell.IsCarpetWillBeCreatedInThisCell());
        }
    }

    protected override void PlayBaseDestroyAnimationOrDestroyItemImmediatly()
    {
        // Replaces the base animation: the sound plays and the item finishes destroying at once.
        PlayDestroySound();
        EndItemDestroing();
    }

    /// <summary>
    /// Must choose direction by the same rules as DestroyGamePiece so the pre-marked cells match
    /// the real blast. The random choice is kept for DestroyGamePiece.
    /// </summary>
    protected sealed override void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        var direct = direction;

        // Получаем случайное напрвление, вместо дефолтного для свапов
        if (whoDestroyMeType == WhoDestroyMeType.LINE_HORIZONTAL)
        {
            direct = m_AllDirectionArray[UnityEngine.Random.Range(0, 2)];
        }
        else if (whoDestroyMeType == WhoDestroyMeType.LINE_VERTICAL)
        {
            direct = m_AllDirectionArray[UnityEngine.Random.Range(2, 4)];
        }
        // Stored before the None-to-Left mapping below, which OnLifeDowngrade repeats for
        // m_Direction.
        m_PreDestroyDirection = direct;

        if (direct == Direction.None)
        {
            direct = Direction.Left;
        }

        if (direct == Direction.Down || direct == Direction.Up)
        {
            PreDestroyLine(Direction.Down);
            PreDestroyLine(Direction.Up);
        }
        else
        {
            PreDestroyLine(Direction.Left);
            PreDestroyLine(Direction.Right);
        }
    }

    private void PreDestroyLine(Direction direction)
    {
        // A new marker is built for each direction, and no reference to it is kept here.
        PreDestroyLineItemsExplosion tmp = new PreDestroyLineItemsExplosion();
        tmp.Init(HostingCell, direction);
    }
}
