/*
 * Swaps the sprite of a lock cover's deformer animation to match its remaining life from 1 to 3.
 * As an UnmovableCover it also blocks its hosting item.
 */
using UnityEngine;

public class TritosLockCover : UnmovableCover
{
// PRIVATE аттрибуты

[SerializeField] private Sprite m_SpriteLife_1;
[SerializeField] private Sprite m_SpriteLife_2;
[SerializeField] private Sprite m_SpriteLife_3;

// PUBLIC методы

protected sealed override void OnLifeChanged()
{
    switch (LifeGameBoardPiece)
    {
        case 0:
            // Life 0 leaves the sprite unchanged, and any value above 3 only logs an error.
            break;
        case 1:
            // Skipped when no deformer animation is assigned.
            if (m_SpriteDeformerAnimation != null)
            {
                m_SpriteDeformerAnimation.sprite = m_SpriteLife_1;
            }
            break;
        case 2:
            if (m_SpriteDeformerAnimation != null)
            {
                m_SpriteDeformerAnimation.sprite = m_SpriteLife_2 ?? m_SpriteLife_1;
            }
            break;
        case 3:
            if (m_SpriteDeformerAnimation != null)
            {
                m_SpriteDeformerAnimation.sprite = m_SpriteLife_3 ?? m_SpriteLife_1;
            }
            break;
        default:
            Debug.LogError("==== LockCover: to much life, need more sprites ====");
            break;
    }
} 
}
