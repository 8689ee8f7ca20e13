/*
 * Tutorial step that points at a UI element outside the board, using the RectTransform returned by
 * Match3Manager.Instance.GetRectTransformMoveLimitUI. That position is read three times: for a
 * circle shape, for a Down arrow offset up on y, and for a bubble anchored at its left centre 1.5
 * cell sizes along x. There are no clickable cells and no hint, and CheckFinishTutorialStep always
 * returns true.
 */
using UnityEngine;

public class Match3TutorialStepLevel_4_1 : Match3TutorialStep
{
	bool m_TutorialComplete;
	protected override void SetClickableGameBoardCell ()
	{
	}

	protected override void ShowUITutorial ()
	{
        m_TutorialComplete = false;
		viewMatch3Tutorial.ShowCustomShape (ObjectsManager.GetSpriteFromAtlases (eListTextures.TA_M3_4.ToString (), "TA_M3_Tutorial_Circle"), Match3Manager.Instance.GetRectTransformMoveLimitUI ().position, 3f, 1.5f, false);
		viewMatch3Tutorial.ShowTutorialArrow (Match3Manager.Instance.GetRectTransformMoveLimitUI ().position + new Vector3 (0, 3.7f, 0), Direction.Down);
		viewMatch3Tutorial.ShowTutorial (true, true, true, Match3Manager.Instance.GetRectTransformMoveLimitUI ().position + new Vector3 (1.5f * GameBoardCell.CELL_SIZE, 0, 0), UIPivot.UI_PIVOT_CENTER_LEFT, WrapperUILocalization.Instance.GetTutorial_M3_15 ());
	}

	protected override void ShowHintTutorial ()
	{
	}

	public override bool CheckFinishTutorialStep ()
	{
        if (m_TutorialComplete==false)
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
