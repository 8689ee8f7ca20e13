/*
 * Tests the planet map and the timed events, partly through Play's text commands and partly by
 * calling GameEventManager.Instance once GameLoading has had 3 s. AtLevel brings a player into the
 * location at a chosen level by way of the debug selector and the planet map, so the start-up
 * windows run their event checks. Elapse and Length read and rewrite the stored event timers
 * through TimerControlStrategy, letting a test jump past an event's end or its gap. The direct
 * tests set Profile.GetProfileModel.current_level in memory before asking whether an event can
 * start, a call that also writes its timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 34-36: the planet map, the event scheduler with King Shells, the Three Steps event.</summary>
public class PlanetTests
{
	/// <summary>
	/// The chapter entry of planet 0 for a location, or null when planet 0 has none.
	/// </summary>
	static ModelInfoPlanet Chapter(eNameLocation name) => RequestPlanet.GetInfoPlanetByNumber(0).Find(p => p.location_name == name);

	/// <summary>A player past the first two tasks of location 01 (the events wait for them) sets the level in the debug selector
	/// and comes back to the location through the planet map, where the start-up windows check the events.</summary>
	static Play AtLevel(int level)
	{
		Play play = Play.InLocation(() =>
		{
			foreach (string task in new[] { "Task_01", "Task_02" })
				TaskRequest.UpdateTaksFromEditor(task, true);
		});
		// The typed level is applied, then the map is opened (8 s) and Play pressed (10 s), so the
		// location is entered afresh at that level.
		play.Do("click ButtonDebugLevelSelector", "type m_LevelInputField " + level, "click m_ApplyButton", "click ButtonPlanets", "wait 8", "click ButtonPlay", "wait 10");
		return play;
	}

	/// <summary>Time passes: the stored timer of this type ends a minute ago.</summary>
	static void Elapse(eTimerControlType type)
	{
		// Only the first stored timer of the type is changed; its finish is set a minute in the
		// past so the next check sees it expired.
		ModelTimeControl timer = TimerControlStrategy.GetAllTimeByType(type)[0];
		timer.finish_timer = DateTime.Now.AddMinutes(-1).ToString();
		TimerControlStrategy.UpdateTimerLife(timer);
	}

	static TimeSpan Length(eTimerControlType type)
	{
		ModelTimeControl timer = TimerControlStrategy.GetAllTimeByType(type)[0];
		// The stored length of the event or gap, finish minus start; for example 1440 minutes for
		// a day-long Three Steps event.
		return DateTime.Parse(timer.finish_timer) - DateTime.Parse(timer.start_timer);
	}

	/// <summary>Swaps two neighbouring pieces by pointer, as a player drags one onto the other, and lets the board settle.</summary>
	static void Swap(Play play, string from, string to)
	{
		// A fixed 3 s wait stands in for polling the board.
		play.Do("down Cell(" + from + ")/Item(Clone)", "enter Cell(" + to + ")/Item(Clone)", "up Cell(" + to + ")/Item(Clone)", "wait 3");
	}

	/// <summary>Runs frames until the window shows (at most 20 s).</summary>
	static void WaitFor(Play play, string window)
	{
		// Checks twice a second, at most 40 times, and returns silently on timeout, so the
		// caller's asserts must catch a missing window.
		for (int i = 0; i < 40 && !Windows(play).Contains(window); i++)
			play.Do("wait 0.5");
	}

	static int Soft => UserProfileRequest.LoadUserProfile().soft_currency_count;

	static Vector3 At(Play play, string name) => play.Host.Find(name).transform.position;

	[Fact]
	public void PlanetMap_ShowsTheCurrentChapter_SpinsOnADrag_LockedChapterIsToBeContinued_PlayEndsTheTutorial()
	{
		using (Play play = new Play("GameLoading"))
		{
			play.Do("wait 3");
			// The intro-video flag is set after 3 s of loading, before entering the game.
			play.SetDbFlag("Flag_ExecutedVideo_Intro2");
			play.Do("click buttonEnterGame", "wait 8");
			Assert.Equal("Planets", play.Scene);
			// Chapter 1 is current: its button carries the select effect, chapter 2's does not,
			// and the tutorial hand shows.
			Assert.Equal("<size=100>Chapter 1</size>\n<size=140>Coral Reef</size>", play.Text("LocationName"));
			Assert.Contains("TA_Effect_Btn_Location_Select", play.Do("tree Location_01"));
			Assert.DoesNotContain("TA_Effect_Btn_Location_Select", play.Do("tree Location_02"));
			Assert.Contains("Hand", play.Do("tree Planets/Canvas"));

			Quaternion before = play.Host.Find("Globe/Sphere").transform.rotation;
			play.Do("drag Location_02 Location_01", "wait 1");
			Assert.NotEqual(before, play.Host.Find("Globe/Sphere").transform.rotation);

			// Location_03 is locked, so pressing it opens the coming-soon window instead of
			// selecting it. After OK, Play enters location 01 and the planets tutorial is stored
			// as done.
			play.Do("down Location_03");
			Assert.Contains("Coming soon", play.Do("tree WindowToBeContinuedController(Clone)"));
			play.Do("click buttonOk", "wait 1", "click ButtonPlay", "wait 10");
			Assert.Equal("Location_01_01", play.Scene);
			Assert.True(play.DbFlag("Flag_ExecutedTutorial_Planets"));
		}
	}

	[Fact]
	public void AChapterMarkedToUnlockTurnsTheGlobe_BecomesCurrent_AndPlays()
	{
		using (Play play = Play.InLocation())
		{
			// The debug selector marks location 2 to unlock. On the map it becomes current,
			// enabled and active without need_unlock, and location 1 stops being active.
			play.Do("click ButtonDebugLevelSelector", "type locationInputField 2", "click applyUnlockButton", "click ButtonPlanets", "wait 8");
			Assert.Equal("Planets", play.Scene);
			Assert.Equal("<size=100>Chapter 2</size>\n<size=140>Cave Town</size>", play.Text("LocationName"));
			Assert.Contains("TA_Effect_Btn_Location_Select", play.Do("tree Location_02"));
			Assert.DoesNotContain("TA_Effect_Btn_Location_Select", play.Do("tree Location_01"));
			ModelInfoPlanet chapter2 = Chapter(eNameLocation.Location_02);
			Assert.True(chapter2.location_enable && chapter2.location_activate && !chapter2.need_unlock);
			Assert.False(Chapter(eNameLocation.Location_01).location_activate);

			play.Do("click ButtonPlay", "wait 10");
			Assert.Equal("Location_01_01", play.Scene);
			// The scene name stays Location_01_01 while the location loaded is Location_02, which
			// only VievLocation tells apart.
			Assert.Equal(eNameLocation.Location_02, GameManager.Instance.LocatioinManager.VievLocation.Location);
		}
	}

	[Fact]
	public void KingShells_StartsAtLevel20OnEnteringTheLocation_WinsCount_ThePhasePrizeIsCredited()
	{
		using (Play play = AtLevel(20))
		{
			// At level 20 the King Shells start window shows a timer beginning 23:59, a day to
			// run, while Three Steps stays inactive.
			string window = play.Do("tree WindowStartGameEventKingShellController(Clone)");
			Assert.Contains("Shell king", window);
			Assert.Contains("[Text=\"23:59:", window);
			Assert.True(GameEventManager.Instance.IsGameEventActive(GameEventType.KING_SHELLS));
			Assert.False(GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS));
			play.Do("click m_ButtonPlay", "wait 1");

			// Level 20 is won and its pearl bonus taken: the Win window shows the King Shell panel.
			play.Do("click ButtonStartLevel", "wait 1", "click m_ButtonStart", "wait 8");
			play.Win();
			WaitFor(play, "WindowMatch3Reward(Clone)");
			// The shells are opened one after another to use all three attempts before the prizes
			// are claimed.
			play.Do("wait 3", "click Shells/Shell1", "wait 2", "click Shells/Shell2", "wait 2", "click Shells/Shell3", "wait 3", "click m_ButtonClaimGO");
			WaitFor(play, "WindowMatch3Win(Clone)");
			Assert.Contains("WindowGameEventKingShell(Clone)", Windows(play));
			Assert.Equal(1, GameEventManager.Instance.GetGameEventCondition(GameEventType.KING_SHELLS));
			play.Do("click m_ButtonContinue", "wait 8", "click WindowToBeContinued(Clone)/buttonOk", "wait 1");

			// Two more wins, of level 1 picked from the finished levels: the third reaches phase 1, whose prize is credited.
			for (int win = 2; win <= 3; win++)
			{
				play.Do("click ButtonStartLevel", "wait 1", "click levelSelectCellObject(Clone)/buttonOpen", "wait 1", "click m_ButtonStart", "wait 8");
				play.Win();
				WaitFor(play, "WindowMatch3Win(Clone)");
				Assert.Equal(win, GameEventManager.Instance.GetGameEventCondition(GameEventType.KING_SHELLS));
				if (win == 2)
					play.Do("click m_ButtonContinue", "wait 8");
			}
			// Soft is read before the congrats window, so the +100 checked afterwards is the
			// phase-1 prize alone; the event stays active after the phase.
			int soft = Soft;
			WaitFor(play, "WindowMatch3EventCongrats(Clone)");
			play.Do("wait 3");
			Assert.Equal(soft + 100, Soft);
			Assert.True(GameEventManager.Instance.IsGameEventActive(GameEventType.KING_SHELLS));
			play.Do("click WindowMatch3EventCongrats(Clone)/m_ButtonContinue", "wait 8");
			Assert.Equal("Location_01_01", play.Scene);
		}
	}

	[Fact]
	public void ThreeSteps_StartWindowAtLevel30_OnTheMapAWonLevelMovesTheKittenAStep_ALostOneSendsItBack()
	{
		using (Play play = AtLevel(30))
		{
			// At level 30 another window comes first and is dismissed with OK before the Three
			// Steps start window is read.
			play.Do("click buttonOk", "wait 1");
			string window = play.Do("tree WindowStartGameEventThreeStepsController(Clone)");
			Assert.Contains("Whale's treasure", window);
			Assert.Contains("[Text=\"23:59:", window);
			play.Do("click m_ButtonPlay", "wait 1", "click ButtonGameEventThreeSteps", "wait 8");
			Assert.Equal("GameEventThreeSteps", play.Scene);
			Assert.Equal("1", play.Text("Canvas/ButtonStartLevel/Text"));
			Assert.Equal(At(play, "Map/Step_1/Point"), At(play, "Map/Kitten"));

			play.Do("click Map/Step_1", "wait 1");
			Assert.Equal("Level 1 of 3", play.Text("WindowMatch3Intro(Clone)/m_TextHeader"));
			play.Do("click m_ButtonStart", "wait 8");
			Assert.Equal("Lv. 1 of 3", play.Text("HUD/Level"));
			play.Win();
			play.Do("wait 8");
			Assert.Equal("GameEventThreeSteps", play.Scene);
			Assert.Equal(At(play, "Map/Step_2/Point"), At(play, "Map/Kitten"));

			// Step 1, already won, opens no intro; step 2 opens level 2 of 3.
			play.Do("click Map/Step_1", "wait 1");
			Assert.DoesNotContain("WindowMatch3Intro(Clone)", play.Do("tree"));
			play.Do("click Map/Step_2", "wait 1");
			Assert.Equal("Level 2 of 3", play.Text("WindowMatch3Intro(Clone)/m_TextHeader"));
			play.Do("click m_ButtonStart", "wait 8");
			// One swap, then quitting through Escape counts as a loss: the current step returns to
			// 0 and the kitten to step 1's point.
			Swap(play, "2,0", "2,1");
			play.Do("key Escape", "wait 1", "click m_ButtonQuit", "wait 10");
			Assert.Equal("GameEventThreeSteps", play.Scene);
			Assert.Equal(0, GameEventThreeStepsManager.GameEventThreeStepsCurrentStep);
			Assert.Equal(At(play, "Map/Step_1/Point"), At(play, "Map/Kitten"));
		}
	}

	[Fact]
	public void ThreeSteps_ThreeLevelsWonInARowGiveThePrizeAndEndTheEvent()
	{
		using (Play play = AtLevel(30))
		{
			play.Do("click buttonOk", "wait 1", "click m_ButtonPlay", "wait 1", "click ButtonGameEventThreeSteps", "wait 8");
			for (int step = 1; step <= 3; step++)
			{
				// Each step is clicked, started, won by Play.Win and given 8 s to return to the
				// map.
				play.Do("click Map/Step_" + step, "wait 1", "click m_ButtonStart", "wait 8");
				play.Win();
				play.Do("wait 8");
			}
			Assert.Equal("GameEventThreeSteps", play.Scene);
			Assert.Contains("WindowGameEventThreeStepsCongrats(Clone)", play.Do("tree GameEventThreeSteps"));
			ModelProfile profile = UserProfileRequest.LoadUserProfile();
			// The stored balances after the prize are 700 soft and 60 hard; the event is then
			// over, and Claim returns to the location, where the event button is gone.
			Assert.Equal((700, 60), (profile.soft_currency_count, profile.head_currency_count));
			Assert.False(GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS));
			play.Do("click m_ButtonClaim", "wait 8");
			Assert.Equal("Location_01_01", play.Scene);
			Assert.DoesNotContain("ButtonGameEventThreeSteps [", play.Do("tree GameEventThreeStepsContent"));
		}
	}

	[Fact]
	public void ThreeSteps_AnExpiredEventShowsTheFailWindowOnTheNextVisit()
	{
		using (Play play = AtLevel(30))
		{
			play.Do("click buttonOk", "wait 1", "click m_ButtonPlay", "wait 1");
			// The event's timer is set to have ended a minute ago, then the game restarts from
			// GameLoading. On entry the event is inactive and the fail window shows.
			Elapse(eTimerControlType.time_game_event_three_steps);
			play.Start("GameLoading");
			play.Do("wait 3", "click buttonEnterGame", "wait 10");
			Assert.False(GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS));
			Assert.Contains("WindowGameEventThreeStepsFail(Clone)", play.Do("tree LocationManager(Clone)/Canvas"));
			Assert.DoesNotContain("ButtonGameEventThreeSteps [", play.Do("tree GameEventThreeStepsContent"));
		}
	}

	[Fact]
	public void TheLocalScheduleSetsGapAndDuration_AStartWritesBothTimers_TheGapBlocksTheNextStart()
	{
		using (Play play = new Play("GameLoading"))
		{
			play.Do("wait 3");
			// -1 marks unset; the getter fills both values by ref, in minutes. Three Steps gets a
			// gap of 8640 (6 days) and a duration of 1440 (one day); King Shells gets a gap of
			// 4320 (3 days).
			int gap = -1, duration = -1;
			GameEventManager.Instance.GetTimeStartAndDelayGameEvent(GameEventType.THREE_STEPS, ref gap, ref duration);
			Assert.Equal((8640, 1440), (gap, duration));
			GameEventManager.Instance.GetTimeStartAndDelayGameEvent(GameEventType.KING_SHELLS, ref gap, ref duration);
			Assert.Equal((4320, 1440), (gap, duration));
			// Reset before MARATHON so that -1 afterwards shows nothing was written for it.
			gap = duration = -1;
			GameEventManager.Instance.GetTimeStartAndDelayGameEvent(GameEventType.MARATHON, ref gap, ref duration);
			Assert.Equal((-1, -1), (gap, duration));

			// At level 30 a true answer also starts the event and writes both timers, so the next
			// call returns false.
			Profile.GetProfileModel.current_level = 30;
			Assert.True(GameEventManager.Instance.CanStartNewGameEvent(GameEventType.THREE_STEPS));
			Assert.Equal(TimeSpan.FromMinutes(1440), Length(eTimerControlType.time_game_event_three_steps));
			Assert.Equal(TimeSpan.FromMinutes(8640), Length(eTimerControlType.time_game_event_delay_three_steps));
			Assert.False(GameEventManager.Instance.CanStartNewGameEvent(GameEventType.THREE_STEPS));

			// Completing ends the event, but the 6-day gap still blocks a start until its timer is
			// made to have ended.
			GameEventManager.Instance.CompleteGameEvent(GameEventType.THREE_STEPS);
			Assert.False(GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS));
			Assert.False(GameEventManager.Instance.CanStartNewGameEvent(GameEventType.THREE_STEPS));
			Elapse(eTimerControlType.time_game_event_delay_three_steps);
			Assert.True(GameEventManager.Instance.CanStartNewGameEvent(GameEventType.THREE_STEPS));
		}
	}

	[Theory]
	[InlineData(GameEventType.KING_SHELLS, 19, false)]
	[InlineData(GameEventType.KING_SHELLS, 21, false)]
	[InlineData(GameEventType.THREE_STEPS, 29, false)]
	public void AnEventStartsFromItsLevel_KingShellsAlsoNeedsThatLevelsFile(GameEventType type, int level, bool starts)
	{
		using (Play play = new Play("GameLoading"))
		{
			// Levels 19 and 21 do not start King Shells, nor 29 Three Steps; level 20 starts King
			// Shells in the phase test and 30 starts Three Steps in the scheduler test.
			play.Do("wait 3");
			Profile.GetProfileModel.current_level = level;
			Assert.Equal(starts, GameEventManager.Instance.CanStartNewGameEvent(type));
		}
	}

	[Fact]
	public void APhaseIsReachedAtItsExactWinCount_ItsPrizesComeFromItsPhaseOrElsePhaseOne()
	{
		using (Play play = new Play("GameLoading"))
		{
			play.Do("wait 3");
			Profile.GetProfileModel.current_level = 20;
			Assert.True(GameEventManager.Instance.CanStartNewGameEvent(GameEventType.KING_SHELLS));
			int phase, maxPhase;
			List<int> reached = new List<int>();
			for (int win = 1; win <= 10; win++)
			{
				// Each LevelComplete adds one win to the King Shells event started just above.
				GameEventManager.Instance.LevelComplete();
				if (GameEventManager.Instance.IsGameEventConditionComplete(GameEventType.KING_SHELLS, out phase, out maxPhase))
					reached.Add(win * 10 + phase);
			}
			// Each hit is stored as win * 10 + phase: 31 is phase 1 at win 3, 62 phase 2 at win 6,
			// 103 phase 3 at win 10. No other win count among the ten reports a phase.
			Assert.Equal(new[] { 31, 62, 103 }, reached);

			// Formats each prize as name=count joined by spaces, so an event without prizes gives
			// an empty string.
			string Prizes(GameEventType type, int p) => string.Join(" ", GameEventManager.Instance.GetAllPrizeList(type, p).Select(r => r.name_reward + "=" + r.count_reward));
			Assert.Equal("hard=5 booster_Hummer=1", Prizes(GameEventType.KING_SHELLS, 2));
			// Phase 7 gives phase 1's prizes, the same 100 soft that the end-to-end King Shells
			// test credits.
			Assert.Equal("soft=100", Prizes(GameEventType.KING_SHELLS, 7));
			Assert.Equal("soft=200 hard=10", Prizes(GameEventType.THREE_STEPS, 2));
			Assert.Equal("", Prizes(GameEventType.MARATHON, 1));
		}
	}
}
