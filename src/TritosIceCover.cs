/*
 * Shows an ice cover whose sprite follows its remaining life: hidden at 0, with one sprite for
 * each level from 1 to 3.
 */
using UnityEngine;

public class TritosIceCover : Cover
{
// PRIVATE аттрибуты

[SerializeField] private Sprite m_SpriteLife_1;
[SerializeField] private Sprite m_SpriteLife_2;
[SerializeField] private Sprite m_SpriteLife_3;

// PUBLIC методы

public override CoverType GetCoverType() 
{
    return CoverType.COVER_ICE;
}

protected sealed override void OnLifeChanged()
{
    switch (LifeGameBoardPiece)
    {
        case 0:
            m_SpriteRenderer.enabled = false;
            break;
        case 1:
            m_SpriteRenderer.enabled = true;
            m_SpriteRenderer.sprite = m_SpriteLife_1;
            break;
        case 2:
            m_SpriteRenderer.enabled = true;
            // Levels 2 and 3 fall back to the first sprite when their own is null, so one sprite
            // is enough. Any other life value only logs an error and keeps the current sprite.
            m_SpriteRenderer.sprite = m_SpriteLife_2 ?? m_SpriteLife_1;
            break;
        case 3:
            m_SpriteRenderer.enabled = true;
            m_SpriteRenderer.sprite = m_SpriteLife_3 ?? m_SpriteLife_1;
            break;
        default:
            Debug.LogError("==== IceCover: to much life, need more sprites ====");
            break;
    }
} 
}
