/*
 * A tile block variant whose appearance plays a creation sound and fades and scales the sprite in
 * from nothing over 0.6 seconds. On destruction it kills those tweens before returning the object
 * to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class TileBlockOccupantCover : TileBlock
{
    private DG.Tweening.Tweener[] m_DoTweener;

    private readonly float TIME_SHOW_APPEAR_ANIMATION_ALPHA = 0.6f;
    private readonly float TIME_SHOW_APPEAR_ANIMATION_SCALE_TIME = 0.6f;

    public sealed override void ShowAppearAnimation()
    {
        WrapperMatch3Sound.Instance.PlaySound_CreateTileBlockCover();

        Color color = m_SpriteRenderer.color;
        color.a = 0;
        m_SpriteRenderer.color = color;

        // Scale starts at zero so DOScale grows it to full size alongside the fade.
        m_Transform.localScale = Vector3.zero;

        m_DoTweener = new DG.Tweening.Tweener[2];
        m_DoTweener[0] = m_SpriteRenderer.DOFade(1f, TIME_SHOW_APPEAR_ANIMATION_ALPHA);
        m_DoTweener[1] = m_Transform.DOScale(Vector3.one, TIME_SHOW_APPEAR_ANIMATION_SCALE_TIME);
    }

    protected sealed override void OnDestroyingGamePiece()
    {
        KillHintTween();
        SimplePool.Despawn(gameObject);
    }

    private void KillHintTween()
    {
        if(m_DoTweener != null)
        {
            for(int i = 0; i < m_DoTweener.Length; i++)
            {
                if(m_DoTweener[i] != null)
                {
                    m_DoTweener[i].Kill(false);
                    m_DoTweener[i] = null;
                }
            }
        }
        // Cleared so a repeat call finds nothing to kill.
        m_DoTweener = null;
    }
}
