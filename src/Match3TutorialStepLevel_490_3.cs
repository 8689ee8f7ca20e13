/// <summary>
/// Text-only tutorial step: no clickable cells, no hint, no pass condition, only a centred bubble
/// over (5,4). CheckFinishTutorialStep returns true on every call, and DestroyGamePiece ignores its
/// argument.
/// </summary>
public class Match3TutorialStepLevel_490_3 : Match3TutorialStep
{
	protected override void SetClickableGameBoardCell ()
	{
	}
		
	protected override void ShowUITutorial ()
	{
		viewMatch3Tutorial.ShowTutorial (true, true, true, gameBoard.GetCell (5, 4).transform.position, UIPivot.UI_PIVOT_CENTER, WrapperUILocalization.Instance.GetTutorial_M3_50 ());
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
