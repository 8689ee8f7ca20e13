/*
 * Tutorial step that finishes when a chosen piece is removed, not when a swap is counted.
 * SetPassTutorialCondition records the piece in cell (5,4). DestroyGamePiece removes whatever
 * piece it is given from that list. CheckFinishTutorialStep returns true once the list is empty.
 * The list is created only in SetPassTutorialCondition, so that call must come before the other
 * two.
 */
using System.Collections.Generic;

public class Match3TutorialStepLevel_490_2 : Match3TutorialStep
{
	List<GameBoardPiece> m_TutorialNeedDestroyGamePiece;
	protected override void SetClickableGameBoardCell ()
	{
		new Match3TutorialCell (5, 4, true);
		new Match3TutorialCell (5, 3, true);
		new Match3TutorialCell (5, 5, true);
	}

	protected sealed override bool IsTutorialStepPossible ()
	{
		// The step is offered only when IsItemComboInCell passes for (5,4), the cell the hand and
		// the hint point at.
		return IsItemComboInCell(gameBoard.GetCell(5,4));
	}
		
	protected override void ShowUITutorial ()
	{
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_490_2"), Match3TutorialCell.GetPosition (5, 4), false);
		viewMatch3Tutorial.ShowTutorial (true, false, false, gameBoard.GetCell (5, 2).transform.position, UIPivot.UI_PIVOT_CENTER_BOTTOM, WrapperUILocalization.Instance.GetTutorial_M3_49 ());
		viewMatch3Tutorial.ShowTutorialHand (gameBoard.GetCell (5, 4).transform.position, Direction.Up);
	}

	protected override void ShowHintTutorial ()
	{
		SwapAI.SwapAIBestCombination swapAIBestCombination = new SwapAI.SwapAIBestCombination (gameBoard.GetCell (5, 4), Direction.Up);
		swapAIBestCombination.AddCell (gameBoard.GetCell (5, 3));
		swapAIBestCombination.AddCell (gameBoard.GetCell (5, 5));
		gameBoard.ShowHintFromTutorial (swapAIBestCombination);
		ComboItem combo = gameBoard.GetCell (5, 4).Content.GetComponent<ComboItem> ();
		// Unity's bool test on the component is false when none is attached, so non-combo contents
		// skip the double-tap block.
		if (combo) {
			combo.SetBlockedDoubleTapFromTutorial ();
		}
	}

	public override bool CheckFinishTutorialStep ()
	{
		if (m_TutorialNeedDestroyGamePiece.Count == 0) {
			return true;
		}
		return false;
	}

	protected override void SetPassTutorialCondition ()
	{
		m_TutorialNeedDestroyGamePiece = new List<GameBoardPiece>();
		GameBoardPiece content = gameBoard.GetCell(5,4).Content;
		// If (5,4) is empty the list stays empty, and CheckFinishTutorialStep returns true at
		// once.
		if (content != null) {
			m_TutorialNeedDestroyGamePiece.Add (content);
		}
	}

	public override void DestroyGamePiece (GameBoardPiece gameBoardPiece)
	{
		// List.Remove takes out the first match and does nothing for pieces not in the list.
		m_TutorialNeedDestroyGamePiece.Remove (gameBoardPiece);
	}
}
