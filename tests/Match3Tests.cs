/*
 * Plays the match-3 scene through Play's text commands and reads the board directly through
 * Match3Manager.Instance.GameBoard. Level enters a stored level from the location. Custom first
 * writes a hand-made level XML and points the profile at it. Types, Line and FindSwap search a
 * margin-padded copy of the piece types for a swap that does or does not line up three. Swap
 * performs it by pointer, and Settle waits for a stable board so every assert reads a still board.
 * Stored, Booster and Wealth read the stored profile and tables after each step.
 */
using System;
using System.IO;
using System.Linq;
using Model;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 13-20: start a level, play it, special pieces, boosters, the shop, win, lose, the tutorial.</summary>
public class Match3Tests
{
	/// <summary>
	/// Read through the singleton on every access, so it follows whichever board the current level
	/// built.
	/// </summary>
	static GameBoard Board => Match3Manager.Instance.GameBoard;

	static ModelProfile Stored => UserProfileRequest.LoadUserProfile();

	/// <summary>
	/// Stored count of the booster whose name equals the enum's name.
	/// </summary>
	static int Booster(eBooster booster) => BoosterRequest.GetAllBooster().Find(b => b.name == booster.ToString()).count;

	/// <summary>What the shells can pay: soft currency, resources and boosters, summed.</summary>
	static int Wealth() => Stored.soft_currency_count + ResourcesRequest.GetAllResources().Sum(r => r.count) + BoosterRequest.GetAllBooster().Sum(b => b.count);

	/// <summary>
	/// Loads the stored booster row, sets its count and writes it back; used in setup so the intro
	/// and HUD start from that count.
	/// </summary>
	static void SetBooster(eBooster booster, int count)
	{
		ModelBooster stored = BoosterRequest.GetAllBooster().Find(b => b.name == booster.ToString());
		stored.count = count;
		BoosterRequest.UpdateBooster(stored);
	}

	/// <summary>
	/// Writes current_level into the stored profile; the start-level button then opens that level.
	/// </summary>
	static void SetLevel(int level)
	{
		ModelProfile profile = Stored;
		profile.current_level = level;
		UserProfileRequest.UpdateProfile(profile);
	}

	/// <summary>From the location: the start-level button, the intro's Play (after the intro commands), the goals; then play.</summary>
	static Play Level(Action before = null, string intro = "wait 0")
	{
		// The location is entered with the setup, then the intro opens and the intro commands run
		// ("wait 0" does nothing). Start is pressed, and 8 s pass so the goals window has gone
		// before play.
		Play play = Play.InLocation(before);
		play.Do("click ButtonStartLevel", "wait 1", intro, "click m_ButtonStart", "wait 8");
		return play;
	}

	/// <summary>Plays a level of the test's own, stored as level <paramref name="number"/> in a copy of the game's
	/// StreamingAssets: rows of colours (top row first; the top row spawns colours 3-5; C is a charged piece), 20 moves.</summary>
	static Play Custom(int number, string[] rows, string goal = "VICTORY_ITEM_1\" Value=\"99", Action before = null, string intro = "wait 0")
	{
		return Level(() =>
		{
			Play.CopyStreamingAssets();
			// Each row becomes a Row of existing cells filled at start, and only row 0 has IsSpawn
			// true. A character k becomes Content ITEM_k, or ITEM_COMBO_CHARGED for C. goal is
			// spliced inside the VictoryType quotes, so it carries its own closing quote and
			// Value; the default gives VictoryType="VICTORY_ITEM_1" Value="99".
			File.WriteAllText(LevelDescription.LEVEL_PATH + "Level_" + number + ".xml", "<Level GameType=\"SWAP\" MoveLimit=\"20\"><Cells>"
				+ string.Concat(rows.Select((row, r) => "<Row>" + string.Concat(row.Select(k => "<Cell IsExist=\"true\" IsSpawn=\"" + (r == 0 ? "true" : "false")
				+ "\" CanFillOnStart=\"true\" Content=\"ITEM_" + (k == 'C' ? "COMBO_CHARGED" : k.ToString()) + "\" />")) + "</Row>"))
				+ "</Cells><SpawnItems><Item ItemType=\"ITEM_3\" Probability=\"30\" /><Item ItemType=\"ITEM_4\" Probability=\"30\" /><Item ItemType=\"ITEM_5\" Probability=\"30\" />"
				+ "</SpawnItems><Victory><Goal VictoryType=\"" + goal + "\" /></Victory></Level>");
			// The profile points at the written level so the start button opens it; the caller's
			// setup runs last and may set boosters on top.
			SetLevel(number);
			before?.Invoke();
		}, intro);
	}

