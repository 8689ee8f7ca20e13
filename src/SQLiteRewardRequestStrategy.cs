/*
 * Keeps the player's timed rewards in the user DB and joins them with their settings from the game
 * DB. Reward type and status are stored as enum names and parsed back with Enum.Parse, so a stored
 * name that matches no enum member makes a read throw. LoadAllDataRewardWithTime builds on
 * GetAllRewardWithTime and then queries the game DB twice for each reward. Both shell lookups
 * share ReadShellRewards.
 */
using System;
using System.Collections.Generic;
using Model;

/// <summary>
/// Timed rewards won in match-3 live in the user DB (reward_with_time); their wait and chest slots
/// (info_reward_with_time, info_reward_in_chest) and the shell rewards come from the game DB.
/// </summary>
public class SQLiteRewardRequestStrategy : IRewardRequestStrategy
{
	/// <summary>
	/// Adds the reward and sets its id.
	/// </summary>
	public void CreateRewardWithTime(ModelRewardWithTime modelRewardWithTime)
	{
		// A null StartDateTimer is stored as an empty string, so it reads back as "" rather than
		// null.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"insert into reward_with_time (type_reward, status_reward, start_date_timer, after_match3_level) values (@type, @status, @start, @level)",
			("@type", modelRewardWithTime.DelayedRewardType.ToString()), ("@status", modelRewardWithTime.StatusReward.ToString()),
			("@start", modelRewardWithTime.StartDateTimer ?? string.Empty), ("@level", modelRewardWithTime.afterMatch3Level)).CloseAndSync();
		// last_insert_rowid belongs to the connection, so this call must follow the insert with no
		// other insert on the user DB connection in between.
		modelRewardWithTime.id = (int)DataExtractor.Instance.SQLiteDBConnectorUserDB.GetLastInsertRowid();
	}

	public void UpdateRewardWithTime(ModelRewardWithTime modelRewardWithTime)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"update reward_with_time set type_reward = @type, status_reward = @status, start_date_timer = @start, after_match3_level = @level where id = @id",
			("@type", modelRewardWithTime.DelayedRewardType.ToString()), ("@status", modelRewardWithTime.StatusReward.ToString()),
			("@start", modelRewardWithTime.StartDateTimer ?? string.Empty), ("@level", modelRewardWithTime.afterMatch3Level),
			("@id", modelRewardWithTime.id)).CloseAndSync();
	}

	public void DeleteRewardWithTime(ModelRewardWithTime modelRewardWithTime)
	{
		// Only the id is used; the model must carry the id given by CreateRewardWithTime or by a
		// read for a row to match.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("delete from reward_with_time where id = @id", ("@id", modelRewardWithTime.id)).CloseAndSync();
	}

	public void ResetAllRewardWithTime()
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("delete from reward_with_time").CloseAndSync();
	}

	/// <summary>
	/// In the order they were won.
	/// </summary>
	public List<ModelRewardWithTime> GetAllRewardWithTime()
	{
		List<ModelRewardWithTime> list = new List<ModelRewardWithTime>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"select id, type_reward, status_reward, start_date_timer, after_match3_level from reward_with_time order by id");
		while (query.Read())
		{
			list.Add(new ModelRewardWithTime
			{
				id = query.GetInt32(0),
				DelayedRewardType = (eRewardTypeWithTime)Enum.Parse(typeof(eRewardTypeWithTime), query.GetString(1)),
				StatusReward = (eStatusRewardWithTime)Enum.Parse(typeof(eStatusRewardWithTime), query.GetString(2)),
				StartDateTimer = query.GetString(3),
				afterMatch3Level = query.GetInt32(4)
			});
		}

		query.Close();
		return list;
	}

	public List<DataRewardWithTime> LoadAllDataRewardWithTime()
	{
		List<DataRewardWithTime> list = new List<DataRewardWithTime>();
		// Example: three stored rewards take one user DB read and then six game DB queries.
		foreach (ModelRewardWithTime model in GetAllRewardWithTime())
		{
			DataRewardWithTime data = new DataRewardWithTime();
			data.modelRewardWithTime = model;

			IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(
				"select wait_time_seconds from info_reward_with_time where type_reward = @type", ("@type", model.DelayedRewardType.ToString()));
			// When the type has no settings row, the wait time keeps whatever value the new
			// DataRewardWithTime holds.
			if (query.Read())
				data.WaitTimeSeconds = query.GetInt32(0);
			// Closed here before the variable is reused for the next query.
			query.Close();

			// Every row for the type is added in the order the database returns them, since no
			// order is requested; the stored weight is read as a double and narrowed to float.
			query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(
				"select slot, prize_type, amount_min, amount_max, weight from info_reward_in_chest where type_reward = @type", ("@type", model.DelayedRewardType.ToString()));
			while (query.Read())
			{
				data.infoRewardInChest.Add(new ModelInfoRewardInChest
				{
					slot = query.GetInt32(0),
					PrizeType = (eCollectables)Enum.Parse(typeof(eCollectables), query.GetString(1)),
					range = new Model.Range { AmountMin = query.GetInt32(2), AmountMax = query.GetInt32(3) },
					Weight = (float)query.GetDouble(4)
				});
			}

			query.Close();
			list.Add(data);
		}

		return list;
	}

	public List<ModelInfoRewardInShell> GetAllInfoByTypeOpeningShell(eTypeOpeningShell typeOpeningShell)
	{
		return ReadShellRewards("select id, name_reward, count_reward, weight from info_reward_in_shell where type_opening_shell = @type",
			("@type", typeOpeningShell.ToString()));
	}

	/// <summary>
	/// The preset reward of a try of a level, or null when the level has none.
	/// </summary>
	public ModelInfoRewardInShell GetModelInfoRewardInShellForNumberLevel(int numberLevel, int numberTry)
	{
		// Selecting the literal 1 fills the fourth column so ReadShellRewards can be shared, which
		// gives every preset reward a weight of 1; if several rows match, the first one is used.
		return ReadShellRewards("select id, name_reward, count_reward, 1 from info_reward_in_shell_for_level where number_level = @level and number_try = @try",
			("@level", numberLevel), ("@try", numberTry)).Find(x => true);
	}

	private List<ModelInfoRewardInShell> ReadShellRewards(string sql, params (string name, object value)[] parameters)
	{
		List<ModelInfoRewardInShell> list = new List<ModelInfoRewardInShell>();
		// Uses the game DB, unlike the timed-reward reads, which go to the user DB.
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(sql, parameters);
		while (query.Read())
		{
			list.Add(new ModelInfoRewardInShell
			{
				id = query.GetInt32(0),
				name_reward = (eCollectables)Enum.Parse(typeof(eCollectables), query.GetString(1)),
				count_reward = query.GetInt32(2),
				weight = (float)query.GetDouble(3)
			});
		}

		query.Close();
		return list;
	}
}
