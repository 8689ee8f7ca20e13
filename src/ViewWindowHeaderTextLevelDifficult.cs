/*
 * Sets the header text outline color from the current level difficulty every time the object is
 * enabled. Any value other than hard is treated as normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowHeaderTextLevelDifficult : MonoBehaviour
{
    private Outline m_Outline;
    
    private void Awake()
    {
        // Needs an Outline component on this GameObject. Awake runs before the first OnEnable, so
        // the cache is ready.
        m_Outline = GetComponent<Outline>();
    }
	
    private void OnEnable ()
    {
        switch (LevelDescription.Instance.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL: 
                m_Outline.effectColor = UIConstant.COLOR_OULINE_WINDOW_HEADER_LEVEL_DIFFICULT_NORMAL;
                break;
            case LevelDifficultType.LEVEL_DIFFICULT_HARD: 
                m_Outline.effectColor = UIConstant.COLOR_OULINE_WINDOW_HEADER_LEVEL_DIFFICULT_HARD;
                break;
            default: 
                m_Outline.effectColor = UIConstant.COLOR_OULINE_WINDOW_HEADER_LEVEL_DIFFICULT_NORMAL;
                break;
        }
    }
}
