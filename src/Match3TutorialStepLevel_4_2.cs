/*
 * Tutorial step aimed at the element returned by GetRectTransformChargedBoosterUI. It draws a
 * circle shape on that element's position, passing true as the last argument where the move-limit
 * step passes false. It adds an arrow pointing Down from above the element and a bubble anchored
 * at its bottom left, 1.5 cell sizes along x. No cells are clickable, no hint is given, and every
 * CheckFinishTutorialStep call returns true.
 */
using UnityEngine;

public class Match3TutorialStepLevel_4_2 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
	}

	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
        viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_Circle"), Match3Manager.Instance.GetRectTransformChargedBoosterUI ().position, 4.3f, 4.3f, true);
		viewMatch3Tutorial.ShowTutorialArrow (Match3Manager.Instance.GetRectTransformChargedBoosterUI ().position + new Vector3 (0, 5f, 0), Direction.Down);
		viewMatch3Tutorial.ShowTutorial (true, true, true, Match3Manager.Instance.GetRectTransformChargedBoosterUI ().position + new Vector3 (1.5f * GameBoardCell.CELL_SIZE, 0, 0), UIPivot.UI_PIVOT_BOTTOM_LEFT, WrapperUILocalization.Instance.GetTutorial_M3_16 ());
	}

	protected override void ShowHintTutorial ()
	{
	}

	public override bool CheckFinishTutorialStep ()
	{
        if (m_TutorialComplete == false)
        {
            m_TutorialComplete = true;
        }
        return true;
	}

	protected override void SetPassTutorialCondition ()
	{

	}

	public override void DestroyGamePiece (GameBoardPiece gameBoardPiece)
	{
		return;
	}
}
