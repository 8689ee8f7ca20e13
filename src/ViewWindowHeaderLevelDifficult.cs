/*
 * Swaps the window header sprite to match the current level difficulty on every enable. The sprite
 * is fetched by name from the common UI atlas. Hard uses the hard header, and normal or any other
 * value falls back to the standard header.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowHeaderLevelDifficult : MonoBehaviour
{
    private Image m_Image;
	
    private void Awake ()
    {
        // Needs an Image component on the same GameObject.
        m_Image = GetComponent<Image>();
    }
	
    private void OnEnable ()
    {
        switch (LevelDescription.Instance.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL: 
                m_Image.sprite = ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Common_1.ToString(),
                    "TA_UI_Window_Header");
                break;
            case LevelDifficultType.LEVEL_DIFFICULT_HARD: 
                m_Image.sprite = ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Common_1.ToString(),
                    "TA_UI_Window_HeaderHard");
                break;
            default: 
                m_Image.sprite = ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_UI_Common_1.ToString(),
                    "TA_UI_Window_Header");
                break;
        }
    }
}
