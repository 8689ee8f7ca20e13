/*
 * Flies an extra-move item to a UI target and, on arrival, adds the item's move count to the game.
 * The piece is registered with Match3Manager for the whole flight, and CallBack unregisters it
 * before destroying it.
 */
using UnityEngine;

public class FlyingPieceExtraMoveToUI : FlyingPieceBase
{

    private int m_CountExtraMove;

    public void Init(ItemType type, Transform startTransform, RectTransform finishTransform)
    {
        Init(startTransform, finishTransform, true);
        // Reset before the switch, so an item type with no case grants zero moves.
        m_CountExtraMove = 0;
        switch (type)
        {
            case ItemType.ITEM_EXTRA_MOVE_1:
                m_CountExtraMove = 1;
                break;
            case ItemType.ITEM_EXTRA_MOVE_2:
                m_CountExtraMove = 2;

                break;
            case ItemType.ITEM_EXTRA_MOVE_3:
                m_CountExtraMove = 3;
                break;
            case ItemType.ITEM_EXTRA_MOVE_4:
                m_CountExtraMove = 4;
                break;
            case ItemType.ITEM_EXTRA_MOVE_5:
                m_CountExtraMove = 5;
                break;
        }

        // Stays registered until CallBack removes it, after the moves have been added.
        Match3Manager.Instance.AddFlyingPieceExtraMovesToUI(this);
        CreateItemTrail();
        SetFlyingStrategy(new FlyStrategyExtraMoveToUI());
        m_Strategy.Fly(this, CallBack);
    }

    protected override void CallBack()
    {
        // Moves are granted first; the piece is then unregistered and destroyed.
        Match3Manager.Instance.AddExtraMovesFromItemExtraMove(m_CountExtraMove);
        Match3Manager.Instance.RemoveFlyingPieceExtraMovesToUI(this);
        DestoyFlyingPiece();
    }

    private void DestoyFlyingPiece()
    {
        StopPlayEffects();
        DestroyFlyingPiece();
    }

    private void CreateItemTrail()
    {
        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsGenerateComboItemFromMoves());
    }
}
