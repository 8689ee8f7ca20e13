/// <summary>
/// Tutorial step for one swap between the clickable cells (6,1) and (6,2), with the hand and the
/// hint starting at (6,1) moving Down. The hint's partners (5,2) and (7,2) make three in a row
/// through (6,2). The shape sits unshifted on (6,2), and the bubble is anchored at its top centre
/// on (6,4). CheckFinishTutorialStep returns true only while SwapCounter is exactly 1.
/// </summary>
public class Match3TutorialStepLevel_451_1 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (6, 1, true);
		new Match3TutorialCell (6, 2, true);
	}
		
	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_451_1"), Match3TutorialCell.GetPosition (6, 2), false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (6, 4).transform.position, UIPivot.UI_PIVOT_CENTER_TOP, WrapperUILocalization.Instance.GetTutorial_M3_47 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (6, 1).transform.position, Direction.Down);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (6, 1), Direction.Down); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (5, 2));
		swapAIBestCombination.AddCell (gameBoard.GetCell (7, 2));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		// Zero swaps, or more than one, leave the step unfinished.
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
