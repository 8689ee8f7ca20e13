/*
 * Adds life-based sprites to the walking traveler cover. The renderer is hidden at life 0, and
 * lives 1 to 3 each pick a sprite, with 2 and 3 using the first one when their own is null.
 */
using UnityEngine;

public class TritosTravelerCover : TravelerCover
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
            m_SpriteRenderer.enabled = false;
            break;
        case 1:
            m_SpriteRenderer.enabled = true;
            m_SpriteRenderer.sprite = m_SpriteLife_1;
            break;
        case 2:
            m_SpriteRenderer.enabled = true;
            m_SpriteRenderer.sprite = m_SpriteLife_2 ?? m_SpriteLife_1;
            break;
        case 3:
            m_SpriteRenderer.enabled = true;
            m_SpriteRenderer.sprite = m_SpriteLife_3 ?? m_SpriteLife_1;
            break;
        default:
            // Lives outside 0 to 3 keep the current sprite.
            Debug.LogError("==== TritosTravelerCover: to much life, need more sprites ====");
            break;
    }
} 
}
