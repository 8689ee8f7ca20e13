/// <summary>
/// Tutorial step that opens the booster panel and shows a centred text bubble at (6,4), with no
/// clickable cells and no hint. CheckFinishTutorialStep returns true on every call and sets
/// m_TutorialComplete, which ShowUITutorial resets to false.
/// </summary>
public class Match3TutorialStepLevel_3_5 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
	}

	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowBoosterPanel ();
		viewMatch3Tutorial.ShowTutorial (true, true, true, gameBoard.GetCell (6, 4).transform.position, UIPivot.UI_PIVOT_CENTER, WrapperUILocalization.Instance.GetTutorial_M3_14 ());
	}

	protected override void ShowHintTutorial ()
	{
	}

	public override bool CheckFinishTutorialStep ()
	{
        if (m_TutorialComplete == false)
        {
            m_TutorialComplete = true;
        }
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