	/// <summary>7x5 cells of colours 3-5 in diagonal stripes (no line, no move), with the cells given set to the colour given.</summary>
	static string[] Stripes(params (int col, int row, char colour)[] set)
	{
		// The colour at (c, r) is 3 + (c + r) % 3 unless set names that cell: (0,0) is 3, (1,0) 4,
		// (2,0) 5 and (0,1) 4. Equal colours meet only along diagonals, so no two neighbours in a
		// row or column match. If set names a cell twice, its first entry wins.
		return Enumerable.Range(0, 5).Select(r => string.Concat(Enumerable.Range(0, 7).Select(c =>
			set.Where(x => x.col == c && x.row == r).Select(x => x.colour).DefaultIfEmpty((char)('3' + (c + r) % 3)).First()))).ToArray();
	}

	/// <summary>Two blues above a red in column 2, a blue right of the red: the swap BLUE_SWAP lines up three blues.</summary>
	static readonly (int, int, char)[] BLUES = { (2, 0, '2'), (2, 1, '2'), (2, 2, '1'), (3, 2, '2') };
	/// <summary>
	/// Given as (col1, row1, col2, row2). The blue at (3,2) trades with the red at (2,2) and lands
	/// under the blues at (2,0) and (2,1), making a column of three; without BLUES, (3,2) would be
	/// colour 5.
	/// </summary>
	static readonly (int, int, int, int) BLUE_SWAP = (3, 2, 2, 2);

	/// <summary>Level 1 is a fixed board, 5 moves, 3 reds to collect, reds never spawn: this swap lines up the reds.</summary>
	static readonly (int, int, int, int) WIN_SWAP = (2, 6, 3, 6);

	/// <summary>
	/// Returns -1 for a missing cell or for content that is not an Item, so combos and blocks never
	/// count toward a line.
	/// </summary>
	static int TypeAt(int col, int row)
	{
		GameBoardCell cell = Board.GetCell(col, row);
		return cell != null && cell.Content is Item ? cell.Content.Type : -1;
	}

	/// <summary>The pieces' types by column and row, with a margin of -1.</summary>
	static int[,] Types()
	{
		// Board cell (c, r) is stored at t[c + 1, r + 1], leaving a ring of -1 around it that
		// stops Line's scans without bounds checks.
		int[,] t = new int[GameBoard.MAX_COLUMN + 2, GameBoard.MAX_ROW + 2];
		for (int c = 0; c < GameBoard.MAX_COLUMN + 2; c++)
			for (int r = 0; r < GameBoard.MAX_ROW + 2; r++)
				t[c, r] = c > 0 && r > 0 && c <= GameBoard.MAX_COLUMN && r <= GameBoard.MAX_ROW ? TypeAt(c - 1, r - 1) : -1;
		return t;
	}

	/// <summary>Whether the piece at (col,row) of the type grid t lines up three or more.</summary>
	static bool Line(int[,] t, int col, int row)
	{
		// Counts the run through the piece horizontally in h and vertically in v, each starting at
		// 1 for the piece itself. Each scan stops at the first other type, at the latest the -1
		// margin, which requires k of at least 1; FindSwap only calls it so. Example: types 2 2
		// [2] 2 in a row give h = 1 + 1 + 2 = 4.
		int k = t[col + 1, row + 1], h = 1, v = 1;
		for (int i = 1; t[col + 1 + i, row + 1] == k; i++) h++;
		for (int i = 1; t[col + 1 - i, row + 1] == k; i++) h++;
		for (int i = 1; t[col + 1, row + 1 + i] == k; i++) v++;
		for (int i = 1; t[col + 1, row + 1 - i] == k; i++) v++;
		return k > 0 && (h >= 3 || v >= 3);
	}

