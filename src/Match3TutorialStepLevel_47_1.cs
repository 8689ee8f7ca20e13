/*
 * Tutorial step for a rightward swap of (2,4) into (3,4), the two clickable cells. The hint's
 * partners (4,4) and (5,4) complete a line of three from (3,4) to (5,4). The UI draws a shape half
 * a cell left of (4,4), a bubble anchored at its bottom centre one cell size up on y from (4,3),
 * and a hand at (2,4). The step finishes when SwapCounter equals 1 and keeps no state.
 */
using UnityEngine;

public class Match3TutorialStepLevel_47_1 : Match3TutorialStep
{
	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (2, 4, true);
		new Match3TutorialCell (3, 4, true);
	}

	protected override void ShowUITutorial ()
	{
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_47_1"), Match3TutorialCell.GetPosition (4, 4) + Match3TutorialCell.HALF_LEFT_TUTORIAL_CELL , false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (4, 3).transform.position + new Vector3 (0, GameBoardCell.CELL_SIZE, 0), UIPivot.UI_PIVOT_CENTER_BOTTOM, WrapperUILocalization.Instance.GetTutorial_M3_29 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (2, 4).transform.position, Direction.Right);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (2, 4), Direction.Right); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (4, 4));
		swapAIBestCombination.AddCell (gameBoard.GetCell (5, 4));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		if (SwapCounter == 1) {
			return true;
		}
		return false;
	}

	protected override void SetPassTutorialCondition ()
	{

	}

	public override void DestroyGamePiece (GameBoardPiece gameBoardPiece)
	{
		return;
	}
}
