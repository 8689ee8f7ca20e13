using UnityEngine;

/// <summary>
/// Item path target.
/// </summary>
public class ItemPathTarget : Item
{
    [SerializeField]
    public GameObject m_HardCurrencyShineGO;

    /// <summary>
    /// Init the specified hostingCell.
    /// </summary>
    /// <param name="hostingCell">Hosting cell.</param>
    public override sealed void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);
        // The target never falls or gets pushed by board forces, and it stays blocked in its cell.
        SetIsSensitiveToForces(false);
        SetIsBlocked(true);
        // The shine is shown only when the level's path target type is hard currency.
        m_HardCurrencyShineGO.SetActive(LevelDescription.Instance.PathTargetType == PathTargetType.PATH_TARGET_HARD_CURRENCY);
    }

    /// <summary>
    /// The path target can't be destroyed.
    /// </summary>
    public override sealed bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType, Direction direction)
    {
        // Always refuses destruction; the target is removed only when the walker reaches it.
        return false;
    }

    /// <summary>
    /// Determines whether this instance is game piece item and can be swapped.
    /// </summary>
    /// <returns><c>true</c> if this instance is game piece item and can be swapped; otherwise, <c>false</c>.</returns>
    public override sealed bool IsGamePieceItemAndCanBeSwapped()
    {
        // Never swappable, hammer-proof and always stable, so it never holds up board settling.
        return false;
    }

    /// <summary>
    /// Determines whether this instance is game piece stable on gameboard.
    /// </summary>
    /// <returns><c>true</c> if this instance is game piece stable on gameboard; otherwise, <c>false</c>.</returns>
    public override sealed bool IsGamePieceStableOnGameboard()
    {
        return true;
    }

    /// <summary>
    /// Determines whether this instance can cliclk by boster hummer.
    /// </summary>
    /// <returns><c>true</c> if this instance can cliclk by boster hummer; otherwise, <c>false</c>.</returns>
    public override sealed bool CanClickByBoosterHummer()
    {
        return false;
    }
}
