/*
 * Flies an item sprite to a target and destroys the piece on arrival, with no other effect on game
 * state.
 */
using UnityEngine;

public class FlyingPieceToCreateComboItem : FlyingPieceBase
{

    public void Init(ItemType type, Transform startTransform, Transform finishTransform)
    {
        Init(startTransform, finishTransform, true);

        // The sprite is cleared before the strategy is set and assigned after it, so the flight
        // shows the sprite for this item type.
        SpriteRenderer.sprite = null;
        SetFlyingStrategy(new FlyStrategyItemCreateComboItem());
        SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite((int)type);

        m_Strategy.Fly(this, CallBack);
    }

    protected override void CallBack()
    {
        DestoyFlyingPiece();
    }

    private void DestoyFlyingPiece()
    {
        StopPlayEffects();
        DestroyFlyingPiece();
    }
}
