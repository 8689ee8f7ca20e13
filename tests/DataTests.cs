/*
 * Checks the data layer by calling the game's static classes after GameLoading has run. Each test
 * opens a session through Loaded. It then changes data through Profile, TaskRequest, RewardRequest
 * and PlayerPrefsRequest, and reads it back through the request classes, so one check covers both
 * the in-memory model and the saved row. Tests that listen to Profile's static events add their
 * handlers before loading and remove them in finally. The events are static and outlive the
 * session, so a handler left in place would count calls from later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Model;
using Xunit;

/// <summary>The data layer: the rules the jobs rest on, through the game's own classes once GameLoading has connected.</summary>
public class DataTests
{
	static Play Loaded()
	{
		// GameLoading needs wait 3 to connect both databases before any test uses them.
		Play play = new Play("GameLoading");
		play.Do("wait 3");
		return play;
	}

	[Fact]
	public void GameLoadingFromTheHostConnectsBothDatabasesAndLoadsTheProfile()
	{
		// Both connectors are disconnected first, so the asserts show that GameLoading connects
		// them itself. The old profile object is kept to prove a new one is loaded.
		DataExtractor.Instance.SQLiteDBConnectorGameDB.Disconnect();
		DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect();
		ModelProfile before = Profile.GetProfileModel;
		using (Play play = Loaded())
		{
			Assert.True(DataExtractor.Instance.SQLiteDBConnectorGameDB.AvailableForWork());
			Assert.True(DataExtractor.Instance.SQLiteDBConnectorUserDB.AvailableForWork());
			// The game database exists as a file under the session's data path.
			Assert.True(File.Exists(Path.Combine(play.DataPath, "Assets/Data/game_db_1.bytes")));
			Assert.NotSame(before, Profile.GetProfileModel);
			Assert.Equal(UserProfileRequest.LoadUserProfile().soft_currency_count, Profile.GetProfileModel.soft_currency_count);
			// Nine boosters are loaded from the saved data.
			Assert.Equal(9, Profile.GetModelBooster.Count);
		}
	}

	[Fact]
	public void CurrencyRefusesToGoBelowZero_AChangeIsSavedAndHeard()
	{
		int hardHeard = 0, softHeard = 0;
		Action onHard = () => hardHeard++, onSoft = () => softHeard++;
		Profile.onEditHeadCurrencyCount += onHard;
		Profile.onEditSoftCurrencyCount += onSoft;
		try
		{
			using (Loaded())
			{
				int hard = Profile.GetProfileModel.head_currency_count, soft = Profile.GetProfileModel.soft_currency_count;
				// Taking hard + 1 would leave -1, so the change is refused, nothing is saved and
				// no event is raised.
				Assert.False(Profile.EditHeadCurrencyCount(-hard - 1));
				Assert.Equal((hard, 0), (UserProfileRequest.LoadUserProfile().head_currency_count, hardHeard));
				// Taking exactly all of it reaches 0, which is allowed, saved and heard once.
				Assert.True(Profile.EditHeadCurrencyCount(-hard));
				Assert.Equal((0, 1), (UserProfileRequest.LoadUserProfile().head_currency_count, hardHeard));

				Assert.False(Profile.EditSoftCurrencyCount(-soft - 1));
				// With true the call answers that the change is possible but applies nothing:
				// nothing is saved, no event fires, and the later +10 ends at soft + 10, not 10.
				Assert.True(Profile.EditSoftCurrencyCount(-soft, true));
				Assert.Equal((soft, 0), (UserProfileRequest.LoadUserProfile().soft_currency_count, softHeard));
				Assert.True(Profile.EditSoftCurrencyCount(10));
				Assert.Equal((soft + 10, 1), (UserProfileRequest.LoadUserProfile().soft_currency_count, softHeard));
			}
		}
		finally
		{
			Profile.onEditHeadCurrencyCount -= onHard;
			Profile.onEditSoftCurrencyCount -= onSoft;
		}
	}

	[Fact]
	public void ResourcesAndBoostersIgnoreAChangeBelowZero_AChangeIsSavedAndHeard()
	{
		// boosterHeard starts at -1 so the test can tell no event from an event carrying a total
		// of 0.
		int resourceHeard = 0, boosterHeard = -1;
		Action onResource = () => resourceHeard++;
		Action<int, eBooster> onBooster = (total, booster) => boosterHeard = total;
		Profile.onEditResourceCurrencyCount += onResource;
		Profile.onEditCountBooster += onBooster;
		try
		{
			using (Loaded())
			{
				int resource = Profile.GetModelResources.Find(x => x.name == "resource_1").count;
				int hummer = Profile.GetModelBooster.Find(x => x.name == "booster_Hummer").count;
				// Both changes would go below zero and are ignored without any event.
				Profile.EditCountResource(eResource.resource_1, -resource - 1);
				Profile.EditCountBooster(eBooster.booster_Hummer, -hummer - 1);
				Assert.Equal((0, -1), (resourceHeard, boosterHeard));
				Profile.EditCountResource(eResource.resource_1, 3);
				Profile.EditCountBooster(eBooster.booster_Hummer, 2);
				Assert.Equal(resource + 3, ResourcesRequest.GetAllResources().Find(x => x.name == "resource_1").count);
				Assert.Equal(hummer + 2, BoosterRequest.GetAllBooster().Find(x => x.name == "booster_Hummer").count);
				// The resource event carries no value and is only counted; the booster event
				// carries the new total, hummer + 2.
				Assert.Equal((1, hummer + 2), (resourceHeard, boosterHeard));
			}
		}
		finally
		{
			Profile.onEditResourceCurrencyCount -= onResource;
			Profile.onEditCountBooster -= onBooster;
		}
	}

	[Fact]
	public void TaskRewardAndPrefWrittenAreReadBack()
	{
		using (Loaded())
		{
			ModelTask task = new ModelTask { name_task = "Task_Written", name_location = "Location_01", complate = false };
			// The read-back matches on task.id, so SetTask has to give the object its row id; the
			// same holds for the reward below.
			TaskRequest.SetTask(task);
			task.complate = true;
			TaskRequest.UpdateTaks(task);
			Assert.Contains(TaskRequest.GetAllTask("Location_01"), x => x.id == task.id && x.name_task == "Task_Written" && x.complate);
			Assert.True(TaskRequest.IsTaskCompleted("Task_Written"));

			ModelRewardWithTime reward = new ModelRewardWithTime { DelayedRewardType = eRewardTypeWithTime.eReward_chest_m, StatusReward = eStatusRewardWithTime.passive, afterMatch3Level = 4 };
			RewardRequest.CreateRewardWithTime(reward);
			reward.StatusReward = eStatusRewardWithTime.activate;
			RewardRequest.UpdateRewardWithTime(reward);
			ModelRewardWithTime read = RewardRequest.GetAllRewardWithTime().Find(x => x.id == reward.id);
			Assert.Equal((eRewardTypeWithTime.eReward_chest_m, eStatusRewardWithTime.activate, 4), (read.DelayedRewardType, read.StatusReward, read.afterMatch3Level));

			PlayerPrefsRequest.SetString("Header_NumberOfExecution_BackgroundAction_Test", "7");
			// A string pref is read back as an int, so PlayerPrefsRequest converts "7" to 7.
			Assert.Equal(7, PlayerPrefsRequest.GetInt("Header_NumberOfExecution_BackgroundAction_Test"));
		}
	}

	[Fact]
	public void ConnectWhileConnectedKeepsOpenReaders_NestedQueriesWork()
	{
		using (Loaded())
		{
			// The outer reader stays open on its first row across a second Connect and another
			// query on the same connector.
			IDBQuery outer = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest("select type_game_event from info_game_event order by id");
			Assert.True(outer.Read());
			// Connect on a database that is already connected must leave open readers usable;
			// outer is read again after it.
			DataExtractor.Instance.SQLiteDBConnectorGameDB.Connect();
			List<ModelInfoRewardGameEvent> events = RequestGameEvent.GetAllInfoAboutGameEventReward();
			Assert.True(outer.Read());
			// The second row of info_game_event by id is THREE_STEPS.
			Assert.Equal("THREE_STEPS", outer.GetString(0));
			outer.Close();
			// The three events have 5, 2 and 0 rewards, so the nested query read every row while
			// outer was still open.
			Assert.Equal(new[] { 5, 2, 0 }, events.ConvertAll(x => x.modelRewardsGameEventList.Count));
		}
	}
}
