/*
 * Blocks its hosting item while present and unblocks it on destruction; hosts that are not Items
 * are left alone.
 */
using UnityEngine;

public class UnmovableCover : Cover
{
// OVERRIDE методы

protected sealed override void SetIsBlockedCover()
{
    if (HostingContent is Item)
    {
        HostingContent.SetIsBlocked(true);
    }
}

protected sealed override void OnDestroyingGamePiece()
{
    if (HostingContent is Item)
    {
        HostingContent.SetIsBlocked(false);
    }
    base.OnDestroyingGamePiece();
}

public override CoverType GetCoverType()
{
    return CoverType.COVER_LOCK;
}
}
