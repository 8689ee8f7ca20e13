/*
 * Sends one collected piece flying from the board to its victory-condition counter, then credits
 * that condition when it lands. Init registers the piece with Match3Manager and picks a sprite, a
 * flight strategy and a trail from the VictoryType. It then starts the flight with CallBack as the
 * completion action. CallBack updates the condition, stops the goal sound and lets Match3Manager
 * check victory and unregister the piece, and only after that fades and destroys it.
 */
using DG.Tweening;

public class FlyingPieceToVictoryConditionUI : FlyingPieceBase {
    /// <summary>
    /// Seconds the sprite takes to fade to transparent after landing, before the object is
    /// destroyed.
    /// </summary>
    private static readonly float FADE_TIME = 0.1f;

    public VictoryType VictoryType { get; private set; }
    public Match3VictoryCondition Match3VictoryCondition { get; private set; }

    /// <summary>
    /// The base Init is called before anything here touches Transform or SpriteRenderer. A
    /// VictoryType with no case below keeps a null sprite, FlyStrategyItem and no trail, but still
    /// flies and still credits its condition.
    /// </summary>
    public void Init(VictoryType type, UnityEngine.Transform startTransform, UnityEngine.RectTransform finishTransform, Match3VictoryCondition match3VictoryCondition, UnityEngine.Sprite pieceSprite, UnityEngine.Vector3 rotation) {
        Init(startTransform, finishTransform, true);
        VictoryType = type;
        Match3Manager.Instance.AddFlyingPieceToVictoryConditionUI(this);
        this.Match3VictoryCondition = match3VictoryCondition;

        // Cleared so that a type without a case below flies with no image.
        SpriteRenderer.sprite = null;

        // Default strategy; cases that need a different path replace it before Fly is called at
        // the end.
        SetFlyingStrategy(new FlyStrategyItem());
        switch (VictoryType) {
            case VictoryType.VICTORY_ITEM_1 :
            case VictoryType.VICTORY_ITEM_2 :
            case VictoryType.VICTORY_ITEM_3 :
            case VictoryType.VICTORY_ITEM_4 :
            case VictoryType.VICTORY_ITEM_5 :
            case VictoryType.VICTORY_ITEM_6 :
            case VictoryType.VICTORY_INGREDIENT_1 :
            case VictoryType.VICTORY_INGREDIENT_2 :
            case VictoryType.VICTORY_INGREDIENT_3 :
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                CreateTrail();
                break;
            case VictoryType.VICTORY_ITEM_GOLD:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsItemGoldToUI());
                break;
            case VictoryType.VICTORY_CAGE:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                SetFlyingStrategy(new FlyStrategyBlockCage());
                CreateTrail();
                break;

            case VictoryType.VICTORY_TREASURE:
                // Treasure and grow-color pieces show the caller's pieceSprite instead of a
                // condition image, and treasure gets no trail.
                SpriteRenderer.sprite = pieceSprite;
                SetFlyingStrategy(new FlyStrategyTreasure());
                break;

            case VictoryType.VICTORY_ITEM_PATH_TARGET:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsItemGoldToUI());
                break;

            case VictoryType.VICTORY_MARK:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                SetFlyingStrategy(new FlyStrategyMark());
                CreateTrail();
                break;

            case VictoryType.VICTORY_COVER_TRAVELER:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                SetFlyingStrategy(new FlyStrategyCoverTraveler());
                CreateTrail();
                break;

            case VictoryType.VICTORY_BLOCK_ROTATION:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                SetFlyingStrategy(new FlyStrategyBlockUnmovableRotation());
                // Set before Fly because FlyStrategyBlockUnmovableRotation chooses its launch
                // waypoints from eulerAngles.z; e.g. rotation (0,0,90) selects its first branch.
                Transform.eulerAngles = rotation;
                CreateTrail();
                break;

            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
                SpriteRenderer.sprite = pieceSprite;
                SetFlyingStrategy(new FlyStrategyBlockGrowColor());
                CreateTrail();
                break;

            case VictoryType.VICTORY_BIG_BOSS:
                SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetConditionVicoryImage(VictoryType);
                CreateTrail();

                break;
        }

        // With the strategies shown here, Fly starts tweens and returns; CallBack runs when the
        // path tween completes.
        m_Strategy.Fly(this, CallBack);
    }

    /// <summary>
    /// The condition is updated before Match3Manager checks for victory, and the piece is
    /// unregistered before its fade begins.
    /// </summary>
    protected override void CallBack() {
        Match3VictoryCondition.UpdateCondition(VictoryType);
        Match3Manager.Instance.PlayOrStopPlaySoundFlyingGoal(VictoryType, false);
        Match3Manager.Instance.CheckVictoryAndRemoveFlyingPieceToVictoryConditionUI(this);
        DestoyFlyingPiece();
    }

    private void DestoyFlyingPiece() {
        StopPlayEffects();
        // DestroyFlyingPiece runs only once the FADE_TIME fade has finished.
        SpriteRenderer.DOFade(0, FADE_TIME).OnComplete(() => {
            DestroyFlyingPiece();
        });
    }

    /// <summary>
    /// Default trail for most types; gold and path-target pieces pass a different effect to the
    /// overload instead.
    /// </summary>
    private void CreateTrail() {
        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsItemToUI());
    }
}
