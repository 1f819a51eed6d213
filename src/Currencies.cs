/*
 * Player balances for golds, coins, energies and acrobatics, saved as JSON through the private
 * JsonProperty fields. The JsonIgnore properties give plain access and accept any int, including
 * negative values.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

[Serializable]
public class Currencies
{
    [SerializeField, JsonProperty]
    private int golds;

    [SerializeField, JsonProperty]
    private int coins;

    [SerializeField, JsonProperty]
    private int energies;

    [SerializeField, JsonProperty]
    private int acrobatics;

    [JsonIgnore]
    public int Golds { get { return golds; } set { golds = value; } }
    [JsonIgnore]
    public int Coins { get { return coins; } set { coins = value; } }
    [JsonIgnore]
    public int Energies { get { return energies; } set { energies = value; } }
    [JsonIgnore]
    public int Acrobatics { get { return acrobatics; } set { acrobatics = value; } }
}
