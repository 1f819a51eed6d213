/*
 * Owned-rider record holding only an id, saved through Json.NET via the private JsonProperty
 * field.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

[Serializable]
public class RiderData
{
    [SerializeField, JsonProperty]
    private string riderId;

    //Constructor
    public RiderData (string riderId)
    {
        this.riderId = riderId;
    }

    [JsonIgnore]
    public string RiderId { get { return riderId; } set { riderId = value; } }
}
