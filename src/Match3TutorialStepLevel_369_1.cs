/// <summary>
/// Tutorial step for one swap between the clickable cells (5,1) and (5,2), with the hand and the
/// hint both starting at (5,1) moving Down. The hint lists (4,2), (6,2) and (7,2) as partners, so
/// the moved piece completes four cells in a row at second coordinate 2. ShowUITutorial resets
/// m_TutorialComplete and CheckFinishTutorialStep sets it.
/// </summary>
public class Match3TutorialStepLevel_369_1 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (5, 1, true);
		new Match3TutorialCell (5, 2, true);
	}
		
	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		// The shape and the bubble are placed from cells (6,1) and (6,3), not from the clickable
		// pair itself.
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_369_1"), Match3TutorialCell.GetPosition (6, 1) + Match3TutorialCell.HALF_DOWN_TUTORIAL_CELL - Match3TutorialCell.HALF_RIGHT_TUTORIAL_CELL, false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (6, 3).transform.position, UIPivot.UI_PIVOT_CENTER_TOP, WrapperUILocalization.Instance.GetTutorial_M3_45 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (5, 1).transform.position, Direction.Down);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (5, 1), Direction.Down); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (4, 2));
		swapAIBestCombination.AddCell (gameBoard.GetCell (6, 2));
		swapAIBestCombination.AddCell (gameBoard.GetCell (7, 2));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		// Returns true only while exactly one swap has been counted; 0 or 2 or more give false.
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
