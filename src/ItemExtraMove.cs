using UnityEngine;

/// <summary>
/// Item extra move.
/// </summary>
public class ItemExtraMove : Item
{
    /// <summary>
    /// Tries the destroying game piece from match.
    /// </summary>
    public override sealed void TryDestroyingGamePieceFromMatch(int itemType, GameBoardCell cell, Item destroyedFromItem, Direction direction)
    {
        // Any match destroys this piece outright, whatever item type or direction caused it.
        DestroyGamePiece(cell);
    }

    /// <summary>
    /// Tries the destroy nearest content.
    /// </summary>
    protected override sealed void TryDestroyNeightbourContent(WhoDestroyMeType whoDestroyMeType, GameBoardCell cell)
    {
    }

    /// <summary>
    /// Tries the destroy walls.
    /// </summary>
    protected override sealed void TryDestroyWalls()
    {
    }

    /// <summary>
    /// Virtual method for each derived class for destroy similar to Basic game pieces.
    /// </summary>
    /// <param name="whoDestroyMeType">Who destroy me type.</param>
    /// <param name="direction">Direction.</param>
    protected override sealed void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = default(Direction))
    {
    }

    /// <summary>
    /// Determines whether this instance is game piece is extra move item.
    /// </summary>
    /// <returns><c>true</c> if this instance is game piece is extra move item; otherwise, <c>false</c>.</returns>
    public override sealed bool IsGamePieceIsExtraMoveItem()
    {
        // Lets other code recognise this piece as the bonus-move piece through the base type.
        return true;
    }
}
