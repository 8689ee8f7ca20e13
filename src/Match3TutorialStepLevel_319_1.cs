/// <summary>
/// Tutorial step that walks the player through one swap between the clickable cells (6,1) and
/// (6,2). It draws a custom shape, a text bubble anchored at its top centre on (6,3) and a hand at
/// (6,2) pointing Up. The hint repeats the same move. CheckFinishTutorialStep returns true only
/// while SwapCounter is 1. The step sets no pass condition and ignores destroyed pieces.
/// </summary>
public class Match3TutorialStepLevel_319_1 : Match3TutorialStep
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
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_319_1"), Match3TutorialCell.GetPosition (6, 1) + Match3TutorialCell.HALF_DOWN_TUTORIAL_CELL - Match3TutorialCell.HALF_RIGHT_TUTORIAL_CELL, false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (6, 3).transform.position, UIPivot.UI_PIVOT_CENTER_TOP, WrapperUILocalization.Instance.GetTutorial_M3_44 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (6, 2).transform.position, Direction.Up);
	}

	protected override void ShowHintTutorial ()
	{
		// The hint starts at (6,2) moving Up and lists (5,1) and (7,1) as the cells the moved
		// piece lines up with.
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (6, 2), Direction.Up); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (5, 1));
		swapAIBestCombination.AddCell (gameBoard.GetCell (7, 1));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		// Only exactly one counted swap finishes the step; zero or more than one returns false.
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
