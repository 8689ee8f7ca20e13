/// <summary>
/// Tutorial step for one swap between the clickable cells (6,0) and (6,1). The hand and the hint
/// start at (6,0) moving Down. The hint lists (5,1) and (7,1), so the moved piece lines up three in
/// a row at second coordinate 1. The UI also draws an unshifted shape at (6,1) and a top-anchored
/// bubble at (6,3). The step ends when SwapCounter equals 1.
/// </summary>
public class Match3TutorialStepLevel_421_1 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (6, 0, true);
		new Match3TutorialCell (6, 1, true);
	}
		
	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_421_1"), Match3TutorialCell.GetPosition (6, 1), false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (6, 3).transform.position, UIPivot.UI_PIVOT_CENTER_TOP, WrapperUILocalization.Instance.GetTutorial_M3_46 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (6, 0).transform.position, Direction.Down);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (6, 0), Direction.Down); 
		swapAIBestCombination.AddCell (gameBoard.GetCell (5, 1));
		swapAIBestCombination.AddCell (gameBoard.GetCell (7, 1));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
	}

	public override bool CheckFinishTutorialStep ()
	{
		// Any other count, including 0, returns false.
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
