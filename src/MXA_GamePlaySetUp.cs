/*
 * Builds a play session from the user's saved choices. Awake registers for level completion,
 * resolves the selected bike, rider and stage assets by name, spawns the stage and the motorbike
 * prefab, and reskins the bike meshes and rider material. Start initialises the mobile ads SDK and
 * loads an interstitial. CompleteLevel shows that interstitial; in tournament mode it first
 * unlocks the next stage or world and saves user data. Each frame, the stage's jump objects and
 * one road mesh are tagged Ground for the grounded checks. Other scripts read the distance values
 * and call ResetGame through the singleton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using GoogleMobileAds.Api;

public class MXA_GamePlaySetUp : Singleton<MXA_GamePlaySetUp>
{
    public ScriptableUser scriptableUser;
    public ScriptableLocal scriptableLocal;

    public GameObject motorbikeprefab;

    [Header("(Bike) Settings")]
    [SerializeField] MXA_Bike bikeConfig;

    [Header("(Rider) Settings")]
    [SerializeField] MXA_Rider riderConfig;

    [Header("(Stage) Settings")]
    [SerializeField] MXA_Stage stageConfig;

    MXA_GeneratedStage stage;
    Motorcycle_Controller motorbike;

    InterstitialAd interstitial;

    protected override void Awake()
    {
        // Makes this object the singleton instance before any set-up runs.
        base.Awake();
        // The event is static, so the matching unsubscribe in OnDestroy keeps a destroyed object
        // from staying in its invocation list.
        EndTrigger.OnCompleteLevel += CompleteLevel;
        CheckCustomize();
        SetUp();
    }

    private void Start()
    {
        InitAds();
    }

    private void OnDestroy()
    {
        EndTrigger.OnCompleteLevel -= CompleteLevel;
    }

    private void Update()
    {
        SetTag();
    }

    /// <summary>
    /// Reached through EndTrigger's static event. In tournament mode, the finished stage's
    /// successor in the selected world is unlocked by adding its name to the user's record for that
    /// world; finishing index 2 of 5, for example, unlocks index 3. After the last stage, the next
    /// world is unlocked with its first stage instead. Save runs in either tournament case, and the
    /// ad is shown in every mode.
    /// </summary>
    public void CompleteLevel()
    {
        if (scriptableLocal.GameMode == GameMode.TOURNAMENT)
        {
            WorldStages currentWorld = scriptableLocal.Worlds.FirstOrDefault(w => w.worldName == scriptableUser.WorldData.SelectedWorld);
            int stageIndex = currentWorld.stages.IndexOf(stageConfig);

            // Past the end of the list, ElementAtOrDefault returns null, which marks the last
            // stage. If stageConfig isn't in the list, IndexOf gives -1 and the first stage is
            // picked.
            MXA_Stage nextStage = currentWorld.stages.ElementAtOrDefault(stageIndex + 1);

            if (nextStage != null)
            {
                List<string> stages = scriptableUser.WorldData.Myworlds.FirstOrDefault(uw => uw.WorldId == currentWorld.worldName).Stages;

                // Replaying a stage doesn't add its successor a second time.
                if (!stages.Contains(nextStage._name))
                {
                    scriptableUser.WorldData.Myworlds.FirstOrDefault(uw => uw.WorldId == currentWorld.worldName).Stages.Add(nextStage._name);
                }
            }
            else
            {
                int worldIndex = scriptableLocal.Worlds.IndexOf(currentWorld);
                WorldStages nextWorld = scriptableLocal.Worlds.ElementAtOrDefault(worldIndex + 1);

                // A world unlocked by an earlier completion is not added again.
                if (nextWorld != null && scriptableUser.WorldData.Myworlds.FirstOrDefault(w => w.WorldId == nextWorld.worldName) == null)
                {
                    // The new world record is looked up again by name to add its first stage's
                    // name, so the world opens with one playable stage.
                    scriptableUser.WorldData.Myworlds.Add(new StageData(nextWorld.worldName));
                    StageData nextStageData = scriptableUser.WorldData.Myworlds.FirstOrDefault(w => w.WorldId == nextWorld.worldName);
                    nextStageData.Stages.Add(nextWorld.stages.ElementAtOrDefault(0)._name);
                }
            }

            scriptableUser.Save();
        }

        interstitial.Show();
    }

    private void InitAds()
    {
        string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);

        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        // Creates the interstitial for this ad unit, hooks a loaded callback that only logs, and
        // starts loading with a default request so the ad is ready for CompleteLevel.
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);


        // Called when an ad is loaded.
        this.interstitial.OnAdLoaded += this.HandleOnAdLoadedIntertial;
     

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void HandleOnAdLoadedIntertial(object sender, System.EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }

    /// <summary>
    /// Order matters. The stage must exist before the bike, which is placed at the stage's start
    /// holder, and VisualSetUp needs both the spawned bike and the resolved configs.
    /// </summary>
    public void SetUp()
    {
        CheckCustomize();
        InstanceStage();
        InstanceMotorbike();
        VisualSetUp();
    }

    /// <summary>
    /// Matches the user's selected names against the local catalogs. A bike or rider with no match
    /// leaves its field null, and the stage is searched only inside the selected world.
    /// </summary>
    public void CheckCustomize()
    {
        bikeConfig = scriptableLocal.Bikes.FirstOrDefault(b => b._name == scriptableUser.CustomizeData.SelectedBike);
        riderConfig = scriptableLocal.Riders.FirstOrDefault(b => b._name == scriptableUser.CustomizeData.SelectedRider);
        stageConfig = scriptableLocal.Worlds.FirstOrDefault(w => w.worldName == scriptableUser.WorldData.SelectedWorld).stages.FirstOrDefault(s => s._name == scriptableUser.WorldData.SelectedStage);
    }

    void InstanceStage()
    {
        // The stage prefab must carry MXA_GeneratedStage on its root. It is placed at the origin
        // with no rotation and unit scale.
        stage = Instantiate(stageConfig._prefab).GetComponent<MXA_GeneratedStage>();

        RenderSettings.skybox = stageConfig._lightingSettings._skyboxMaterial;

        stage.transform.position = Vector3.zero;
        stage.transform.eulerAngles = new Vector3(0, 0, 0);
        stage.transform.localScale = Vector3.one;
    }

    void InstanceMotorbike()
    {
        motorbike = Instantiate(motorbikeprefab).GetComponent<Motorcycle_Controller>();

        // The bike spawns 5 units above the start holder, so a holder at (10, 2, 0) gives (10, 7,
        // 0). The holder becomes the first respawn point, which checkpoints later replace.
        motorbike.transform.position = new Vector3(stage.startHolder.transform.position.x, stage.startHolder.transform.position.y + 5, stage.startHolder.transform.position.z);
        motorbike.transform.eulerAngles = new Vector3(0, 0, 0);
        motorbike.lastCheckPoint = stage.startHolder.transform;

        VisualSetUp();
    }

    void SetTag()
    {
        // Tags one road mesh, found by a fixed hierarchy path, as Ground. It also tags each direct
        // child of Objects whose name contains "jump" or "Jump"; deeper descendants are not
        // visited.
        Transform street = stage.transform.Find("Generator").Find("Create Mesh (Road)").Find("Create Mesh (Road)_8_Mesh000");
        Transform objects = stage.transform.Find("Objects");

        foreach (Transform child in objects)
        {
            if (child.name.Contains("jump") || child.name.Contains("Jump"))
            {
                if (child.tag != "Ground")
                    child.tag = "Ground";
            }
        }

        street.transform.tag = "Ground";
    }

    void VisualSetUp()
    {
        // For each renderer on the spawned bike, the first prefab renderer with the same name
        // supplies its shared mesh, and the part gets the bike material. Parts with no match keep
        // their mesh, and inactive children are included on both sides.
        MeshRenderer[] bikeMesh = bikeConfig._prefab.GetComponentsInChildren<MeshRenderer>(true);
        MeshRenderer[] myBikeMesh = motorbike.GetComponentsInChildren<MeshRenderer>(true);
        SkinnedMeshRenderer rider = motorbike.rider;

        foreach (MeshRenderer myPart in myBikeMesh)
        {
            Debug.Log("name 1 = " + myPart.name);
            foreach (MeshRenderer bikePart in bikeMesh)
            {
                Debug.Log("name 3 = " + bikePart.name);
                if (myPart.name == bikePart.name)
                {
                    myPart.GetComponent<MeshFilter>().sharedMesh = bikePart.GetComponent<MeshFilter>().sharedMesh;
                    myPart.sharedMaterial = bikeConfig._material;
                    break;

                }

            }
        }
        rider.sharedMaterial = riderConfig._material;
    }


    /// <summary>
    /// Straight-line distance from start to finish, not distance along the track. With
    /// CheckBikeDistance, a max of 100 and a bike value of 25 means three quarters of that line is
    /// covered.
    /// </summary>
    public float CheckMaxDistance
    {
        get
        {
            return Vector3.Distance(stage.startHolder.transform.position, stage.finishStage.transform.position);
        }
    }

    public float CheckBikeDistance
    {
        get
        {
            return Vector3.Distance(motorbike.body.transform.position, stage.finishStage.transform.position);
        }
    }

    /// <summary>
    /// Timer and score are reset only when they already exist, because their Instance getter would
    /// otherwise create an empty object.
    /// </summary>
    public void ResetGame()
    {
        if (FindObjectOfType<TextTimer>() != null)
        {
            Singleton<TextTimer>.Instance.ResetTime();
        }
        if (FindObjectOfType<TextScore>() != null)
        {
            Singleton<TextScore>.Instance.ResetScore();
        }
        motorbike.ResetPositionGame(stage.startHolder.transform);
    }
}
