using UnityEngine;
using DG.Tweening;

/// <summary>
/// Item tresh.
/// </summary>
public class ItemTrash : Item
{
    [SerializeField]
    private SpriteRenderer m_SpriteRendererCrack;
    private readonly float UNFADE_TIME_CRACK_ANIMATION = 0.3f;

    /// <summary>
    /// Init the specified hostingCell.
    /// </summary>
    /// <param name="hostingCell">Hosting cell.</param>
    public override sealed void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);

        Color tempColor = m_SpriteRendererCrack.color;
        // The crack overlay starts fully transparent and fades in only when the piece is being
        // destroyed.
        tempColor.a = 0f;
        m_SpriteRendererCrack.color = tempColor;

        // Trash type sets the starting life: type 2 gets 2 and type 3 gets 3, while type 1 keeps
        // the life passed in.
        switch ((ItemType)type)
        {
            case ItemType.ITEM_TRASH_1:
                break;
            case ItemType.ITEM_TRASH_2:
                SetLifeGameBoardPiece(2);
                break;
            case ItemType.ITEM_TRASH_3:
                SetLifeGameBoardPiece(3);
                break;
        }
    }

    /// <summary>
    /// Called when life changed.
    /// </summary>
    protected override sealed void OnLifeChanged()
    {
        switch (LifeGameBoardPiece)
        {
            // Life 0 and 1 both show the type 1 sprite; the type always follows the remaining life
            // so the sprite matches.
            case 0:
            case 1:
                SetType((int)ItemType.ITEM_TRASH_1);
                m_SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite(Type);
                break;
            case 2:
                SetType((int)ItemType.ITEM_TRASH_2);
                m_SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite(Type);
                break;
            case 3:
                SetType((int)ItemType.ITEM_TRASH_3);
                m_SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite(Type);
                break;
            default:
				// Life above 3 has no sprite and keeps the current type.
				Debug.LogError("==== ItemTrash: to much life, need more sprites ====");
                break;
        }
    }

    /// <summary>
    /// Called when life downgrade.
    /// </summary>
    protected override sealed void OnLifeDowngrade()
    {
        WrapperMatch3Sound.Instance.PlaySound_DestroyItem((ItemType)Type, LifeGameBoardPiece);
        // The hit sound plays on every life loss, but the effect plays only while life remains;
        // the final hit uses the crack fade instead.
        if (LifeGameBoardPiece > 0)
        {
            PlayDestroyTrashItemEffects();
        }
    }

    /// <summary>
    /// Plaies the destroy trash item effects.
    /// </summary>
    private void PlayDestroyTrashItemEffects()
    {
        // The effect prefab is chosen by remaining life, and a null spawn is skipped.
        GameObject effect = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyTrashItemPrefab(LifeGameBoardPiece), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        if (effect != null)
        {
            Effects effects = effect.GetComponent<Effects>();
            effects.Init(HostingCell.CellTransform, false, null);
        }
    }

    /// <summary>
    /// Tries the destroying game piece from match.
    /// </summary>
    public override sealed void TryDestroyingGamePieceFromMatch(int itemType, GameBoardCell cell, Item destroyedFromItem, Direction direction)
    {
        // A match of any type hits the trash, so colour never matters.
        DestroyGamePiece(cell);
    }

    /// <summary>
    /// Plaies the destroy animation.
    /// </summary>
    protected override void PlayItemDestroyAnimation()
    {
        // Ends destruction immediately, since the visual effect is already shown by the crack
        // fade.
        EndItemDestroing();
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
    /// Called when [destroying game piece].
    /// </summary>
    protected override sealed void OnDestroyingGamePiece()
    {
        // Base destruction is deferred until the crack has faded in over 0.3 s, so anything that
        // runs when destruction finishes waits for this tween.
        m_SpriteRendererCrack.DOFade(1, UNFADE_TIME_CRACK_ANIMATION).SetEase(Ease.InCubic).OnComplete(() =>
        {
            PlayDestroyTrashItemEffects();

            base.OnDestroyingGamePiece();
        });
    }

    /// <summary>
    /// Determines whether this instance is can gererate carpet from game piece.
    /// </summary>
    /// <returns><c>true</c> if this instance is can gererate carpet from game piece; otherwise, <c>false</c>.</returns>
    public override sealed bool IsCanGererateCarpetFromGamePiece()
    {
        return false;
    }

    /// <summary>
    /// Determines whether this instance is game piece is trash item.
    /// </summary>
    /// <returns><c>true</c> if this instance is game piece is trash item; otherwise, <c>false</c>.</returns>
    public override sealed bool IsGamePieceIsTrashItem()
    {
        return true;
    }
}
