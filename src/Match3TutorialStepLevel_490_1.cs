/// <summary>
/// Tutorial step for a swap of (5,3) Down into (5,4), the clickable pair. The hint lists (3,4),
/// (4,4), (6,4) and (7,4), so the landing cell sits in the middle of a line of five. The UI draws a
/// shape half a cell up from (5,4), a bubble anchored at its bottom centre on (5,2) and a hand at
/// (5,3). The step finishes when SwapCounter equals 1.
/// </summary>
public class Match3TutorialStepLevel_490_1 : Match3TutorialStep
{
	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (5, 3, true);
		new Match3TutorialCell (5, 4, true);
	}
		
	protected override void ShowUITutorial ()
	{
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_490_1"), Match3TutorialCell.GetPosition (5, 4) + Match3TutorialCell.HALF_UP_TUTORIAL_CELL , false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (5, 2).transform.position, UIPivot.UI_PIVOT_CENTER_BOTTOM, WrapperUILocalization.Instance.GetTutorial_M3_48 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (5, 3).transform.position, Direction.Down);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (5, 3), Direction.Down);
		swapAIBestCombination.AddCell (gameBoard.GetCell (3, 4));
		swapAIBestCombination.AddCell (gameBoard.GetCell (4, 4));
		swapAIBestCombination.AddCell (gameBoard.GetCell (6, 4));
		swapAIBestCombination.AddCell (gameBoard.GetCell (7, 4));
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
