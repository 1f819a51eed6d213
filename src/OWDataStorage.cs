using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Shop wallet kept apart from ScriptableUser, stored in PlayerPrefs as one JSON string under the
/// DATA key.
/// </summary>
public class OWDataStorage : Singleton<OWDataStorage>
{
    private const string DATA = "OW_DATA";

    [SerializeField]
    private SavedData savedData = new SavedData();

    public SavedData SavedData { get { return savedData; } }

    /// <summary>
    /// With no save, the current values are kept; keys missing from the JSON keep theirs too.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        JsonConvert.PopulateObject(PlayerPrefs.GetString(DATA, JsonConvert.SerializeObject(savedData)), savedData);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PlayerPrefs.SetString(DATA, JsonConvert.SerializeObject(savedData));
        }
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetString(DATA, JsonConvert.SerializeObject(savedData));
    }
}
