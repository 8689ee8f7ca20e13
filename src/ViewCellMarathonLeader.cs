/*
 * A marathon leaderboard row holding serialized references for the name, background, icon, cup,
 * shell and rank flag. Its methods return the stored Facebook id and turn a texture into the
 * player icon sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ViewCellMarathonLeader : MonoBehaviour
{
    [SerializeField]
    private Text m_PlayerName;
    [SerializeField]
    private Image m_CellLeaderBackground;
    [SerializeField]
    private Image m_PlayerIcon;
    [SerializeField]
    private RectTransform m_PlayerPortraitBackgroundRectTransform;
    [SerializeField]
    private Text m_PlayerProgress;
    [SerializeField]
    private Image m_PlayerCup;
    [SerializeField]
    private Image m_PlayerShell;
    [SerializeField]
    private Text m_PlayerRank;
    
    [SerializeField]
    private Sprite m_SpriteCellBackgroundForMe;
    [SerializeField]
    private Sprite m_SpriteCellBackgroundForOtherUser;
    
    [SerializeField]
    private GameObject m_CupGO;
    [SerializeField]
    private Image m_ImageCup;
    [SerializeField]
    private GameObject m_ShellGO;
    [SerializeField]
    private Image m_ImageShell;
    [SerializeField]
    private Image m_ImageRankFlag;
    [SerializeField]
    private Sprite[] m_SpriteRankFlag;
    
    /// <summary>
    /// Returned by GetFacebookId. Nothing in this class assigns it.
    /// </summary>
    private string m_FacebookId;
    private Animator m_ShrimpAnimator;

    public string GetFacebookId()
    {
        return m_FacebookId;
    }
    
    public void SetUserImage(Texture2D texture)
    {
        Sprite currentPicSprite = null;

        // A null texture or a missing icon leaves the current sprite unchanged. The new sprite's
        // pivot is its center.
        if (texture != null && m_PlayerIcon != null)
        {
            try
            {
                // The sprite rect covers the whole texture; if Sprite.Create throws, the exception
                // is swallowed so the old sprite stays.
                currentPicSprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                m_PlayerIcon.sprite = currentPicSprite;
            }
            catch (Exception)
            {
            }
        }
    }
}
