/*
 * Flies an item sprite to the big boss UI target. On arrival the piece unregisters from
 * Match3Manager, destroys the big boss block if one exists, and fades out before it is destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class FlyingPieceToBlockBigBossUI : FlyingPieceBase
{
    /// <summary>
    /// Length of the final fade, in seconds.
    /// </summary>
    private static readonly float FADE_TIME = 0.05f;

    public void Init(Transform startTransform, RectTransform finishTransform, ItemType itemType)
    {
        base.Init(startTransform, finishTransform, true);
        Match3Manager.Instance.AddFlyingPieceToBlockBigBossUI(this);
        // The sprite is cleared before the strategy is set and only assigned after it, so the item
        // sprite set here is the one shown in flight.
        SpriteRenderer.sprite = null;
        SetFlyingStrategy(new FlyStrategyToBlockBigBossUI());
        SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite((int)itemType);
        CreateTrail();
        m_Strategy.Fly(this, CallBack);
    }

    protected override void CallBack()
    {
        Match3Manager.Instance.RemoveFlyingPieceToBlockBigBossUI(this);
        if (BlockBigBoss.BLOCK_BIG_BOSS != null)
        {
            // Uses the boss's own hosting cell, with a default Direction and no destroyer type.
            BlockBigBoss.BLOCK_BIG_BOSS.DestroyGamePiece(BlockBigBoss.BLOCK_BIG_BOSS.HostingCell, WhoDestroyMeType.NONE, new Direction());
        }
        
        DestoyFlyingPiece();
    }
    
    private void DestoyFlyingPiece()
    {
        StopPlayEffects();
        // The piece is destroyed only when the fade completes, 0.05 s later.
        SpriteRenderer.DOFade(0, FADE_TIME).OnComplete(()=>
        {
            DestroyFlyingPiece();
        });
    }

    private void CreateTrail()
    {
        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsItemToUI());
    }
}
