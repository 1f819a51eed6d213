/*
 * World progress saved in the user JSON: current world, stage and freestyle indices starting at 0,
 * the last-played time, a freestyle stage record tied to world id WORLD_4, the selected world and
 * stage names, and the unlocked stages per world.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class WorldData
{
    /// <summary>
    /// These three indices have no properties in this class, so only serialization reads or writes
    /// them.
    /// </summary>
    [SerializeField, JsonProperty]
    private int currentworldIndex = 0;

    [SerializeField, JsonProperty]
    private int currentstageIndex = 0;

    [SerializeField, JsonProperty]
    private int freestyleIndex = 0;

    [SerializeField, JsonProperty]
    private Times times = new Times();

    [SerializeField, JsonProperty]
    private StageData freestyleData = new StageData ("WORLD_4");

    /// <summary>
    /// Names of the chosen world and stage, matched against worldName and _name in ScriptableLocal.
    /// </summary>
    [SerializeField, JsonProperty]
    private string selectedWorld;

    [SerializeField, JsonProperty]
    private string selectedStage;

    /// <summary>
    /// Unlocked stages per world.
    /// </summary>
    [SerializeField, JsonProperty]
    private List<StageData> myworlds = new List<StageData>();

    [JsonIgnore]
    public string SelectedWorld { get { return selectedWorld; } set { selectedWorld = value; } }

    [JsonIgnore]
    public string SelectedStage { get { return selectedStage; } set { selectedStage = value; } }

    [JsonIgnore]
    public List<StageData> Myworlds { get { return myworlds; } }

}
