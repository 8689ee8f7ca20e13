/*
 * Shows one of two inspector-assigned sprites, chosen by the current level difficulty whenever the
 * object is enabled. Any value other than hard shows the normal sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowLevelDifficult : MonoBehaviour
{
    [SerializeField] private Sprite m_NormalDifficultSprite;
    [SerializeField] private Sprite m_HardDifficultSprite;
    private Image m_Image;
	
    private void Awake ()
    {
        // Needs an Image component on the same GameObject. Awake caches it before OnEnable reads
        // it.
        m_Image = GetComponent<Image>();
    }
	
    private void OnEnable ()
    {
        switch (LevelDescription.Instance.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL: 
                m_Image.sprite = m_NormalDifficultSprite;
                break;
            case LevelDifficultType.LEVEL_DIFFICULT_HARD:
                m_Image.sprite = m_HardDifficultSprite;
                break;
            default: 
                m_Image.sprite = m_NormalDifficultSprite;
                break;
        }
    }
}