	/// <summary>A swap of two neighbouring plain pieces that lines up three (or nothing), touching no piece of the colours given.</summary>
	static (int, int, int, int) FindSwap(bool matching, params int[] avoid)
	{
		// Cells are tried row by row, left to right, each with its right then its lower neighbour.
		// The first fitting pair is returned, so a given board always yields the same swap.
		for (int r = 0; r < GameBoard.MAX_ROW; r++)
			for (int c = 0; c < GameBoard.MAX_COLUMN; c++)
				foreach ((int dc, int dr) in new[] { (1, 0), (0, 1) })
				{
					// Types is read again for every candidate because the previous candidate's
					// trial swap was written into t.
					int[,] t = Types();
					int a = t[c + 1, r + 1], b = t[c + 1 + dc, r + 1 + dr];
					// Skips pairs with a missing or non-plain piece, two equal colours (a swap
					// that changes nothing) and any avoided colour.
					if (a < 1 || b < 1 || a == b || avoid.Contains(a) || avoid.Contains(b))
						continue;
					t[c + 1, r + 1] = b;
					t[c + 1 + dc, r + 1 + dr] = a;
					// matching true wants a line at either end of the swap; false wants neither
					// end to make one.
					if ((Line(t, c, r) || Line(t, c + dc, r + dr)) == matching)
						return (c, r, c + dc, r + dr);
				}
		// Reached only when no pair on the board fits; the reshuffle test relies on FindSwap(true)
		// not throwing.
		throw new InvalidOperationException("no such swap");
	}

	/// <summary>Swaps two neighbouring pieces as a finger does (down on one, enter and up on the other), then waits until the board is still.</summary>
	static void Swap(Play play, (int c1, int r1, int c2, int r2) s)
	{
		// Both piece paths are built before any pointer event, since the swap moves the contents
		// they name.
		string from = Piece(s.c1, s.r1), to = Piece(s.c2, s.r2);
		play.Do("down " + from, "enter " + to, "up " + to);
		Settle(play);
	}

	/// <summary>
	/// Path of the piece under its cell, for example Cell(3,2)/Item(Clone).
	/// </summary>
	static string Piece(int col, int row) => "Cell(" + col + "," + row + ")/" + Board.GetCell(col, row).Content.name;

	static void Settle(Play play)
	{
		// Waits 1 s, then polls IsGameBoardStable up to 20 times at 0.5 s, so Settle lasts 1 to 11
		// s and returns even if the board is still moving.
		play.Do("wait 1");
		for (int i = 0; i < 20 && !Board.IsGameBoardStable(); i++)
			play.Do("wait 0.5");
	}

	/// <summary>Plays the moves out with swaps that match but touch no red.</summary>
	static void PlayOutTheMoves(Play play)
	{
		// Colour 1 is the red that level 1 collects, and matching it could win the level instead
		// of running out of moves. The loop stops when MoveLimit reaches 0 or after 20 swaps.
		for (int i = 0; i < 20 && Match3Manager.Instance.MoveLimit > 0; i++)
			Swap(play, FindSwap(true, 1));
		play.Do("wait 3");
	}

	[Fact]
	public void TheStartLevelButtonShowsTheLevel_ItsIntroStartsIt_TheGoalsShowThenPlayBegins()
	{
		using (Play play = Play.InLocation())
		{
			Assert.Equal("1", play.Text("ButtonStartLevel/m_numberLevel"));
			play.Do("click ButtonStartLevel", "wait 1");
			Assert.Equal("Level 1", play.Text("WindowMatch3Intro(Clone)/m_TextHeader"));
			play.Do("click m_ButtonStart", "wait 2");
			Assert.Equal("Match3Scene", play.Scene);
			// Right after Start only the goals window shows. 2 s later no window is left, the HUD
			// reads level 1, 5 moves and 0 of 3, and the state is Playing.
			Assert.Equal("WindowMatch3Goals(Clone)", Windows(play));
			play.Do("wait 2");
			Assert.Equal(("", "Lv. 1", "5", "0/3"), (Windows(play), play.Text("HUD/Level"), play.Text("HUD/MoveLimit"), play.Text("HUD/Goals/Goal1/Count")));
			Assert.Equal(State.Playing, Match3Manager.Instance.GameState);
		}
	}

