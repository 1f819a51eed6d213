/*
 * Drives a physics motorcycle from ControlFreak2 input and runs its trick, flip, crash, scoring
 * and respawn rules. While the rider can move, FixedUpdate applies torque from the input flags,
 * pays out or cancels pending trick score on landing, detects crashes, then reads fresh input,
 * sets engine pitch and checks for flips; Update starts animator tricks on key-down. A crash
 * clears canMove, after which FixedUpdate only counts toward the automatic respawn at
 * lastCheckPoint. Every third crash may show an interstitial ad, and SmoothFollow reads
 * GetSlopeRange and GetHeightRange to place the camera.
 */
using UnityEngine;
using ControlFreak2;
using UnityEngine.UI;
using TMPro;
using GoogleMobileAds.Api;
using System;

public class Motorcycle_Controller : MonoBehaviour
{

    public SkinnedMeshRenderer rider;
    public ScriptableLocal scriptableLocal;
    public Rigidbody bodyTrigger;
    public Rigidbody body;
    public Rigidbody frontFork;
    public Rigidbody rearFork;
    public Rigidbody frontWheel;
    public Rigidbody rearWheel;
    public bool deadUsingRagdoll;

    public AudioSource AudiosourceFx;
    public AudioClip audioclipFallo;
    public AudioClip audioclipGano;

    public ParticleSystem dirt;
    public ParticleSystem explosion;
    public ParticleSystem grow;

    public TextMeshPro textmeshScore;
    public TextMeshPro textmeshTrick;

    /// <summary>
    /// Used as the rear-wheel drive impulse and as the cap on each wheel's angular velocity; it
    /// must not be zero, since ManageSound divides by speed times direction.
    /// </summary>
    public float speed = 60f;
    public float groundedWeightFactor = 20f;
    public float inAirRotationSpeed = 10f;
    public float wheelieStrength = 15.0f;
    /// <summary>
    /// Seconds after a crash before Checkdeadtime calls ResetPosition.
    /// </summary>
    public float deadresetTime = 3f;

    /// <summary>
    /// 1 for forward and -1 for reverse; set by GetInputs and multiplied into the drive impulse and
    /// the pitch divisor, so it also flips their signs.
    /// </summary>
    private int direction = 1;
    private bool canMove = true;
    AudioSource audioSource;
    private float pitch = 0;

    /// <summary>
    /// Armed once the body's z angle passes between 210 and 220 degrees, and cleared when a flip is
    /// scored or by ResetPosition.
    /// </summary>
    private bool flip = false;
    private bool accelerate = false;
    private bool brake = false;
    private bool left = false;
    private bool right = false;
    private bool leftORright = false;

    public Animator animator;

    private MXA_IsGrounded bodyGroundDetection;
    private MXA_IsGrounded backWheelGroundDetection;
    private MXA_IsGrounded frontWheelGroundDetection;
    private MXA_BodyTrigger bodyTriggerGroundDetection;

    [Header("CHECKPOINT")]
    [SerializeField] public Transform lastCheckPoint;

    private SliderTrick sliderTrick;
    private TextScore textScore;

    /// <summary>
    /// Set by Win; from then on FixedUpdate only zeroes velocity and Update starts no tricks.
    /// </summary>
    private bool won;
    /// <summary>
    /// Body constraints as found in Start, restored on respawn because Win replaces them.
    /// </summary>
    private RigidbodyConstraints originalConstraints;

    /// <summary>
    /// Score earned by tricks during the current jump; paid out by CheckTrick on a clean landing
    /// and dropped to zero on any crash.
    /// </summary>
    private int scoretoAdd = 0;
    /// <summary>
    /// True while scoretoAdd holds a trick score that has not yet been paid.
    /// </summary>
    private bool canAddedScore = false;
    /// <summary>
    /// Crashes since the last ad check; CheckTrick and CheckBody raise it, and CheckDead clears it
    /// at three.
    /// </summary>
    private int deadCount;

    private InterstitialAd interstitial;

