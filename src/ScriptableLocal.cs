/*
 * Game-wide configuration asset edited in the Inspector: rewards, energy and acrobatics caps and
 * regeneration durations, gold purchases, bike, rider and world catalogs, ad and rating timings,
 * and tournament, freestyle and trick prices. Most values are exposed read-only, but GameMode,
 * Time, TimeAd and the list properties can also be written at runtime. A group of properties skips
 * the asset and reads or writes PlayerPrefs directly, so those values live on the device across
 * sessions rather than in the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableLocal", menuName = "Data/ScriptableLocal", order = 2)]
public class ScriptableLocal : ScriptableObject
{
    /// <summary>
    /// This field is private with no SerializeField, so gameMode is not saved with the asset and
    /// the Header has nothing to label. It is runtime state set through GameMode.
    /// </summary>
    [Header("LEVEL")]
    GameMode gameMode;

    /// <summary>
    /// Also not serialized; it holds runtime state through the Time property.
    /// </summary>
    [Header("TIME")]
    private float time;

    [Header("REWARD")]
    [SerializeField]
    private int coinsReward;

    [SerializeField]
    private int acrobaticReward;

    [SerializeField]
    private int capOfEnergies;

    [SerializeField]
    private int spendEnergies;

    /// <summary>
    /// Hours, minutes and seconds of one energy regeneration duration; TotalTimeForRestLife adds
    /// them up into seconds.
    /// </summary>
    [SerializeField]
    private float totalTimeForRestLifeHours = 0;


    [SerializeField]
    private float totalTimeForRestLifeMin = 0;


    [SerializeField]
    private float totalTimeForRestLifeSec;


    [SerializeField]
    private int capOfAcrobatics;

    [SerializeField]
    private int spendAcrobatics;

    /// <summary>
    /// Hours, minutes and seconds of the acrobatics regeneration duration, which callers get as
    /// three separate properties.
    /// </summary>
    [SerializeField]
    private float totalTimeForRestAcrobaticsHours = 0;


    [SerializeField]
    private float totalTimeForRestAcrobaticsMin = 0;

    [SerializeField]
    private float totalTimeForRestAcrobaticSec;


    [Header("PURCHASES")]
    [SerializeField]
    private List<Purchase> goldPurchases;

    [Header("BIKES")]
    [SerializeField]
    private List<MXA_Bike> bikes;

    [Header("RIDERS")]
    [SerializeField]
    private List<MXA_Rider> riders;
  
    [Header("ADS")]
    [SerializeField]
    private float adsIntertialTime = 50f;

    [Header("RATE")]
    [SerializeField]
    private float rateTime = 180f;


    [Header("ENERGIES")]
    [SerializeField]
    private int energiesLingotesPrice = 10;

    [Header("TOURNAMENT")]
    [SerializeField]
    private int tournamentLingotesWin = 2;

    [SerializeField]
    private int tournamenCoinWin = 250;

    [SerializeField]
    private int tournamentLingotesCompleteWorld = 100;

    [SerializeField]
    private int tournamenCoinCompleteWorld = 1000;

    [Header("FREESTYLE")]
    [SerializeField]
    private int acrobaticsLingotesWin = 100;

    [SerializeField]
    private int acrobaticsLingotesPrice = 5;

    [Header("TRICKS")]
    [SerializeField]
    int trick1Cost = 200;
    [SerializeField]
    int trick2Cost = 400;
    [SerializeField]
    int trick3Cost = 600;
    [SerializeField]
    int trick4Cost = 800;
    [SerializeField]
    int trick5Cost = 1000;
    [SerializeField]
    private int scoreTrick = 500;

    [Header("Worlds")]
    [SerializeField]
    private List<WorldStages> worlds = new List<WorldStages>();

    /// <summary>
    /// Converts the three parts to seconds: 1 hour, 30 minutes and 15 seconds give 1*3600 + 30*60 +
    /// 15 = 5415.
    /// </summary>
    public float TotalTimeForRestLife
        {get{ return this.TotalTimeForRestLifeHours * 60 * 60 + this.TotalTimeForRestLifeMin * 60 + this.TotalTimeForRestLifeSec;}  }

    /// <summary>
    /// Because it is static, one value is shared by every ScriptableLocal instance, and Unity does
    /// not serialize it, so it is not kept in the asset.
    /// </summary>
    private static float timeAd = 0;
    public float TimeAd { get { return timeAd; } set { timeAd = value; } }

    public float AdsIntertialTime { get { return adsIntertialTime; } }

    public float RateTime { get { return rateTime; } }

    public int Trick1Cost { get { return trick1Cost; } }
    public int Trick2Cost { get { return trick2Cost; } }

    public int Trick3Cost { get { return trick3Cost; } }
    public int Trick4Cost { get { return trick4Cost; } }
    public int Trick5Cost { get { return trick5Cost; } }
    public int ScoreTrick { get { return scoreTrick; } }

    public int AcrobaticReward { get { return acrobaticReward; } }

    public int CoinsReward { get { return coinsReward; } }
    public int SpendEnergies { get {return spendEnergies; } }

    public GameMode GameMode { get { return gameMode; } set { gameMode = value; } }

    public int CapOfEnergies { get { return capOfEnergies; } }

    public float TotalTimeForRestLifeHours { get { return totalTimeForRestLifeHours; } }


    public float TotalTimeForRestLifeMin { get { return totalTimeForRestLifeMin; } }


    public float TotalTimeForRestLifeSec { get { return totalTimeForRestLifeSec; } }

    public int CapOfAcrobatics { get { return capOfAcrobatics; } }
    public int AcrobaticsLingotesPrice { get { return acrobaticsLingotesPrice; } }
    public int AcrobaticsLingotesWin { get { return acrobaticsLingotesWin; } }
    public int TournamentLingotesCompleteWorld { get { return tournamentLingotesCompleteWorld; } }
    public int TournamenCoinCompleteWorld { get { return tournamenCoinCompleteWorld; } }
    public int TournamenCoinWin { get { return tournamenCoinWin; } }
    public int TournamentLingotesWin { get { return tournamentLingotesWin; } }
    public int EnergiesLingotesPrice { get { return energiesLingotesPrice; } }

    public float TotalTimeForRestAcrobaticsHours { get { return totalTimeForRestAcrobaticsHours; } }


    public float TotalTimeForRestAcrobaticsMin { get { return totalTimeForRestAcrobaticsMin; } }


    public float TotalTimeForRestAcrobaticSec { get { return totalTimeForRestAcrobaticSec; } }

    /// <summary>
    /// This property and the PlayerPrefs-backed ones after it store values on the device under
    /// fixed keys. Renaming a key leaves values saved earlier unread.
    /// </summary>
    public string DateOfExit { get { return PlayerPrefs.GetString("dateOfExit"); } set { PlayerPrefs.SetString("dateOfExit", value); } }

    public string DateOfExitAcrobatics { get { return PlayerPrefs.GetString("dateOfExitAcrobatics"); } set { PlayerPrefs.SetString("dateOfExitAcrobatics", value); } }

    /// <summary>
    /// Reads 0 until first written, as PlayerPrefs.GetFloat does for a missing key.
    /// </summary>
    public float RestLifeTimer { get { return PlayerPrefs.GetFloat("restLifeTimer"); } set { PlayerPrefs.SetFloat("restLifeTimer", value); } }

    public float RestLifeTimerAcrobatics { get { return PlayerPrefs.GetFloat("restLifeTimerAcrobatics"); } set { PlayerPrefs.SetFloat("restLifeTimerAcrobatics", value); } }

    /// <summary>
    /// Sound passes an explicit default of 0 and Music uses GetInt's default, which is also 0, so
    /// both read 0 until written.
    /// </summary>
    public int Sound { get { return PlayerPrefs.GetInt("sound_on",0); } set { PlayerPrefs.SetInt("sound_on", value); } }

    public int Music { get { return PlayerPrefs.GetInt("music_on"); } set { PlayerPrefs.SetInt("music_on", value); } }

    public float Time { get { return time; } set { time = value; } }
    public List<Purchase> GoldPurchases { get { return goldPurchases; } set { goldPurchases = value; } }

    public List<MXA_Bike> Bikes { get { return bikes; } set { bikes = value; } }

    public List<MXA_Rider> Riders { get { return riders; } set { riders = value; } }

    public List<WorldStages> Worlds { get { return worlds; } set { worlds = value; } }
}
