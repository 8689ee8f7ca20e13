/*
 * Builds the game event reward catalogue from the game database. Each info_game_event row becomes
 * a ModelInfoRewardGameEvent. Its reward list is filled by a second query on
 * info_game_event_reward that matches the event type's name, and that query runs while the event
 * query is still open.
 */
using System;
using System.Collections.Generic;
using Model;

public class SQLiteRequestStrategyGameEvent : IRequestStrategyGameEvent
{
    public List<ModelInfoRewardGameEvent> GetAllInfoAboutGameEventReward()
    {
        List<ModelInfoRewardGameEvent> data = new List<ModelInfoRewardGameEvent>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_game_event"));

        while (query.Read())
        {
            ModelInfoRewardGameEvent modelInfo = new ModelInfoRewardGameEvent();

            modelInfo.id = query.GetInt32(0);
            modelInfo.type_game_event = (GameEventType) Enum.Parse(typeof(GameEventType), query.GetString(1));

            // Rewards are joined by event type, not by id. Two event rows of the same type
            // therefore receive equal reward lists, each built by its own query.
            modelInfo.modelRewardsGameEventList = GetModelRewardByGameEventType(modelInfo.type_game_event);

            data.Add(modelInfo);
        }

        query.Close();
        return data;
    }

    private List<ModelRewardGameEvent> GetModelRewardByGameEventType(GameEventType typeGameEvent)
    {
        List<ModelRewardGameEvent> data = new List<ModelRewardGameEvent>();

        // The enum formats as its member name, and that name must equal the stored type_game_event
        // text or no rows match.
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_game_event_reward Where " +
                                                                                        "type_game_event =  \"{0}\" ", typeGameEvent));

        while (query.Read())
        {
            ModelRewardGameEvent modelReward = new ModelRewardGameEvent();

            modelReward.id = query.GetInt32(0);
            modelReward.type_game_event = (GameEventType) Enum.Parse(typeof(GameEventType), query.GetString(1));
            // Phase is kept as read. Rows are not sorted here, so the list follows the query's
            // result order.
            modelReward.phase = query.GetInt32(2);
            modelReward.name_reward = (eCollectables) Enum.Parse(typeof(eCollectables), query.GetString(3));
            modelReward.count_reward = query.GetInt32(4);

            data.Add(modelReward);
        }

        query.Close();

        return data;
    }
}
