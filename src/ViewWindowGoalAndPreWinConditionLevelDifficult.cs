/*
 * Colors this element's outline by the current level's difficulty each time it is enabled, so a
 * reused window shows the new level's color. Hard gets the hard color; normal and any other value
 * get the normal color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowGoalAndPreWinConditionLevelDifficult : MonoBehaviour
{
    private Outline m_Outline;
    
    private void Awake()
    {
        // Needs an Outline component on the same GameObject, cached here before the first
        // OnEnable.
        m_Outline = GetComponent<Outline>();
    }
	
    private void OnEnable ()
    {
        switch (LevelDescription.Instance.LevelDifficult)
        {
            case LevelDifficultType.LEVEL_DIFFICULT_NORMAL: 
                m_Outline.effectColor = UIConstant.COLOR_OULINE_WINDOW_GOAL_AND_PREWIN_CONDITION_LEVEL_DIFFICULT_NORMAL;
                break;
            case LevelDifficultType.LEVEL_DIFFICULT_HARD: 
                m_Outline.effectColor = UIConstant.COLOR_OULINE_WINDOW_GOAL_AND_PREWIN_CONDITION_LEVEL_DIFFICULT_HARD;
                break;
            default: 
                m_Outline.effectColor = UIConstant.COLOR_OULINE_WINDOW_GOAL_AND_PREWIN_CONDITION_LEVEL_DIFFICULT_NORMAL;
                break;
        }
    }
}