	[Fact]
	public void PastTheLastLevel_TheButtonListsTheFinishedLevels_APickedOneStarts()
	{
		using (Play play = Play.InLocation(() => SetLevel(15)))
		{
			Assert.Equal("Pick a level", play.Text("ButtonStartLevel/m_numberLevel"));
			play.Do("click ButtonStartLevel", "wait 1");
			// Counts buttonOpen occurrences in the window's tree: with level 15 stored, levels 1
			// to 14 are listed.
			Assert.Equal(14, play.Do("tree WindowSelectMatch3Level(Clone)").Split("buttonOpen").Length - 1);
			Assert.Equal("1", play.Text("levelSelectCellObject(Clone)/textLevelNumber"));
			play.Do("click levelSelectCellObject(Clone)/buttonOpen", "wait 1");
			Assert.Equal("Level 1", play.Text("WindowMatch3Intro(Clone)/m_TextHeader"));
			play.Do("click m_ButtonStart", "wait 6");
			Assert.Equal(("Lv. 1", "5"), (play.Text("HUD/Level"), play.Text("HUD/MoveLimit")));
		}
	}

	[Fact]
	public void AMatchingSwapClearsRefillsAndTakesAMove_OneThatMatchesNothingSwapsBack()
	{
		using (Play play = Level())
		{
			// Avoiding reds keeps the goal at 0/3 while a move is spent (5 to 4). All 49 cells of
			// the 7 by 7 board must hold plain pieces again after the refill.
			Swap(play, FindSwap(true, 1));
			Assert.Equal(("4", "0/3"), (play.Text("HUD/MoveLimit"), play.Text("HUD/Goals/Goal1/Count")));
			Assert.DoesNotContain(-1, Enumerable.Range(0, 49).Select(i => TypeAt(i % 7, i / 7)));
			int[,] before = Types();
			// The non-matching swap must be undone: the types equal those before and no move is
			// taken.
			Swap(play, FindSwap(false));
			Assert.Equal(before, Types());
			Assert.Equal("4", play.Text("HUD/MoveLimit"));
		}
	}

	[Fact]
	public void ALineOfFourMakesACombo_ADoubleTapFiresIt_FillingTheChargeMeter()
	{
		// A blue added at (2,3) makes BLUE_SWAP line up four in column 2.
		using (Play play = Custom(900, Stripes(BLUES.Append((2, 3, '2')).ToArray())))
		{
			Swap(play, BLUE_SWAP);
			Assert.Contains("ItemComboS(Clone)", play.Do("tree GameBoard"));
			// The swap and the firing each cost a move, 20 to 18, and the cleared pieces fill the
			// charge meter above zero.
			play.Do("click ItemComboS(Clone)", "click ItemComboS(Clone)");
			Settle(play);
			Assert.Equal("18", play.Text("HUD/MoveLimit"));
			Assert.True(play.Host.Find("m_ChargeBoosterProgressBar").GetComponent<UnityEngine.UI.Image>().fillAmount > 0);
		}
	}

