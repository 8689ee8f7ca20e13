/// <summary>
/// One step of a level's match-3 tutorial, made by Match3TutorialManager from the class name
/// Match3TutorialStepLevel_&lt;level&gt;_&lt;step&gt;. TryStart shows the step if the board allows it: it sets
/// the pass condition, opens the cells the player may use, shows the overlay and the hint.
/// </summary>
public abstract class Match3TutorialStep
{
	protected GameBoard gameBoard;
	protected ViewMatch3Tutorial viewMatch3Tutorial;

	/// <summary>
	/// Swaps the player made during this step; the manager counts them.
	/// </summary>
	public int SwapCounter { get; set; }

	public bool TryStart(GameBoard board, ViewMatch3Tutorial view)
	{
		gameBoard = board;
		viewMatch3Tutorial = view;
		SwapCounter = 0;
		if (!IsTutorialStepPossible())
		{
			return false;
		}
		SetPassTutorialCondition();
		SetClickableGameBoardCell();
		ShowUITutorial();
		ShowHintTutorial();
		return true;
	}

	protected virtual bool IsTutorialStepPossible()
	{
		return true;
	}

	protected abstract void SetClickableGameBoardCell();

	protected abstract void ShowUITutorial();

	protected abstract void ShowHintTutorial();

	protected abstract void SetPassTutorialCondition();

	public abstract bool CheckFinishTutorialStep();

	public abstract void DestroyGamePiece(GameBoardPiece gameBoardPiece);

	/// <summary>
	/// True when every cell holds an item and all the items are of one type.
	/// </summary>
	protected bool IsItemInCellTheSameType(params GameBoardCell[] cells)
	{
		for (int i = 0; i < cells.Length; i++)
		{
			if (cells[i] == null || !cells[i].HasContent || !(cells[i].Content is Item) || cells[i].Content.Type != cells[0].Content.Type)
			{
				return false;
			}
		}
		return true;
	}

	protected bool IsItemComboInCell(GameBoardCell cell)
	{
		return cell != null && cell.HasContent && cell.ContentIsComboItem();
	}
}
