/*
 * Player's selected bike and rider ids and the lists of owned bikes and riders, saved inside the
 * user JSON. The selections are null until set, as CanBeNull marks. Both lists start empty on a
 * new object, and their setters swap the whole list rather than copying items.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CustomizeData
{
    [Header("BIKES")]
    [SerializeField,JsonProperty, CanBeNull]
    private string selectedBike = null;

    [Header("RIDERS")]
    [SerializeField, JsonProperty, CanBeNull]
    private string selectedRider = null;

    [SerializeField, JsonProperty]
    private List<BikeData> myBikes = new List<BikeData>();

    [SerializeField, JsonProperty]
    private List<RiderData> myRiders = new List<RiderData>();

    [JsonIgnore]
    public string SelectedBike { get { return selectedBike; } set { selectedBike = value; } }

    [JsonIgnore]
    public string SelectedRider { get { return selectedRider; } set { selectedRider = value; } }

    [JsonIgnore]
    public List<BikeData> MyBikes { get { return myBikes; } set { myBikes = value; } }

    [JsonIgnore]
    public List<RiderData> MyRiders { get { return myRiders; } set { myRiders = value; } }
} 