	[Fact]
	public void EachPieceOfTheBossColourHitsTheBoss_ItsBarFallsAndHidesWhenItIsGone()
	{
		using (Play play = Level(() => SetLevel(14)))
		{
			UnityEngine.UI.Slider bar = play.Host.Find("HUD/Boss/Slider").GetComponent<UnityEngine.UI.Slider>();
			Assert.Equal(1f, bar.value);
			// Up to 15 matching swaps, stopping once the boss reference is null. After each, the
			// bar must equal the boss's life over 4, so full life 4 reads 1 and a gone boss 0.
			for (int i = 0; i < 15 && BlockBigBoss.BLOCK_BIG_BOSS != null; i++)
			{
				Swap(play, FindSwap(true));
				play.Do("wait 2");
				Assert.Equal(BlockBigBoss.BLOCK_BIG_BOSS == null ? 0f : BlockBigBoss.BLOCK_BIG_BOSS.LifeGameBoardPiece / 4f, bar.value);
			}
			Assert.Null(BlockBigBoss.BLOCK_BIG_BOSS);
			Assert.False(bar.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void TheHammerBreaksThePieceTappedAndTakesOneFromTheBoosterTable()
	{
		// The charged piece is a move, so the stripes stay as they are.
		using (Play play = Custom(900, Stripes((0, 0, 'C'), (3, 2, '2')), "VICTORY_ITEM_2\" Value=\"99"))
		{
			Assert.Equal("1", play.Text("m_BoosterTextHammer"));
			// Hammer mode is entered from the HUD, then a down and up on the colour-2 piece at
			// (3,2) breaks it. The goal counts one ITEM_2, the 20 moves stay, and the stored
			// hammer count drops from 1 to 0.
			play.Do("click HUD/Boosters/Hammer", "down Cell(3,2)/Item(Clone)", "up Cell(3,2)/Item(Clone)");
			Settle(play);
			Assert.Equal(("1/99", "20"), (play.Text("HUD/Goals/Goal1/Count"), play.Text("HUD/MoveLimit")));
			Assert.Equal((0, "0"), (Booster(eBooster.booster_Hummer), play.Text("m_BoosterTextHammer")));
		}
	}

	[Fact]
	public void BoostersPickedInTheIntroArePlaced_LeavingBeforeASwapRefundsThem()
	{
		// Setup stores one Combo S+M booster and the intro toggle picks it, so the stored count
		// goes from 1 to 0 and both combos stand on the board. Escape before any swap leaves the
		// level and restores the count to 1.
		using (Play play = Custom(900, Stripes(), before: () => SetBooster(eBooster.booster_Combo_S_M, 1), intro: "click m_ToggleBoosterComboSM"))
		{
			Assert.Equal(0, Booster(eBooster.booster_Combo_S_M));
			string board = play.Do("tree GameBoard");
			Assert.Contains("ItemComboS(Clone)", board);
			Assert.Contains("ItemComboM(Clone)", board);
			play.Do("key Escape", "wait 5");
			Assert.Equal("Location_01_01", play.Scene);
			Assert.Equal(1, Booster(eBooster.booster_Combo_S_M));
		}
	}

	[Fact]
	public void WithNoBoosterLeftTheHudOpensTheShop_BuyingTakesHardCurrencyAndAddsIt()
	{
		// With zero hammers the HUD button opens the shop instead. The second booster cell buys a
		// hammer for 10 hard currency (50 to 40, count 0 to 1), and play resumes once the shop
		// closes.
		using (Play play = Custom(900, Stripes(), before: () => SetBooster(eBooster.booster_Hummer, 0)))
		{
			play.Do("click HUD/Boosters/Hammer", "wait 1");
			Assert.Equal("50", play.Text("WindowShop(Clone)/textCurrentHard"));
			play.Do("click contentGroup2Transform/buyBoosterCellObject(Clone)#2/buttonBuy", "wait 1");
			Assert.Equal(("40", "1"), (play.Text("WindowShop(Clone)/textCurrentHard"), play.Text("contentGroup2Transform/buyBoosterCellObject(Clone)#2/textBoosterCount")));
			Assert.Equal((40, 1), (Stored.head_currency_count, Booster(eBooster.booster_Hummer)));
			play.Do("click WindowShop(Clone)/buttonClose", "wait 1");
			Assert.Equal((State.Playing, "1"), (Match3Manager.Instance.GameState, play.Text("m_BoosterTextHammer")));
		}
	}

	[Fact]
	public void AWinStoresTheNextLevel_PaysAndShowsTheWinWindow_ContinueGoesBack()
	{
		using (Play play = Level())
		{
			// WIN_SWAP collects the three reds at once; the win stores level 2 and 510 soft
			// currency before Continue is pressed.
			Swap(play, WIN_SWAP);
			play.Do("wait 3");
			Assert.Equal("Level 1", play.Text("WindowMatch3Win(Clone)/m_TextLevelNumber"));
			Assert.Equal((2, 510), (Stored.current_level, Stored.soft_currency_count));
			play.Do("click m_ButtonContinue", "wait 8");
			Assert.Equal("Location_01_01", play.Scene);
			Assert.Equal("2", play.Text("ButtonStartLevel/m_numberLevel"));
		}
	}

	[Fact]
	public void FromLevel2OnTheMovesLeftFillTheRewardBar_ShellsPayAndMoreAttemptsCanBeBought_Level9GivesHammers()
	{
		// Stored as level 8 with a goal of three blues, so BLUE_SWAP wins at once with 19 moves
		// left.
		using (Play play = Custom(8, Stripes(BLUES), "VICTORY_ITEM_2\" Value=\"3"))
		{
			Swap(play, BLUE_SWAP);
			// Polls for up to 60 s while the moves left fill the reward bar.
			for (int i = 0; i < 60 && Windows(play) != "WindowMatch3Reward(Clone)"; i++)
				play.Do("wait 1");
			Assert.Equal(("WindowMatch3Reward(Clone)", "3"), (Windows(play), play.Text("m_TextCurrentAttempt")));
			Assert.Equal((9, 3, 510), (Stored.current_level, Booster(eBooster.booster_Hummer), Stored.soft_currency_count));
			// Any shell prize raises soft currency, a resource or a booster, so Wealth must grow
			// whatever the shell pays.
			int wealth = Wealth();
			play.Do("click Shells/Shell1", "wait 2");
			Assert.NotEqual("", play.Text("Shells/Shell1/Count"));
			Assert.True(Wealth() > wealth);
			Assert.Equal(("2", "+2 for", "9"), (play.Text("m_TextCurrentAttempt"), play.Text("m_TextButtonPurchaseAttemptCountFor"), play.Text("m_TextButtonPurchaseAttemptPrice")));
			// Buying adds 2 attempts to the 2 left for 9 hard currency, 50 to 41, giving 4.
			play.Do("click m_ButtonPurchaseRewardAttemptGO", "wait 1");
			Assert.Equal((41, "4"), (Stored.head_currency_count, play.Text("m_TextCurrentAttempt")));
			// Shells 2 and 3 are opened and the prizes claimed; the win window then names level 8,
			// the level played.
			play.Do("click Shells/Shell2", "wait 2", "click Shells/Shell3", "wait 2", "click m_ButtonClaimGO", "wait 3");
			Assert.Equal("Level 8", play.Text("WindowMatch3Win(Clone)/m_TextLevelNumber"));
			play.Do("click m_ButtonContinue", "wait 8");
			Assert.Equal(("Location_01_01", "9"), (play.Scene, play.Text("ButtonStartLevel/m_numberLevel")));
		}
	}

	[Fact]
	public void OutOfMoves_PreLoseOffersMoves_CancelShowsLose_ClosingTakesALife()
	{
		using (Play play = Level())
		{
			Swap(play, FindSwap(true, 1));
			// Escape mid-level opens the exit window, and its Continue keeps the level running.
			play.Do("key Escape", "wait 1");
			Assert.Equal("WindowMatch3Exit(Clone)", Windows(play));
			play.Do("click WindowMatch3Exit(Clone)/m_ButtonContinue", "wait 1");
			// The remaining moves are spent on non-red matches so the goal cannot be met; pre-lose
			// then offers +5 moves for 9.
			PlayOutTheMoves(play);
			Assert.Equal(("WindowMatch3PreLose(Clone)", "+5", "9"), (Windows(play), play.Text("m_TextMoveLimit"), play.Text("m_TextContinuePrice")));
			// OK declines the offer and shows the lose window. Closing it returns to the location
			// with one life taken (4 stored) and level 1 still current.
			play.Do("click m_ButtonOk", "wait 2");
			Assert.Equal("WindowMatch3Lose(Clone)", Windows(play));
			play.Do("click WindowMatch3Lose(Clone)/buttonClose", "wait 8");
			Assert.Equal("Location_01_01", play.Scene);
			Assert.Equal((4, 1), (Stored.life_count, Stored.current_level));
		}
	}

	[Fact]
	public void TheTutorialLetsOnlyItsSwapThrough_EachStepEndsOnItsSwapOrTap()
	{
		// Level 3 opens in the tutorial state. The swap (3,5)-(3,6) is not the tutorial's and must
		// leave the board as it was, while (2,6)-(2,5) is, taking a move (20 to 19). The next
		// step's swap (10,2)-(10,1) takes 19 to 18. The last step ends by tapping TutorialClose,
		// which returns to Playing and removes the panel.
		using (Play play = Level(() => SetLevel(3)))
		{
			Assert.Equal((State.Tutorial, "Make one more seahorse."), (Match3Manager.Instance.GameState, play.Text("Tutorial/TutorialPanel/Window/Text")));
			int[,] before = Types();
			Swap(play, (3, 5, 3, 6));
			Assert.Equal(before, Types());
			Swap(play, (2, 6, 2, 5));
			Assert.Equal(("19", "Once more!"), (play.Text("HUD/MoveLimit"), play.Text("Tutorial/TutorialPanel/Window/Text")));
			Swap(play, (10, 2, 10, 1));
			play.Do("wait 1");
			Assert.Equal(("18", "Bigger matches make stronger pieces."), (play.Text("HUD/MoveLimit"), play.Text("Tutorial/TutorialPanel/Window/Text")));
			play.Do("click Tutorial/TutorialClose", "wait 1");
			Assert.Equal(State.Playing, Match3Manager.Instance.GameState);
			Assert.DoesNotContain("TutorialPanel", play.Do("tree Tutorial"));
		}
	}

	// The rules the jobs rest on.

	[Theory]
	[InlineData(1, 0, "S")]
	[InlineData(2, 0, "M")]
	[InlineData(1, 2, "L")]
	[InlineData(2, 2, "XL")]
	public void FourToSevenPiecesLinedUpMakeTheComboOfTheirCount(int below, int left, string combo)
	{
		// The blue swapped in lines up with the two above it, and with those below and to its left.
		var blues = BLUES.Concat(Enumerable.Range(1, below).Select(i => (2, 2 + i, '2'))).Concat(Enumerable.Range(1, left).Select(i => (2 - i, 2, '2')));
		// With BLUES, below adds column-2 blues from row 3 down and left adds row-2 blues from
		// column 1 leftward. So (1,0) lines up 4 for S and (2,0) 5 for M. (1,2) lines up 4 down
		// plus 2 left, 6 in all, for L, and (2,2) 7 for XL.
		using (Play play = Custom(900, Stripes(blues.ToArray())))
		{
			Swap(play, BLUE_SWAP);
			Assert.Contains("ItemCombo" + combo + "(Clone)", play.Do("tree GameBoard"));
		}
	}

	[Fact]
	public void AChargedPieceSwappedClearsTheColourOfThePieceItMeets()
	{
		// The charged piece at (3,2) meets (4,2), which the stripes colour 3 + (4 + 2) % 3 = 3.
		// Because the goal counts colour 3, it must reach at least the number of threes on the
		// board before the swap.
		using (Play play = Custom(900, Stripes((3, 2, 'C')), "VICTORY_ITEM_3\" Value=\"99"))
		{
			int threes = Types().Cast<int>().Count(k => k == 3);
			Swap(play, (3, 2, 4, 2));
			Assert.DoesNotContain("ItemComboCharged", play.Do("tree GameBoard"));
			Assert.True(int.Parse(play.Text("HUD/Goals/Goal1/Count").Split('/')[0]) >= threes);
		}
	}

	[Fact]
	public void ABoardWithNoMoveIsReshuffledIntoOneWithAMove()
	{
		using (Play play = Custom(900, Stripes()))
		{
			// The stripes hold no move, so the board checked here must keep the same multiset of
			// colours while differing in layout. FindSwap(true) must then find a move without
			// throwing.
			int[] colours = Types().Cast<int>().Where(k => k > 0).OrderBy(k => k).ToArray();
			Assert.Equal(Stripes().SelectMany(row => row.Select(k => k - '0')).OrderBy(k => k), colours);
			Assert.NotEqual(Stripes(), Enumerable.Range(0, 5).Select(r => string.Concat(Enumerable.Range(0, 7).Select(c => TypeAt(c, r)))));
			FindSwap(true);
		}
	}

	[Fact]
	public void TheGoalCountsThePiecesOfItsColour_ReachingItsNeedEndsTheLevel()
	{
		// BLUE_SWAP lines up three blues for 3/4. Then (6,4) swaps with the red at (5,4) to line
		// up (5,2), (5,3) and (5,4), taking the count past 4, marking the goal done and bringing
		// the pre-win window.
		using (Play play = Custom(900, Stripes(BLUES.Concat(new[] { (5, 2, '2'), (5, 3, '2'), (5, 4, '1'), (6, 4, '2') }).ToArray()), "VICTORY_ITEM_2\" Value=\"4"))
		{
			Swap(play, BLUE_SWAP);
			Assert.Equal("3/4", play.Text("HUD/Goals/Goal1/Count"));
			Swap(play, (6, 4, 5, 4));
			Assert.Contains("Done", play.Do("tree HUD/Goals/Goal1"));
			Assert.Equal("WindowMatch3PreWin(Clone)", Windows(play));
		}
	}

	[Fact]
	public void EachContinueCostsMore_ThePurchaseTakesHardCurrencyAndAddsMoves()
	{
		// Each continue adds 5 moves and costs more than the last: 9 first (50 to 41), then 19 (41
		// to 22).
		using (Play play = Level())
		{
			PlayOutTheMoves(play);
			play.Do("click m_ButtonContinue", "wait 3");
			Assert.Equal((41, "5"), (Stored.head_currency_count, play.Text("HUD/MoveLimit")));
			PlayOutTheMoves(play);
			Assert.Equal("19", play.Text("m_TextContinuePrice"));
			play.Do("click m_ButtonContinue", "wait 3");
			Assert.Equal((22, "5"), (Stored.head_currency_count, play.Text("HUD/MoveLimit")));
		}
	}
}
