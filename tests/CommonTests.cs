/*
 * Drives the game's main screen with scripted commands and checks the results both on screen and
 * in stored data. Each test opens a session with Play.InLocation inside a using block. It sends
 * command strings such as click, wait, type, key and tree through Do, and compares the text Do
 * returns, or the single label Text reads, with expected values. Stored state is read back
 * directly through UserProfileRequest, PlayerPrefsRequest and RequestPlanet, so one check covers
 * both what is shown and what is saved. Start begins again from a scene on the same Play object,
 * which lets a test check that a value outlives a restart.
 */
using System;
using Model;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6-12: options, language, player name, exit, pause and resume, debug selector, restart.</summary>
public class CommonTests
{
	[Fact]
	public void OptionsSwitchSoundFullscreenAndCursor_SetVolumesThatAreKept()
	{
		using (Play play = Play.InLocation())
		{
			play.Do("click ButtonOptions", "wait 1", "click m_Sound", "down m_MusicSlider", "up m_MusicSlider", "click m_Fullscreen", "click m_Cursor");
			string options = play.Do("tree _pcOptions");
			Assert.Contains("m_Sound [ToggleSpriteSwap=off]", options);
			Assert.Contains("m_SoundSlider [Slider=0]", options);
			Assert.Contains("m_MusicSlider [Slider=0.5]", options);
			Assert.Contains("m_Fullscreen [ToggleSpriteSwap=off]", options);
			// The fullscreen toggle is checked on the engine's Screen.fullScreen, not on a stored
			// setting.
			Assert.False(Screen.fullScreen);
			Assert.True(play.DbFlag("Show_Default_Cursor"));
			// A second click turns fullscreen back on; m_ButtonQuit then opens the exit controller
			// with its quit question.
			play.Do("click m_Fullscreen", "click m_ButtonQuit", "wait 1");
			Assert.True(Screen.fullScreen);
			Assert.Contains("m_TextWantToQuit", play.Do("tree WindowExitController(Clone)"));

			// The volumes must survive a restart through GameLoading; the waits let loading and
			// entering the game finish before options opens again.
			play.Start("GameLoading");
			play.Do("wait 3", "click buttonEnterGame", "wait 10", "click ButtonOptions", "wait 1");
			options = play.Do("tree _pcOptions");
			Assert.Contains("m_SoundSlider [Slider=0]", options);
			Assert.Contains("m_MusicSlider [Slider=0.5]", options);
		}
	}

	[Fact]
	public void SelectingALanguageChangesTheOpenTexts_TheProfileAndPrefsKeepIt()
	{
		using (Play play = Play.InLocation())
		{
			play.Do("click ButtonOptions", "wait 1", "click m_ButtonChangeLanguage", "wait 1");
			// The label is in English before the change.
			Assert.Equal("Change name", play.Text("m_TextButtonChangeName"));
			play.Do("click _contentButton/RU", "wait 1");
			// The options label and the header of the still-open language window both change at
			// once, with no reopening.
			Assert.Equal("Сменить имя", play.Text("m_TextButtonChangeName"));
			Assert.Equal("Выберите язык", play.Text("_viewWindowSelectLanguage/m_TextHeader"));
			// The choice is stored twice, in the user profile and in PlayerPrefs, and the restart
			// then shows the main menu in Russian.
			Assert.Equal("RU", UserProfileRequest.LoadUserProfile().language_localization);
			Assert.Equal("RU", PlayerPrefs.GetString("localization_language"));
			play.Start("GameLoading");
			play.Do("wait 3");
			Assert.Equal("Играть", play.Text("m_TextPlay"));
			// An unknown key gives an empty string, not the key itself.
			Assert.Equal("", Localization.GetLocalizationStrign("No_Such_Key"));
		}
	}

	[Fact]
	public void TheNameEnteredIsCutTo15CharactersAndSaved()
	{
		using (Play play = Play.InLocation())
		{
			// Bartholomew_the_Great has 21 characters; only the first 15, Bartholomew_the, are
			// kept, and confirming closes the window.
			play.Do("click ButtonOptions", "wait 1", "click m_ButtonChangeName", "wait 1", "type inputField Bartholomew_the_Great", "click m_ButtonConfirm", "wait 1");
			Assert.DoesNotContain("WindowEnterPlayerName(Clone)", play.Do("tree"));
			Assert.Equal("Bartholomew_the", PlayerPrefsRequest.GetString("Player_Name"));
			play.Do("click ButtonOptions", "wait 1", "click m_ButtonChangeName", "wait 1");
			// Reopening the window shows the saved name already in the field.
			Assert.Contains("inputField [InputField=\"Bartholomew_the\"]", play.Do("tree WindowEnterPlayerName(Clone)"));
		}
	}

	[Fact]
	public void ABlankNameIsRefused()
	{
		using (Play play = Play.InLocation())
		{
			// Typing Ann and then typing nothing leaves the field blank, so confirm stays in its
			// disabled look.
			play.Do("click ButtonOptions", "wait 1", "click m_ButtonChangeName", "wait 1", "type inputField Ann", "type inputField", "click m_ButtonConfirm", "wait 1");
			string window = play.Do("tree WindowEnterPlayerName(Clone)");
			Assert.Contains("m_TextButonConfirmDisable", window);
			Assert.DoesNotContain("m_TextButonConfirmActive", window);
			// The stored name stays empty.
			Assert.Equal("", PlayerPrefsRequest.GetString("Player_Name"));
		}
	}

