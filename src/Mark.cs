/*
 * A board piece whose sprite tracks its remaining life and whose destruction reports a victory
 * mark to Match3Manager before the base teardown runs.
 */
using UnityEngine;

public class Mark : GameBoardPiece
{
    [SerializeField]
    private Sprite m_SpriteLife_1;

    private bool m_NeedUpdateScale;

    public sealed override void Init(int life = 1, Transform parent = null)
    {
        base.Init(life, parent);

        m_Transform.localScale = Vector3.one;
    }

    protected override void OnDestroyingGamePiece()
    {
        Match3Manager.Instance.AddVictoryMark(true, m_Transform, true);

        base.OnDestroyingGamePiece();
    }

    protected override void OnLifeChanged()
    {
        // Only lives 0 and 1 have art: 0 hides the sprite, 1 shows m_SpriteLife_1, and anything
        // higher logs an error and keeps the current sprite.
        switch (LifeGameBoardPiece)
        {
            case 0:
                m_SpriteRenderer.sprite = null;
                break;
            case 1:
                m_SpriteRenderer.sprite = m_SpriteLife_1;
                break;
            default:
                Debug.LogError("==== Mark: to much life, need more sprites ====");
                break;
        }
    }

    protected override void OnLifeDowngrade()
    {
        WrapperMatch3Sound.Instance.PlaySound_DestroyMark();
    }
}
