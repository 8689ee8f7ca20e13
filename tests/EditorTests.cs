/*
 * Drives the level editor scene Match3Editor with scripted commands and checks both the board tree
 * and the level files it writes. Editor opens the scene, copies the streaming assets and starts a
 * new level. Paint, Goal and Save wrap the clicks for a tool, a victory condition and the save
 * dialog. Level builds a saved file's path, so tests read the file directly with File.Exists and
 * File.ReadAllText. Save returns the text of both the info dialog and the question dialog, so one
 * call shows either a refusal or an overwrite question.
 */
using System.IO;
using Xunit;

/// <summary>Jobs 21-23: the level editor's files, painting and settings, play-test and return.</summary>
public class EditorTests
{
	/// <summary>The editor as the Unity editor starts it. It saves its levels under streamingAssetsPath (LevelDescription.LEVEL_PATH),
	/// so the test points streamingAssetsPath at a copy in its own data folder.</summary>
	static Play Editor()
	{
		Play play = new Play("Match3Editor");
		// The copy is made before any click, so every save the test makes goes into it.
		Play.CopyStreamingAssets();
		play.Do("wait 1", "click m_NewButtonMainMenu", "click m_CreateButton");
		return play;
	}

	/// <summary>
	/// The name is used as given, with no Level_ prefix added, so callers pass the full file name.
	/// </summary>
	static string Level(string name) => LevelDescription.LEVEL_PATH + name + LevelDescription.LEVEL_EXTENSION;

	static void Paint(Play play, string tool, params string[] cells)
	{
		// The tool is picked once by clicking its Piece child. Each cell, named Cell(x,y) as in
		// the board tree, is then clicked in turn.
		play.Do("click " + tool + "/Piece");
		foreach (string cell in cells)
			play.Do("click Cell(" + cell + ")");
	}

	static void Goal(Play play, string goal, string count = null)
	{
		// With no count the goal is only clicked, as for VICTORY_TILE or VICTORY_BIG_BOSS; with a
		// count its Count field is typed.
		play.Do("click m_VictoryConditionButtonDialogMenu", count == null ? "click " + goal : "type " + goal + "/Count " + count, "click VictoryConditionDialog/m_ConfirmButton");
	}

	static string Save(Play play, string name)
	{
		play.Do("click m_SaveButtonMainMenu", "type SaveLoadLevelDialog/FileName " + name, "click SaveLoadLevelDialog/Confirm");
		// A save can end in either dialog: an info message for a refusal or a question for an
		// existing file. Both are asked for in one call.
		return play.Do("tree InfoDialog/m_InfoText", "tree QuestionDialog/m_QuestionText");
	}

	[Fact]
	public void ASaveWithoutGoalIsRefused_WithAGoalTheLevelIsWritten()
	{
		using (Play play = Editor())
		{
			// The save is refused and no file is written; the info dialog is closed before the
			// goal is set.
			Assert.Contains("Please add Victory condition", Save(play, "Level_50"));
			Assert.False(File.Exists(Level("Level_50")));
			play.Do("click InfoDialog/m_ConfirmButton");
			Goal(play, "VICTORY_ITEM_1", "10");
			Save(play, "Level_50");
			// A goal with a count is written as a Goal element with VictoryType and Value
			// attributes.
			Assert.Contains("<Goal VictoryType=\"VICTORY_ITEM_1\" Value=\"10\" />", File.ReadAllText(Level("Level_50")));
		}
	}

