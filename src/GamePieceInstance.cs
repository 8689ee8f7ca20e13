/*
 * Acts as a scene-wide lookup for match-3 visuals. The MonoBehaviour holds prefabs assigned in the
 * inspector and maps game enums (item, block, cover, tile, victory and booster types, plus life
 * counts and indices) to those prefabs, to atlas sprites fetched through
 * ObjectsManager.GetSpriteFromAtlases, to Resources assets, or to animator state names. Other code
 * reaches it through the static Instance, which is set only once Init has been called on the scene
 * object and is cleared by DestroyInstance. Most lookups are stateless switches. The only mutable
 * state is the last random Trito congrats id and two hint animation curves that are built on first
 * use. Unmatched inputs give null or "None", some with a logged error and some silently.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Must sit on a scene GameObject with its serialized fields filled in. As a MonoBehaviour it is
/// not created with new, and the static Instance points at it only after Init has run on that
/// object.
/// </summary>
public class GamePieceInstance : MonoBehaviour
{
    #region Params...   
    /// <summary>
    /// Prefix of the Resources path for background effect prefabs; GetGameObjectBackgroundEffects
    /// appends a location number from 1 to 6 to it.
    /// </summary>
    private const string MATCH_3_BACKGROUND_EFFECT_PATH = "Match3/Match3Background/Match3BackgroundEffects_";

    /// <summary>
    /// Every serialized reference below is assigned in the Unity inspector and returned as is by
    /// its getter. An empty slot therefore reaches callers as null, with no error logged here.
    /// </summary>
    [SerializeField]
    private GameBoard m_GameBoardPrefab;

    [SerializeField]
    private EditorGameBoard m_GameBoardEditorPrefab;

    [SerializeField]
    private GameObject m_CellPrefab;

    [SerializeField]
    private GameObject m_CellEditorPrefab;

    [SerializeField]
    private GameObject m_PointMarkerItemPrefab;

    [SerializeField]
    private GameObject m_ItemPrefab;

    [SerializeField]
    private GameObject m_ItemExplosionPrefab;

    [SerializeField]
    private GameObject m_ItemTrashPrefab;

    [SerializeField]
    private GameObject m_ItemIngredientPrefab;

    [SerializeField]
    private GameObject m_IngredientArrowPrefab;

    [SerializeField]
    private GameObject m_ItemComboSPrefab;

    [SerializeField]
    private GameObject m_ItemComboMPrefab;

    [SerializeField]
    private GameObject m_ItemComboLPrefab;

    [SerializeField]
    private GameObject m_ItemComboXLPrefab;

    [SerializeField]
    private GameObject m_ItemComboChargedPrefab;

    [SerializeField]
    private GameObject m_ItemPathWalkerPrefab;

    [SerializeField]
    private GameObject m_ItemPathTargetPrefab;

    [SerializeField]
    private GameObject m_ItemExtraMovePrefab;

    [SerializeField]
    private GameObject m_CongratsCounterPrefab;

    [SerializeField]
    private GameObject m_CongratsPrefab;

    [SerializeField]
    private GameObject m_Wall;

    [SerializeField]
    private GameObject m_UndestroyableWall;

    [SerializeField]
    private GameObject m_TilePrefab;

    [SerializeField]
    private GameObject m_CarpetPrefab;

    [SerializeField]
    private GameObject m_TileOccupantCoverPrefab;

    [SerializeField]
    private GameObject m_MarkPrefab;

    [SerializeField]
    private GameObject m_BorderPrefab;

    [SerializeField]
    private GameObject m_PortalPrefab;

    [SerializeField]
    private GameObject m_WalkerPortalPrefab;

    [SerializeField]
    private GameObject m_BlockGroundPrefab;

    [SerializeField]
    private GameObject m_BlockUnmovablePrefab;

    [SerializeField]
    private GameObject m_BlockUnmovableHolePrefab;

    /// <summary>
    /// Indexed by colour: GetBlocksPrefab reads entries 0 to 5 for BLOCK_UNMOVABLE_COLOR_1 to _6,
    /// so the array needs at least six entries.
    /// </summary>
    [SerializeField]
    private GameObject[] m_BlockUnmovableColorPrefab;

    [SerializeField]
    private GameObject m_BlockHardPrefab;

    [SerializeField]
    private GameObject m_BlockHardMovablePrefab;

    [SerializeField]
    private GameObject m_BlockCagePrefab;

    [SerializeField]
    private GameObject m_BlockGrowPrefab;

    [SerializeField]
    private GameObject m_BlockUnmovableRotationPrefab;

    [SerializeField]
    private GameObject m_BlockOccupantPrefab;

    [SerializeField]
    private GameObject m_BlockOccupantUndestroyablePrefab;

    [SerializeField]
    private GameObject m_BlockTileContainerPrefab;

    [SerializeField]
    private GameObject m_BlockGroupPrefab;

    [SerializeField]
    private GameObject m_BlockGrowColorPrefab;

    [SerializeField]
    private GameObject m_BlockBigFourLockPrefab;

    [SerializeField]
    private GameObject m_BlockBigGenerateMarkPrefab;

    [SerializeField]
    private GameObject m_BlockBigBossPrefab;

    [SerializeField]
    private GameObject m_CoverIcePrefab;

    [SerializeField]
    private GameObject m_CoverLockPrefab;

    [SerializeField]
    private GameObject m_CoverTravelerPrefab;

    [SerializeField]
    private GameObject m_CoverOccupantPrefab;

    [SerializeField]
    private GameObject m_TreasurePrefab;

    [SerializeField]
    private GameObject m_PathPrefab;

    [SerializeField]
    private GameObject m_LightningPrefab;

    [SerializeField]
    private GameObject m_WaveItemsExplosionPrefab;

    [SerializeField]
    private GameObject m_WaveItemsForceEffectPrefab;

    [SerializeField]
    private GameObject m_WaveBlockBigWithChildExplosionPrefab;

    /// <summary>
    /// GetComboItemLineDestroy reads entry 0 for ITEM_COMBO_M and entry 1 for ITEM_COMBO_XL, so two
    /// entries are required.
    /// </summary>
    [SerializeField]
    private GameObject[] m_ComboItemLineDestroyPrefab;

    [SerializeField]
    private GameObject m_EditorSpawnIconPrefab;

    [SerializeField]
    private GameObject m_EditorExitIconPrefab;

    [SerializeField]
    private GameObject m_EditorCantFillOnStartIconPrefab;

    [SerializeField]
    private GameObject m_EditorPortalIconPrefab;

    [SerializeField]
    private GameObject m_EffectsCreateComboItemPrefab;

    [SerializeField]
    private GameObject m_EffectsBlockOccupantMovePrefab;

    [SerializeField]
    private GameObject m_EffectsDestroyItemPrefab;

    [SerializeField]
    private GameObject m_EffectsDestroyItemByChargedItemPrefab;

    [SerializeField]
    private GameObject m_EffectsDestroyItemByComboItemPrefab;

    /// <summary>
    /// Flat table addressed by GetEffectsDestroyBlockPrefab through block type and remaining life,
    /// using indices from 0 up to 38, so the array needs at least 39 entries in that exact order.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyBlockPrefab;

    /// <summary>
    /// Eight entries interleaved by life: for child index i, life 0 reads entry 2*i and life 1
    /// reads entry 2*i+1.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyBigBlockFourLockChildPrefab;

    /// <summary>
    /// Ten entries: three per cover type for ice, lock and traveler (lives 0 to 2), then entry 9,
    /// which occupant covers share for all three lives.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyCoverPrefab;

    /// <summary>
    /// Three entries, read directly by life 0, 1 and 2 in GetEffectsDestroyTrashItemPrefab.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyTrashItemPrefab;

    /// <summary>
    /// Four entries in size order S, M, L, XL, read by GetEffectsDestroyComboItemPrefab.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyComboItem;

    /// <summary>
    /// Two entries, read by life 0 and 1 in GetEffectsDestroyTilePrefab.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyTilePrefab;

    /// <summary>
    /// GetEffectsDestroyTileBlockPrefab reads only entry 0, for TILE_OCCUPANT_COVER.
    /// </summary>
    [SerializeField]
    private GameObject[] m_EffectsDestroyTileBlockPrefab;

    [SerializeField]
    private GameObject m_EffectsDestroyWallPrefab;

    [SerializeField]
    private GameObject m_EffectsDestroyBoosterHummerPrefab;

    [SerializeField]
    private GameObject m_EffectsDestroyComboItemChargedPrefab;

    [SerializeField]
    private GameObject m_EffectsLightningAimPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsHintWalkerPathPrefab;

    [SerializeField]
    private GameObject m_TrailSwapItemPrefab;

    [SerializeField]
    private GameObject m_TrailGenerateComboItemFromMovesPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsSwapItemPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceToVictoryConditionUIPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceToChargedBoosterPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceGenerateComboItemFromMovesPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceToRewardProgressPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceAttemptOpenRewardPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceItemToCreateComboItemPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceExtraMoveToUIPrefab;

    [SerializeField]
    private GameObject m_FlyingGenerateGrowItemPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceItemExplosionPiecePrefab;

    [SerializeField]
    private GameObject m_FlyingGenerateMarkPrefab;

    [SerializeField]
    private GameObject m_FlyingGenerateComboItemChargedPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceBlockUnmovableRotationPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceToShrimpCongratsPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceToBlockBigBossUIPrefab;

    [SerializeField]
    private GameObject m_FlyingPieceGenerateTrashItemPrefab;

    [SerializeField]
    private GameObject m_BoosterHammerPrefab;

    [SerializeField]
    private GameObject m_BoosterChangeItemPrefab_1;

    [SerializeField]
    private GameObject m_BoosterChangeItemPrefab_2;

    [SerializeField]
    private GameObject m_TrailEffectsItemGoldToUIPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsItemToUIPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsComboItemLinePrefab;

    [SerializeField]
    private GameObject m_TrailEffectsComboItemTripleLinePrefab;

    [SerializeField]
    private GameObject m_TrailEffectsToChargedBoosterPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsGenerateComboItemFromMovesPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsBoosterChangeItemPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsAttemptOpenRewardPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsGenerateGrowItemPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsGenerateTrashItemPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsGenerateMarkPrefab;

    [SerializeField]
    private GameObject m_EffectsChargeChargedBoosterPrefab;

    [SerializeField]
    private GameObject m_TrailEffectsItemExplosionPiecePrefab;

    [SerializeField]
    private GameObject m_PathTargetShinePrefab;

    [SerializeField]
    private GameObject m_EffectsVictoryConditionTilePrefab;

    [SerializeField]
    private GameObject m_EffectsVictoryConditionItemGoldPrefab;

    [SerializeField]
    private GameObject m_EffectsVictoryConditionIngredientPrefab;
    #endregion....................................
    /// <summary>
    /// Static backing field shared by every caller of Instance. Only Init and DestroyInstance write
    /// it, through the property or directly.
    /// </summary>
    private static GamePieceInstance m_Instance;
    /// <summary>
    /// Id of the last Trito congrats sprite chosen. It starts at -1, which Random.Range(0, 3) can
    /// never return, so the first draw is always accepted.
    /// </summary>
    private int m_PreviousCongratsM3Trito = -1;

    #region Properties...
    /// <summary>
    /// Built on first request by GetHintAnimationCurve and kept for the object's lifetime. Later
    /// calls get the same curve object back.
    /// </summary>
    private AnimationCurve HintAnimationCurve { get; set; }

    /// <summary>
    /// Cached the same way as HintAnimationCurve, by GetHintCantMoveAnimationCurve.
    /// </summary>
    private AnimationCurve HintCantMoveAnimationCurve { get; set; }
    #endregion:.......................

    #region GET/SET...   
    /// <summary>
    /// Global access point. It is null until Init runs and again after DestroyInstance, so a lookup
    /// made through Instance outside that window throws a NullReferenceException.
    /// </summary>
    public static GamePieceInstance Instance
    {
        get { return m_Instance; }
        // The setter is private, so other classes can only change the instance through Init and
        // DestroyInstance.
        private set { m_Instance = value; }
    }
    #endregion:.......................

    #region UNITY CALLBACKS...   
    /// <summary>
    /// Must be called explicitly on the scene object before any other code uses Instance. Calling
    /// it on a second object silently replaces the first as the shared instance.
    /// </summary>
    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// Clears the shared reference; the object itself is not destroyed here, and its cached curves
    /// and Trito history stay on it.
    /// </summary>
    public void DestroyInstance()
    {
        Instance = null;
        m_Instance = null;
    }
    #endregion:.......................  

    #region LOAD PREFABS...
    #region GAME BOARD...
    /// <summary>
    /// Returns the typed GameBoard component reference rather than a GameObject, so callers can
    /// instantiate it and get the component directly.
    /// </summary>
    public GameBoard GetGameBoardPrefab()
    {
        return m_GameBoardPrefab;
    }

    /// <summary>
    /// Editor counterpart of GetGameBoardPrefab, typed as EditorGameBoard.
    /// </summary>
    public EditorGameBoard GetGameBoardEditorPrefab()
    {
        return m_GameBoardEditorPrefab;
    }

    public GameObject GetPointMarkerItemPrefab()
    {
        return m_PointMarkerItemPrefab;
    }

    public GameObject GetIngredientArrowPrefab()
    {
        return m_IngredientArrowPrefab;
    }
    #endregion.......
    #region ITEMS - GAME PIECES...
    /// <summary>
    /// Maps an item type to its prefab family. All six colours plus random and gold share one plain
    /// item prefab, the six explosion types share another, and the trash, ingredient and extra-move
    /// variants each share one. Combo sizes, charged, path walker and path target each get their
    /// own. The variant itself (colour, life and so on) must be applied by the caller, for example
    /// with GetItemSprite.
    /// </summary>
    public GameObject GetItemPrefab(ItemType type)
    {
        switch (type)
        {
            case ItemType.ITEM_RANDOM:
            case ItemType.ITEM_GOLD:
            case ItemType.ITEM_1:
            case ItemType.ITEM_2:
            case ItemType.ITEM_3:
            case ItemType.ITEM_4:
            case ItemType.ITEM_5:
            case ItemType.ITEM_6:
                return m_ItemPrefab;
            case ItemType.ITEM_EXPLOSION_1:
            case ItemType.ITEM_EXPLOSION_2:
            case ItemType.ITEM_EXPLOSION_3:
            case ItemType.ITEM_EXPLOSION_4:
            case ItemType.ITEM_EXPLOSION_5:
            case ItemType.ITEM_EXPLOSION_6:
                return m_ItemExplosionPrefab;
            case ItemType.ITEM_TRASH_1:
            case ItemType.ITEM_TRASH_2:
            case ItemType.ITEM_TRASH_3:
                return m_ItemTrashPrefab;
            case ItemType.ITEM_INGREDIENT_3:
            case ItemType.ITEM_INGREDIENT_2:
            case ItemType.ITEM_INGREDIENT_1:
                return m_ItemIngredientPrefab;
            case ItemType.ITEM_COMBO_S:
                return m_ItemComboSPrefab;
            case ItemType.ITEM_COMBO_M:
                return m_ItemComboMPrefab;
            case ItemType.ITEM_COMBO_L:
                return m_ItemComboLPrefab;
            case ItemType.ITEM_COMBO_XL:
                return m_ItemComboXLPrefab;
            case ItemType.ITEM_COMBO_CHARGED:
                return m_ItemComboChargedPrefab;
            case ItemType.ITEM_PATH_WALKER:
                return m_ItemPathWalkerPrefab;
            case ItemType.ITEM_PATH_TARGET:
                return m_ItemPathTargetPrefab;
            case ItemType.ITEM_EXTRA_MOVE_1:
            case ItemType.ITEM_EXTRA_MOVE_2:
            case ItemType.ITEM_EXTRA_MOVE_3:
            case ItemType.ITEM_EXTRA_MOVE_4:
            case ItemType.ITEM_EXTRA_MOVE_5:
                return m_ItemExtraMovePrefab;
            // Any other type, for example ITEM_NONE, logs an error and falls out of the switch to
            // the null return below.
            default:
                Debug.LogError("=== GamePieceInstance:  GetItemPrefab not found prefab = " + type);
                break;
        }
        return null;
    }
    /// <summary>
    /// Chooses one of two background sprites for the active location. Locations 01 to 05 use their
    /// own texture pair; any other location name, and the case where no active location exists, use
    /// the 06 pair. Only id 0 and id 1 are valid, and any other id returns null. For example,
    /// Location_03 with id 1 loads "Textures/TA_M3_Background_03_02" through Resources.Load.
    /// </summary>
    public Sprite GetSpriteBackground(int id)
    {
        // RequestPlanet.GetModelActiveLocation is read again for each comparison below, so all
        // branches assume it keeps the same value during this call.
        if (RequestPlanet.GetModelActiveLocation != null)
        {
            if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_01)
            {
                switch (id)
                {
                    case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_01_01");
                    case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_01_02");
                    default: return null;
                }
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_02)
            {
                switch (id)
                {
                    case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_02_01");
                    case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_02_02");
                    default: return null;
                }
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_03)
            {
                switch (id)
                {
                    case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_03_01");
                    case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_03_02");
                    default: return null;
                }
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_04)
            {
                switch (id)
                {
                    case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_04_01");
                    case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_04_02");
                    default: return null;
                }
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_05)
            {
                switch (id)
                {
                    case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_05_01");
                    case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_05_02");
                    default: return null;
                }
            }
            else
            {
                switch (id)
                {
                    case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_06_01");
                    case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_06_02");
                    default: return null;
                }
            }
        }
        else
        {
            // No active location, for example before one has been chosen, falls back to the 06
            // texture pair.
            switch (id)
            {
                case 0: return Resources.Load<Sprite>("Textures/TA_M3_Background_06_01");
                case 1: return Resources.Load<Sprite>("Textures/TA_M3_Background_06_02");
                default: return null;
            }
        }
    }

    /// <summary>
    /// Follows the same location rules as GetSpriteBackground but returns one effects prefab.
    /// Locations 01 to 05 map to suffixes 1 to 5, and anything else, or no active location, maps to
    /// 6. The cast with "as" yields null if nothing is found at the path or if the asset there is
    /// not a GameObject.
    /// </summary>
    public GameObject GetGameObjectBackgroundEffects()
    {
        if (RequestPlanet.GetModelActiveLocation != null)
        {
            if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_01)
            {
                // The integer is appended as text, giving MATCH_3_BACKGROUND_EFFECT_PATH followed
                // by "1".
                return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (1)) as GameObject;
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_02)
            {
                return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (2)) as GameObject;
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_03)
            {
                return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (3)) as GameObject;
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_04)
            {
                return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (4)) as GameObject;
            }
            else if (RequestPlanet.GetModelActiveLocation.location_name == eNameLocation.Location_05)
            {
                return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (5)) as GameObject;
            }
            else
            {
                return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (6)) as GameObject;
            }
        }
        else
        {
            return Resources.Load(MATCH_3_BACKGROUND_EFFECT_PATH + (6)) as GameObject;
        }
    }

    /// <summary>
    /// Takes the item type as an int and casts it, so raw stored values can be passed straight in.
    /// Most items come from the TA_M3_1 atlas and explosion items from TA_M3_6. Some types return
    /// null on purpose, without an error, so callers must accept null sprites.
    /// </summary>
    public Sprite GetItemSprite(int type)
    {
        switch ((ItemType)type)
        {
            case ItemType.ITEM_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_1");
            case ItemType.ITEM_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_2");
            case ItemType.ITEM_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_3");
            case ItemType.ITEM_4:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_4");
            case ItemType.ITEM_5:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_5");
            case ItemType.ITEM_6:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_6");
            case ItemType.ITEM_RANDOM:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Random");
            case ItemType.ITEM_INGREDIENT_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Ingredient_1");
            case ItemType.ITEM_INGREDIENT_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Ingredient_2");
            case ItemType.ITEM_INGREDIENT_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Ingredient_3");
            case ItemType.ITEM_TRASH_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Trash_1");
            case ItemType.ITEM_TRASH_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Trash_2");
            case ItemType.ITEM_TRASH_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Trash_3");
            case ItemType.ITEM_GOLD:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Gold");
            // The six explosion variants are the only item sprites read from the TA_M3_6 atlas.
            case ItemType.ITEM_EXPLOSION_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Item_Explosion_1");
            case ItemType.ITEM_EXPLOSION_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Item_Explosion_2");
            case ItemType.ITEM_EXPLOSION_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Item_Explosion_3");
            case ItemType.ITEM_EXPLOSION_4:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Item_Explosion_4");
            case ItemType.ITEM_EXPLOSION_5:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Item_Explosion_5");
            case ItemType.ITEM_EXPLOSION_6:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Item_Explosion_6");
            case ItemType.ITEM_EXTRA_MOVE_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_ExtraMove_01");
            case ItemType.ITEM_EXTRA_MOVE_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_ExtraMove_02");
            case ItemType.ITEM_EXTRA_MOVE_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_ExtraMove_03");
            case ItemType.ITEM_EXTRA_MOVE_4:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_ExtraMove_04");
            case ItemType.ITEM_EXTRA_MOVE_5:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_ExtraMove_05");
            // Combo sizes S to XL have no atlas sprite here and return null without logging; their
            // look comes from their own prefabs.
            case ItemType.ITEM_COMBO_S:
            case ItemType.ITEM_COMBO_M:
            case ItemType.ITEM_COMBO_L:
            case ItemType.ITEM_COMBO_XL:
                return null;
            case ItemType.ITEM_COMBO_CHARGED:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_Charged");
            case ItemType.ITEM_PATH_WALKER:
                return null;
            case ItemType.ITEM_PATH_TARGET:
                // The path target sprite depends on the current level, so the call is forwarded to
                // GetSpriteItemPathTarget, which reads LevelDescription.Instance.
                return GetSpriteItemPathTarget();
            // ITEM_NONE is an expected input and returns null quietly, unlike the default branch.
            case ItemType.ITEM_NONE:
                return null;
            // Unlisted values, including an int that matches no ItemType member, log an error and
            // return null.
            default:
                Debug.LogError("=== GamePieceInstance:  GetItemSprite not found sprite = " + ((ItemType)type));
                break;
        }
        return null;
    }
    #endregion.......
    #region ITEM CONTENT FOR BLOCK UNMOVABLE...
    /// <summary>
    /// Used for content shown inside an unmovable hole block. Combo S to XL, which have no sprite
    /// in GetItemSprite, get dedicated hole-content sprites from the TA_M3_3 atlas. Every other
    /// type is passed through to GetItemSprite.
    /// </summary>
    public Sprite GetItemSpriteContentForBlockUnmovableContent(int type)
    {
        switch ((ItemType)type)
        {
            case ItemType.ITEM_COMBO_M:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_3.ToString(), "TA_M3_Block_Unmovable_HoleContentCombo_M");
            case ItemType.ITEM_COMBO_S:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_3.ToString(), "TA_M3_Block_Unmovable_HoleContentCombo_S");
            case ItemType.ITEM_COMBO_L:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_3.ToString(), "TA_M3_Block_Unmovable_HoleContentCombo_L");
            case ItemType.ITEM_COMBO_XL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_3.ToString(), "TA_M3_Block_Unmovable_HoleContentCombo_XL");
            // Non-combo types get the normal board sprite; for example, ITEM_3 yields
            // TA_M3_Item_3, and unknown types log through GetItemSprite.
            default:
                return GetItemSprite(type);
        }
    }

    /// <summary>
    /// Picks a cover sprite to show inside an unmovable block. Ice and lock use life to choose a
    /// stage, traveler ignores life, and any other cover type, such as COVER_OCCUPANT, falls
    /// through to null.
    /// </summary>
    public Sprite GetCoverSpriteContentForBlockUnmovableContent(CoverType type, int life)
    {
        switch (type)
        {
            case CoverType.COVER_ICE:
                {
                    switch (life)
                    {
                        case 1: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Cover_Ice_1");
                        case 2: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Cover_Ice_2");
                        // Any life other than 1 or 2 (0, 3, negative or higher) shows stage 3; for
                        // example, life 5 still yields TA_M3_Cover_Ice_3.
                        default: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Cover_Ice_3");
                    }
                }
            case CoverType.COVER_LOCK:
                {
                    switch (life)
                    {
                        case 1: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Cover_Lock_1");
                        case 2: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Cover_Lock_2");
                        default: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Cover_Lock_3");
                    }
                }
            // Traveler covers always show the same first action frame from the TA_M3_6 atlas,
            // whatever their life.
            case CoverType.COVER_TRAVELER:
                {
                    return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_6.ToString(), "TA_M3_Cover_Traveler_Action_01_001");
                }
        }
        // Reached only by cover types without a case above; no error is logged.
        return null;
    }

    public Sprite GetMarkSpriteContentForBlockUnmovableContent()
    {
        return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Mark");
    }
    #endregion.......    
    #region ITEM TREASURE...
    /// <summary>
    /// Eight treasure types map to four sprites, two types each; for example, TYPE_5 and TYPE_6
    /// both use TA_M3_Treasure_2-4. An unknown type logs an error and returns null.
    /// </summary>
    public Sprite GetTreasureSprite(TreasureType type)
    {
        switch (type)
        {
            case TreasureType.TREASURE_TYPE_1:
            case TreasureType.TREASURE_TYPE_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Treasure_1-2");
            case TreasureType.TREASURE_TYPE_3:
            case TreasureType.TREASURE_TYPE_4:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Treasure_2-3");
            case TreasureType.TREASURE_TYPE_5:
            case TreasureType.TREASURE_TYPE_6:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Treasure_2-4");
            case TreasureType.TREASURE_TYPE_7:
            case TreasureType.TREASURE_TYPE_8:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Treasure_3-4");
            default:
                Debug.LogError("=== GamePieceInstance:  GetTreasureSprite not found sprite = " + type);
                return null;
        }
    }
    #endregion:.......... 
    #region FLYING PIECES IN UI...
    /// <summary>
    /// A value of 0 to 5 selects GrowColor_1 to _6, one above the input; for example, 2 gives
    /// GrowColor_3. Any other value falls back to GrowColor_1 instead of null.
    /// </summary>
    public Sprite GetSpriteFlyingPieceGrowColor(int type)
    {
        switch (type)
        {
            case 0: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_1");
            case 1: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_2");
            case 2: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_3");
            case 3: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_4");
            case 4: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_5");
            case 5: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_6");
            default: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor_1");
        }
    }
    #endregion
    #region UI VICTORY CONDITION...
    /// <summary>
    /// Gives the UI icon for a victory condition. Icons are split across the TA_UI_Icon_1 and
    /// TA_UI_Icon_2 atlases by entry, so a new condition must name the atlas that actually holds
    /// its sprite. Unknown types log an error and return null.
    /// </summary>
    public Sprite GetConditionVicoryImage(VictoryType type)
    {
        switch (type)
        {
            case VictoryType.VICTORY_ITEM_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_1");
            case VictoryType.VICTORY_ITEM_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_2");
            case VictoryType.VICTORY_ITEM_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_3");
            case VictoryType.VICTORY_ITEM_4:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_4");
            case VictoryType.VICTORY_ITEM_5:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_5");
            case VictoryType.VICTORY_ITEM_6:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_6");
            case VictoryType.VICTORY_INGREDIENT_1:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_Ingredient_1");
            case VictoryType.VICTORY_INGREDIENT_2:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_Ingredient_2");
            case VictoryType.VICTORY_INGREDIENT_3:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Item_Ingredient_3");
            case VictoryType.VICTORY_TILE:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Tile");
            case VictoryType.VICTORY_TREASURE:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Treasure");
            case VictoryType.VICTORY_CAGE:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Block_Cage");
            case VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Block_UnmovableColor");
            // From here the rotation, traveler and mark icons switch to the second UI atlas.
            case VictoryType.VICTORY_BLOCK_ROTATION:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_UnmovableRotation");
            case VictoryType.VICTORY_COVER_TRAVELER:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Cover_Traveler");
            case VictoryType.VICTORY_MARK:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Mark");
            // Both occupant condition variants share one icon.
            case VictoryType.VICTORY_OCCUPANT:
            case VictoryType.VICTORY_OCCUPANT_LIMIT:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Block_Occupant");
            case VictoryType.VICTORY_ITEM_TRASH:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Trash");
            case VictoryType.VICTORY_ITEM_GOLD:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_Gold");
            // The path target icon depends on the current level's target size, so the call is
            // forwarded to GetUISpriteItemPathTarget.
            case VictoryType.VICTORY_ITEM_PATH_TARGET:
                return GetUISpriteItemPathTarget();
            case VictoryType.VICTORY_CARPET:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Carpet");
            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_GrowColor");
            case VictoryType.VICTORY_TILE_OCCUPANT_COVER:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_TileBlock_OccupantCover");
            case VictoryType.VICTORY_BIG_BOSS:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_Block_BigBoss");
            default:
                Debug.LogError("=== GamePieceInstance:  GetConditionVicoryImage not found sprite = " + type);
                return null;
        }
    }

    /// <summary>
    /// UI-atlas version of GetSpriteItemPathTarget. It reads PathTargetType from
    /// LevelDescription.Instance on every call, so LevelDescription.Instance must exist, and the
    /// result follows whichever level is loaded. An unknown target type returns null without
    /// logging.
    /// </summary>
    public Sprite GetUISpriteItemPathTarget()
    {
        switch (LevelDescription.Instance.PathTargetType)
        {
            case PathTargetType.PATH_TARGET_S:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_PathTarget_S");
            case PathTargetType.PATH_TARGET_M:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_PathTarget_M");
            case PathTargetType.PATH_TARGET_L:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_PathTarget_L");
            case PathTargetType.PATH_TARGET_XL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_PathTarget_XL");
            case PathTargetType.PATH_TARGET_XXL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_PathTarget_XXL");
            case PathTargetType.PATH_TARGET_HARD_CURRENCY:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_PathTarget_HardCurrency");
            default:
                return null;
        }
    }
    #endregion......
    #region ITEM - BLOCKS...
    /// <summary>
    /// Maps a block type to its prefab. The four rotation directions share one prefab, so the
    /// direction must be applied by whoever instantiates it. Unknown types log an error and return
    /// null.
    /// </summary>
    public GameObject GetBlocksPrefab(BlockType type)
    {
        switch (type)
        {
            case BlockType.BLOCK: return m_BlockGroundPrefab;
            case BlockType.BLOCK_UNMOVABLE: return m_BlockUnmovablePrefab;
            case BlockType.BLOCK_UNMOVABLE_HOLE: return m_BlockUnmovableHolePrefab;
            // Colour variants read m_BlockUnmovableColorPrefab by position; COLOR_1 is entry 0,
            // through COLOR_6 at entry 5, and a shorter array would throw
            // IndexOutOfRangeException.
            case BlockType.BLOCK_UNMOVABLE_COLOR_1: return m_BlockUnmovableColorPrefab[0];
            case BlockType.BLOCK_UNMOVABLE_COLOR_2: return m_BlockUnmovableColorPrefab[1];
            case BlockType.BLOCK_UNMOVABLE_COLOR_3: return m_BlockUnmovableColorPrefab[2];
            case BlockType.BLOCK_UNMOVABLE_COLOR_4: return m_BlockUnmovableColorPrefab[3];
            case BlockType.BLOCK_UNMOVABLE_COLOR_5: return m_BlockUnmovableColorPrefab[4];
            case BlockType.BLOCK_UNMOVABLE_COLOR_6: return m_BlockUnmovableColorPrefab[5];
            case BlockType.BLOCK_HARD: return m_BlockHardPrefab;
            case BlockType.BLOCK_HARD_MOVABLE: return m_BlockHardMovablePrefab;
            case BlockType.BLOCK_CAGE: return m_BlockCagePrefab;
            case BlockType.BLOCK_GROW: return m_BlockGrowPrefab;
            // UP, RIGHT, DOWN and LEFT fall through to the same rotation prefab.
            case BlockType.BLOCK_UNMOVABLE_ROTATION_UP:
            case BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT:
            case BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN:
            case BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT: return m_BlockUnmovableRotationPrefab;
            case BlockType.BLOCK_OCCUPANT: return m_BlockOccupantPrefab;
            case BlockType.BLOCK_OCCUPANT_UNDESTROYABLE: return m_BlockOccupantUndestroyablePrefab;
            case BlockType.BLOCK_TILE_CONTAINER: return m_BlockTileContainerPrefab;
            case BlockType.BLOCK_GROUP: return m_BlockGroupPrefab;
            case BlockType.BLOCK_GROW_COLOR: return m_BlockGrowColorPrefab;
            case BlockType.BLOCK_BIG_FOUR_LOCK: return m_BlockBigFourLockPrefab;
            case BlockType.BLOCK_BIG_GENERATE_MARK: return m_BlockBigGenerateMarkPrefab;
            case BlockType.BLOCK_BIG_BOSS: return m_BlockBigBossPrefab;
            default:
                Debug.LogError("=== GamePieceInstance:  GetBlocksPrefab not found block prefab = " + type);
                break;
        }
        return null;
    }
    #endregion........ 
    #region ITEM - TILE BLOCKS...
    /// <summary>
    /// TILE_OCCUPANT_COVER is the only tile type with a prefab; every other TileType logs an error
    /// and returns null.
    /// </summary>
    public GameObject GetTileBlockPrefab(TileType type)
    {
        switch (type)
        {
            case TileType.TILE_OCCUPANT_COVER: return m_TileOccupantCoverPrefab;
        }

        Debug.LogError("=== GamePieceInstance:  GetTileBlocksPrefab not found tileType prefab = " + type);
        return null;
    }
    #endregion...
    #region ITEM - GROUND BLOCK CONTENT...
    /// <summary>
    /// Sprite for an item drawn on a ground block: the combo sizes and charged use ground-combo
    /// sprites, and gold uses a gold-with-ground sprite. Anything else returns null silently, so
    /// null here means "no special content" rather than an error.
    /// </summary>
    public Sprite GetGroundBlockContentSprite(ItemType type)
    {
        switch (type)
        {
            case ItemType.ITEM_COMBO_S:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Block_Ground_Combo_S");
            case ItemType.ITEM_COMBO_M:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Block_Ground_Combo_M");
            case ItemType.ITEM_COMBO_L:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Block_Ground_Combo_L");
            case ItemType.ITEM_COMBO_XL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Block_Ground_Combo_XL");
            case ItemType.ITEM_COMBO_CHARGED:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Block_Ground_Combo_Charged");
            case ItemType.ITEM_GOLD:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_Item_GoldWithGround");
            default:
                return null;
        }
    }
    #endregion...
    #region GET REWARD SPRITE...
    /// <summary>
    /// Thin pass-through to WrapperImage.GetCollectablesSprite, so reward icons come from that
    /// helper, not from this class's atlases.
    /// </summary>
    public Sprite GetSpriteReward(eCollectables rewardType)
    {
        return WrapperImage.GetCollectablesSprite(rewardType);
    }

    /// <summary>
    /// Board counterpart of GetUISpriteItemPathTarget. It reads the same level setting, but the
    /// names point into the TA_M3_1 board atlas.
    /// </summary>
    public Sprite GetSpriteItemPathTarget()
    {
        switch (LevelDescription.Instance.PathTargetType)
        {
            case PathTargetType.PATH_TARGET_S:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_PathTarget_S");
            case PathTargetType.PATH_TARGET_M:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_PathTarget_M");
            case PathTargetType.PATH_TARGET_L:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_PathTarget_L");
            case PathTargetType.PATH_TARGET_XL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_PathTarget_XL");
            case PathTargetType.PATH_TARGET_XXL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_PathTarget_XXL");
            case PathTargetType.PATH_TARGET_HARD_CURRENCY:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_1.ToString(), "TA_M3_PathTarget_HardCurrency");
            default:
                return null;
        }
    }

    /// <summary>
    /// Covers only the five boosters offered for purchase; any other eBooster, such as the
    /// single-size combos, logs an error and returns null.
    /// </summary>
    public Sprite GetSpritePurchaseBooster(eBooster type)
    {
        switch (type)
        {
            case eBooster.booster_Hummer:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_BoosterHammer");
            case eBooster.booster_ChangeItem:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_BoosterChange");
            case eBooster.booster_Combo_S_M:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_S_M");
            case eBooster.booster_Combo_XXL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_XXL");
            case eBooster.booster_Combo_L_XXL:
                return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_L_XXL");
            default:
                Debug.LogError("===== GamePieceInstance: GetSpriteReward not found sprite " + type);
                break;
        }
        return null;
    }

    /// <summary>
    /// Complements GetSpritePurchaseBooster: this one handles only the single-size combo boosters
    /// S, M, L and XL, and everything else logs an error and returns null.
    /// </summary>
    public Sprite GetPurchaseComboFromOutOfMoves(eBooster type)
    {
        switch (type)
        {
            case eBooster.booster_Combo_S: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_S");
            case eBooster.booster_Combo_M: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_M");
            case eBooster.booster_Combo_L: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_L");
            case eBooster.booster_Combo_XL: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_ItemCombo_XL");
            default: Debug.LogError("===== GamePieceInstance: GetPurchaseComboFromOutOfMoves not found sprite " + type); break;
        }
        return null;
    }

    /// <summary>
    /// Ids 0, 1 and 2 select the X1, X2 and X3 reward icons; any other id returns null without
    /// logging.
    /// </summary>
    public Sprite GetAttemptOpenRewardSprite(int id)
    {
        switch (id)
        {
            case 0:
                {
                    // The store platform is checked in each case. On that platform the "_IR"
                    // variant is loaded from TA_UI_Icon_2; otherwise the plain icon comes from
                    // TA_UI_Icon_1.
                    if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
                    {
                        return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_RewardX1_IR");
                    }
                    return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_RewardX1");
                }
            case 1:
                {
                    if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
                    {
                        return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_RewardX2_IR");
                    }
                    return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_RewardX2");
                }
            case 2:
                {
                    if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
                    {
                        return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_2.ToString(), "TA_UI_Icon_M3_RewardX3_IR");
                    }
                    return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Icon_1.ToString(), "TA_UI_Icon_M3_RewardX3");
                }
            default: return null;
        }
    }

    /// <summary>
    /// Counter ids 0 to 6 map to the X_2 to X_8 sprites, two above the id; for example, id 3 gives
    /// X_5. Ids of 7 or more, and negative ids, stay at X_8.
    /// </summary>
    public Sprite GetSpriteCongratsCounter(int id)
    {
        switch (id)
        {
            case 0: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_2");
            case 1: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_3");
            case 2: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_4");
            case 3: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_5");
            case 4: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_6");
            case 5: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_7");
            case 6: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_8");
            default: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_X_8");
        }
    }

    /// <summary>
    /// Congrats ids 0 to 7 map to sprites _1 to _8, one above the id; out-of-range ids clamp to
    /// sprite _8.
    /// </summary>
    public Sprite GetSpriteCongrats(int id)
    {
        switch (id)
        {
            case 0: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_1");
            case 1: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_2");
            case 2: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_3");
            case 3: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_4");
            case 4: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_5");
            case 5: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_6");
            case 6: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_7");
            case 7: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_8");
            default: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_EN_8");
        }
    }

    /// <summary>
    /// Picks a random Trito congrats sprite that differs from the one returned last time, and
    /// returns the chosen id through the out parameter. For example, if the previous pick was 1,
    /// draws of 1 are rejected until 0 or 2 comes up.
    /// </summary>
    public Sprite GetSpriteCongratsM3Trito(out int id)
    {
        // The integer overload of Random.Range excludes its upper bound, so randomId is 0, 1 or 2,
        // matching the three cases below.
        int randomId = UnityEngine.Random.Range( 0, 3 );
        // Re-rolls until the value differs from the previous pick. With three possible values,
        // each draw has a one-in-three chance of repeating, so the loop ends quickly.
        while (randomId == m_PreviousCongratsM3Trito)
        {
            randomId = UnityEngine.Random.Range(0, 3);
        }

        id = randomId;
        // Stored before the switch so the next call can avoid repeating this choice; the history
        // is per instance, not static.
        m_PreviousCongratsM3Trito = randomId;

        switch (randomId)
        {
            case 0: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_Trito_EN_1");
            case 1: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_Trito_EN_2");
            case 2: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_Trito_EN_3");
            default: return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_Congrats_Trito_EN_1");
        }
    }

    /// <summary>
    /// Returns the single "Combo" label sprite, which takes no arguments.
    /// </summary>
    public Sprite GetSpriteCongratsCounterLocalizeCombo()
    {
        return ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_5.ToString(), "TA_M3_CongratsCounter_Combo_EN");
    }
    #endregion........
    #region LOAD PREFABS - COVER...
    /// <summary>
    /// Getters like this one return the serialized reference unchanged, with no null check.
    /// </summary>
    public GameObject GetCongratsCounterPrefab()
    {
        return m_CongratsCounterPrefab;
    }

    public GameObject GetCongratsPrefab()
    {
        return m_CongratsPrefab;
    }

    /// <summary>
    /// The sign of life picks the wall type: any negative value, such as -1, gives the
    /// undestroyable wall, while 0 or more gives the normal wall.
    /// </summary>
    public GameObject GetWallPrefab(int life)
    {
        if (life < 0)
        {
            return m_UndestroyableWall;
        }
        return m_Wall;
    }

    public GameObject GetCellPrefab()
    {
        return m_CellPrefab;
    }

    public GameObject GetCellEditorPrefab()
    {
        return m_CellEditorPrefab;
    }

    public GameObject GetCoverLockPrefab()
    {
        return m_CoverLockPrefab;
    }

    public GameObject GetCoverIcePrefab()
    {
        return m_CoverIcePrefab;
    }

    public GameObject GetCoverTravelerPrefab()
    {
        return m_CoverTravelerPrefab;
    }

    public GameObject GetCoverOccupantPrefab()
    {
        return m_CoverOccupantPrefab;
    }

    public GameObject GetTilePrefab()
    {
        return m_TilePrefab;
    }

    public GameObject GetCarpetPrefab()
    {
        return m_CarpetPrefab;
    }

    public GameObject GetMarkPrefab()
    {
        return m_MarkPrefab;
    }

    public GameObject GetBorderPrefab()
    {
        return m_BorderPrefab;
    }

    public GameObject GetPortalPrefab()
    {
        return m_PortalPrefab;
    }

    public GameObject GetWalkerPortalPrefab()
    {
        return m_WalkerPortalPrefab;
    }

    public GameObject GetTreasurePrefab()
    {
        return m_TreasurePrefab;
    }

    public GameObject GetEditorSpawnIconPrefab()
    {
        return m_EditorSpawnIconPrefab;
    }

    public GameObject GetEditorExitIconPrefab()
    {
        return m_EditorExitIconPrefab;
    }

    public GameObject GetEditorCantFillOnStartIconPrefab()
    {
        return m_EditorCantFillOnStartIconPrefab;
    }

    public GameObject GetEditorPortalIconPrefab()
    {
        return m_EditorPortalIconPrefab;
    }

    public GameObject GetPathPrefab()
    {
        return m_PathPrefab;
    }

    public GameObject GetLightningPrefab()
    {
        return m_LightningPrefab;
    }

    public GameObject GetWaveItemsExplosionPrefab()
    {
        return m_WaveItemsExplosionPrefab;
    }

    public GameObject GetWaveItemsForceEffectPrefab()
    {
        return m_WaveItemsForceEffectPrefab;
    }

    public GameObject GetWaveBlockBigWithChildExplosionPrefab()
    {
        return m_WaveBlockBigWithChildExplosionPrefab;
    }

    /// <summary>
    /// Only ITEM_COMBO_M and ITEM_COMBO_XL have a line-destroy prefab; other combo sizes and all
    /// other types return null without logging.
    /// </summary>
    public GameObject GetComboItemLineDestroy(ItemType type)
    {
        switch (type)
        {
            case ItemType.ITEM_COMBO_M: return m_ComboItemLineDestroyPrefab[0];
            case ItemType.ITEM_COMBO_XL: return m_ComboItemLineDestroyPrefab[1];
            default: return null;
        }
    }

    public GameObject GetEffectsBlockOccupantMovePrefab()
    {
        return m_EffectsBlockOccupantMovePrefab;
    }

    public GameObject GetEffectsCreateComboItemPrefab()
    {
        return m_EffectsCreateComboItemPrefab;
    }

    public GameObject GetEffectsDestroyItem()
    {
        return m_EffectsDestroyItemPrefab;
    }

    public GameObject GetEffectsDestroyItemByComboItem()
    {
        return m_EffectsDestroyItemByComboItemPrefab;
    }

    public GameObject GetEffectsDestroyItemByChargedItem()
    {
        return m_EffectsDestroyItemByChargedItemPrefab;
    }

    /// <summary>
    /// Looks up a destroy effect in the flat m_EffectsDestroyBlockPrefab table by block type and
    /// the block's life value. Each type owns fixed indices. Any combination without a case, such
    /// as BLOCK life 3 or any type not listed, breaks out and returns null without logging.
    /// </summary>
    public GameObject GetEffectsDestroyBlockPrefab(BlockType blockType, int life)
    {
        switch (blockType)
        {
            case BlockType.BLOCK_UNMOVABLE:
            case BlockType.BLOCK_UNMOVABLE_HOLE:
                {
                    // Unmovable and hole blocks share entries 0 to 2 for lives 0 to 2, and life 3
                    // jumps to entry 16.
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[0];
                        case 1: return m_EffectsDestroyBlockPrefab[1];
                        case 2: return m_EffectsDestroyBlockPrefab[2];
                        case 3: return m_EffectsDestroyBlockPrefab[16];
                    }
                    // Each inner switch is followed by a break, so an unmatched life leaves the
                    // outer switch and reaches the null return at the end.
                    break;
                }
            // Plain ground blocks use entries 3, 4 and 5 for lives 0, 1 and 2.
            case BlockType.BLOCK:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[3];
                        case 1: return m_EffectsDestroyBlockPrefab[4];
                        case 2: return m_EffectsDestroyBlockPrefab[5];

                    }
                    break;
                }
            // Hard and hard-movable blocks have two stages each: entries 6 and 7, then 8 and 9.
            case BlockType.BLOCK_HARD:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[6];
                        case 1: return m_EffectsDestroyBlockPrefab[7];
                    }
                    break;
                }
            case BlockType.BLOCK_HARD_MOVABLE:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[8];
                        case 1: return m_EffectsDestroyBlockPrefab[9];

                    }
                    break;
                }
            // Cage, occupant and four-lock blocks have effects only for life 0, at entries 10, 14
            // and 15; tile containers use 11 to 13 for lives 0 to 2.
            case BlockType.BLOCK_CAGE:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[10];
                    }
                    break;
                }
            case BlockType.BLOCK_TILE_CONTAINER:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[11];
                        case 1: return m_EffectsDestroyBlockPrefab[12];
                        case 2: return m_EffectsDestroyBlockPrefab[13];
                    }
                    break;
                }
            case BlockType.BLOCK_OCCUPANT:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[14];
                    }
                    break;
                }
            case BlockType.BLOCK_BIG_FOUR_LOCK:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[15];
                    }
                    break;
                }
            // The six colour blocks take consecutive groups of three starting at 17, so the index
            // is 17 + 3 × (colour − 1) + life; for example, COLOR_4 with life 1 gives 17 + 9 + 1 =
            // 27.
            case BlockType.BLOCK_UNMOVABLE_COLOR_1:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[17];
                        case 1: return m_EffectsDestroyBlockPrefab[18];
                        case 2: return m_EffectsDestroyBlockPrefab[19];
                    }
                    break;
                }
            case BlockType.BLOCK_UNMOVABLE_COLOR_2:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[20];
                        case 1: return m_EffectsDestroyBlockPrefab[21];
                        case 2: return m_EffectsDestroyBlockPrefab[22];
                    }
                    break;
                }
            case BlockType.BLOCK_UNMOVABLE_COLOR_3:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[23];
                        case 1: return m_EffectsDestroyBlockPrefab[24];
                        case 2: return m_EffectsDestroyBlockPrefab[25];
                    }
                    break;
                }
            case BlockType.BLOCK_UNMOVABLE_COLOR_4:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[26];
                        case 1: return m_EffectsDestroyBlockPrefab[27];
                        case 2: return m_EffectsDestroyBlockPrefab[28];
                    }
                    break;
                }
            case BlockType.BLOCK_UNMOVABLE_COLOR_5:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[29];
                        case 1: return m_EffectsDestroyBlockPrefab[30];
                        case 2: return m_EffectsDestroyBlockPrefab[31];
                    }
                    break;
                }
            case BlockType.BLOCK_UNMOVABLE_COLOR_6:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[32];
                        case 1: return m_EffectsDestroyBlockPrefab[33];
                        case 2: return m_EffectsDestroyBlockPrefab[34];
                    }
                    break;
                }
            // All four rotation directions share entries 35 to 37 for lives 0 to 2.
            case BlockType.BLOCK_UNMOVABLE_ROTATION_UP:
            case BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT:
            case BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN:
            case BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[35];
                        case 1: return m_EffectsDestroyBlockPrefab[36];
                        case 2: return m_EffectsDestroyBlockPrefab[37];
                    }
                    break;
                }
            // Only life 0 has an effect here, at entry 34.
            case BlockType.BLOCK_BIG_GENERATE_MARK:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[34];
                    }
                    break;
                }
            // Group blocks use the last entry, 38, for life 0 only.
            case BlockType.BLOCK_GROUP:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyBlockPrefab[38];
                    }
                    break;
                }
        }
        // Reached for unlisted block types and for unlisted lives; callers get null with no log.
        return null;
    }

    /// <summary>
    /// Chooses the destroy effect for one child of a big four-lock block. The child index 0 to 3
    /// and the block's life 0 or 1 select entry 2 × index + life in
    /// m_EffectsDestroyBigBlockFourLockChildPrefab. For example, life 1 and index 2 give entry 5.
    /// Any other block type, life or index returns null.
    /// </summary>
    public GameObject GetEffectsDestroyBlockBigChildPrefab(BlockType blockType, int lifeGameBoardPiece, int index)
    {
        switch (blockType)
        {
            case BlockType.BLOCK_BIG_FOUR_LOCK:
                {
                    // Life 0 reads the even entries 0, 2, 4 and 6, and life 1 reads the odd
                    // entries 1, 3, 5 and 7.
                    switch (lifeGameBoardPiece)
                    {
                        case 0:
                            {
                                switch (index)
                                {
                                    case 0: return m_EffectsDestroyBigBlockFourLockChildPrefab[0];
                                    case 1: return m_EffectsDestroyBigBlockFourLockChildPrefab[2];
                                    case 2: return m_EffectsDestroyBigBlockFourLockChildPrefab[4];
                                    case 3: return m_EffectsDestroyBigBlockFourLockChildPrefab[6];
                                }
                                break;
                            }
                        case 1:
                            {
                                switch (index)
                                {
                                    case 0: return m_EffectsDestroyBigBlockFourLockChildPrefab[1];
                                    case 1: return m_EffectsDestroyBigBlockFourLockChildPrefab[3];
                                    case 2: return m_EffectsDestroyBigBlockFourLockChildPrefab[5];
                                    case 3: return m_EffectsDestroyBigBlockFourLockChildPrefab[7];
                                }
                                break;
                            }
                    }
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// Cover destroy effects use three entries per type: ice 0 to 2, lock 3 to 5 and traveler 6 to
    /// 8, that is 3 × type position + life. For example, a lock cover with life 2 gives entry 5.
    /// Lives outside 0 to 2, and unlisted cover types, return null.
    /// </summary>
    public GameObject GetEffectsDestroyCoverPrefab(CoverType type, int life)
    {
        switch (type)
        {
            case CoverType.COVER_ICE:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyCoverPrefab[0];
                        case 1: return m_EffectsDestroyCoverPrefab[1];
                        case 2: return m_EffectsDestroyCoverPrefab[2];
                    }
                    break;
                }
            case CoverType.COVER_LOCK:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyCoverPrefab[3];
                        case 1: return m_EffectsDestroyCoverPrefab[4];
                        case 2: return m_EffectsDestroyCoverPrefab[5];
                    }
                    break;
                }
            case CoverType.COVER_TRAVELER:
                {
                    switch (life)
                    {
                        case 0: return m_EffectsDestroyCoverPrefab[6];
                        case 1: return m_EffectsDestroyCoverPrefab[7];
                        case 2: return m_EffectsDestroyCoverPrefab[8];
                    }
                    break;
                }
            // Occupant covers use entry 9 for each of lives 0, 1 and 2; any other life still
            // returns null.
            case CoverType.COVER_OCCUPANT:
                {
                    switch (life)
                    {
                        case 0: 
                        case 1: 
                        case 2: return m_EffectsDestroyCoverPrefab[9];
                    }
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// Life 0, 1 or 2 selects the matching trash effect entry; other lives return null.
    /// </summary>
    public GameObject GetEffectsDestroyTrashItemPrefab(int life)
    {
        switch (life)
        {
            case 0:
                return m_EffectsDestroyTrashItemPrefab[0];
            case 1:
                return m_EffectsDestroyTrashItemPrefab[1];
            case 2:
                return m_EffectsDestroyTrashItemPrefab[2];
            default:
                return null;
        }
    }
    /// <summary>
    /// Only the four sized combos have entries here; the charged combo uses
    /// GetEffectsDestroyComboItemChargedPrefab instead, and other types return null.
    /// </summary>
    public GameObject GetEffectsDestroyComboItemPrefab(ItemType type)
    {
        switch (type)
        {
            case ItemType.ITEM_COMBO_S:
                return m_EffectsDestroyComboItem[0];
            case ItemType.ITEM_COMBO_M:
                return m_EffectsDestroyComboItem[1];
            case ItemType.ITEM_COMBO_L:
                return m_EffectsDestroyComboItem[2];
            case ItemType.ITEM_COMBO_XL:
                return m_EffectsDestroyComboItem[3];
            default:
                return null;
        }
    }

    /// <summary>
    /// Tiles have two destroy stages, for life 0 and life 1; other values return null.
    /// </summary>
    public GameObject GetEffectsDestroyTilePrefab(int life)
    {
        switch (life)
        {
            case 0: return m_EffectsDestroyTilePrefab[0];
            case 1: return m_EffectsDestroyTilePrefab[1];
            default: return null;
        }
    }

    /// <summary>
    /// The life argument is not read: TILE_OCCUPANT_COVER always gives entry 0, and any other tile
    /// type gives null.
    /// </summary>
    public GameObject GetEffectsDestroyTileBlockPrefab(TileType type, int life)
    {
        switch (type)
        {
            case TileType.TILE_OCCUPANT_COVER: return m_EffectsDestroyTileBlockPrefab[0];
        }

        return null;
    }

    public GameObject GetEffectsDestroyWallPrefab()
    {
        return m_EffectsDestroyWallPrefab;
    }

    public GameObject GetEffectsDestroyBoosterHummerPrefab()
    {
        return m_EffectsDestroyBoosterHummerPrefab;
    }

    public GameObject GetEffectsDestroyComboItemChargedPrefab()
    {
        return m_EffectsDestroyComboItemChargedPrefab;
    }

    public GameObject GetEffectsLightningAimPrefab()
    {
        return m_EffectsLightningAimPrefab;
    }

    public GameObject GetTrailSwapItemPrefab()
    {
        return m_TrailSwapItemPrefab;
    }

    public GameObject GetTrailGenerateComboItemFromMovesPrefab()
    {
        return m_TrailGenerateComboItemFromMovesPrefab;
    }

    public GameObject GetTrailEffectsHintWalkerPathPrefab()
    {
        return m_TrailEffectsHintWalkerPathPrefab;
    }
    public GameObject GetTrailEffectsSwapItemPrefab()
    {
        return m_TrailEffectsSwapItemPrefab;
    }

    /// <summary>
    /// Returns the serialized field named m_FlyingPieceToVictoryConditionUIPrefab.
    /// </summary>
    public GameObject GetFlyingPieceVictoryConditionInfoPrefab()
    {
        return m_FlyingPieceToVictoryConditionUIPrefab;
    }

    public GameObject GetFlyingPieceToChargedBoosterPrefab()
    {
        return m_FlyingPieceToChargedBoosterPrefab;
    }

    public GameObject GetFlyingGenerateComboItemChargedPrefab()
    {
        return m_FlyingGenerateComboItemChargedPrefab;
    }

    public GameObject GetFlyingPieceToRewardProgressPrefab()
    {
        return m_FlyingPieceToRewardProgressPrefab;
    }

    public GameObject GetFlyingPieceAttemptOpenRewardPrefab()
    {
        return m_FlyingPieceAttemptOpenRewardPrefab;
    }

    public GameObject GetFlyingPieceItemCreateComboItemPrefab()
    {
        return m_FlyingPieceItemToCreateComboItemPrefab;
    }

    public GameObject GetFlyingPieceExtraMoveToUIPrefab()
    {
        return m_FlyingPieceExtraMoveToUIPrefab;
    }

    public GameObject GetFlyingPieceGenerateGrowItemPrefab()
    {
        return m_FlyingGenerateGrowItemPrefab;
    }

    public GameObject GetFlyingPieceItemExplosionPiecePrefab()
    {
        return m_FlyingPieceItemExplosionPiecePrefab;
    }

    public GameObject GetFlyingPieceGenerateMarkPrefab()
    {
        return m_FlyingGenerateMarkPrefab;
    }

    public GameObject GetFlyingPieceBlockUnmovableRotationPrefab()
    {
        return m_FlyingPieceBlockUnmovableRotationPrefab;
    }

    public GameObject GetFlyingPieceToShrimpCongratsUIPrefab()
    {
        return m_FlyingPieceToShrimpCongratsPrefab;
    }

    public GameObject GetFlyingPieceToBlockBigBossUIPrefab()
    {
        return m_FlyingPieceToBlockBigBossUIPrefab;
    }

    public GameObject GetFlyingPieceGenerateTrashItemPrefab()
    {
        return m_FlyingPieceGenerateTrashItemPrefab;
    }

    /// <summary>
    /// The booster prefabs below, the hammer and the two change-item halves, are plain references;
    /// instantiating and animating them is left to the caller.
    /// </summary>
    public GameObject GetBoosterHammerPrefab()
    {
        return m_BoosterHammerPrefab;
    }

    public GameObject GetBoosterChangeItem_1()
    {
        return m_BoosterChangeItemPrefab_1;
    }

    public GameObject GetBoosterChangeItem_2()
    {
        return m_BoosterChangeItemPrefab_2;
    }

    public GameObject GetTrailEffectsItemGoldToUI()
    {
        return m_TrailEffectsItemGoldToUIPrefab;
    }

    public GameObject GetTrailEffectsItemToUI()
    {
        return m_TrailEffectsItemToUIPrefab;
    }

    public GameObject GetTrailEffectsComboItemLine()
    {
        return m_TrailEffectsComboItemLinePrefab;
    }

    public GameObject GetTrailEffectsComboItemTripleLine()
    {
        return m_TrailEffectsComboItemTripleLinePrefab;
    }

    public GameObject GetTrailEffectsToChargedBooster()
    {
        return m_TrailEffectsToChargedBoosterPrefab;
    }

    public GameObject GetTrailEffectsGenerateComboItemFromMoves()
    {
        return m_TrailEffectsGenerateComboItemFromMovesPrefab;
    }

    public GameObject GetTrailEffectsBoosterChangeItem()
    {
        return m_TrailEffectsBoosterChangeItemPrefab;
    }

    public GameObject GetTrailEffectsAttemptOpenReward()
    {
        return m_TrailEffectsAttemptOpenRewardPrefab;
    }

    public GameObject GetTrailEffectsGenerateGrowItemTrailPrefab()
    {
        return m_TrailEffectsGenerateGrowItemPrefab;
    }

    public GameObject GetTrailEffectsGenerateTrashItemTrailPrefab()
    {
        return m_TrailEffectsGenerateTrashItemPrefab;
    }

    public GameObject GetTrailEffectsGenerateMarkTrailPrefab()
    {
        return m_TrailEffectsGenerateMarkPrefab;
    }

    public GameObject GetEffectsChargeChargedBooster()
    {
        return m_EffectsChargeChargedBoosterPrefab;
    }

    public GameObject GetTrailEffectsItemExplosionPiecePrefab()
    {
        return m_TrailEffectsItemExplosionPiecePrefab;
    }

    public GameObject GetFlyingPieceGenerateComboItemFromMovesPrefab()
    {
        return m_FlyingPieceGenerateComboItemFromMovesPrefab;
    }

    public GameObject GetPathTargetShinePrefab()
    {
        return m_PathTargetShinePrefab;
    }

    /// <summary>
    /// Builds the hint curve once and caches it in HintAnimationCurve. Because the same object is
    /// returned on every call, a caller that edits its keys changes it for every later user.
    /// </summary>
    public AnimationCurve GetHintAnimationCurve()
    {
        if (HintAnimationCurve == null)
        {
            HintAnimationCurve = new AnimationCurve();

            // The keys rise from 0 to 1 by time 0.2, dip to 0.7 at 0.35, return to 1 at 0.5, fall
            // to 0 at 1 and stay at 0 until 1.3, which leaves a rest after each pulse.
            HintAnimationCurve.AddKey(0, 0);
            HintAnimationCurve.AddKey(0.2f, 1);
            HintAnimationCurve.AddKey(0.35f, 0.7f);
            HintAnimationCurve.AddKey(0.5f, 1);
            HintAnimationCurve.AddKey(1f, 0);
            HintAnimationCurve.AddKey(1.3f, 0);

            // Called only after every key is added, so it acts on the finished key set.
            HintAnimationCurve.SetCurveLinear();
        }
        
        return HintAnimationCurve;
    }

    /// <summary>
    /// Simpler cached curve for the "can't move" hint: a single rise from 0 to 1 at time 0.5 and
    /// back to 0 at time 1. It is built and shared like GetHintAnimationCurve.
    /// </summary>
    public AnimationCurve GetHintCantMoveAnimationCurve()
    {
        if (HintCantMoveAnimationCurve == null)
        {
            HintCantMoveAnimationCurve = new AnimationCurve();

            HintCantMoveAnimationCurve.AddKey(0, 0);
            HintCantMoveAnimationCurve.AddKey(0.5f, 1);
            HintCantMoveAnimationCurve.AddKey(1f, 0);

            HintCantMoveAnimationCurve.SetCurveLinear();
        }

        return HintCantMoveAnimationCurve;
    }

    public GameObject GetEffectsVictoryConditionTilePrefab()
    {
        return m_EffectsVictoryConditionTilePrefab;
    }

    public GameObject GetEffectsVictoryConditionItemGoldPrefab()
    {
        return m_EffectsVictoryConditionItemGoldPrefab;
    }

    public GameObject GetEffectsVictoryConditionIngredientPrefab()
    {
        return m_EffectsVictoryConditionIngredientPrefab;
    }

    /// <summary>
    /// Returns the animator state name used when an item falls. Plain colour items and the other
    /// piece families use different clip names. Types not listed, such as ITEM_GOLD, ITEM_RANDOM,
    /// the path items and ITEM_NONE, log an error and return the string "None".
    /// </summary>
    public string GetItemFallAnimation(ItemType type)
    {
        switch (type)
        {
            // The six plain colour items share the item-specific fall clip.
            case ItemType.ITEM_1:
            case ItemType.ITEM_2:
            case ItemType.ITEM_3:
            case ItemType.ITEM_4:
            case ItemType.ITEM_5:
            case ItemType.ITEM_6:
                {
                    return "ItemFallAnimation";
                }
            // Combo, charged, extra-move, trash, ingredient and explosion pieces all share the
            // generic piece fall clip.
            case ItemType.ITEM_COMBO_CHARGED:
            case ItemType.ITEM_COMBO_S:
            case ItemType.ITEM_COMBO_M:
            case ItemType.ITEM_COMBO_L:
            case ItemType.ITEM_COMBO_XL:
            case ItemType.ITEM_EXTRA_MOVE_1:
            case ItemType.ITEM_EXTRA_MOVE_2:
            case ItemType.ITEM_EXTRA_MOVE_3:
            case ItemType.ITEM_EXTRA_MOVE_4:
            case ItemType.ITEM_EXTRA_MOVE_5:
            case ItemType.ITEM_TRASH_1:
            case ItemType.ITEM_TRASH_2:
            case ItemType.ITEM_TRASH_3:
            case ItemType.ITEM_INGREDIENT_3:
            case ItemType.ITEM_INGREDIENT_2:
            case ItemType.ITEM_INGREDIENT_1:
            case ItemType.ITEM_EXPLOSION_1:
            case ItemType.ITEM_EXPLOSION_2:
            case ItemType.ITEM_EXPLOSION_3:
            case ItemType.ITEM_EXPLOSION_4:
            case ItemType.ITEM_EXPLOSION_5:
            case ItemType.ITEM_EXPLOSION_6:
                {
                    return "GamePieceFallAnimation";
                }
        }

        // Returning "None" instead of null lets callers pass the result straight on as a state
        // name; playing it only works if an animator has a state of that name.
        Debug.LogError("==== GamePieceInstance not found fall animation for type " + type.ToString());
        return "None";
    }

    /// <summary>
    /// Picks the clip that reverts a rejected swap. Item type chooses the family (plain colour item
    /// or other piece), and the direction chooses among four named clips. For example, ITEM_2 with
    /// Direction.Up gives "ItemSwapRevertUpAnimation".
    /// </summary>
    public string GetItemRessetSwapAnimation(ItemType type, Direction direction)
    {
        switch (type)
        {
            case ItemType.ITEM_1:
            case ItemType.ITEM_2:
            case ItemType.ITEM_3:
            case ItemType.ITEM_4:
            case ItemType.ITEM_5:
            case ItemType.ITEM_6:
                {
                    // Direction is compared with chained ifs; any value other than Left, Right,
                    // Down or Up falls past them to the error below.
                    if (direction == Direction.Left)
                    {
                        return "ItemSwapRevertLeftAnimation";
                    }
                    else if (direction == Direction.Right)
                    {
                        return "ItemSwapRevertRightAnimation";
                    }
                    else if (direction == Direction.Down)
                    {
                        return "ItemSwapRevertDownAnimation";
                    }
                    else if (direction == Direction.Up)
                    {
                        return "ItemSwapRevertUpAnimation";
                    }

                    // Unmatched direction for a plain item: logs and returns "None".
                    Debug.LogError("==== GamePieceInstance not found fall animation for type " + type.ToString());
                    return "None";
                }
            case ItemType.ITEM_COMBO_CHARGED:
            case ItemType.ITEM_COMBO_S:
            case ItemType.ITEM_COMBO_M:
            case ItemType.ITEM_COMBO_L:
            case ItemType.ITEM_COMBO_XL:
            case ItemType.ITEM_EXTRA_MOVE_1:
            case ItemType.ITEM_EXTRA_MOVE_2:
            case ItemType.ITEM_EXTRA_MOVE_3:
            case ItemType.ITEM_EXTRA_MOVE_4:
            case ItemType.ITEM_EXTRA_MOVE_5:
            case ItemType.ITEM_TRASH_1:
            case ItemType.ITEM_TRASH_2:
            case ItemType.ITEM_TRASH_3:
            case ItemType.ITEM_INGREDIENT_3:
            case ItemType.ITEM_INGREDIENT_2:
            case ItemType.ITEM_INGREDIENT_1:
            case ItemType.ITEM_EXPLOSION_1:
            case ItemType.ITEM_EXPLOSION_2:
            case ItemType.ITEM_EXPLOSION_3:
            case ItemType.ITEM_EXPLOSION_4:
            case ItemType.ITEM_EXPLOSION_5:
            case ItemType.ITEM_EXPLOSION_6:
                {
                    // Same direction mapping as for plain items, but with the GamePiece-prefixed
                    // clip names used by special pieces.
                    if (direction == Direction.Left)
                    {
                        return "GamePieceSwapRevertLeftAnimation";
                    }
                    else if (direction == Direction.Right)
                    {
                        return "GamePieceSwapRevertRightAnimation";
                    }
                    else if (direction == Direction.Down)
                    {
                        return "GamePieceSwapRevertDownAnimation";
                    }
                    else if (direction == Direction.Up)
                    {
                        return "GamePieceSwapRevertUpAnimation";
                    }

                    Debug.LogError("==== GamePieceInstance not found fall animation for type " + type.ToString());
                    return "None";
                }
        }

        // Reached only for item types outside both groups, such as ITEM_GOLD or ITEM_NONE,
        // whatever the direction.
        Debug.LogError("==== GamePieceInstance not found fall animation for type " + type.ToString());
        return "None";
    }

    #endregion

    #endregion........
}
