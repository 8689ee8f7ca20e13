/*
 * Tutorial step for a swap of (10,1) Down into (10,2), the only clickable cells.
 * IsTutorialStepPossible gates it on the moving piece and its four partners. The hint lists (8,2),
 * (9,2), (10,3) and (10,4), which give one line (8,2)-(9,2)-(10,2) and another line
 * (10,2)-(10,3)-(10,4) through the landing cell. The step finishes when SwapCounter equals 1.
 */
using UnityEngine;

public class Match3TutorialStepLevel_3_4 : Match3TutorialStep
{
	bool m_TutorialComplete;
	/// <summary>
	/// Sealed override. It passes the same five cells as the hint, including the moving piece at
	/// (10,1), straight to IsItemInCellTheSameType.
	/// </summary>
	protected sealed override bool IsTutorialStepPossible ()
	{
		return IsItemInCellTheSameType (gameBoard.GetCell (8, 2), gameBoard.GetCell (9, 2), gameBoard.GetCell (10, 1), gameBoard.GetCell (10, 3), gameBoard.GetCell (10, 4));
	}

	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (10, 1, true);
		new Match3TutorialCell (10, 2, true);
	}
		
	protected override void ShowUITutorial ()
	{    
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_3_4"), Match3TutorialCell.GetPosition (9, 3) + Match3TutorialCell.HALF_UP_TUTORIAL_CELL, false);
		// The bubble is anchored at its right centre, one cell size before (10,4) along x.
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (10, 4).transform.position - new Vector3 (GameBoardCell.CELL_SIZE, 0, 0), UIPivot.UI_PIVOT_CENTER_RIGTH, WrapperUILocalization.Instance.GetTutorial_M3_13 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (10, 1).transform.position, Direction.Down);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (10, 1), Direction.Down); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (8, 2));
		swapAIBestCombination.AddCell (gameBoard.GetCell (9, 2));
		swapAIBestCombination.AddCell (gameBoard.GetCell (10, 3));
		swapAIBestCombination.AddCell (gameBoard.GetCell (10, 4));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		if (SwapCounter == 1) {
            if (m_TutorialComplete == false)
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