	[Fact]
	public void APaintedLevelSavedIsReadBackEqualAndPlays()
	{
		using (Play play = Editor())
		{
			// A tile, an unmovable block, ice, a wall, an item, a combo item and an edited cell
			// are painted, so the round trip covers many kinds of cell content.
			Paint(play, "Tools/Tool_TILE_1", "2,4", "3,4");
			Paint(play, "Tools/Tool_BLOCK_UNMOVABLE_2", "5,5");
			Paint(play, "Tools/Tool_COVER_ICE_1", "6,6");
			Paint(play, "Tools/Tool_WALL_VERTICAL_1", "1,1");
			Paint(play, "Items/Tool_ITEM_3", "7,2");
			Paint(play, "Tools/Tool_ITEM_COMBO_M", "8,2");
			Paint(play, "Tools/Tool_EDIT_CELL", "0,0");
			play.Do("click m_MoveLimitButtonDialogMenu", "type MoveLimitDialog/m_MoveLimitInputField 25", "click MoveLimitDialog/m_ConfirmButton");
			play.Do("click m_LevelDifficultButtonDialog", "click LevelDifficultDialog/m_HardButton");
			Goal(play, "VICTORY_TILE");
			Save(play, "Level_50");
			// A new level clears the board, so the tile found after loading can only come from the
			// file.
			play.Do("click m_NewButtonMainMenu", "click m_CreateButton");
			Assert.DoesNotContain("Tile(Clone)", play.Do("tree Cell(2,4)"));

			play.Do("click m_LoadButtonMainMenu", "click Files/Level_50", "click SaveLoadLevelDialog/Confirm");
			// The tree line reads as the field name followed by [InputField="value"], so the part
			// after the first quote is the field's value.
			Assert.Equal("Level_50", play.Do("tree m_LevelNameInputField").Split('"')[1]);
			Assert.Contains("Tile(Clone)", play.Do("tree Cell(2,4)"));
			Save(play, "Level_51");
			string level = File.ReadAllText(Level("Level_50"));
			// Saving the loaded level under another name must give identical text, so loading and
			// saving lose nothing.
			Assert.Equal(level, File.ReadAllText(Level("Level_51")));
			Assert.Contains("MoveLimit=\"25\" LevelDifficult=\"LEVEL_DIFFICULT_HARD\"", level);
			// VICTORY_TILE was given no count; its value 2 matches the two tiles painted at 2,4
			// and 3,4.
			Assert.Contains("<Goal VictoryType=\"VICTORY_TILE\" Value=\"2\" />", level);

			// The play-test opens Match3Scene with the same board content.
			play.Do("click m_PlayButtonMainMenu", "wait 5");
			Assert.Equal("Match3Scene", play.Scene);
			Assert.Contains("Tile(Clone)", play.Do("tree Cell(3,4)"));
			Assert.Contains("BlockUnmovable(Clone)", play.Do("tree Cell(5,5)"));
			Assert.Contains("CoverIce(Clone)", play.Do("tree Cell(6,6)"));
			Assert.Contains("ItemComboM(Clone)", play.Do("tree Cell(8,2)"));
		}
	}

	[Fact]
	public void PlayTestThenBackInTheEditorWithTheSameLevel()
	{
		using (Play play = Editor())
		{
			Paint(play, "Tools/Tool_BLOCK_1", "4,4");
			Goal(play, "VICTORY_ITEM_2", "15");
			// Typing 7 shows as Level_7, and the level is played without being saved.
			play.Do("type m_LevelNameInputField 7", "click m_PlayButtonMainMenu", "wait 5");
			Assert.Equal("Match3Scene", play.Scene);
			// Escape in the play-test returns to the editor with the same name and board.
			play.Do("key Escape", "wait 3");
			Assert.Equal("Match3Editor", play.Scene);
			Assert.Equal("Level_7", play.Do("tree m_LevelNameInputField").Split('"')[1]);
			// Tool_BLOCK_1 shows in the editor cell as BlockGround(Clone).
			Assert.Contains("BlockGround(Clone)", play.Do("tree Cell(4,4)"));
			// The play-test writes the level under Level_100000, not under Level_7.
			Assert.Contains("<Goal VictoryType=\"VICTORY_ITEM_2\" Value=\"15\" />", File.ReadAllText(Level("Level_100000")));
		}
	}

	[Theory]
	[InlineData("treasure", "Please add treasure to all treasure variants")]
	[InlineData("walker", "Please add more walker item path")]
	[InlineData("ingredient", "Please add exit for ingredient")]
	public void EachSaveRuleRefusesSaveAndPlayTest(string fault, string message)
	{
		using (Play play = Editor())
		{
			Goal(play, "VICTORY_ITEM_1", "10");
			// treasure: two variants are made, but only the first gets a treasure piece.
			if (fault == "treasure")
			{
				play.Do("click m_CreateTreasureVariantButton");
				Paint(play, "Tools/Tool_TREASURE_1_2", "3,3");
				play.Do("click m_CreateTreasureVariantButton");
			}
			// walker: a walker path of three cells on its own is refused.
			if (fault == "walker")
				Paint(play, "Tools/Tool_WALKER_PATH", "0,3", "1,3", "2,3");
			// ingredient: an ingredient at probability 50 and its goal are set, but no exit is
			// painted.
			if (fault == "ingredient")
			{
				play.Do("click m_IngredientSelectButtonDialogMenu", "click SelectIngredientDialog/Ingredients/ITEM_INGREDIENT_1", "type ITEM_INGREDIENT_1/Probability 50", "click SelectIngredientDialog/m_ConfirmButton");
				Goal(play, "VICTORY_INGREDIENT_1", "3");
			}
			Assert.Contains(message, Save(play, "Level_50"));
			Assert.False(File.Exists(Level("Level_50")));
			// The same rule blocks the play-test: the scene stays Match3Editor and shows the same
			// message.
			play.Do("click InfoDialog/m_ConfirmButton", "type m_LevelNameInputField 50", "click m_PlayButtonMainMenu", "wait 1");
			Assert.Equal("Match3Editor", play.Scene);
			Assert.Contains(message, play.Do("tree InfoDialog/m_InfoText"));
		}
	}

