/*
 * Catalog data types: ScriptableObject assets for bikes, riders, stages and meta lists, plus
 * serializable records for attributes, prices and lighting. MXA_GamePlaySetUp matches bikes,
 * riders and stages by _name against the user's selections and builds a level from their prefab,
 * material and lighting fields. A world's stage order decides what unlocks next.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class MXA_BikeObj
{
	public int _id;
	public bool inProperty;
	public string _name;
	public int _softCost;
	public int _hardCost;
	public Sprite _potrait;
	public Material _material;
	public GameObject _prefab;
	public MXA_BikeAttributes _bikeAttributes;
	public List<MXA_BikePart> parts = new List<MXA_BikePart>();
}

[System.Serializable]
public class MXA_BikeAttributes
{
	/// <summary>
	/// Base attributes are limited to 0..1 in the Inspector.
	/// </summary>
	[Range(0f, 1f)]
	public float acceleration;
	[Range(0f, 1f)]
	public float speed;
	[Range(0f, 1f)]
	public float steer;
	[Range(0f, 1f)]
	public float weight;
}

[System.Serializable]
public class MXA_BikeAttributesPrices
{
	public int _softCost;
	public int _hardCost;
}

[System.Serializable]
[CreateAssetMenu(menuName = "MXA_Moto/BikePart")]

public class MXA_BikePart
{
	public int _softCost;
	public int _hardCost;
	public MXA_BikePartAttributes _bikePartsAttributes;
}
[System.Serializable]
public class MXA_BikePartAttributes
{
	/// <summary>
	/// Part values span -1 to 1, so they may be negative, unlike the 0..1 base attributes.
	/// </summary>
	[Range(-1f, 1f)]
	public float acceleration;
	[Range(-1f, 1f)]
	public float speed;
	[Range(-1f, 1f)]
	public float steer;
	[Range(-1f, 1f)]
	public float weight;
}
	
[System.Serializable]
public class WorldStages
{
	/// <summary>
	/// Key matched against the user's selected world and saved world ids.
	/// </summary>
	public string worldName;
	public int worldId;
	public bool unlocked;
	public Sprite worldPreview;
	/// <summary>
	/// Order matters: completing a stage unlocks the next one by index, and finishing a world
	/// unlocks the next world's first stage.
	/// </summary>
	public List<MXA_Stage> stages = new List<MXA_Stage>();
}

[System.Serializable]
[CreateAssetMenu(menuName = "MXA_Moto/MetaData")]
public class MXA_MetaData : ScriptableObject
{
	public List<MXA_Bike> bikes = new List<MXA_Bike>();
	public List<MXA_BikePart> upgrades = new List<MXA_BikePart>();
	public List<MXA_Rider> riders = new List<MXA_Rider>();
	public List<WorldStages> stages = new List<WorldStages>();
}

[System.Serializable]
public class MXA_RiderAttributes
{
	[Range(0f, 1f)]
	public float agressivity;
	[Range(0f, 1f)]
	public float determination;
	[Range(0f, 1f)]
	public float reaction;
	[Range(0f, 1f)]
	public float balance;
}
[System.Serializable]
[CreateAssetMenu(menuName = "MXA_Moto/Rider")]
public class MXA_Rider : ScriptableObject
{
	public bool inProperty;
	public int _softCost;
	public int _hardCost;
	public int _id;
	public string _name;
	public Sprite _potrait;
	/// <summary>
	/// Applied to the spawned rider's skinned renderer.
	/// </summary>
	public Material _material;
	public MXA_RiderAttributes _riderAttributes;
}
[System.Serializable]
[CreateAssetMenu(menuName = "MXA_Moto/Bike")]
public class MXA_Bike : ScriptableObject
{
	public string _name;
	public int _softCost;
	public int _hardCost;
	public Sprite _potrait;
	public Material _material;
	/// <summary>
	/// Meshes of this prefab's renderers are copied by name onto the spawned bike.
	/// </summary>
	public GameObject _prefab;
	public MXA_BikeAttributes _bikeAttributes;
	/// <summary>
	/// Upgrade prices indexed by the part's current level; brake upgrades read weightPrices and
	/// handling upgrades steerPrices.
	/// </summary>
	public List<MXA_BikeAttributesPrices> speedPrices = new List<MXA_BikeAttributesPrices>();
	public List<MXA_BikeAttributesPrices> accelerationPrices = new List<MXA_BikeAttributesPrices>();
	public List<MXA_BikeAttributesPrices> weightPrices = new List<MXA_BikeAttributesPrices>();
	public List<MXA_BikeAttributesPrices> steerPrices = new List<MXA_BikeAttributesPrices>();
}
[System.Serializable]
public class MXA_RiderObj
{
	public bool inProperty;
	public int _softCost;
	public int _hardCost;
	public int _id;
	public string _name;
	public Sprite _potrait;
	public Material _material;
	public MXA_RiderAttributes _riderAttributes;
}

[System.Serializable]
[CreateAssetMenu(menuName = "MXA_Moto/Stage")]
public class MXA_Stage : ScriptableObject
{
	public int gameTime = 60;
	public bool _unlocked;
	public int _bestStarsScore;
	public float _bestTime;
	public float _bestPoints;
	public int _id;
	/// <summary>
	/// Must match the user's selected stage, and is the string stored in the user's unlocked stage
	/// lists.
	/// </summary>
	public string _name;
	public Sprite _preview;
	public GameObject _prefab;
	public AudioClip[] _fx;
	public AudioClip _music;
	public MXA_StageLightingSettings _lightingSettings;
}

[System.Serializable]
public class MXA_StageLightingSettings
{
	/// <summary>
	/// Becomes the scene skybox when the stage is spawned.
	/// </summary>
	public Material _skyboxMaterial;
	public Color _skyColor;
	public Color _equatorColor;
	public Color _groundColor;
	public MXA_LightingMode _lightingMode;
}
