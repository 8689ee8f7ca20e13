/*
 * Tutorial step for a single rightward swap of the piece at (7,3) into (8,3), the two clickable
 * cells. It is offered only when IsTutorialStepPossible passes. The UI shows a shape, a bubble one
 * cell size left of (7,3) and a hand pointing Right. The hint repeats that move with (8,1) and
 * (8,2) as partners. The step finishes when SwapCounter equals 1.
 */
using UnityEngine;

public class Match3TutorialStepLevel_35_1 : Match3TutorialStep
{
	/// <summary>
	/// Sealed, so no subclass can replace the check. It passes the moving piece's cell (7,3) and
	/// its two hint partners to IsItemInCellTheSameType and returns that result.
	/// </summary>
	protected sealed override bool IsTutorialStepPossible ()
	{
		GameBoardCell gameboardCell1 = gameBoard.GetCell (8, 1);
		GameBoardCell gameboardCell2 = gameBoard.GetCell (8, 2);
		GameBoardCell gameboardCell3 = gameBoard.GetCell (7, 3);
		return IsItemInCellTheSameType (gameboardCell1,gameboardCell2,gameboardCell3);
	}

	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (8, 3, true);
		new Match3TutorialCell (7, 3, true);
	}
		
	protected override void ShowUITutorial ()
	{    
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_35_1"), Match3TutorialCell.GetPosition (7, 3) + Match3TutorialCell.HALF_UP_TUTORIAL_CELL  + Match3TutorialCell.HALF_RIGHT_TUTORIAL_CELL, false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (7, 3).transform.position - new Vector3 (GameBoardCell.CELL_SIZE, 0, 0), UIPivot.UI_PIVOT_CENTER_RIGTH, WrapperUILocalization.Instance.GetTutorial_M3_27 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (7, 3).transform.position, Direction.Right);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (7, 3), Direction.Right); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (8, 1));
		swapAIBestCombination.AddCell (gameBoard.GetCell (8, 2));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		// Zero swaps, or more than one, returns false.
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
