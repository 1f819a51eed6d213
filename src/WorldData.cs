using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class WorldData
{
    [SerializeField, JsonProperty]
    private int currentworldIndex = 0;

    [SerializeField, JsonProperty]
    private int currentstageIndex = 0;

    [SerializeField, JsonProperty]
    private int freestyleIndex = 0;

    /// <summary>
    /// Nested objects start non-null, so a save lacking these keys still loads usable values.
    /// </summary>
    [SerializeField, JsonProperty]
    private Times times = new Times();

    /// <summary>
    /// Freestyle progress defaults to world id "WORLD_4".
    /// </summary>
    [SerializeField, JsonProperty]
    private StageData freestyleData = new StageData ("WORLD_4");

}
