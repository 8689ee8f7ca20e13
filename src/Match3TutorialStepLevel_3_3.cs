/*
 * Tutorial step teaching a swap of the piece at (2,6) Up into (2,5), the two clickable cells. It
 * is offered only if IsTutorialStepPossible passes for the five cells involved. The hint marks
 * (1,5), (3,5), (2,4) and (2,3) as partners, so one move completes both the line (1,5)-(2,5)-(3,5)
 * and the line (2,3)-(2,4)-(2,5). The step is finished once SwapCounter equals 1.
 */
using UnityEngine;

public class Match3TutorialStepLevel_3_3 : Match3TutorialStep
{
	bool m_TutorialComplete;
	/// <summary>
	/// Sealed override. It checks the swapped piece's cell (2,6) together with all four partner
	/// cells, so every cell the hint relies on is included.
	/// </summary>
	protected sealed override bool IsTutorialStepPossible ()
	{
		GameBoardCell gameboardCell1 = gameBoard.GetCell (2,3);
		GameBoardCell gameboardCell2 = gameBoard.GetCell (2,4);
		GameBoardCell gameboardCell3 = gameBoard.GetCell (2,6);
		GameBoardCell gameboardCell4 = gameBoard.GetCell (3,5);
		GameBoardCell gameboardCell5 = gameBoard.GetCell (1,5);
		return IsItemInCellTheSameType (gameboardCell1,gameboardCell2,gameboardCell3,gameboardCell4,gameboardCell5);
	}

	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (2, 5, true);
		new Match3TutorialCell (2, 6, true);
	}
		
	protected override void ShowUITutorial ()
	{    
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_3_3"), Match3TutorialCell.GetPosition (2, 5) + Match3TutorialCell.HALF_UP_TUTORIAL_CELL, false);
		// The bubble is anchored at its left centre, one cell size past (2,3) along x.
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (2, 3).transform.position + new Vector3 (GameBoardCell.CELL_SIZE, 0, 0), UIPivot.UI_PIVOT_CENTER_LEFT, WrapperUILocalization.Instance.GetTutorial_M3_12 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (2, 6).transform.position, Direction.Up);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (2, 6), Direction.Up); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (1, 5));
		swapAIBestCombination.AddCell (gameBoard.GetCell (3, 5));
		swapAIBestCombination.AddCell (gameBoard.GetCell (2, 4));
		swapAIBestCombination.AddCell (gameBoard.GetCell (2, 3));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		// Any count other than exactly 1 keeps the step open.
		if (SwapCounter == 1) {
            if (m_TutorialComplete==false)
            {
                m_TutorialComplete = true;
            }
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
