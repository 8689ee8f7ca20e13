using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the match-3 tutorial of the level being played: the steps Match3TutorialStepLevel_&lt;level&gt;_1
/// and on, one after another, each shown only if its board layout is there. A step that waits for
/// a swap ends once the player swapped and the board is still; a step with a tap-to-continue text
/// ends on that tap. It also shows the one-off charged item and reward tutorials and tells which
/// boosters the level offers.
/// </summary>
public class Match3TutorialManager
{
	private const int MAX_STEP_COUNT = 10;
	private static Match3TutorialManager m_Instance;

	private GameBoard m_GameBoard;
	private List<Match3TutorialStep> m_Steps;
	private int m_StepIndex;
	private Match3TutorialStep m_CurrentStep;
	/// <summary>
	/// Set while the overlay fades out at the end of a step, so the step ends once.
	/// </summary>
	private bool m_IsFinishingStep;
	private bool m_IsChargedItemTutorialShown;
	private bool m_IsChargedItemTutorial;
	private int m_ChargedItemColumn;
	private int m_ChargedItemRow;
	private GameBoardPiece m_ChargedItem;
	private bool m_IsChargedItemDestroyed;
	private bool m_IsRewardProgressTutorialShown;
	private bool m_IsRewardTutorialShown;
	private bool m_IsRewardTutorialVisible;

