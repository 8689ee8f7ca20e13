using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Item explosion.
/// </summary>
public class ItemExplosion : Item
{
    /// <summary>
    /// At most three flying pieces are sent per destruction; the coroutine keeps retrying each
    /// frame until all three are placed.
    /// </summary>
    private const int MAX_COUNT_EXPLOSION_PIECE = 3;

    private Coroutine m_GenerateItemExplosionPieceCoroutine = null;

    private int m_CounterItemExplosionPiece = 0;

    /// <summary>
    /// Init the specified hostingCell.
    /// </summary>
    /// <param name="hostingCell">Hosting cell.</param>
    public override sealed void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);
        // Board-wide counter; it is decremented only when DestroyGamePiece succeeds, so a piece
        // that is initialised but never destroyed leaves it raised.
        GameBoard.CURRENT_COUNT_ITEM_EXPLOSION_ON_GAMEBOARD++;
        m_CounterItemExplosionPiece = 0;
    }

    /// <summary>
    /// Called when [destroying game piece].
    /// </summary>
    protected override sealed void OnDestroyingGamePiece()
    {
        // The flying pieces are launched before the base destroy logic runs, while HostingCell is
        // still available as their start point.
        TryCreateExplosionPiece();
        base.OnDestroyingGamePiece();
    }

    /// <summary>
    /// Plays the destroying animation.
    /// </summary>
    protected override sealed void PlayDestroyingAnimation()
    {
    }

    /// <summary>
    /// Tries the create explosion piece.
    /// </summary>
    private void TryCreateExplosionPiece()
    {
        if (m_GenerateItemExplosionPieceCoroutine != null)
        {
            StopCoroutine(m_GenerateItemExplosionPieceCoroutine);
        }
        m_GenerateItemExplosionPieceCoroutine = null;
        // Restarting drops any earlier run, but m_CounterItemExplosionPiece is not reset here, so
        // a restarted run sends only the pieces still owed.
        m_GenerateItemExplosionPieceCoroutine = StartCoroutine(CreateExplosionPieceCoroutine());
    }

    /// <summary>
    /// Creates the explosion pieces.
    /// </summary>
    private IEnumerator CreateExplosionPieceCoroutine()
    {
        // Waits one frame so the board can settle the current destruction before goal cells are
        // picked.
        yield return new WaitForEndOfFrame();

        while (m_CounterItemExplosionPiece < MAX_COUNT_EXPLOSION_PIECE)
        {
            VictoryType victoryType = VictoryType.VICTORY_NONE;
            List<GameBoardCell> matchCells = Match3Manager.Instance.GameBoard.GetCellsForPlaceItemExplosionPiece(out victoryType);
            // If no goal cell is available this frame, nothing is counted and the loop tries again
            // next frame, so it never ends while no cells are ever found.
            if (matchCells.Count > 0)
            {
                Match3Manager.Instance.GameBoard.CreateItemExplosionFlyingPiece(matchCells[0], HostingCell.CellTransform, victoryType);

                m_CounterItemExplosionPiece++;
            }
            yield return null;
        }

        // Destruction finishes only after all three pieces have been launched, since the
        // destroying animation is left empty.
        EndItemDestroing();
    }

    /// <summary>
    /// Destroies the game piece.
    /// </summary>
    /// <returns><c>true</c>, if game piece was destroyed, <c>false</c> otherwise.</returns>
    /// <param name="whoDestroyMeType">Who destroy me type.</param>
    /// <param name="direction">Direction.</param>
    public override sealed bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = default(Direction))
    {
        if (base.DestroyGamePiece(cell, whoDestroyMeType, direction))
        {
            GameBoard.CURRENT_COUNT_ITEM_EXPLOSION_ON_GAMEBOARD--;
            return true;
        }
        return false;
    }
}
