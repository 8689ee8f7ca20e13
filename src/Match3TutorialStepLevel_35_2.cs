/*
 * Text-only tutorial step with no clickable cells and no hint. It shows one custom shape at (4,6),
 * offset half a cell right and half a cell down. A bubble anchored at its bottom centre sits one
 * cell size below (4,3) on y. CheckFinishTutorialStep always returns true.
 */
using UnityEngine;

public class Match3TutorialStepLevel_35_2 : Match3TutorialStep
{
	protected override void SetClickableGameBoardCell ()
	{
	}

	protected override void ShowUITutorial ()
	{
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_35_2"), Match3TutorialCell.GetPosition (4, 6) + Match3TutorialCell.HALF_RIGHT_TUTORIAL_CELL + Match3TutorialCell.HALF_DOWN_TUTORIAL_CELL, false);
		viewMatch3Tutorial.ShowTutorial (true, true, true, gameBoard.GetCell (4, 3).transform.position - new Vector3 (0, GameBoardCell.CELL_SIZE, 0), UIPivot.UI_PIVOT_CENTER_BOTTOM, WrapperUILocalization.Instance.GetTutorial_M3_28 ());
	}

	protected override void ShowHintTutorial ()
	{
	}

	public override bool CheckFinishTutorialStep ()
	{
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