	[Fact]
	public void SavingOverAFileAsks_NoKeepsIt_YesReplacesIt()
	{
		using (Play play = Editor())
		{
			Goal(play, "VICTORY_ITEM_1", "10");
			Save(play, "Level_50");
			play.Do("click m_MoveLimitButtonDialogMenu", "type MoveLimitDialog/m_MoveLimitInputField 30", "click MoveLimitDialog/m_ConfirmButton");
			// The move limit changed to 30 after the first save, so saving under the same name
			// asks before replacing the file.
			Assert.Contains("already exists. Do you want to replace it?", Save(play, "Level_50"));
			play.Do("click QuestionDialog/m_NoButton");
			Assert.Equal("Save level:", play.Text("SaveLoadLevelDialog/Title"));
			// No returns to the save dialog, and the file keeps 5, the value from the first save,
			// where no move limit was set.
			Assert.Contains("MoveLimit=\"5\"", File.ReadAllText(Level("Level_50")));
			play.Do("click SaveLoadLevelDialog/Confirm", "click QuestionDialog/m_YesButton");
			Assert.Contains("MoveLimit=\"30\"", File.ReadAllText(Level("Level_50")));
		}
	}

	[Fact]
	public void DeletingFromTheListAsks_OpeningAMissingFileSaysSo()
	{
		using (Play play = Editor())
		{
			Goal(play, "VICTORY_ITEM_1", "10");
			Save(play, "Level_50");
			play.Do("click m_LoadButtonMainMenu");
			// Delete shows only after the file's Edit is clicked.
			Assert.DoesNotContain("Delete", play.Do("tree Files/Level_50"));
			play.Do("click Files/Level_50/Edit", "click Files/Level_50/Delete");
			Assert.Contains("Do you realy want delete file?", play.Text("QuestionDialog/m_QuestionText"));
			play.Do("click QuestionDialog/m_YesButton");
			Assert.False(File.Exists(Level("Level_50")));
			Assert.Equal("Load level:", play.Text("SaveLoadLevelDialog/Title"));
			Assert.DoesNotContain("Level_50", play.Do("tree Files"));

			// Asking for the deleted name gives a not-found message, and confirming it goes back
			// to the load dialog.
			play.Do("type SaveLoadLevelDialog/FileName Level_50", "click SaveLoadLevelDialog/Confirm");
			Assert.Contains("not found.", play.Text("InfoDialog/m_InfoText"));
			play.Do("click InfoDialog/m_ConfirmButton");
			Assert.Equal("Load level:", play.Text("SaveLoadLevelDialog/Title"));
		}
	}

	[Theory]
	[InlineData("7", "Level_7")]
	[InlineData("Level_7", "")]
	[InlineData("seven", "")]
	public void TheLevelNameFieldTakesANumberOnly(string typed, string shown)
	{
		using (Play play = Editor())
		{
			play.Do("type m_LevelNameInputField " + typed);
			// The field takes a number only: 7 shows as Level_7, while Level_7 or seven leave the
			// field empty.
			Assert.Equal(shown, play.Do("tree m_LevelNameInputField").Split('"')[1]);
		}
	}

	[Fact]
	public void ALevelHasAtMostTwoGoals()
	{
		using (Play play = Editor())
		{
			// The third goal clicked is dropped, so the file has VICTORY_ITEM_2 but not
			// VICTORY_ITEM_3.
			play.Do("click m_VictoryConditionButtonDialogMenu", "click VICTORY_ITEM_1", "click VICTORY_ITEM_2", "click VICTORY_ITEM_3", "click VictoryConditionDialog/m_ConfirmButton");
			Save(play, "Level_50");
			string level = File.ReadAllText(Level("Level_50"));
			Assert.Contains("VICTORY_ITEM_2", level);
			Assert.DoesNotContain("VICTORY_ITEM_3", level);
		}
	}

