/*
 * Per-bike upgrade record with an id and speed, acceleration, handling and brake levels. Json.NET
 * reads and writes the private JsonProperty fields, and the public properties are JsonIgnore, so
 * each value appears once in the JSON. SerializeField shows the same fields in the Unity
 * Inspector.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

[Serializable]
public class BikeData
{
    [SerializeField, JsonProperty]
    private string bikeId;

    [SerializeField, JsonProperty]
    private int speedLevel;

    [SerializeField, JsonProperty]
    private int accelerationLevel;

    [SerializeField, JsonProperty]
    private int handlingLevel;

    [SerializeField, JsonProperty]
    private int brakeLevel;

    // Constructor
    public BikeData (string bikeid)
    {
        // Only the id is set, so all four levels start at 0.
        bikeId = bikeid;
    }

    [JsonIgnore]
    public string BikeId { get { return bikeId; } set { bikeId = value; } }

    [JsonIgnore]
    public int SpeedLevel { get { return speedLevel; } set { speedLevel = value; } }

    [JsonIgnore]
    public int AccelerationLevel { get { return accelerationLevel; } set { accelerationLevel = value; } }

    [JsonIgnore]
    public int HandlingLevel { get { return handlingLevel; } set { handlingLevel = value; } }

    [JsonIgnore]
    public int BrakeLevel { get { return brakeLevel; } set { brakeLevel = value; } }

}