	[Fact]
	public void EscapeWithNoWindowOpenAsksToLeave_QuitEndsTheProgram()
	{
		using (Play play = Play.InLocation())
		{
			// The first Escape closes only the options window; no exit window opens while another
			// window was open.
			play.Do("click ButtonOptions", "wait 1", "key Escape", "wait 1");
			string tree = play.Do("tree");
			Assert.DoesNotContain("WindowOptions(Clone)", tree);
			Assert.DoesNotContain("WindowExit(Clone)", tree);
			// With nothing open, Escape asks to leave.
			play.Do("key Escape", "wait 1");
			Assert.Contains("m_TextWantToQuit", play.Do("tree WindowExitController(Clone)"));
			play.Do("click m_ButtonQuit");
			Assert.True(play.Host.QuitRequested);
		}
	}

	/// <summary>The pause stores the wall clock; the test moves it back as if the player had been away.</summary>
	[Theory]
	[InlineData(29, false)]
	[InlineData(30, true)]
	public void ResumingAfter30MinutesPlaysThePlayerReturnedAction(int minutesAway, bool welcomed)
	{
		using (Play play = Play.InLocation())
		{
			play.Do("pause");
			DateTime paused = DateTime.Parse(PlayerPrefsRequest.GetString("Time_Hide_Application"));
			PlayerPrefsRequest.SetString("Time_Hide_Application", paused.AddMinutes(-minutesAway).ToString());
			// wait 60 gives the returned-player action time to play out.
			play.Do("resume", "wait 60");
			// 29 minutes away gives no welcome text and 50 hard currency. 30 minutes gives Welcome
			// back! and one extra unit, 51, so 30 is the first value that counts.
			Assert.Equal(welcomed, play.Do("tree").Contains("\"Welcome back!\""));
			Assert.Equal(welcomed ? 51 : 50, UserProfileRequest.LoadUserProfile().head_currency_count);
			// Resume clears the stored pause time in both cases.
			Assert.Equal("", PlayerPrefsRequest.GetString("Time_Hide_Application"));
		}
	}

	[Fact]
	public void DebugSelectorSetsLevelCurrenciesAndUnlock_ResetClearsAllProgress()
	{
		using (Play play = Play.InLocation())
		{
			// Level 5 set through the debug selector shows at once on the start-level button.
			play.Do("click ButtonDebugLevelSelector", "wait 1", "type m_LevelInputField 5", "click m_ApplyButton", "wait 1");
			Assert.Equal("5", play.Text("ButtonStartLevel/m_numberLevel"));
			// One click each on addSoftButton and addHardButton gives 600 soft and 100 hard,
			// against the 500 and 50 the reset below restores.
			play.Do("click ButtonDebugLevelSelector", "wait 1", "click addSoftButton", "click addHardButton", "type locationInputField 2", "click applyUnlockButton");
			Assert.Contains("m_LevelInputField [InputField=\"5\"]", play.Do("tree WindowDebugLevelSelector(Clone)"));
			Assert.Equal("600", play.Text("m_LabelCountSoftCurrency"));
			ModelProfile profile = UserProfileRequest.LoadUserProfile();
			Assert.Equal((5, 600, 100), (profile.current_level, profile.soft_currency_count, profile.head_currency_count));
			// applyUnlockButton with 2 marks location 2 of planet 0 as need_unlock.
			Assert.True(RequestPlanet.GetInfoPlanetByNumber(0).Find(planet => planet.location_id == 2).need_unlock);

			play.Do("click resetProgressButton");
			profile = UserProfileRequest.LoadUserProfile();
			Assert.Equal((1, 500, 50), (profile.current_level, profile.soft_currency_count, profile.head_currency_count));
			Assert.False(RequestPlanet.GetInfoPlanetByNumber(0).Find(planet => planet.location_id == 2).need_unlock);
			// After a reset, a fresh start goes to Intro1.
			play.Start();
			play.Do("wait 10");
			Assert.Equal("Intro1", play.Scene);
		}
	}

	[Fact]
	public void RestartClearsTheManagersAndStartsAgain()
	{
		using (Play play = Play.InLocation())
		{
			// The flag is set first; the restart below is expected to reach GameLoading, not
			// Intro1 as after a reset.
			play.SetDbFlag("Flag_ExecutedVideo_Intro1");
			play.Do("click ButtonDebugLevelSelector", "wait 1", "type locationInputField 3", "click applyUnlockButton", "click ButtonPlanets", "wait 10");
			Assert.Equal("Planets", play.Scene);
			// buttonDownload restarts through StartGame, whose tree no longer holds
			// LocationManager, so the managers are gone before the game loads again.
			play.Do("click buttonDownload", "wait 1");
			Assert.Equal("StartGame", play.Scene);
			Assert.DoesNotContain("LocationManager", play.Do("tree"));
			play.Do("wait 10");
			Assert.Equal("GameLoading", play.Scene);
			// The play label is read once GameLoading has come up.
			Assert.Equal("Play", play.Text("m_TextPlay"));
		}
	}
}
