/*
 * A wall that cannot be destroyed: DestroyGamePiece always returns false, its deformer always
 * shows the one-life sprite, and blocked moves play their own sound.
 */
using UnityEngine;

public class UndestroyableWall : Wall
{
    protected override void OnLifeChanged()
    {
        if(m_SpriteDeformerAnimation != null)
        {
            m_SpriteDeformerAnimation.sprite = m_SpriteLife_1;
        }
    }

    public sealed override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType, Direction direction)
    {
        return false;
    }

    protected sealed override void PlaySoundCantMoveToDirection()
    {
        WrapperMatch3Sound.Instance.PlaySound_WallUndestroyable();
    }
}