	[Fact]
	public void SpawnListsPruneThePaletteTheBoardAndTheGoals()
	{
		using (Play play = Editor())
		{
			Paint(play, "Items/Tool_ITEM_2", "3,3");
			Assert.Contains("Item(Clone)", play.Do("tree Cell(3,3)"));
			Goal(play, "VICTORY_ITEM_2", "12");
			play.Do("click m_IngredientSelectButtonDialogMenu", "click SelectIngredientDialog/Ingredients/ITEM_INGREDIENT_1", "type ITEM_INGREDIENT_1/Probability 50", "click SelectIngredientDialog/m_ConfirmButton");
			Paint(play, "Tools/Tool_INGREDIENT_EXIT", "4,8");
			Assert.Contains("ExitIcon(Clone)", play.Do("tree Cell(4,8)"));

			// Clicking ITEM_2 and ITEM_INGREDIENT_1 again takes them out of their spawn lists.
			play.Do("click m_ItemSelectButtonDialogMenu", "click SelectItemDialog/Items/ITEM_2", "click SelectItemDialog/m_ConfirmButton");
			play.Do("click m_IngredientSelectButtonDialogMenu", "click SelectIngredientDialog/Ingredients/ITEM_INGREDIENT_1", "click SelectIngredientDialog/m_ConfirmButton");
			// The item's tool leaves the palette, and the item at 3,3 and the exit at 4,8 leave
			// the board.
			Assert.DoesNotContain("Tool_ITEM_2", play.Do("tree Items"));
			Assert.DoesNotContain("Item(Clone)", play.Do("tree Cell(3,3)"));
			Assert.DoesNotContain("ExitIcon(Clone)", play.Do("tree Cell(4,8)"));
			// The VICTORY_ITEM_2 goal is removed along with the item, so a save again asks for a
			// victory condition.
			Assert.Contains("Please add Victory condition", Save(play, "Level_50"));
		}
	}

	[Fact]
	public void SettingsDialogsKeepTheirLimits_BossAndPathTargetAreSaved()
	{
		using (Play play = Editor())
		{
			// Each dialog limits its value: a move limit of 3 is saved as 5, a charge of -150 as
			// -100, and a boss life of 0 as 1.
			play.Do("click m_MoveLimitButtonDialogMenu", "type MoveLimitDialog/m_MoveLimitInputField 3", "click MoveLimitDialog/m_ConfirmButton");
			play.Do("click m_ChargedItemButtonDialog", "type ChargedItemDialog/m_ChargedItemInputField -150", "click ChargedItemDialog/m_ConfirmButton");
			play.Do("click m_BossButtonDialog", "click BossDialog/Items/Item_4", "type BossDialog/m_LifeLimitInputField 0", "click BossDialog/m_ConfirmButton");
			play.Do("click m_PathTargetSelectButtonDialogMenu", "click Targets/PATH_TARGET_L", "click SelectPathTargetDialog/m_ConfirmButton");
			Paint(play, "Tools/Tool_BLOCK_BIG_BOSS", "5,4");
			Goal(play, "VICTORY_BIG_BOSS");
			Save(play, "Level_50");
			string level = File.ReadAllText(Level("Level_50"));
			Assert.Contains("MoveLimit=\"5\"", level);
			Assert.Contains("AdditionalChargeSpeed=\"-100\"", level);
			Assert.Contains("PathTargetType=\"PATH_TARGET_L\"", level);
			Assert.Contains("<Boss ItemTypeBoss=\"ITEM_4\" LifeBoss=\"1\" />", level);
			Assert.Contains("Block=\"BLOCK_BIG_BOSS\" BlockLife=\"1\"", level);
		}
	}

	[Fact]
	public void APortalEntranceArmsItsExit_DeletingOneRemovesThePair()
	{
		using (Play play = Editor())
		{
			// After the entrance at 2,2, PortalIn is missing from the editor tree until the exit
			// is placed at 5,5; then both cells hold a Portal.
			Paint(play, "PortalIn", "2,2");
			Assert.DoesNotContain("PortalIn", play.Do("tree Match3Editor"));
			play.Do("click Cell(5,5)");
			Assert.Contains("PortalIn", play.Do("tree Match3Editor"));
			Assert.Contains("Portal(Clone)", play.Do("tree Cell(2,2)"));
			Assert.Contains("Portal(Clone)", play.Do("tree Cell(5,5)"));
			// Deleting the portal at 5,5 also removes the one at 2,2.
			Paint(play, "Tools/Tool_DELETE_PORTAL", "5,5");
			Assert.DoesNotContain("Portal(Clone)", play.Do("tree Cell(2,2)"));
		}
	}
}