    /// <summary>
    /// Caches the ground detectors on the body, both wheels and the body trigger, plus the shared
    /// trick meter and score display, before Start or any physics step uses them.
    /// </summary>
    private void Awake()
    {
        bodyGroundDetection = body.GetComponent<MXA_IsGrounded>();
        backWheelGroundDetection = rearWheel.GetComponent<MXA_IsGrounded>();
        frontWheelGroundDetection = frontWheel.GetComponent<MXA_IsGrounded>();
        bodyTriggerGroundDetection = bodyTrigger.GetComponent<MXA_BodyTrigger>();
        sliderTrick = Singleton<SliderTrick>.Instance;
        textScore = Singleton<TextScore>.Instance;
    }

    /// <summary>
    /// Starts the ads SDK and loads the first interstitial so CheckDead has one to show.
    /// </summary>
    private void InitAds()
    {
        string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);

        this.RequestInterstitial();
    }

    /// <summary>
    /// Builds a new InterstitialAd on each call, so the field holds the most recent request; the
    /// loaded handler only logs.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleOnAdLoadedIntertial;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void HandleOnAdLoadedIntertial(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }

    /// <summary>
    /// Tells physics to skip contacts between the wheels, body trigger and body collider, between
    /// the Motorcycle and Ragdoll layers, and within the Motorcycle layer.
    /// </summary>
    private void IgnoreCollisions()
    {
        Physics.IgnoreCollision(body.GetComponent<Collider>(), body.GetComponent<Collider>());
        Physics.IgnoreCollision(frontWheel.GetComponent<Collider>(), body.GetComponent<Collider>());
        Physics.IgnoreCollision(rearWheel.GetComponent<Collider>(), body.GetComponent<Collider>());
        Physics.IgnoreCollision(bodyTrigger.GetComponent<Collider>(), body.GetComponent<Collider>());
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Motorcycle"), LayerMask.NameToLayer("Ragdoll"), true);
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Motorcycle"), LayerMask.NameToLayer("Motorcycle"));
    }

    void Start()
    {
        Input.multiTouchEnabled = true;
        IgnoreCollisions();
        // Saved before anything changes the constraints so ResetPosition can put them back.
        originalConstraints = body.constraints;

        audioSource = body.GetComponent<AudioSource>();

        // Caps wheel spin at speed times direction. Because direction is 1 here, the cap is 60
        // with the default speed.
        rearWheel.maxAngularVelocity = speed * direction;
        frontWheel.maxAngularVelocity = speed * direction;
        // Points the main camera's SmoothFollow at the body; the main camera must carry that
        // component.
        Camera.main.GetComponent<SmoothFollow>().target = body.transform;
        InitAds();
    }

    /// <summary>
    /// Turns the ControlFreak2 axes and buttons into the flag fields read by ManageSound later in
    /// this physics step and by Accelerate in the next one.
    /// </summary>
    void GetInputs()
    {
        if (CF2Input.GetAxisRaw("Horizontal") != 0)
        {
            leftORright = true;
        }
        else
        {
            leftORright = false;
        }

        if (CF2Input.GetAxisRaw("Horizontal") > 0)
        {
            right = true;
        }
        else
        {
            right = false;
        }

        if (CF2Input.GetAxisRaw("Horizontal") < 0)
        {
            left = true;
        }
        else
        {
            left = false;
        }

        // The reverse check below runs afterwards and overwrites direction, so with forward and
        // reverse both held, direction ends at -1 with accelerate true.
        if (CF2Input.GetAxisRaw("Vertical") > 0 || CF2Input.GetKey(KeyCode.Joystick1Button2))
        {
            direction = 1;
            accelerate = true;
        }
        else
        {
            accelerate = false;
        }
        //reverse movement
        if (CF2Input.GetAxisRaw("Vertical") < 0 || CF2Input.GetKey(KeyCode.Joystick1Button1))
        {
            direction = -1;
            accelerate = true;
        }
        else
        {
            brake = false; //we're coasting. We don't want to brake yet :)
        }
        // R respawns at the checkpoint at any time the bike can move.
        if (CF2Input.GetKey(KeyCode.R))
        {
            ResetPosition();
        }
    }


    /// <summary>
    /// Respawns the bike 4 units above lastCheckPoint at its current depth, clears the death
    /// animator flags and the armed flip, restores constraints and re-enables the body trigger; it
    /// does nothing while no checkpoint is set.
    /// </summary>
    public void ResetPosition()
    {
        if (lastCheckPoint != null)
        {
            flip = false;
            animator.SetBool("Dead", false);
            animator.SetBool("Dead2", false);

            body.velocity = Vector2.zero;
            body.transform.position = new Vector3(lastCheckPoint.position.x, lastCheckPoint.position.y + 4, body.transform.position.z);
            body.transform.localRotation = Quaternion.Euler(0f, 0f, 0.873f);
            bodyTriggerGroundDetection.isGrounded = false;
            body.constraints = originalConstraints;
            bodyTriggerGroundDetection.enabled = true;
            canMove = true;
        }
    }

    /// <summary>
    /// Same respawn as ResetPosition, but at a checkpoint passed in by the caller, and it leaves
    /// flip as it is.
    /// </summary>
    public void ResetPositionGame(Transform lastCheckPoint)
    {
        if (lastCheckPoint != null)
        {
            animator.SetBool("Dead", false);
            animator.SetBool("Dead2", false);

            body.velocity = Vector2.zero;
            body.transform.position = new Vector3(lastCheckPoint.position.x, lastCheckPoint.position.y + 4, body.transform.position.z);
            body.transform.localRotation = Quaternion.Euler(0f, 0f, 0.873f);
            bodyTriggerGroundDetection.isGrounded = false;
            body.constraints = originalConstraints;
            bodyTriggerGroundDetection.enabled = true;
            canMove = true;
        }
    }

    void CheckDead()
    {
        // Every third crash shows the interstitial, when one has loaded, and restarts the count.
        if (deadCount >= 3)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                // A shown interstitial is used up, so the next one is requested.
                RequestInterstitial();
            }
            deadCount = 0;
        }
    }

    /// <summary>
    /// Seconds counted since the crash; only advanced while canMove is false.
    /// </summary>
    private float time = 0;
    /// <summary>
    /// Called from FixedUpdate on each physics step while the rider is down. With the default 3
    /// seconds and a 0.02 s step, time reaches 3 after about 150 steps and the step after that
    /// respawns.
    /// </summary>
    void Checkdeadtime()
    {
        if (time >= deadresetTime && !canMove)
        {
            time = 0;
            ResetPosition();
        }
        else
        {
            time += Time.deltaTime;
        }
    }

    /// <summary>
    /// Raises pitch with the square of rear-wheel spin while throttle is held and lets it fall by 2
    /// per second otherwise, kept between 0.5 and 1.8.
    /// </summary>
    void ManageSound()
    {
        // adjust the pitch of the audio source
        if (accelerate)
        {
            // For example, a squared spin of 900 with speed 60 and direction 1 gives 15; times
            // 0.04 for a 0.02 s step gives 0.6, and adding 1 gives a pitch of 1.6.
            pitch = rearWheel.angularVelocity.sqrMagnitude / (speed * direction);
            pitch *= Time.deltaTime * 2;
            pitch = Mathf.Clamp(pitch + 1, .5f, 1.8f);
        }
        else
        {
            pitch = Mathf.Clamp(pitch - Time.deltaTime * 2, .5f, 1.8f);
        }
        audioSource.pitch = pitch;
    }

    /// <summary>
    /// Scores 50 for a full turn of the body about z. Passing between 210 and 220 degrees arms
    /// flip; going above 320 afterwards counts a backflip, and dropping below 30 counts a
    /// frontflip. For example, a body turning from 200 through 215 to 330 scores BACKFLIP.
    /// </summary>
    void ManageFlips()
    {
        if (body.rotation.eulerAngles.z > 210)
        {
            if (body.rotation.eulerAngles.z < 220)
            {
                flip = true;
            }
        }

        if (body.rotation.eulerAngles.z > 320 && flip == true)
        {
            flip = false;
            textmeshTrick.text = "BACKFLIP";
            textmeshScore.text = "+" + 50;
            textmeshScore.gameObject.SetActive(true);
            AudiosourceFx.PlayOneShot(audioclipGano);
            textScore.AddScore(50);
        }

        if (body.rotation.eulerAngles.z < 30 && flip == true)
        {
            flip = false;
            textmeshTrick.text = "FRONTFLIP";
            textmeshScore.text = "+" + 50;
            textmeshScore.gameObject.SetActive(true);
            AudiosourceFx.PlayOneShot(audioclipGano);
            textScore.AddScore(50);
        }
    }

    /// <summary>
    /// Order matters: a crashed bike only runs the respawn timer and a won bike only holds still.
    /// Otherwise, forces use the flags from the previous GetInputs, landing and crash checks run
    /// before new input is read, and the ad check runs last so it sees crashes counted in this
    /// step.
    /// </summary>
    private void FixedUpdate()
    {
        if (!canMove)
        {
            Checkdeadtime();
            return;
        }

        if (won)
        {
            body.velocity = Vector2.zero;
            return;
        }

        DebugGroundedBools();
        Accelerate();

        CheckTrick();
        CheckBody();

        GetInputs();
        ManageSound();
        ManageFlips();

        CheckDead();
    }

    /// <summary>
    /// Key-down events last one rendered frame, which may have no physics step, so tricks are read
    /// here rather than in FixedUpdate.
    /// </summary>
    private void Update()
    {
        if (canMove && !won)
        {
            Tricks();
        }
    }

    /// <summary>
    /// Starts at most one trick per frame. A key press fires its trick only when the body and both
    /// wheels are off the ground, animator layer 0 is in Idle and the trick meter covers that key's
    /// cost. The score is queued rather than paid until CheckTrick sees a clean landing; with
    /// ScoreTrick 10, Y queues 10 and P queues 50.
    /// </summary>
    void Tricks()
    {
        // [ Y ] 5th trick - [NAC-NAC]
        if (CF2Input.GetKeyDown(KeyCode.Y) && sliderTrick.CurrentTrick >= scriptableLocal.Trick1Cost
             && backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false
             && bodyGroundDetection.isGrounded == false)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                textmeshTrick.text = "NAC-NAC";
                animator.SetTrigger("Trick5");
                scoretoAdd += scriptableLocal.ScoreTrick;
                canAddedScore = true;
                sliderTrick.DecrementTrick(scriptableLocal.Trick1Cost);
                return;
            }
        }
        // [ U ] 4th trick - [CORDOVA FLIP]
        if (CF2Input.GetKeyDown(KeyCode.U) && sliderTrick.CurrentTrick >= scriptableLocal.Trick2Cost
             && backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false
             && bodyGroundDetection.isGrounded == false)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                animator.SetTrigger("Trick4");
                textmeshTrick.text = "CORDOVA FLIP";
                scoretoAdd += (scriptableLocal.ScoreTrick * 2);
                canAddedScore = true;
                sliderTrick.DecrementTrick(scriptableLocal.Trick2Cost);
                return;
            }
        }
        // [ I ] 3rd trick - [HART ATTACK]
        if (CF2Input.GetKeyDown(KeyCode.I) && sliderTrick.CurrentTrick >= scriptableLocal.Trick3Cost
             && backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false
             && bodyGroundDetection.isGrounded == false)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                animator.SetTrigger("Trick3");
                textmeshTrick.text = "HART ATTACK";
                scoretoAdd += (scriptableLocal.ScoreTrick * 3);
                canAddedScore = true;
                sliderTrick.DecrementTrick(scriptableLocal.Trick3Cost);
                return;
            }
        }
        // [ O ] 2nd trick - [CLIFFHANGER]
        if (CF2Input.GetKeyDown(KeyCode.O) && sliderTrick.CurrentTrick >= scriptableLocal.Trick4Cost
             && backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false
             && bodyGroundDetection.isGrounded == false)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                animator.SetTrigger("Trick2");
                textmeshTrick.text = "CLIFFHANGER";
                scoretoAdd += (scriptableLocal.ScoreTrick * 4);
                canAddedScore = true;
                sliderTrick.DecrementTrick(scriptableLocal.Trick4Cost);
                return;
            }
        }
        // [ P ] 1st trick - [SUPER FLIP]
        if (CF2Input.GetKeyDown(KeyCode.P) && sliderTrick.CurrentTrick >= scriptableLocal.Trick5Cost
             && backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false
             && bodyGroundDetection.isGrounded == false)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                animator.SetTrigger("Trick1");
                textmeshTrick.text = "SUPER FLIP";
                scoretoAdd += (scriptableLocal.ScoreTrick * 5);
                canAddedScore = true;
                sliderTrick.DecrementTrick(scriptableLocal.Trick5Cost);
                return;
            }
        }
    }

    /// <summary>
    /// Height of the front wheel above the rear one while either wheel is on the ground, or 0 when
    /// both are airborne. For example, front at 1.2 and rear at 0.7 gives 0.5, which SmoothFollow
    /// turns into no slope offset.
    /// </summary>
    public float GetSlopeRange()
    {
        float f_RearYPos = rearWheel.transform.position.y;
        float f_FrontYPos = frontWheel.transform.position.y;

        if (!backWheelGroundDetection.isGrounded && !frontWheelGroundDetection.isGrounded)
            return 0;

        return f_FrontYPos - f_RearYPos;
    }

    /// <summary>
    /// Distance straight down from the body to the Ground layer, or 0 when nothing is below.
    /// </summary>
    public float GetHeightRange()
    {
        Ray landingRay = new Ray(body.transform.position, -Vector3.up);

        RaycastHit hit;
        // The fourth argument is a layer mask, so the Ground layer's index is turned into its bit.
        if (Physics.Raycast(landingRay, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Ground")))
        {
            return hit.distance;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Logs the contact state on each physics step; combinations not listed, such as both wheels
    /// down with the body up, log nothing.
    /// </summary>
    void DebugGroundedBools()
    {
        if (backWheelGroundDetection.isGrounded == true && frontWheelGroundDetection.isGrounded == true
            && bodyGroundDetection.isGrounded == true)
        {
            Debug.Log("Both wheels are grounded");
        }
        else if (backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == true
            && bodyGroundDetection.isGrounded == false)
        {
            Debug.Log("Front wheel is grounded");
        }
        else if (backWheelGroundDetection.isGrounded == true && frontWheelGroundDetection.isGrounded == false
            && bodyGroundDetection.isGrounded == false)
        {
            Debug.Log("Back wheel is grounded");
        }
        else if (bodyGroundDetection.isGrounded == true && backWheelGroundDetection.isGrounded == false
            && frontWheelGroundDetection.isGrounded == false)
        {
            Debug.Log("body is grounded");
        }
        else if (bodyGroundDetection.isGrounded == false && backWheelGroundDetection.isGrounded == false
            && frontWheelGroundDetection.isGrounded == false)
        {
            Debug.Log("In Air");
        }
    }

    /// <summary>
    /// Resolves a landing. Back in Idle with a wheel down, the queued trick score is shown, played
    /// and added. Landing while a trick animation is still running counts as a crash: Dead is set,
    /// the score is dropped, controls lock and the body trigger is disabled. With canMove false,
    /// neither branch fires again until a respawn.
    /// </summary>
    void CheckTrick()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (backWheelGroundDetection.isGrounded == true || frontWheelGroundDetection.isGrounded == true)
            {
                if (canMove == true && canAddedScore)
                {
                    textmeshScore.text = "+" + scoretoAdd.ToString();
                    textmeshScore.gameObject.SetActive(true);
                    canAddedScore = false;
                    AudiosourceFx.PlayOneShot(audioclipGano);
                    textScore.AddScore(scoretoAdd);
                    scoretoAdd = 0;
                }
            }
        }
        else if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (backWheelGroundDetection.isGrounded == true || frontWheelGroundDetection.isGrounded == true)
            {
                if (canMove)
                {
                    scoretoAdd = 0;
                    canMove = false;
                    animator.SetBool("Dead", true);
                    canAddedScore = false;
                    explosion.gameObject.SetActive(true);
                    AudiosourceFx.PlayOneShot(audioclipFallo);
                    deadCount++;
                    bodyTriggerGroundDetection.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Crash when the body itself touches ground: sets Dead2 unless the animator is already in the
    /// Dead or Dead2 state.
    /// </summary>
    void CheckBody()
    {
        if (bodyTriggerGroundDetection.isGrounded && canMove)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Dead2"))
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
                {
                    scoretoAdd = 0;
                    canMove = false;
                    animator.SetBool("Dead2", true);
                    canAddedScore = false;
                    grow.gameObject.SetActive(true);
                    AudiosourceFx.PlayOneShot(audioclipFallo);
                    deadCount++;
                    bodyTriggerGroundDetection.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Applies drive and rotation from the input flags. Throttle adds an impulse about negative z
    /// to the rear wheel and keeps dust at the wheel while it is grounded.
    /// </summary>
    void Accelerate()
    {
        if (accelerate)
        {
            rearWheel.freezeRotation = false;
            // The impulse is negative on z so that, with direction 1, the rear wheel is driven
            // forward. The impulse scales with the frame time.
            rearWheel.AddTorque(new Vector3(0, 0, -speed * direction * Time.deltaTime), ForceMode.Impulse);
            //if the vehicle is grounded and the engine is on: emit dust. 
            if (backWheelGroundDetection.isGrounded == true)
            {
                if (!dirt.isPlaying)
                {
                    dirt.Play();
                }
                dirt.transform.position = rearWheel.position;
            }
            else
            {
                dirt.Stop();
            }
        }
        else
        {
            dirt.Stop();
        }

        if (brake)
        {
            rearWheel.freezeRotation = true;
        }
        else
        {
            rearWheel.freezeRotation = false;
        }

        // Left and right tilt the body about z. With both wheels off the ground the torque uses
        // groundedWeightFactor, 20 × 100 × 0.02 = 40 per step by default; with a wheel down it
        // uses inAirRotationSpeed, 10 × 100 × 0.02 = 20.
        if (left)
        {
            if (backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false)
            {
                body.AddTorque(new Vector3(0, 0, 1 * groundedWeightFactor * 100.0f * Time.deltaTime));
                // Also pushes up at a point 0.5 below the front wheel, scaled by the device's
                // sideways tilt and by the square of body speed divided by 100.
                body.AddForceAtPosition(body.transform.up * Mathf.Abs(Input.acceleration.x) * wheelieStrength *
                    (body.velocity.sqrMagnitude) / 100.0f, new Vector3(frontWheel.position.x,
                    frontWheel.position.y - 0.5f, body.transform.position.z));
            }
            else
            {
                body.AddTorque(new Vector3(0, 0, 1 * inAirRotationSpeed * 100.0f * Time.deltaTime));
            }
        }
        else if (right)
        {
            if (backWheelGroundDetection.isGrounded == false && frontWheelGroundDetection.isGrounded == false)
            {
                body.AddTorque(new Vector3(0, 0, 1 * -groundedWeightFactor * 100.0f * Time.deltaTime));
            }
            else
            {
                body.AddTorque(new Vector3(0, 0, 1 * -inAirRotationSpeed * 100.0f * Time.deltaTime));
            }
        }
    }

    /// <summary>
    /// Stops the bike: velocity is zeroed, engine sound goes off, rotation is frozen, the Win
    /// animation plays and won is set. ResetPosition restores constraints but does not clear won.
    /// </summary>
    public void Win()
    {
        body.velocity = Vector2.zero;
        audioSource.enabled = false;
        body.constraints = RigidbodyConstraints.FreezeRotation;
        animator.SetBool("Win", true);
        won = true;
    }
}