	public static Match3TutorialManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new Match3TutorialManager();
			}
			return m_Instance;
		}
	}

	private static int Level
	{
		get { return LevelDescription.CURRENT_LEVEL_ID; }
	}

	private static ViewMatch3Tutorial View
	{
		get { return Match3Manager.Instance.GetViewMatch3Tutorial(); }
	}

	public void Destroy()
	{
		m_Instance = null;
	}

	/// <summary>
	/// Starts the level's steps and tells whether one is shown. Levels played from the editor or in
	/// an event have none. The steps and one-off tutorials run once for a board, so a continue after
	/// buying moves plays on; the manager outlives the scene, a new board starts afresh.
	/// </summary>
	public bool Init()
	{
		if (m_GameBoard == Match3Manager.Instance.GameBoard)
		{
			return false;
		}
		m_GameBoard = Match3Manager.Instance.GameBoard;
		m_IsChargedItemTutorialShown = false;
		m_IsChargedItemTutorial = false;
		m_IsRewardProgressTutorialShown = false;
		m_IsRewardTutorialShown = false;
		m_IsRewardTutorialVisible = false;
		m_IsFinishingStep = false;
		m_Steps = new List<Match3TutorialStep>();
		if (!Match3Manager.Instance.IsPlayFromEditor && !LevelDescription.Instance.IsLevelGameEventThreeStep())
		{
			for (int step = 1; step <= MAX_STEP_COUNT; step++)
			{
				Type type = Type.GetType("Match3TutorialStepLevel_" + Level + "_" + step);
				if (type != null)
				{
					m_Steps.Add((Match3TutorialStep)Activator.CreateInstance(type));
				}
			}
		}
		m_StepIndex = -1;
		return StartNextStep();
	}

	private bool StartNextStep()
	{
		m_CurrentStep = null;
		while (++m_StepIndex < m_Steps.Count)
		{
			View.ResetTutorial();
			if (m_Steps[m_StepIndex].TryStart(Match3Manager.Instance.GameBoard, View))
			{
				m_CurrentStep = m_Steps[m_StepIndex];
				return true;
			}
		}
		return false;
	}

	private void FinishTutorial()
	{
		View.DeactivateUITutorial();
		if (Match3Manager.Instance.IsTutorialState)
		{
			Match3Manager.Instance.SetGameState(State.Playing);
		}
	}

	/// <summary>
	/// Called each frame while the tutorial board is still.
	/// </summary>
	public void CheckCompleteTutorialStep()
	{
		if (m_IsFinishingStep)
		{
			return;
		}
		if (m_IsChargedItemTutorial ? m_IsChargedItemDestroyed
			: m_CurrentStep != null && m_CurrentStep.SwapCounter > 0 && m_CurrentStep.CheckFinishTutorialStep())
		{
			m_IsFinishingStep = true;
			View.FadeUITutorial(OnFadedUITutorial);
		}
	}

	/// <summary>
	/// The overlay has faded out, after a finished step or a tap on it: the next step follows, or
	/// the game goes on.
	/// </summary>
	public void OnFadedUITutorial()
	{
		m_IsFinishingStep = false;
		if (m_IsChargedItemTutorial)
		{
			m_IsChargedItemTutorial = false;
			FinishTutorial();
		}
		else if (m_CurrentStep == null)
		{
			View.DeactivateUITutorial();
		}
		else if (!StartNextStep())
		{
			FinishTutorial();
		}
	}

	public void Swap()
	{
		if (m_CurrentStep != null)
		{
			m_CurrentStep.SwapCounter++;
		}
	}

	public void DestroyGamePiece(GameBoardPiece gameBoardPiece)
	{
		if (m_IsChargedItemTutorial && gameBoardPiece == m_ChargedItem)
		{
			m_IsChargedItemDestroyed = true;
		}
		if (m_CurrentStep != null)
		{
			m_CurrentStep.DestroyGamePiece(gameBoardPiece);
		}
	}

	public bool IsBoosterHummerAvailable()
	{
		return Level >= Match3Manager.LEVEL_ID_SHOW_BOOSTER_HUMMER;
	}

	public bool IsBoosterChangeItemAvailable()
	{
		return Level >= Match3Manager.LEVEL_ID_SHOW_BOOSTER_CHANGE_ITEM;
	}

	public bool IsBoosterChargedAvailable()
	{
		return Level >= Match3Manager.LEVEL_ID_SHOW_CHARGED_ITEM;
	}

	public bool IsRewardAvailable()
	{
		return Level >= Match3Manager.LEVEL_ID_SHOW_REWARD;
	}

	/// <summary>
	/// The first charged item of the charged item level lands on the simple item nearest the board
	/// centre that has a simple item on its right, and the tutorial asks to swap the two: the game
	/// waits in the tutorial state until the charged item has gone off.
	/// </summary>
	public bool CheckAndShowUseChargedItemTutorial()
	{
		if (Level != Match3Manager.LEVEL_ID_SHOW_CHARGED_ITEM || m_IsChargedItemTutorialShown || !Match3Manager.Instance.IsPlayingState)
		{
			return false;
		}
		GameBoard gameBoard = Match3Manager.Instance.GameBoard;
		float bestDistance = float.MaxValue;
		for (int row = 0; row < GameBoard.MAX_ROW; row++)
		{
			for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
			{
				GameBoardCell cell = gameBoard.GetCell(column, row);
				GameBoardCell rightCell = gameBoard.GetCell(column + 1, row);
				float distance = Mathf.Abs(column - GameBoard.MAX_COLUMN * 0.5f) + Mathf.Abs(row - GameBoard.MAX_ROW * 0.5f);
				if (cell != null && cell.IsHasContentAndContentIsSimpleItem() && rightCell != null && rightCell.IsHasContentAndContentIsSimpleItem() && distance < bestDistance)
				{
					bestDistance = distance;
					m_ChargedItemColumn = column;
					m_ChargedItemRow = row;
				}
			}
		}
		if (bestDistance == float.MaxValue)
		{
			return false;
		}
		m_IsChargedItemTutorialShown = true;
		m_IsChargedItemTutorial = true;
		m_IsChargedItemDestroyed = false;
		m_ChargedItem = null;
		Match3Manager.Instance.SetGameState(State.Tutorial);
		return true;
	}

	public void GetColumnAndRowForUseChargedItem(out int column, out int row)
	{
		column = m_ChargedItemColumn;
		row = m_ChargedItemRow;
	}

	/// <summary>
	/// The charged item has landed: only it and its right neighbour can be used, the hand swaps
	/// them.
	/// </summary>
	public void ShowTutorialUseChargedItem()
	{
		if (!m_IsChargedItemTutorial || m_ChargedItem != null)
		{
			return;
		}
		GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(m_ChargedItemColumn, m_ChargedItemRow);
		m_ChargedItem = cell.Content;
		View.ResetTutorial();
		new Match3TutorialCell(m_ChargedItemColumn, m_ChargedItemRow, true);
		new Match3TutorialCell(m_ChargedItemColumn + 1, m_ChargedItemRow, true);
		View.ShowCustomShape(ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_4.ToString(), "TA_M3_Tutorial_Circle"), cell.transform.position + Match3TutorialCell.HALF_RIGHT_TUTORIAL_CELL, 2f * GameBoardCell.CELL_SIZE, GameBoardCell.CELL_SIZE, false);
		View.ShowTutorial(true, false, false, cell.transform.position + new Vector3(2f * GameBoardCell.CELL_SIZE, 0f, 0f), UIPivot.UI_PIVOT_CENTER_LEFT, WrapperUILocalization.Instance.GetTutorial_M3_17());
		View.ShowTutorialHand(cell.transform.position, Direction.Right);
	}

	/// <summary>
	/// On the reward level, the reward bar is pointed out once; a tap closes it.
	/// </summary>
	public void CheckAndShowRewardProgressTutorial()
	{
		if (Level != Match3Manager.LEVEL_ID_SHOW_REWARD || m_IsRewardProgressTutorialShown)
		{
			return;
		}
		m_IsRewardProgressTutorialShown = true;
		Vector3 position = Match3Manager.Instance.GetRectTransformRewardProgressUI().position;
		View.ResetTutorial();
		View.ShowCustomShape(ObjectsManager.GetSpriteFromAtlases(eListTextures.TA_M3_4.ToString(), "TA_M3_Tutorial_Circle"), position, 3f, 1.5f, false);
		View.ShowTutorialArrow(position + new Vector3(0f, 3.7f, 0f), Direction.Down);
		View.ShowTutorial(false, true, true, position, UIPivot.UI_PIVOT_CENTER);
	}

	public bool IsNeedShowRewardTutorial()
	{
		return Level == Match3Manager.LEVEL_ID_SHOW_REWARD && !m_IsRewardTutorialShown;
	}

	/// <summary>
	/// On the reward level the reward window comes with a text to open a shell, until one is
	/// opened.
	/// </summary>
	public bool CheckAndShowRewardTutorial()
	{
		if (!IsNeedShowRewardTutorial())
		{
			return false;
		}
		m_IsRewardTutorialShown = true;
		m_IsRewardTutorialVisible = true;
		View.ResetTutorial();
		View.ShowTutorial(true, false, false, Vector3.zero, UIPivot.UI_PIVOT_CENTER_BOTTOM, WrapperUILocalization.Instance.GetTutorial_M3_8());
		return true;
	}

	public void OpenReward()
	{
		if (m_IsRewardTutorialVisible)
		{
			m_IsRewardTutorialVisible = false;
			View.FadeUITutorial(View.DeactivateUITutorial);
		}
	}
}
