/*
 * Drives the location scene end to end through Play, whose text commands (click, down, drag,
 * pinch, wait, tree) press named objects, run frames and dump the hierarchy. Each test then checks
 * both what is on screen and what the Request classes read back from storage. Each test opens its
 * own Play in a using block. It hands Play.InLocation an optional setup action that writes stored
 * state: tasks marked done, timed rewards, upgrades or profile fields. Done and Reward keep that
 * setup short, while Stored, Resource and At read back the profile, resource counts and object
 * positions.
 */
using System;
using System.Linq;
using Model;
using UnityEngine;
using Xunit;

/// <summary>Jobs 24-33: the location, its tasks and stories, chests, collectables, fish, camera, background actions and its end.</summary>
public class LocationTests
{
	/// <summary>
	/// Marks each named task completed through the editor path, without playing it; tasks are
	/// handled in the order given and an empty call does nothing.
	/// </summary>
	static void Done(params string[] tasks)
	{
		foreach (string task in tasks)
			TaskRequest.UpdateTaksFromEditor(task, true);
	}

	/// <summary>
	/// Stores one timed reward of the given type as passive with an empty start timer. This is
	/// unlike the activated chest of the start-up test, whose timer began an hour earlier.
	/// </summary>
	static void Reward(eRewardTypeWithTime type)
	{
		RewardRequest.CreateRewardWithTime(new ModelRewardWithTime { DelayedRewardType = type, StatusReward = eStatusRewardWithTime.passive, StartDateTimer = "" });
	}

	/// <summary>
	/// Loads the profile again on every access, so each assert reads the stored values at that
	/// moment.
	/// </summary>
	static ModelProfile Stored => UserProfileRequest.LoadUserProfile();

	/// <summary>
	/// Count of the first stored resource whose name matches exactly.
	/// </summary>
	static int Resource(string name) => ResourcesRequest.GetAllResources().Find(r => r.name == name).count;

	/// <summary>
	/// World position of a named object under the Play host, used to compare a fish's places over
	/// time.
	/// </summary>
	static Vector3 At(Play play, string name) => play.Host.Find(name).transform.position;

	/// <summary>Starts the task of the first cell of the task panel and pays it.</summary>
	const string DO_TASK = "click Cell(Clone)\nclick m_ButtonToDo";

	/// <summary>
	/// Splits each command at newlines and flattens them in order, so a multi-command constant such
	/// as DO_TASK can sit among single commands in one Do call.
	/// </summary>
	static string[] Lines(params string[] commands) => commands.SelectMany(c => c.Split('\n')).ToArray();

	[Fact]
	public void EnteringBuildsTheStoredObjectsAtTheirUpgrade_TheCameraAtItsStart_AndShowsTheOpenTask()
	{
		// The setup stores House_Roof at upgrade 2, so the scene must build House_Roof_2 and not
		// the level-0 piece, while House_Wall, left alone, appears at 0.
		using (Play play = Play.InLocation(() => ObjectRequest.UpdateUpgradeNumberNow("House_Roof", 2)))
		{
			string tree = play.Do("tree LocationManager(Clone)");
			foreach (string part in new[] { "House_Roof_2", "House_Wall_0", "Rock", "Fish_01", "Location_01(Clone) [ViewLocation]", "Cell(Clone)" })
				Assert.Contains(part, tree);
			Assert.DoesNotContain("House_Roof_0", tree);
			Assert.Equal(Vector3.zero, Camera.main.transform.position);
			// 500 coins and 0% come from an untouched profile with no task done; other tests count
			// their charges from this 500.
			Assert.Equal("500", play.Text("m_LabelCountSoftCurrency"));
			Assert.Equal("Episode  1  -  0%", play.Text("labelProgress"));
		}
	}

	[Fact]
	public void ATaskPaidAndPlayedUpgradesTheBuilding_ChargesTheCoins_AndIsStoredDone()
	{
		using (Play play = Play.InLocation(() => Done("Task_01")))
		{
			// The click's Do output is joined to the task name, so the assert also requires that
			// output to be empty.
			Assert.Equal("Mend the old house by the reef.", play.Do("click Cell(Clone)") + play.Text("m_nameTask"));
			// 15 s of frames let the paid task's story run to its end before anything is read
			// back.
			play.Do("click m_ButtonToDo", "wait 15");
			Assert.Contains("House_Roof_1", play.Do("tree House"));
			Assert.Contains("House_Wall_1", play.Do("tree House"));
			Assert.Equal(1, ObjectRequest.GetSubObjectInfoBySubObjecName("House_Roof").upgrade_now);
			// 500 - 150 = 350: the task's price is taken from the 500 shown on entry.
			Assert.Equal("350", play.Text("m_LabelCountSoftCurrency"));
			// Task_01 was marked done in setup, so the task paid here is Task_02; two tasks done
			// reads as 66%.
			Assert.True(TaskRequest.IsTaskCompleted("Task_02"));
			Assert.Equal("Episode  1  -  66%", play.Text("labelProgress"));
			Assert.Equal("New task: clear the rock", play.Text("m_LabelTask"));
		}
	}

