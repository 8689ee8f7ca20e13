/*
 * Holds one event schedule entry, with gap and duration as strings that GameEventManager parses as
 * minutes, and one tournament entry whose durationForCurrentUser GameEventManager fills in.
 */
using System;
using UnityEngine;
using GameConfigurations;

[Serializable]
public class GameEventManagerData
{
    public string state { get; set; }//start end
    public string name { get; set; }//event name
    public string duration { get; set; }//event duration time 
    public string gap { get; set; }//gap time

    /// <summary>
    /// Gap comes before Duration in the parameters, unlike the property order.
    /// </summary>
    public GameEventManagerData(string State, string Name, string Gap, string Duration)
    {
        state = State;
        name = Name;
        duration = Duration;
        gap = Gap;
    }
}

public class TournnamentsManagerData
{
    public TournnamentsManagerData()
    { }

    public string start { get; set; }//event start time
    public string name { get; set; }
    public string id { get; set; }
    public string state { get; set; }
    public string duration { get; set; }
    public int durationForCurrentUser { get; set; }
}
