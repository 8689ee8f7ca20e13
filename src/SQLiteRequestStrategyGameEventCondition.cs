/*
 * Builds per-event phase conditions from the game database. Every info_game_event row becomes a
 * ModelInfoGameEventCondition. A second query, run while the event query is still open, collects
 * the info_game_event_condition rows whose type text equals the event's enum name.
 */
using System;
using System.Collections.Generic;
using Model;

public class SQLiteRequestStrategyGameEventCondition : IRequestStrategyGameEventCondition
{
    public List<ModelInfoGameEventCondition> GetAllInfoAboutGameEventCondition()
    {
        List<ModelInfoGameEventCondition> data = new List<ModelInfoGameEventCondition>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_game_event"));

        while (query.Read())
        {
            ModelInfoGameEventCondition modelInfo = new ModelInfoGameEventCondition();

            modelInfo.id = query.GetInt32(0);
            modelInfo.type_game_event = (GameEventType) Enum.Parse(typeof(GameEventType), query.GetString(1));

            // Matching is by type name, so events that share a type get equal condition lists. A
            // type with no condition rows gets an empty list.
            modelInfo.modelGameEventConditionList = GetModelEventConditionByType(modelInfo.type_game_event);

            data.Add(modelInfo);
        }

        query.Close();
        return data;
    }

    private List<ModelGameEventCondition> GetModelEventConditionByType(GameEventType typeGameEvent)
    {
        List<ModelGameEventCondition> data = new List<ModelGameEventCondition>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_game_event_condition Where " +
                                                                                        "type_game_event =  \"{0}\" ", typeGameEvent));
        
        while (query.Read())
        {
            ModelGameEventCondition modelReward = new ModelGameEventCondition();
            
            modelReward.id = query.GetInt32(0);
            // Enum.Parse throws on text that is not a GameEventType member name, and that stops
            // the whole load.
            modelReward.type_game_event = (GameEventType) Enum.Parse(typeof(GameEventType), query.GetString(1));
            modelReward.phase = query.GetInt32(2);
            // Each row pairs one phase number (column 2) with one integer condition (column 3).
            modelReward.condition = query.GetInt32(3);
            
            data.Add(modelReward);
        }
        
        query.Close();
        
        return data;
    }
}
