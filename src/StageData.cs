/*
 * Unlocked stages for one world: the world id and a list of stage names, saved through Json.NET.
 * The list starts empty, and its setter replaces it whole.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StageData
{
    [SerializeField, JsonProperty]
    private string worldId;

    [SerializeField, JsonProperty]
    private List<string> stages = new List<string>();

    public StageData (string worldId)
    {
        this.worldId = worldId;
    }

    [JsonIgnore]
    public string WorldId { get { return worldId; } set { worldId = value; } }

    [JsonIgnore]
    public List<string> Stages { get { return stages; } set { stages = value; } }

}
