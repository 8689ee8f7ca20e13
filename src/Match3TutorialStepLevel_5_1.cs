/*
 * Tutorial step that marks two board cells, (1,1) and (9,6), with the same custom shape and places
 * an arrow next to each: one at (2,1) pointing Left and one at (8,6) pointing Right. A centred
 * bubble sits half a cell size right of (5,3) and half a cell size below it. Nothing is clickable,
 * no hint is shown, and CheckFinishTutorialStep always returns true.
 */
using UnityEngine;

public class Match3TutorialStepLevel_5_1 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
	}

	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_5_1"), Match3TutorialCell.GetPosition (1, 1), false);
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_5_1"), Match3TutorialCell.GetPosition (9, 6), false);
		viewMatch3Tutorial.ShowTutorialArrow (Match3TutorialCell.GetPosition (2, 1), Direction.Left);
		viewMatch3Tutorial.ShowTutorialArrow (Match3TutorialCell.GetPosition (8, 6), Direction.Right);
        viewMatch3Tutorial.ShowTutorial(true, true, true, gameBoard.GetCell(5, 3).transform.position + new Vector3(GameBoardCell.CELL_SIZE * 0.5f, -GameBoardCell.CELL_SIZE * 0.5f, 0), UIPivot.UI_PIVOT_CENTER, WrapperUILocalization.Instance.GetTutorial_M3_18 ());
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
