/*
 * Tests the startup flow: each test opens a Play on a fresh temporary data folder, drives the game
 * with host commands such as wait, click and tree, and checks the scene name or user DB flags. The
 * using blocks dispose Play, which deletes the folder and resets StubEngine.VideoLength to 2.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-5: logos, loading screen, scene changes, intro videos, localization.</summary>
public class StartTests
{
	[Fact]
	public void FirstRunCopiesTheUserDbAndPlaysIntro1_TheNextRunGoesToLoading()
	{
		using (Play play = new Play())
		{
			Assert.Equal("StartGame", play.Scene);
			play.Do("wait 10");
			Assert.True(File.Exists(Path.Combine(play.DataPath, "Assets/Data/user_db.bytes")));
			Assert.Equal("Intro1", play.Scene);
			// Restarting keeps the same data folder, so the user DB copied by the first run is
			// still there.
			play.Start();
			// Standard error is captured only for the second run's wait, then restored, so the
			// regex counts just that run's StartLoadGame lines.
			StringWriter log = new StringWriter();
			TextWriter stderr = Console.Error;
			Console.SetError(log);
			play.Do("wait 10");
			Console.SetError(stderr);
			Assert.Equal("GameLoading", play.Scene);
			// The second logo's fade ends by loading the next scene once.
			Assert.Single(Regex.Matches(log.ToString(), "StartLoadGame"));
		}
	}

	[Fact]
	public void TappingTheLogosSkipsThem()
	{
		using (Play play = new Play())
		{
			play.Do("frames 2", "click logoCompanyPartnerCanvasGroup", "wait 1", "click logoCompanyNorretorCanvasGroup", "wait 1.5");
			Assert.Equal("Intro1", play.Scene);
		}
	}

	[Fact]
	public void IntroTapShowsSkip_SkipMovesOnAndSetsTheFlag()
	{
		using (Play play = new Play())
		{
			play.Do("wait 9");
			// After 9 seconds only the tap target exists; the skip button appears once it is
			// clicked.
			Assert.Contains("m_ShowButtonSkip", play.Do("tree Intro1"));
			Assert.DoesNotContain("skipButton", play.Do("tree Intro1"));
			play.Do("click m_ShowButtonSkip", "click skipButton", "wait 2");
			Assert.Equal("GameLoading", play.Scene);
			Assert.True(play.DbFlag("Flag_ExecutedVideo_Intro1"));
		}
	}

	[Theory]
	[InlineData(false, false, "Intro2")]
	[InlineData(true, false, "Planets")]
	[InlineData(true, true, "Location_01_01")]
	public void PlayRoutesByWhatThePlayerHasSeen(bool sawIntro2, bool sawPlanetsTutorial, string expected)
	{
		using (Play play = new Play("GameLoading"))
		{
			play.Do("wait 3");
			if (sawIntro2) play.SetDbFlag("Flag_ExecutedVideo_Intro2");
			if (sawPlanetsTutorial) play.SetDbFlag("Flag_ExecutedTutorial_Planets");
			// With 30-second videos, Intro2 is still playing after the 4-second wait, and the
			// later 30-second wait lets it end and reach Planets.
			StubEngine.VideoLength = 30;
			play.Do("click buttonEnterGame", "wait 4");
			Assert.Equal(expected, play.Scene);
			if (expected == "Intro2")
			{
				play.Do("wait 30");
				Assert.Equal("Planets", play.Scene);
				Assert.True(play.DbFlag("Flag_ExecutedVideo_Intro2"));
			}
		}
	}
}
