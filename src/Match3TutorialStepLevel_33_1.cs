/*
 * Informational tutorial step with no clickable cells and no hint. It draws two custom shapes from
 * the same atlas, one at (5,1) shifted half a cell down and one at (5,7), plus a centred text
 * bubble. CheckFinishTutorialStep returns true on every call, so no action is needed to complete
 * the step.
 */
using UnityEngine;

public class Match3TutorialStepLevel_33_1 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
		
	}

	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_33_1"), Match3TutorialCell.GetPosition (5, 1) + Match3TutorialCell.HALF_DOWN_TUTORIAL_CELL, false);
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_33_2"), Match3TutorialCell.GetPosition (5, 7), false);
        // The bubble sits half a cell size below the centre of cell (5,4) on y.
        viewMatch3Tutorial.ShowTutorial(true, true, true, gameBoard.GetCell(5, 4).transform.position + new Vector3(0,-GameBoardCell.CELL_SIZE * 0.5f, 0), UIPivot.UI_PIVOT_CENTER, WrapperUILocalization.Instance.GetTutorial_M3_37 ());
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
