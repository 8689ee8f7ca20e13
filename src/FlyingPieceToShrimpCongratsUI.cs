using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies the VICTORY_ITEM_3 condition image to a UI target. On arrival it deactivates the shrimp
/// congrats display through Match3Manager, then fades the piece out and destroys it once the fade
/// ends.
/// </summary>
public class FlyingPieceToShrimpCongratsUI : FlyingPieceBase
{
    private static readonly float FADE_TIME = 0.1f;

    public void Init(Transform startTransform, RectTransform finishTransform)
    {
        base.Init(startTransform, finishTransform, true);
        // A negative sorting order draws the piece behind sprites with higher orders on the same
        // sorting layer.
        SpriteRenderer.sortingOrder = -6;
        // Cleared before the strategy is set and assigned after it, so the flight shows the
        // victory image.
        SpriteRenderer.sprite = null;
        SetFlyingStrategy(new FlyStrategyShrimpCongratsUI());
        SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType.VICTORY_ITEM_3);
        CreateTrail();
        m_Strategy.Fly(this, CallBack);
    }

    protected override void CallBack()
    {
        Match3Manager.Instance.ShrimpCongratsDeactivate();
        DestoyFlyingPiece();
    }
    
    private void DestoyFlyingPiece()
    {
        StopPlayEffects();
        // The piece is destroyed only when the 0.1 s fade completes.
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