	/// <summary>The house story lasts about 2 s: a skip at its end comes while the "some time later" window fades in.</summary>
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void SkippingAStoryFinishesItsWorkAtOnce_AlsoWhenItEndsByItselfMeanwhile(int secondsBeforeSkip)
	{
		using (Play play = Play.InLocation(() => Done("Task_01")))
		{
			// With secondsBeforeSkip 1 the skip cuts the story short; with 2 it lands at its end.
			// In both cases, 0.3 s later, the some-time-later window must be up. After 4 s more,
			// the upgrade, the completed task, the 350 coins and the next-task label must match an
			// unskipped run.
			play.Do(Lines(DO_TASK, "wait " + secondsBeforeSkip, "click ButtonSkip", "wait 0.3"));
			Assert.Contains("WindowSomeTimeLater(Clone)", play.Do("tree"));
			play.Do("wait 4");
			Assert.Contains("House_Roof_1", play.Do("tree House"));
			Assert.True(TaskRequest.IsTaskCompleted("Task_02"));
			Assert.Equal(350, Stored.soft_currency_count);
			Assert.DoesNotContain("WindowSomeTimeLater(Clone)", play.Do("tree"));
			Assert.Equal("New task: clear the rock", play.Text("m_LabelTask"));
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheFishPickedInTheCreateFishWindowIsCreatedAndStored_AlsoWhenTheStoryIsSkipped(bool skip)
	{
		using (Play play = Play.InLocation())
		{
			// Unskipped, the story gets 2 s before the 3 s wait; skipped, it gets 1 s and a skip.
			// Fish3 is then picked, the create-fish window closed, and 12 s let the fish be made.
			play.Do(Lines(DO_TASK, "wait 1", skip ? "click ButtonSkip" : "wait 1", "wait 3", "click Fish3", "click WindowCreateFish(Clone)/buttonClose", "wait 12"));
			Assert.Contains("Fish_Bought", play.Do("tree LocationManager(Clone)"));
			// Read straight from the SQLite table of user objects, so the picked prefab is checked
			// in storage and not only in the scene.
			ModelLocationObject fish = new LocationObjectRequestSQLite().GetAllUserDBObject().Find(o => o.name_object == "Fish_Bought");
			Assert.Equal("TA_Ch_FishSimple03", fish.prefab_name);
			Assert.True(TaskRequest.IsTaskCompleted("Task_01"));
			// 500 - 100 = 400: this task costs 100, unlike the 150 of the house task.
			Assert.Equal(400, Stored.soft_currency_count);
		}
	}

	[Fact]
	public void AWaitingChestUnlockedForHardCurrencyOpensIntoPrizesThatAreCredited()
	{
		using (Play play = Play.InLocation(() => Reward(eRewardTypeWithTime.eReward_chest_s)))
		{
			// Pressing the waiting chest opens its unlock panel, whose hard-currency price for an
			// S chest is 29.
			play.Do("down DelayedReward_S(Clone)", "wait 1");
			Assert.Equal("29", play.Text("m_TextUnlockPrice"));
			play.Do("click m_ButtonUnlock", "wait 4");
			// The 29 is taken from the hard balance, leaving 21.
			Assert.Equal(21, Stored.head_currency_count);
			Assert.Contains("Collectable_soft(Clone)", play.Do("tree LocationManager(Clone)"));
			// Unlocking removes the stored timed reward at once, while its prizes still lie on the
			// map as collectables.
			Assert.Empty(RewardRequest.GetAllRewardWithTime());
			play.Do("wait 30");
			// The prizes land over 30 s. Soft currency ends 20 to 40 above 500, and one or two
			// resource units are split between resource_1 and resource_2, so the asserts allow
			// ranges.
			Assert.InRange(Stored.soft_currency_count, 520, 540);
			Assert.InRange(Resource("resource_1") + Resource("resource_2"), 1, 2);
			Assert.DoesNotContain("Collectable_", play.Do("tree LocationManager(Clone)"));
		}
	}

	[Fact]
	public void ACollectableTappedFliesToItsCounterAndIsCredited()
	{
		using (Play play = Play.InLocation(() => Reward(eRewardTypeWithTime.eReward_hard_currency)))
		{
			// A hard-currency reward is not kept among the timed rewards; it is already gone from
			// the list and waits on the map as a collectable to tap.
			Assert.Empty(RewardRequest.GetAllRewardWithTime());
			play.Do("wait 2", "down Collectable_hard(Clone)", "wait 3");
			// 50 + 5 = 55 once the tapped collectable has reached its counter.
			Assert.Equal(55, Stored.head_currency_count);
			Assert.DoesNotContain("Collectable_hard(Clone)", play.Do("tree LocationManager(Clone)"));
		}
	}

	[Fact]
	public void FishKeepSwimmingFromStrategyToStrategy()
	{
		using (Play play = Play.InLocation())
		{
			// Positions are compared across two 10 s gaps, so a fish that stops after its first
			// strategy fails the second check.
			Vector3 before = At(play, "Fish_01");
			play.Do("wait 10");
			Vector3 later = At(play, "Fish_01");
			play.Do("wait 10");
			Assert.NotEqual(before, later);
			Assert.NotEqual(later, At(play, "Fish_01"));
		}
	}

	[Fact]
	public void DraggingMovesTheCameraAndFlingsItOnWithinItsBorders_APinchZoomsWithinItsLimits_NotWhileAStoryPlays()
	{
		using (Play play = Play.InLocation())
		{
			// Dragging toward Rock moves the camera to negative x; the frames after release must
			// carry it further the same way, so x < released < 0.
			play.Do("drag CameraMove Rock");
			float released = Camera.main.transform.position.x;
			play.Do("wait 1");
			float x = Camera.main.transform.position.x;
			Assert.True(x < released && released < 0, "flung on from " + released + " to " + x);
			// Ten more drags push the camera to its border, where one more drag must leave x
			// unchanged to three decimals.
			for (int i = 0; i < 10; i++)
				play.Do("drag CameraMove Rock", "wait 1");
			float border = Camera.main.transform.position.x;
			Assert.True(border < x, "border = " + border);
			play.Do("drag CameraMove Rock", "wait 1");
			Assert.Equal(border, Camera.main.transform.position.x, 3);

			// Fingers apart zoom in until the field of view passes minSizeZoom (8), together out until it passes the
			// start; lifted, it settles 1 inside.
			float rest = Camera.main.fieldOfView;
			// rest is read before pinching, so the final check compares against the field of view
			// at rest and not a fixed number.
			play.Do("pinch CameraMove 1000");
			Assert.InRange(Camera.main.fieldOfView, 7f, 8.3f);
			play.Do("wait 1", "pinch CameraMove -1000");
			Assert.InRange(Camera.main.fieldOfView, rest + 0.5f, rest + 2f);
			play.Do("wait 1");
			Assert.Equal(rest, Camera.main.fieldOfView, 3);

			// DO_TASK starts a story; during it a drag must leave the camera exactly where the
			// story holds it.
			play.Do(Lines(DO_TASK, "wait 2"));
			Vector3 inStory = Camera.main.transform.position;
			play.Do("drag CameraMove Rock");
			Assert.Equal(inStory, Camera.main.transform.position);
		}
	}

	[Fact]
	public void TheLastTaskCompletesTheLocation_TheNextIsMarkedToUnlock_AndThePlanetMapFollows()
	{
		using (Play play = Play.InLocation(() => Done("Task_01", "Task_02")))
		{
			Assert.Equal("Clear the rock away from the reef.", play.Text("m_nameTask"));
			// The rock task runs its story, two presents are opened, and the episode-end window is
			// closed before the location's end.
			play.Do("click m_ButtonToDo", "wait 8", "click Present", "click Present", "wait 3", "click WindowEpisodeEnd(Clone)/buttonClose", "wait 3");
			Assert.DoesNotContain("Rock", play.Do("tree LocationManager(Clone)"));
			// The stored row keeps the rock with enable_object_at_start_game false, as well as
			// removing it from the scene.
			Assert.False(new LocationObjectRequestSQLite().GetAllUserDBObject().Find(o => o.name_object == "Rock").enable_object_at_start_game);
			// Shown again by a story and removed again, the rock keeps one stored row.
			ModelLocationObject rock = LocationObjectStrategy.GetAllUserDBObject().Find(o => o.name_object == "Rock");
			rock.enable_object_at_start_game = true;
			LocationObjectStrategy.UpdateObjInLocation(rock);
			LocationObjectStrategy.DisableObjFromLocation(rock);
			Assert.Single(LocationObjectStrategy.GetAllUserDBObject().FindAll(o => o.name_object == "Rock"));
			Assert.True(TaskRequest.IsTaskCompleted("Task_03"));
			// The task's 100 coins are paid and 100 are credited by the end, so the balance is 500
			// again.
			Assert.Equal(500 - 100 + 100, Stored.soft_currency_count);
			Assert.Equal(2, Resource("resource_1"));
			Assert.Contains("WindowLocationEnd(Clone)", play.Do("tree"));
			// location_name is compared as text; Location_02 must now be flagged need_unlock,
			// which the planet map acts on.
			Assert.True(RequestPlanet.GetAllInfoPlanets().Find(p => p.location_name.ToString() == "Location_02").need_unlock);
			play.Do("click WindowLocationEnd(Clone)/buttonClose", "wait 5");
			Assert.Equal("Planets", play.Scene);
		}
	}

	// The rules these jobs rest on.

	[Fact]
	public void StartUpWindowsComeInOrder_LastLevel_ThenTheEvent_ThenAChestWhoseTimeIsUpOpens()
	{
		// The setup makes three start-up windows due. Level 99 triggers the to-be-continued
		// window, and the two tasks done let an event start. An activated S chest whose timer
		// began an hour ago is also stored.
		using (Play play = Play.InLocation(() =>
		{
			Done("Task_01", "Task_02");
			RewardRequest.CreateRewardWithTime(new ModelRewardWithTime { DelayedRewardType = eRewardTypeWithTime.eReward_chest_s, StatusReward = eStatusRewardWithTime.activate, StartDateTimer = DateTime.Now.AddHours(-1).ToString() });
			ModelProfile profile = Stored;
			profile.current_level = 99;
			UserProfileRequest.UpdateProfile(profile);
		}))
		{
			play.Do("wait 2");
			Assert.Contains("WindowToBeContinued(Clone)", play.Do("tree"));
			Assert.DoesNotContain("WindowStartGameEventThreeSteps(Clone)", play.Do("tree"));
			play.Do("click WindowToBeContinued(Clone)/buttonClose", "wait 2");
			Assert.Contains("WindowStartGameEventThreeSteps(Clone)", play.Do("tree"));
			// The chest must not open while the event window is up; it opens only once both
			// earlier windows are closed.
			Assert.DoesNotContain("Collectable_", play.Do("tree LocationManager(Clone)"));
			play.Do("click WindowStartGameEventThreeSteps(Clone)/buttonClose", "wait 4");
			Assert.Contains("Collectable_soft(Clone)", play.Do("tree LocationManager(Clone)"));
			Assert.DoesNotContain("WindowTaskSelect(Clone)", play.Do("tree"));
		}
	}

	[Theory]
	[InlineData(eRewardTypeWithTime.eReward_chest_xl, "94")]
	public void TheUnlockPriceFollowsTheTimeLeftBetweenTheRatePoints(eRewardTypeWithTime chest, string price)
	{
		using (Play play = Play.InLocation(() => Reward(chest)))
		{
			// Builds the chest object's name from the enum: eReward_chest_xl gives
			// DelayedReward_XL(Clone).
			play.Do("down DelayedReward_" + chest.ToString().Replace("eReward_chest_", "").ToUpper() + "(Clone)", "wait 1");
			Assert.Equal(price, play.Text("m_TextUnlockPrice"));
		}
	}

	[Fact]
	public void EveryThirdWinPlaysTheWinAction()
	{
		using (Play play = Play.InLocation(() => Done("Task_01", "Task_02")))
		{
			// Past the last level file, the start-level button offers the finished levels: level 1 is won again and again.
			play.Do("click ButtonDebugLevelSelector", "type m_LevelInputField 15", "click m_ApplyButton");
			// played[win] records whether Fish_01 showed the "Well played!" popup after each of
			// four wins; only wins 1 and 4, three apart, should.
			bool[] played = new bool[4];
			for (int win = 0; win < 4; win++)
			{
				play.Do("click ButtonStartLevel", "wait 1", "click levelSelectCellObject(Clone)/buttonOpen", "wait 1", "click m_ButtonStart", "wait 8");
				play.Win();
				// After each win the test continues to the location and dismisses to-be-continued
				// and the task selector. It then waits before reading the fish's popup.
				play.Do("wait 3", "click m_ButtonContinue", "wait 8", "click WindowToBeContinued(Clone)/buttonOk", "wait 1", "click WindowTaskSelect(Clone)/buttonClose", "wait 3");
				played[win] = play.Do("tree Fish_01").Contains("DialoguePopUp(Clone)") && play.Text("Fish_01/DialoguePopUp(Clone)/Text") == "Well played!";
			}
			Assert.Equal(new[] { true, false, false, true }, played);
		}
	}
}
