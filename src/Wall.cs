/*
 * A wall piece with up to three lives, placed at a given position and rotation inside its cell. It
 * is drawn through a sprite deformer or a plain sprite renderer, with the deformer taking
 * precedence. Losing life plays a sound and spawns a pooled effect aligned with the wall. A
 * blocked move plays a sound and a direction-specific animator trigger.
 */
using DG.Tweening;
using UnityEngine;

public class Wall : GameBoardPiece
{
    [SerializeField]
    protected Sprite m_SpriteLife_1;
    [SerializeField]
    private Sprite m_SpriteLife_2;
    [SerializeField]
    private Sprite m_SpriteLife_3;

    private readonly float KOEF_Z_OFFSET = 1000f;

    public void Init(Vector3 position, float rotation, int life, Transform parent)
    {
        base.Init(life, parent);

        // The initial z comes from the sorting layer of whichever renderer is present. If neither
        // exists, the position is left as the base set it.
        if(m_SpriteDeformerAnimation != null)
        {
            m_Transform.localPosition = new Vector3(position.x, position.y, Match3Manager.GetZPositionByLayer(m_SpriteDeformerAnimation.gameObject.GetComponent<MeshRenderer>().sortingLayerName));
        }
        else if(m_SpriteRenderer != null)
        {
            m_Transform.localPosition = new Vector3(position.x, position.y, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
        }

        m_Transform.localRotation = Quaternion.Euler(0f, 0f, rotation);

        // Runs last and replaces z with the cell-based depth when the parent is a GameBoardCell,
        // so the layer z survives only for other parents.
        SetZPositionForWall();
    }

    private void SetZPositionForWall()
    {
        GameBoardCell cell = m_Transform.parent.gameObject.GetComponent<GameBoardCell>();
        if (cell != null)
        {
            // Keeps x and y. z is -(Column * MAX_ROW + Row) / 1000 in float, so column 0, row 3
            // gives -0.003.
            m_Transform.localPosition = new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, -(cell.Column * GameBoard.MAX_ROW + cell.Row) / KOEF_Z_OFFSET);
        }
    }

    protected override void OnLifeChanged()
    {
        switch (LifeGameBoardPiece)
        {
            //если на старте уровня было ноль, то трубы даже не создаются
            case 0:
                break;
            case 1:
                if (m_SpriteDeformerAnimation != null)
                {
                    m_SpriteDeformerAnimation.sprite = m_SpriteLife_1;
                }
                else if (m_SpriteRenderer != null)
                {
                    m_SpriteRenderer.sprite = m_SpriteLife_1;
                }
                break;
            // Missing two- or three-life sprites fall back to the one-life sprite.
            case 2:
                if (m_SpriteDeformerAnimation != null)
                {
                    m_SpriteDeformerAnimation.sprite = m_SpriteLife_2 ?? m_SpriteLife_1;
                }
                else if (m_SpriteRenderer != null)
                {
                    m_SpriteRenderer.sprite = m_SpriteLife_2 ?? m_SpriteLife_1;
                }
                break;
            case 3:
                if (m_SpriteDeformerAnimation != null)
                {
                    m_SpriteDeformerAnimation.sprite = m_SpriteLife_3 ?? m_SpriteLife_1;
                }
                else if (m_SpriteRenderer != null)
                {
                    m_SpriteRenderer.sprite = m_SpriteLife_3 ?? m_SpriteLife_1;
                }
                break;
            default:
                Debug.LogError("==== Wall: to much life, need more sprites ====");
                break;
        }
    }

    protected sealed override void OnLifeDowngrade()
    {
        WrapperMatch3Sound.Instance.PlaySound_DestroyWall();

        GameObject obj = SimplePool.Spawn(
            Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyWallPrefab(),
            Vector3.zero,
            Quaternion.identity,
            Match3Manager.Instance.GamePoolTransform
        );

        if (obj != null)
        {
            Effects effects = obj.GetComponent<Effects>();

            effects.Init(transform.parent.transform);

            // The effect is parented to the cell, then moved to the wall's local x,y (keeping its
            // own z) and given the wall's rotation, so it appears where the wall sits.
            effects.SetLocalPosition(new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, effects.transform.localPosition.z));
            effects.SetLocalRotation(m_Transform.localEulerAngles);
        }
    }

    public void ShowHintWallCantMoveToDirection(Direction direction)
    {
        PlaySoundCantMoveToDirection();

        // Down and right share one trigger; up and left share the other.
        if (direction == Direction.Down || direction == Direction.Right)
        {
            m_Animator.SetTrigger("MoveToDirectionDowndOrRight");
        }
        else
        {
            m_Animator.SetTrigger("MoveToDirectionUpOrLeft");
        }
    }

    /// <summary>
    /// Virtual so subclasses can change the sound, as UndestroyableWall does.
    /// </summary>
    protected virtual void PlaySoundCantMoveToDirection()
    {
        WrapperMatch3Sound.Instance.PlaySound_Wall();
    }
}
