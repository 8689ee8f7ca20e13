/*
 * A board tile with one or two lives. Init passes life and parent to the base piece, sets the
 * tile's depth from its cell, and can fade and slide the tile in from a direction. Each lost life
 * plays a sound and spawns a pooled effect on the cell. Destruction kills running tweens before
 * despawning, and the victory hint adds a shine and an effect attached to the tile.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class Tile : GameBoardPiece
{
    private const float TIME_VICTORY_HINT_TILE = 4f;
    public const float TIME_DELAY_VICTORY_HINT_TILE = 0.13986014f;

    [SerializeField]
    private Sprite m_SpriteLife_1;
    [SerializeField]
    private Sprite m_SpriteLife_2;

    /// <summary>
    /// Appear-animation tweens, kept so they can be killed when the tile is despawned.
    /// </summary>
    private DG.Tweening.Tweener[] m_DoTweener;

    private readonly float KOEF_Z_OFFSET = 1000f;

    private readonly float TIME_SHOW_APPEAR_ANIMATION_ALPHA = 0.6f;
    private readonly float TIME_SHOW_APPEAR_ANIMATION_MOVE = 0.4f;

    public void Init(int life, Transform parent, bool playAppearAnimation, Direction direction)
    {
        base.Init(life, parent);

        // Must run before the appear animation, because that animation takes the resulting
        // position (cell centre with depth) as its end point.
        SetZPositionForTile();

        if (playAppearAnimation)
        {
            ShowAppearAnimation(direction);
        }
    }

    private void ShowAppearAnimation(Direction direction)
    {
        Color color = m_SpriteRenderer.color;
        color.a = 0;
        m_SpriteRenderer.color = color;

        Vector3 currentPosition = m_Transform.localPosition;
        // The tile starts one cell away, then the move tween brings it back. For example,
        // direction (1, 0) puts it at x = -CELL_SIZE, y = 0, with the same z.
        m_Transform.localPosition = new Vector3(-direction.x * GameBoardCell.CELL_SIZE, direction.y * GameBoardCell.CELL_SIZE, m_Transform.localPosition.z);

        m_DoTweener = new DG.Tweening.Tweener[2];
        m_DoTweener[0] = m_SpriteRenderer.DOFade(1f, TIME_SHOW_APPEAR_ANIMATION_ALPHA);
        m_DoTweener[1] = m_Transform.DOLocalMove(currentPosition, TIME_SHOW_APPEAR_ANIMATION_MOVE); 
    }

    protected override void OnLifeChanged()
    {
        switch (LifeGameBoardPiece)
        {
            //если на старте было ноль, то фишка даже не создается
            case 0:
            // Zero also uses the one-life sprite, and a missing two-life sprite falls back to it.
            case 1:
                m_SpriteRenderer.sprite = m_SpriteLife_1;
                break;
            case 2:
                m_SpriteRenderer.sprite = m_SpriteLife_2 ?? m_SpriteLife_1;
                break;
            default:
                Debug.LogError("==== Tile: to much life, need more sprites ====");
                break;
        }
    }

    private void SetZPositionForTile()
    {
        GameBoardCell cell = m_Transform.parent.gameObject.GetComponent<GameBoardCell>();
        if (cell != null)
        {
            // The int sum is divided by a float, so column 0, row 3 gives z = -0.003. Each column
            // step shifts z by MAX_ROW rows, so every cell gets its own depth while Row stays
            // below MAX_ROW.
            m_Transform.localPosition = new Vector3(0f, 0f, -(cell.Column * GameBoard.MAX_ROW + cell.Row) / KOEF_Z_OFFSET);
        }
    }

    protected sealed override void OnLifeDowngrade()
    {
        WrapperMatch3Sound.Instance.PlaySound_DestroyTile(LifeGameBoardPiece);

        // The effect prefab is chosen by the current life value, then parented to the tile's cell
        // through Init.
        GameObject obj = SimplePool.Spawn(
            Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyTilePrefab(LifeGameBoardPiece), 
            Vector3.zero,
            Quaternion.identity, 
            Match3Manager.Instance.GamePoolTransform);

        if (obj != null)
        {
            Effects effects = obj.GetComponent<Effects>();

            effects.Init(transform.parent.transform);
        }
    }

    protected sealed override void OnDestroyingGamePiece()
    {
        // Tweens are killed without completing, so they stop driving this object once it is back
        // in the pool.
        KillHintTween();
        SimplePool.Despawn(gameObject);
    }

    private void KillHintTween()
    {
        if (m_DoTweener != null)
        {
            for (int i = 0; i < m_DoTweener.Length; i++)
            {
                if (m_DoTweener[i] != null)
                {
                    m_DoTweener[i].Kill(false);
                    m_DoTweener[i] = null;
                }
            }
        }
        // Nulling the array turns repeat calls into no-ops.
        m_DoTweener = null;
    }

    protected sealed override void ShowVictoryConditionHint()
    {
        if (GamePieceShinyReflect != null)
        {
            GamePieceShinyReflect.StartShinyReflectSprite(TIME_VICTORY_HINT_TILE, 0f);
        }

        GameObject effectsObject = SimplePool.Spawn(
            Match3Manager.Instance.GamePieceInstance.GetEffectsVictoryConditionTilePrefab(), 
            Vector3.zero, 
            Quaternion.identity, 
            Match3Manager.Instance.GamePoolTransform);

        if (effectsObject != null)
        {
            // The effect is stored in the base-class field and attached to the tile's own
            // transform rather than to the cell.
            m_VictoryHintEffects = effectsObject.GetComponent<Effects>();

            m_VictoryHintEffects.Init(m_Transform, true, m_VictoryHintEffects);
        }
    }
}
