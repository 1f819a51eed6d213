/*
 * Player save asset that writes currencies, customization and world progress together as one JSON
 * string under the PlayerPrefs key DATA. Load fills this object from that string, or from the JSON
 * of scriptableDefault when nothing is saved. Save writes the string back, and Reset deletes the
 * key so that Load falls back to the defaults.
 */
using Newtonsoft.Json;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableUser", menuName = "User", order = 1)]
public class ScriptableUser : ScriptableObject
{
    /// <summary>
    /// JsonIgnore keeps the defaults reference out of the saved JSON.
    /// </summary>
    [SerializeField, JsonIgnore]
    private ScriptableUser scriptableDefault;

    private const string DATA = "DATA";

    [SerializeField, JsonProperty]
    private Currencies currencies = new Currencies();

    [SerializeField, JsonProperty]
    private CustomizeData customizeData = new CustomizeData();

    [SerializeField, JsonProperty]
    private WorldData worldData = new WorldData();

    [JsonIgnore]
    public Currencies Currencies { get { return currencies; } }

    [JsonIgnore]
    public CustomizeData CustomizeData { get { return customizeData; } }

    [JsonIgnore]
    public WorldData WorldData { get { return worldData; } }

    public void Load()
    {
        // Replace makes Json.NET build new nested objects and lists instead of merging into the
        // current ones, so loaded lists are not appended to existing entries.
        JsonConvert.PopulateObject(PlayerPrefs.GetString(DATA,
            JsonConvert.SerializeObject(scriptableDefault)), this, new JsonSerializerSettings
            {ObjectCreationHandling = ObjectCreationHandling.Replace});

        Debug.Log("Data Loaded");
    }

    public void Save()
    {
        PlayerPrefs.SetString(DATA, JsonConvert.SerializeObject(this));
        Debug.Log("Data Saved");
    }

    public void Reset()
    {
        PlayerPrefs.DeleteKey(DATA);
        Load();
    }
}
