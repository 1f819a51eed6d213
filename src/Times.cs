/*
 * Holds the last-played time as a long, saved inside WorldData's JSON.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

[Serializable]
public class Times
{
    [SerializeField, JsonProperty]
   private long lastDatePlayed;

    [JsonIgnore]
    public long LastDatePlayed { get { return lastDatePlayed; } set { lastDatePlayed = value; } }

}
