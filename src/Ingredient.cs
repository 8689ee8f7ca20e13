/*
 * Defines an ingredient item that leaves the board from an exit cell, plus a per-type counter with
 * a target. Init raises a static board-wide count and a per-type count on the game board.
 * SyncUpdate checks on each update whether the ingredient rests on an exit. DestroyGamePiece lets
 * the item go only when it is on an exit or covered, and lowers the static count when that
 * succeeds. IngredientSpawnCondition tracks one type's count against its needed value.
 */
using UnityEngine;

public class Ingredient : Item
{
    private const float TIME_VICTORY_HINT_INGREDIENT = 1f;
    public const float TIME_DELAY_VICTORY_HINT_INGREDIENT = 0.3f;

    public sealed override void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);
        // Static counter shared by every ingredient. It is lowered only in DestroyGamePiece, when
        // the base destroy succeeds.
        GameBoard.CURRENT_COUNT_INGREDIENTS_ON_GAMEBOARD++;

        Match3Manager.Instance.GameBoard.IncrementCounterIngredient((ItemType)type);
    }

    public sealed override void SyncUpdate()
    {
        base.SyncUpdate();

        // An uncovered, settled, unswapped ingredient on an exit cell destroys itself here.
        if (HostingCell.IsExitCell && !IsSwappedItem && IsStable && !HasChildCover)
        {
            DestroyGamePiece(HostingCell);
        }
    }

    /// <summary>
    /// Empty: ingredients take no part in pre-destruction.
    /// </summary>
    protected sealed override void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
    }

    public sealed override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        // The condition reduces to: on an exit cell and stable, or covered anywhere.
        if ((HostingCell.IsExitCell && !HasChildCover && IsStable) || HasChildCover)
        {
            if (base.DestroyGamePiece(cell, whoDestroyMeType, direction))
            {
                GameBoard.CURRENT_COUNT_INGREDIENTS_ON_GAMEBOARD--;
                return true;
            }
        }

        // When the ingredient survives a blast or line hit, the tile under it is still destroyed
        // or turned into carpet. This also runs when the base destroy above returned false. Any
        // other hit just returns false.
        if (whoDestroyMeType == WhoDestroyMeType.COMBO_CHARGED_WAVE_EXPLOSION || 
            whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_S || 
            whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_M || 
            whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_L || 
            whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_XL || 
            whoDestroyMeType == WhoDestroyMeType.LINE_HORIZONTAL ||
            whoDestroyMeType == WhoDestroyMeType.LINE_VERTICAL ||
            whoDestroyMeType == WhoDestroyMeType.BLOCK_BIG_EXPLOSION)
        {
            if (HostingCell)
            {
                HostingCell.DestroyTileOrCreateCarpet();
            }
        }

        return false;
    }

    /// <summary>
    /// The hammer booster can target an ingredient only while it is covered.
    /// </summary>
    public sealed override bool CanClickByBoosterHummer()
    {
        if (HasChildCover)
        {
            return true;
        }

        return false;
    }

    protected sealed override void ShowVictoryConditionHint()
    {
        // The shine plays for 1 s with no delay and is skipped while the item is being destroyed;
        // the effect below is spawned either way.
        if (GamePieceShinyReflect != null && !IsDestroyingProcess)
        {
            GamePieceShinyReflect.StartShinyReflectSprite(TIME_VICTORY_HINT_INGREDIENT, 0f);
        }

        GameObject effectsVictoryConditionIngredientPrefab = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsVictoryConditionIngredientPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);

        if (effectsVictoryConditionIngredientPrefab != null)
        {
            m_VictoryHintEffects = effectsVictoryConditionIngredientPrefab.GetComponent<Effects>();
            m_VictoryHintEffects.Init(m_Transform, true, m_VictoryHintEffects);
        }
    }

    public sealed override bool IsIngredientItem()
    {
        return true;
    }
}

public class IngredientSpawnCondition
{
    public ItemType Type { get; private set; }
    public int Probability { get; private set; }

    private int m_currentValue;
    private int m_needValue;

    public IngredientSpawnCondition(ItemType type, int needValue, int ingredientProbability)
    {
        Type = type;
        Probability = ingredientProbability;
        m_currentValue = 0;
        m_needValue = needValue;
    }

    public void IncrementCountIngredient()
    {
        m_currentValue++;
    }

    public bool IsIngredientsComplete()
    {
        // Exact equality: the condition holds only after exactly m_needValue increments, and
        // further increments make it report false again.
        return m_currentValue == m_needValue;
    }
}
