/*
 * Runs the player in a lane-based runner game in Unity. Update reads keyboard and touch swipes,
 * counts distance, asks the path manager for the next path and runs the timers of the magnet,
 * invisibility, coin doubler, shield and slow-motion boosts. FixedUpdate sets the rigidbody's
 * forward and lane-seeking velocity and moves the jump, fall and flight heights by hand. Lane
 * changes only move positionSelector and targetPos, and FixedUpdate then steers toward that
 * target. Trigger and collision handlers sort touched objects by their TypeScript type into coins,
 * boosts, fly pickups and obstacles; an unprotected obstacle hit ends the run through Crash, which
 * ContinueToPlay can undo. While the TutorialIsActive preference is 0, input goes through
 * tutorialSwipe, which accepts only the prompted gesture, instead of playerSwipe.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Firebase.Analytics;
using SmartLocalization;
using System.Collections.Generic;

/// <summary>
/// Expects a Rigidbody, an Animator and a CapsuleCollider on the same GameObject, because Awake and
/// the crouch code fetch them with GetComponent.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool immortal = true;
    /// <summary>
    /// Loaded from PlayerPrefs in Awake. 0 sends Update to TutorialMode instead of the normal run
    /// logic; the finished down step of the tutorial sets it to 1.
    /// </summary>
    public int tutorialIsActive=0;
    /// <summary>
    /// The gesture the tutorial waits for: 1 right, 2 left, 3 up, 4 down, as set by StartTutorial.
    /// It becomes -1 once that gesture is done, so no tutorial branch matches until StartTutorial
    /// is called again.
    /// </summary>
    public int tutorialIndex = 0;
    /// <summary>
    /// While true, FixedUpdate stops the animator, adds no score and does not write the rigidbody
    /// velocity. The expected tutorial gesture clears it.
    /// </summary>
    public bool tutorialPause=false;
    public GameObject tutorialObject;
    /// <summary>
    /// Set when a type 110 object is touched in OnTriggerEnter and cleared in Start.
    /// </summary>
    public bool gotBlackBox = false;
    public GameObject titleObject;
    Gyroscope gyro;
    public bool gyroMode;
    public Material originalMat, invisibleMat, wingsMat;
    /// <summary>
    /// When true, FixedUpdate raises velocity by acceleration each physics step until velocityMax;
    /// when false, the deceleration branch there takes over.
    /// </summary>
    public bool IsAcceleration = true;
    public Transform allChildObjects;
    public Renderer shadowEffect;
    public SoundManager soundManager;
    public OtherSounds otherSoundManager;
    public float Timer = 0f;
    public Animator playerAnimator;
    public PathDrawSystem drawingSystem;
    public MissionManager missionManager;
    public PathManager pathManager;
    public int headStartZ;
    public int headStartDistance;
    public bool playerFlying = false;
    /// <summary>
    /// playerScore grows by highscoreMult each physics step while playing; km grows by one each
    /// frame in Update, so its rate follows the frame rate.
    /// </summary>
    public float playerScore, highscore, km;
    /// <summary>
    /// inception stops Update's input, distance and boost work until EndInception clears it.
    /// </summary>
    public bool isPlaying = false,inception=false,ongroundSwipe=true;
    /// <summary>
    /// A crouch ends once crouchCounter, summed from fixed steps, exceeds crouchCap. With crouchCap
    /// 0.75 from Start and a fixed step of 0.02 s, that happens on the 38th step (0.76 &gt; 0.75).
    /// </summary>
    float crouchCounter, crouchCap;
    Vector3 currentPosition;
    /// <summary>
    /// horizontalSpeed turns the x gap to the lane target into x velocity. jumpHeight is the local
    /// y at which a rise stops. jumpSpeed and fallSpeed are the units per second passed to
    /// MoveTowards.
    /// </summary>
    public float horizontalSpeed, jumpHeight, jumpSpeed, landSpeed, fallSpeed;
    /// <summary>
    /// Set once a touch passes dragDistance, so one touch yields at most one swipe. It is reset
    /// when a new touch begins.
    /// </summary>
    public bool movingFlag = false;
    /// <summary>
    /// disableInput makes Update skip playerSwipe entirely and also guards lane changes inside it.
    /// shouldFly marks the climb to flying height, and isCrouch the shortened-collider state.
    /// </summary>
    public bool isLanded, isCrouch, shouldLand, jump, shouldFly, disableInput = false;
    public int highscoreMult = 1;
    /// <summary>
    /// Floor for the deceleration branch in FixedUpdate. Reaching it switches IsAcceleration back
    /// on.
    /// </summary>
    public float velocityMin = 30;
    public bool playerCrouched;
    public bool jumpFlag = false;
    /// <summary>
    /// Entries 0 to 2 are lane targets indexed by positionSelector. Entry 3 supplies only the y
    /// that the player climbs to when flying.
    /// </summary>
    public GameObject[] positionsArray;
    public List<BoxCollider> playerColliders;
    /// <summary>
    /// The lane the player steers toward. FixedUpdate reads only its local x.
    /// </summary>
    public Transform targetPos;
    /// <summary>
    /// Index into positionsArray, kept between minPos and maxPos by every lane change. It starts at
    /// 1 in Start.
    /// </summary>
    public int positionSelector;
    /// <summary>
    /// velocity is the forward z speed written to the rigidbody each physics step. velocityMax caps
    /// the acceleration.
    /// </summary>
    public float velocityMax, acceleration, velocity, currentVelocity;
    public CameraSmoothFollow cameraScript;
    public GameControllerScript gameControllerScript;
    public AnimationManager animationScript;
    public GameObject placeHolderCreater;
    Text debug;
    Vector3 fp;   // First touch position
    /// <summary>
    /// Latest sampled position of the current touch, compared with fp to decide whether a drag has
    /// become a swipe.
    /// </summary>
    Vector3 lp;

    public int minPos = 0;
    public int maxPos = 2;
    /// <summary>
    /// Coins added per pickup: 1 normally and 2 while the coin boost runs.
    /// </summary>
    public int multiplyCoin = 1;
    /// <summary>
    /// Allows one request to pathManager.AddNextPath once displacement passes
    /// displacementThreshold. It is cleared on that request, and this class never sets it back.
    /// </summary>
    public bool displacementFlag = true;
    public bool playerDrawing = false;
    Vector3 pathToGo, targetPath;
    public Text highScoreText, coinText, kmText;
    public int coinCollected = 0;
    /// <summary>
    /// Grows each frame by (int)velocity / 21. The cast truncates velocity first and then integer
    /// division applies: 21 to 41 adds 1, 45 adds 2, and anything under 21 adds 0.
    /// </summary>
    public int displacement = 0;
    public int displacementThreshold;
    /// <summary>
    /// Set by ContinueToPlay when it is not resuming. It makes GotInvincible keep the shorter
    /// tempInvisDuration instead of resetting it to invisibilityDuration, and GotInvincible clears
    /// it straight after.
    /// </summary>
    private bool continueplay = false;


    public bool gotShield;
    public GameObject shieldEffect;
    public bool gotHeadstart;
    public bool gotInvisibility;
    public bool gotMagnet;
    public bool gotCoinBoost;
    public bool gotSlowmotion;
    public bool headstartTimeflag;
    public bool blinkFlag;
    public float invisibilityDuration;
    public float magnetDuration;
    public float acceleratorDuration;
    public float coinBoostDuration;
    public float slowMotionDuration;

    [HideInInspector]
    public float invisibilityTimer;
    [HideInInspector]
    public float magnetTimer;
    [HideInInspector]
    public float acceleratorTimer;
    [HideInInspector]
    public float coinBoostTimer;
    [HideInInspector]
    public float slowMotionTimer;
    [HideInInspector]
    public float shieldTimer;
    /// <summary>
    /// The invisibility length that Update actually checks. It is normally invisibilityDuration,
    /// but 2 after a continue.
    /// </summary>
    public float tempInvisDuration;

    /// <summary>
    /// coinMask limits the magnet's OverlapSphere to coin colliders, each expected to carry a
    /// CoinScript.
    /// </summary>
    public LayerMask coinMask;
    public LayerMask obstacleMask;
    public Collider[] coinHitColliders;
    public Collider[] obstacleHitColliders;

    /// <summary>
    /// Pixels a touch must move on one axis to count as a swipe. It is set in Start from integer
    /// division: a 1080-pixel-wide screen gives 18, and a 1000-pixel one gives 16.
    /// </summary>
    float dragDistance;
    /// <summary>
    /// Hold length of the slow-motion phase, counted in 0.01 steps added once per frame. A value of
    /// 8 therefore holds for 801 frames, whatever the time scale.
    /// </summary>
    public float slowMotionTime=8;
    public float shieldBoostDuration;
    public Transform lerpPos;
    public int boostDistance;
    /// <summary>
    /// minTimeScale is where the slow-down phase stops. timeScaleChange is the per-frame step used
    /// both down and back up to 1.
    /// </summary>
    public float minTimeScale, timeScaleChange;
    /// <summary>
    /// The three slow-motion phases run in order: timeDeaccelerate, then startSlowMotionTimer, then
    /// timeAccelerate. Start arms the first one.
    /// </summary>
    public bool timeAccelerate, timeDeaccelerate, startSlowMotionTimer;
    /// <summary>
    /// rise moves the player up toward jumpHeight and fall moves it down toward the ground.
    /// FixedUpdate runs at most one of them per step, and rise takes priority.
    /// </summary>
    public bool fall, rise;
    bool slideOnGroundTouch;

    /// <summary>
    /// Each ...Activated flag, paired with its ID, makes the matching action report progress to
    /// missionManager.
    /// </summary>
    public bool jumpMissionActivated;
    public bool crouchMissionActivated;
    public bool coinMissionActivated;
    public bool runMissionActivated;
    public bool flyMissionActivated;
    public bool invisibilityMissionActivated;
    public bool magnetMissionActivated;
    public int jumpMissionID;
    public int crouchMissionID;
    public int coinMissionID;
    public int runMissionID;
    public int flyMissionId;
    public int invisibilityMissionId;
    public int magnetMissionId;

    /// <summary>
    /// crashedObstacle is kept so ContinueToPlay can hide the obstacle that ended the run.
    /// </summary>
    GameObject crashedObstacle, invisTrigger;
    /// <summary>
    /// When wallCrashed is set, ContinueToPlay moves the player to lane avaiableLaneIndex instead
    /// of hiding crashedObstacle.
    /// </summary>
    public bool wallCrashed = false;
    public int avaiableLaneIndex;
    public GameObject wings;
    public GameObject magnetBoostImage, magnetBoostBar;
    public GameObject x2BoostImage, x2BoostBar;
    public GameObject invisBoostImage, invisBoostBar, particleEffect, shieldCrashEffect;
    public GameObject headStartBoostImage, headStartBoostBar, shieldBoostImage, shieldBoostBar;
    public float headStartTime;
    /// <summary>
    /// Cached in Awake. This field hides the inherited transform property, so every use in this
    /// class reads the cached component.
    /// </summary>
    Transform transform;
    public Rigidbody rigidbody;
    /// <summary>
    /// cachedVelocity.y is never assigned and stays 0, so each write of cachedVelocity to the
    /// rigidbody also zeroes vertical velocity; height is driven through the transform instead.
    /// </summary>
    Vector3 cachedPosition = Vector3.zero, cachedVelocity;
    Vector2 cacheLp, cacheFp;
    /// <summary>
    /// Used as the capsule center: y 1.1 when standing and 0.5 when crouched, both set in Awake.
    /// </summary>
    Vector3 cacheNormalColliderSize;
    Vector3 cacheCrouchColliderSize;
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first install starts with the
        // tutorial active.
        tutorialIsActive = PlayerPrefs.GetInt("TutorialIsActive");
        Debug.Log("TutorialIsActive: "+tutorialIsActive);
        if(tutorialIsActive==0)
        {
            tutorialIndex = 0;
        }
        // These components must sit on the same GameObject; the rest of the class uses the cached
        // references without null checks.
        transform = GetComponent<Transform>();
        rigidbody = GetComponent<Rigidbody>();
        playerAnimator=GetComponent<Animator>();
        cacheNormalColliderSize.y = 1.1f;
        cacheCrouchColliderSize.y = 0.5f;
    }

    // Use this for initialization
    void Start()
    {
        gotBlackBox = false;
        // The gyroscope is only enabled when the device reports one. playerSwipe reads its gravity
        // vector for steering while flying.
        if (SystemInfo.supportsGyroscope)
        {
            gyro = Input.gyro;
            gyro.enabled = true;
        }
        displacement = 0;
        highscore = 0;
        movingFlag = false;
        dragDistance = Screen.width / 60;
        velocityMax = 21;
        velocity = 21;
        acceleration = 0.01f;
        landSpeed = -10;
        fallSpeed = 15;

        positionSelector = 1;
        horizontalSpeed = 15;
        crouchCap = .75f;
        crouchCounter = 0;
        isLanded = true;
        isCrouch = false;
        inception = false;
        shouldLand = false;
        jump = false;
        jumpSpeed = 15;
        jumpHeight = 4.2f;
        gotMagnet = false;
        timeAccelerate = false;
        timeDeaccelerate = true;
        startSlowMotionTimer = false;
        slowMotionTimer = 0;
        blinkFlag = true;
    }
    /// <summary>
    /// Shows the prompt's first child, fires the matching prompt animation and records the expected
    /// gesture, then pauses play. An index outside 1 to 4 still shows the prompt and pauses, but
    /// leaves tutorialIndex unchanged.
    /// </summary>
    public void StartTutorial(int index)
    {
        tutorialObject.transform.GetChild(0).gameObject.SetActive(true);
        switch (index)
        {
            case 1:
                tutorialObject.GetComponent<Animator>().SetTrigger("right");
                tutorialIndex = 1;
                break;
            case 2:
                tutorialObject.GetComponent<Animator>().SetTrigger("left");
                tutorialIndex = 2;
                break;
            case 3:
                tutorialObject.GetComponent<Animator>().SetTrigger("up");
                tutorialIndex = 3;
                break;
            case 4:
                tutorialObject.GetComponent<Animator>().SetTrigger("down");
                tutorialIndex = 4;
                break;

        }
        tutorialPause = true;
    }
    /// <summary>
    /// Marks the tutorial as done in PlayerPrefs, so the next Awake reads 1 and skips it.
    /// </summary>
    void EndTutorial()
    {
        PlayerPrefs.SetInt("TutorialIsActive", 1);
        
    }

    void TutorialMode()
    {
        tutorialSwipe();
    }
    // Update is called once per frame
    void Update()
    {
        // Number keys 1 to 4 start the matching tutorial step directly, in any mode.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            StartTutorial(1);

        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            StartTutorial(2);

        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            StartTutorial(3);

        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            StartTutorial(4);

        }
        // During a head start, input is forced off every frame. DisableHeadStart clears
        // gotHeadstart and disableInput together.
        if(gotHeadstart){
            disableInput = true;

        }

        Timer += Time.deltaTime;
        
            Debug.Log("Disable Input: " + disableInput);

            // While the tutorial is active, only tutorialSwipe runs here: no distance, path
            // requests or boost timers.
            if (tutorialIsActive == 0)
            {
                TutorialMode();
            }
            else
            {

                // Drawing a path and inception both suspend all of the per-frame run work below,
                // not only input.
                if (isPlaying && !playerDrawing && !inception)
                {
                    if (!disableInput)
                    {
                        playerSwipe();
                    }

                    km++;
                    kmText.text = km.ToString();
                    if (runMissionActivated)
                    {
                        missionManager.UpdateAndCheckMissionParameter(runMissionID);
                    }
                    // Example: at velocity 45 this adds 2 per frame. With a displacementThreshold
                    // of 600, the next path is requested after about 300 frames.
                    displacement += (int)velocity / 21;
                    if (displacementFlag && displacement > displacementThreshold)
                    {
                        displacementFlag = false;
                        pathManager.AddNextPath();
                    }

                    if (gotMagnet)
                    {
                        magnetTimer += Time.deltaTime;
                        // The bar falls linearly from 1 to 0 over magnetDuration. For example,
                        // with a duration of 10 and a timer of 2.5 the fill is 0.75.
                        magnetBoostBar.GetComponent<Image>().fillAmount = Mathf.Lerp(1, 0, magnetTimer / magnetDuration);
                        if (magnetTimer >= magnetDuration)
                        {
                            GotMagnetBoost(false);
                        }
                        else
                        {
                            // Pulls every coin within radius 20. Each coin's speed is frame time ×
                            // 50 divided by its distance: at 0.0167 s per frame, a coin 10 units
                            // away gets about 0.083, and one 5 units away gets twice that.
                            coinHitColliders = Physics.OverlapSphere(transform.position, 20, coinMask);
                            foreach (Collider collider in coinHitColliders)
                            {
                                collider.gameObject.GetComponent<CoinScript>().targetPos = transform;
                                collider.gameObject.GetComponent<CoinScript>().speed = (Time.deltaTime * 50) / Vector3.Distance(collider.gameObject.transform.position, gameObject.GetComponent<Transform>().position);
                                collider.gameObject.GetComponent<CoinScript>().isMagnetOn = true;
                            }
                        }
                    }
                    if (gotInvisibility)
                    {
                        invisibilityTimer += Time.deltaTime;
                        // This uses tempInvisDuration rather than invisibilityDuration, so the
                        // invisibility granted by a continue ends after 2 seconds.
                        invisBoostBar.GetComponent<Image>().fillAmount = Mathf.Lerp(1, 0, invisibilityTimer / tempInvisDuration);
                        if (invisibilityTimer >= tempInvisDuration)
                        {
                            GotInvincible(false);
                        }
                    }

                    if (gotCoinBoost)
                    {
                        coinBoostTimer += Time.deltaTime;
                        x2BoostBar.GetComponent<Image>().fillAmount = Mathf.Lerp(1, 0, coinBoostTimer / coinBoostDuration);
                        if (coinBoostTimer >= coinBoostDuration)
                        {
                            GotCoinBoost(false);
                        }
                    }

                    //-----------------Shield----
                    if (gotShield)
                    {
                        // The shield ends by time here, or earlier when it absorbs a hit in a
                        // collision or trigger handler.
                        shieldTimer += Time.deltaTime;
                        shieldBoostBar.GetComponent<Image>().fillAmount = Mathf.Lerp(1, 0, shieldTimer / shieldBoostDuration);
                        if (shieldTimer >= shieldBoostDuration)
                        {
                            GotShieldBoost(false);
                        }
                        // The shield effect's visibility is written every frame, so it always
                        // follows gotShield.
                        shieldEffect.SetActive(true);
                    }
                    else
                    {
                        shieldEffect.SetActive(false);
                    }

                    //-----------------------SlowMotion-----------
                    if (gotSlowmotion)
                    {
                        // Time scale drops by timeScaleChange each frame. For example, with a step
                        // of 0.02 and minTimeScale 0.5, it takes 25 frames.
                        if (timeDeaccelerate)
                        {
                            Time.timeScale -= timeScaleChange;
                            if (Time.timeScale <= minTimeScale)
                            {
                                timeDeaccelerate = false;
                                startSlowMotionTimer = true;
                            }
                        }
                        else if (startSlowMotionTimer)
                        {
                            // The hold is counted per frame and not in seconds, so the slowed
                            // clock does not stretch or shorten it.
                            slowMotionTimer += 0.01f;
                            if (slowMotionTimer > slowMotionTime)
                            {
                                startSlowMotionTimer = false;
                                timeAccelerate = true;
                                slowMotionTimer = 0;
                            }
                        }
                        else if (timeAccelerate)
                        {
                            Time.timeScale += timeScaleChange;
                            if (Time.timeScale >= 1)
                            {
                                // Clamped so the last step cannot leave the time scale above 1.
                                // The button is offered again only after normal speed is back.
                                Time.timeScale = 1;
                                gotSlowmotion = false;
                                timeDeaccelerate = true;
                                timeAccelerate = false;
                                gameControllerScript.ActivateSlowMotionButton();
                            }
                        }
                    }
                }

            }

    }
    void FixedUpdate()
    {
        // Freezing the animator, together with skipping the velocity writes below, holds the
        // player in place while a tutorial prompt waits.
        if(tutorialPause)
        {
            GetComponent<Animator>().speed = 0;
        }
        else if(isPlaying){
            GetComponent<Animator>().speed = 1;
        }
        // The G key toggles whether the run is playing.
        if (Input.GetKeyDown(KeyCode.G))
        {
            isPlaying = !isPlaying;
        }
        if (playerFlying)
        {
            wings.gameObject.SetActive(true);
        }
        // The shadow's alpha eases toward 0.85 while the player is at or below y 1.3 and toward 0
        // above it, closing a share of the gap each step set by deltaTime × 3.
        Color color = shadowEffect.material.GetColor("_Color");
        if (transform.position.y<=1.3f)
        {
            shadowEffect.material.SetColor("_Color", Color.Lerp(shadowEffect.material.color, new Color(color.r, color.g, color.b,  .85f), Time.deltaTime*3));
        }
        else
        {
            shadowEffect.material.SetColor("_Color", Color.Lerp(shadowEffect.material.color,new Color(color.r,color.g,color.b,0), Time.deltaTime*3));
        }
        if (isPlaying && !playerDrawing)
        {
            if(gotHeadstart){
                // headStartTime stops growing once it passes 28, so the bar below stays at or near
                // empty.
                if(headStartTime<=28){
                    headStartTime+=Time.deltaTime;
                }
                // The bar empties over 28 seconds of head start: full at 0 s, half at 14 s and
                // empty at 28 s.
                headStartBoostBar.GetComponent<Image>().fillAmount = (28-headStartTime)/28f;
            }
            if(!tutorialPause)
            {
                playerScore+= highscoreMult;
            }
            highScoreText.text = ((int)playerScore).ToString();
            // The x velocity is carried over here because the lane-steering block below overwrites
            // it only when a target exists and the player is not flying.
            cachedVelocity.x = rigidbody.velocity.x;
            cachedVelocity.z = velocity;
            if(!tutorialPause)
            {
                rigidbody.velocity=cachedVelocity;
            }
        
            // Example: after DisableHeadStart sets velocity to 29 and velocityMax to 30, adding
            // 0.01 per step takes 100 steps, 2 seconds at a 0.02 s step.
            if (IsAcceleration && velocity < velocityMax)
                velocity += acceleration;
            // When acceleration is off, speed drops by 10 per physics step. IsAcceleration
            // switches back once velocity reaches velocityMin or falls below it, for example 50,
            // then 40, then 30 with velocityMin 30.
            if(!IsAcceleration &&  velocity >velocityMin)
            {
               velocity-=10;
               if(velocity<=velocityMin)
                {
                    IsAcceleration=true;
                }
            }


            // x velocity is proportional to the remaining gap, so the lane change slows as it
            // arrives. With a gap of 3 and horizontalSpeed 15 it starts at 45 units per second.
            // This is skipped while flying because the gyroscope moves x then.
            if (targetPos != null && !playerFlying)
            {
                currentPosition = transform.localPosition;
                cachedVelocity.x = (targetPos.localPosition.x - currentPosition.x) * horizontalSpeed;
                if(!tutorialPause)
                {
                    rigidbody.velocity=cachedVelocity;
                }
            }
            if (rise)
            {
                cachedPosition.x = transform.localPosition.x;
                // MoveTowards lands exactly on jumpHeight without overshooting, which lets the
                // equality test below end the rise reliably.
                cachedPosition.y = Mathf.MoveTowards(transform.localPosition.y, jumpHeight, Time.deltaTime * jumpSpeed);
                cachedPosition.z = transform.localPosition.z;
                transform.localPosition = cachedPosition;
                if (transform.localPosition.y == jumpHeight)
                {
                    rise = false;
                    fall = true;
                    if (!isCrouch)
                    {
                        // A crouched player keeps the crouch pose through the fall, so the fall
                        // animation is only started when not crouching.
                        GetComponent<Animator>().SetTrigger("jump fall");
                    }
                }
            }
            else if (fall)
            {
                cachedPosition.x = transform.localPosition.x;
                // The fall targets local y 0.1, while landing is detected at world y 0.12 or
                // below.
                cachedPosition.y = Mathf.MoveTowards(transform.localPosition.y, 0.1f, Time.deltaTime * fallSpeed);
                cachedPosition.z = transform.localPosition.z;
                transform.localPosition = cachedPosition;
           
     
                if (transform.position.y <= 0.12f)
                {
                    if (playerFlying)
                    {

                        playerFlying = false;
                    }
                    // Landing always hides the wings and ends flying, so leaving fly mode finishes
                    // with a normal landing.
                    wings.SetActive(false);
                    rise = false;
                    fall = false;
                    playerJumped = false;
                    isLanded = true;
                    // The animator returns to run, or to the crouch pose if a mid-air down swipe
                    // left the player crouched.
                    if(!isCrouch){
                        GetComponent<Animator>().SetTrigger("run");
                    }else if(isCrouch){
                        GetComponent<Animator>().SetTrigger("down");
                        
                    }
                }
            }
            else if (shouldFly)
            {
                // Climbs toward entry 3's height, closing a share of the gap each step set by
                // deltaTime × 6. Within 0.2 of it the climb stops, vertical velocity is zeroed and
                // input returns.
                var playerFlyPos = positionsArray[3].transform.position;
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, playerFlyPos.y, transform.position.z), Time.deltaTime * 6);
                if (Vector3.Distance(transform.position, new Vector3(transform.position.x, playerFlyPos.y, transform.position.z)) <= 0.2f)
                {
                    shouldFly = false;
                    rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
                    disableInput = false;
                }
            }
            // Ends the crouch once crouchCap is exceeded and restores the standing capsule (height
            // 2.08, center y 1.1), then returns to the run animation.
            if (isCrouch)
            {
                crouchCounter += Time.fixedDeltaTime;
                if (crouchCounter > crouchCap)
                {
                    crouchCounter = 0;
                    isCrouch = false;
                    GetComponent<CapsuleCollider>().height = 2.08f;
                    GetComponent<CapsuleCollider>().center = cacheNormalColliderSize;
                    GetComponent<Animator>().SetTrigger("run");
                }
            }
        }
        
    }
    /// <summary>
    /// Swaps every material slot on each direct child of allChildObjects that has a Renderer: to
    /// invisibleMat when status is true, or originalMat when false. Deeper descendants are not
    /// touched. The wings get a two-slot array filled with invisibleMat or wingsMat.
    /// </summary>
    void SetInvisibleProperties(bool status)
    {
        for (int i = 0; i < allChildObjects.childCount; i++)
        {
            if (allChildObjects.GetChild(i).GetComponent<Renderer>())
            {
                if (status)
                {
                    Debug.Log("Set Invis color");
                    // Renderer.materials is replaced as a whole array, so a new array of the same
                    // length is built and assigned back.
                    Material[] cachedMat = new Material[allChildObjects.GetChild(i).GetComponent<Renderer>().materials.Length];
                    for (int j = 0; j < allChildObjects.GetChild(i).GetComponent<Renderer>().materials.Length; j++)
                    {
                        cachedMat[j] = invisibleMat;
                    }
                    allChildObjects.GetChild(i).GetComponent<Renderer>().materials = cachedMat;
                }
                else
                {
                    Material[] cachedMat = new Material[allChildObjects.GetChild(i).GetComponent<Renderer>().materials.Length];
                    for (int j = 0; j < allChildObjects.GetChild(i).GetComponent<Renderer>().materials.Length; j++)
                    {
                        cachedMat[j] = originalMat;
                    }
                    allChildObjects.GetChild(i).GetComponent<Renderer>().materials = cachedMat;
                }
            }
        }
        if(status){
            Material[] cachedMat = new Material[2];
                    for (int j = 0; j < wings.GetComponent<Renderer>().materials.Length; j++)
                    {
                        cachedMat[j] = invisibleMat;
                    }
                    wings.transform.GetComponent<Renderer>().materials = cachedMat;
                }
                else
                {
                    Material[] cachedMat = new Material[2];
                    for (int j = 0; j < wings.GetComponent<Renderer>().materials.Length; j++)
                    {
                        cachedMat[j] = wingsMat;
                    }
                    wings.transform.GetComponent<Renderer>().materials = cachedMat;
                }
        }

    /// <summary>
    /// Stops the rise, waits one yield and then starts the fall with its animation.
    /// </summary>
    IEnumerator JumpDelay()
    {
        rise = false;
        yield return new WaitForSeconds(0);
        fall = true;
        GetComponent<Animator>().SetTrigger("jump fall");
    }

    /// <summary>
    /// Mirrors playerSwipe, but every branch also requires tutorialIndex to match the prompted
    /// gesture, and finishing it sets tutorialIndex to -1 and unpauses. Only the down step, the
    /// fourth, stores the TutorialIsActive preference and sets tutorialIsActive to 1, so Update
    /// switches to playerSwipe from the next frame.
    /// </summary>
    void tutorialSwipe()
    {
        Debug.Log("TutorialSwipe");
        if (Input.GetKeyDown(KeyCode.RightArrow) && tutorialIndex==1)
        {

            if (!playerFlying)
            {
                // The side animation fires only if it is not already playing and the player is
                // neither jumping nor crouched. Otherwise the trigger is reset so it cannot fire
                // late.
                if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Right") && !playerJumped&&!isCrouch)
                {
                    GetComponent<Animator>().SetTrigger("right");
                }
                else
                {
                    playerAnimator.ResetTrigger("right");
                }
            }
            else
            {

            }
            // positionSelector never passes maxPos, so a right move in the last lane changes
            // nothing but the tutorial state.
            if (positionSelector < maxPos)
            {
                positionSelector++;
                targetPos = positionsArray[positionSelector].transform;

            }
            if(tutorialIndex==1)
            {
                tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            tutorialIndex=-1;
            tutorialPause = false;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) && tutorialIndex==2)
        {
            if (!playerFlying)
            {
                Debug.Log("Left Fly");
                if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Left") && !playerJumped&&!isCrouch)
                {
                    playerAnimator.SetTrigger("left");
                }
                else
                {
                    playerAnimator.ResetTrigger("left");
                }
            }
            else
            {

            }
            if (positionSelector > minPos)
            {
                positionSelector--;
                targetPos = positionsArray[positionSelector].transform;
            }
            if(tutorialIndex!=-1)
            {
                tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            tutorialIndex=-1;
            tutorialPause = false;
        }
        // Jumps react to the up key being released rather than pressed.
        if (Input.GetKeyUp(KeyCode.UpArrow) && tutorialIndex == 3)
        {
            // Jumps are allowed only at or below y 1.3, which blocks a second jump in the air.
            if (transform.position.y <= 1.3f)
            {
                // Jumping out of a crouch restores the standing collider and rises at 30 instead
                // of 15.
                if (isCrouch)
                {
                    isCrouch = false;
                    crouchCounter = 0;
                    GetComponent<CapsuleCollider>().height = 2.08f;
                    GetComponent<CapsuleCollider>().center = cacheNormalColliderSize;
                    jumpSpeed = 30;
                    fallSpeed = 10;
                }
                else
                {
                    jumpSpeed = 15;
                    fallSpeed = 10;
                }
                PlayerJump();
                if (jumpMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(jumpMissionID);
                }

            }
           if(tutorialIndex!=-1)
            {
                tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            tutorialIndex=-1;
            tutorialPause = false;
        }
        // Down is refused while climbing to or flying at flight height.
        if (Input.GetKeyDown(KeyCode.DownArrow) && !shouldFly && !playerFlying && tutorialIndex == 4)
        {
            if (!playerJumped)
            {
                playerAnimator.SetTrigger("down");
                playerCrouch();

                if (crouchMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                }
            }
            else if (playerJumped)
            {
                playerCrouch();
                jumpSpeed = 50;
                fallSpeed = 50;
                if (crouchMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                }
            }
            if (tutorialIndex != -1)
            {
                tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
                
            }
            tutorialIndex = -1;
            tutorialPause = false;
            // The preference is written here, so the tutorial is skipped from the next launch.
            PlayerPrefs.SetInt("TutorialIsActive", 1);
            if (GameObject.Find("Firebase"))
            {
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Tutorial finished");
            }
            tutorialIsActive = 1;
        }

        // Touch handling matches the keyboard branches. A new touch stores its start point in fp,
        // and the first sample that moves more than dragDistance on either axis decides the swipe
        // direction.
        foreach (Touch touch in Input.touches)
        {

            if (touch.phase == TouchPhase.Began) // TouchPhase is short for touch.phase
            {
                movingFlag = false;
                cacheFp.x = touch.position.x;
                cacheFp.y = touch.position.y;
                fp = cacheFp;

            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                if (!movingFlag)
                {
                    cacheLp.x = touch.position.x;
                    cacheLp.y = touch.position.y;
                    lp = cacheLp;

                    // Example: with dragDistance 18, a move of 20 pixels right and 5 up counts as
                    // a drag, and because 20 > 5 it is treated as a horizontal swipe.
                    if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                    {//It's a drag
                        movingFlag = true;//so you don't allow a second swipe during this move
                                          //dragging
                        float distX = lp.x - fp.x;
                        float distY = lp.y - fp.y;
                        // The larger axis wins, and equal distances count as vertical. Horizontal
                        // swipes are ignored while the wings are visible.
                        if (Mathf.Abs(distX) > Mathf.Abs(distY) && !wings.activeSelf)
                        {
                            if(!playerFlying){

                            soundManager.PlaySound(0);
                            }
                            if (lp.x > fp.x && tutorialIndex == 1)//If the movement was to the right)
                            {
                                //Right swipe

                                if (!playerFlying)
                                {
                                    if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Right") && !playerJumped&&!isCrouch)
                                    {
                                        GetComponent<Animator>().SetTrigger("right");
                                    }
                                    else
                                    {
                                        playerAnimator.ResetTrigger("right");
                                    }
                                }
                                else
                                {
                                }
                                if (positionSelector < maxPos)
                                {
                                    positionSelector++;
                                    targetPos = positionsArray[positionSelector].transform;

                                }
                                if(tutorialIndex==1)
                                {
                                    tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
                                }
                                tutorialIndex = -1;
                                tutorialPause = false;
                            }
                            else if (lp.x < fp.x && tutorialIndex == 2)//If the movement was to the left)
                            {
                                //Left swipe
                                if (!playerFlying)
                                {
                                    if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Left") && !playerJumped&&!isCrouch)
                                    {
                                        playerAnimator.SetTrigger("left");
                                    }
                                    else
                                    {
                                        playerAnimator.ResetTrigger("left");
                                    }
                                }
                                else
                                {

                                }
                                if (positionSelector > minPos)
                                {
                                    positionSelector--;
                                    targetPos = positionsArray[positionSelector].transform;
                                }
                                if(tutorialIndex==2)
                                {
                                    tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
                                }
                                tutorialIndex = -1;
                                tutorialPause = false;
                            }
                        }
                        else if (!playerFlying && !wings.activeSelf)
                        {
                            if (lp.y > fp.y && tutorialIndex == 3)//If the movement was to the up)
                            {   //Up swipe
                                if (transform.position.y <= 1.3f)
                                {
                                    if (isCrouch)
                                    {
                                        isCrouch = false;
                                        crouchCounter = 0;
                                        GetComponent<CapsuleCollider>().height = 2.08f;
                                        GetComponent<CapsuleCollider>().center = cacheNormalColliderSize;
                                        jumpSpeed = 30;
                                        fallSpeed = 10;
                                    }
                                    else
                                    {
                                        jumpSpeed = 15;
                                        fallSpeed = 10;
                                    }
                                    PlayerJump();
                                    if (jumpMissionActivated)
                                    {
                                        missionManager.UpdateAndCheckMissionParameter(jumpMissionID);
                                    }

                                }
                                if(tutorialIndex==3)
                                {
                                    tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
                                }
                                tutorialIndex = -1;
                                tutorialPause = false;

                            }
                            else if (!shouldFly && !playerFlying && lp.y < fp.y && tutorialIndex == 4) //If the movement was to the down)
                            {  //Down swipe
                                Debug.Log(playerJumped);

                                if (!playerJumped)
                                {
                                    playerAnimator.SetTrigger("down");
                                    playerCrouch();

                                    if (crouchMissionActivated)
                                    {
                                        missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                                    }
                                }
                                else if (playerJumped)
                                {
                                    playerCrouch();
                                    jumpSpeed = 50;
                                    fallSpeed = 50;
                                    if (crouchMissionActivated)
                                    {
                                        missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                                    }
                                }
                                if(tutorialIndex==4)
                                {
                                    tutorialObject.transform.GetChild(0).gameObject.SetActive(false);
                                }
                                tutorialIndex=-1;
                                tutorialPause = false;
                                 PlayerPrefs.SetInt("TutorialIsActive", 1);
                                if (GameObject.Find("Firebase"))
                                {
                                    GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Tutorial finished");
                                }
                                tutorialIsActive = 1;

                            }
                        }
                    }
                }
            }
            
        }
       

    }



    /// <summary>
    /// Applies lane changes, jumps and crouches from keys and touch swipes. While flying, it steers
    /// sideways by tilting the device instead of switching lanes.
    /// </summary>
    void playerSwipe()
    {
        if (playerFlying)
        {


            // Gravity's x component tilts the player. The position moves by gravity.x × 0.5 per
            // frame while still inside the outer lanes 0 and 2, and the body banks toward a z
            // rotation of -gravity.x × 0.3. For example, a gravity.x of -0.5 moves x by -0.25 per
            // frame.
            Vector3 gravity = Input.gyro.gravity;
            if (Input.gyro.gravity.x < 0)
            {
                if (transform.position.x > positionsArray[0].transform.position.x)
                {
                    transform.position = new Vector3((transform.position.x + gravity.x * 0.5f), transform.position.y, transform.position.z);

                    transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, transform.rotation.y, -gravity.x * 0.3f, transform.rotation.w), Time.deltaTime * 2);
                }
                else
                {
                    // At an outer lane limit, or with no tilt, the bank eases back toward level.
                    transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w), Time.deltaTime * 2);
                }
            }
            else if (Input.gyro.gravity.x > 0)
            {
                if (transform.position.x < positionsArray[2].transform.position.x)
                {
                    transform.position = new Vector3((transform.position.x + gravity.x * 0.5f), transform.position.y, transform.position.z);

                    transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, transform.rotation.y, -gravity.x * 0.3f, transform.rotation.w), Time.deltaTime * 2);
                }
                else
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w), Time.deltaTime * 2);
                }
            }
            else
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w), Time.deltaTime * 2);
            }
        }
        else{
                // When not flying, any bank left from flight eases back to level.
                transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w), Time.deltaTime * 2);
            }
    
        // Arrow keys work like swipes.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (!playerFlying)
            {
                if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Right") && !playerJumped&&!isCrouch)
                {
                    GetComponent<Animator>().SetTrigger("right");
                }
                else
                {
                    playerAnimator.ResetTrigger("right");
                }
            }
            else
            {

            }
            if (positionSelector < maxPos && !disableInput)
            {
                positionSelector++;
                targetPos = positionsArray[positionSelector].transform;

            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (!playerFlying)
            {
                Debug.Log("Left Fly");
                if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Left") && !playerJumped&&!isCrouch)
                {
                    playerAnimator.SetTrigger("left");
                }
                else
                {
                    playerAnimator.ResetTrigger("left");
                }
            }
            else
            {

            }

            if (positionSelector > minPos && !disableInput)
            {
                positionSelector--;
                targetPos = positionsArray[positionSelector].transform;
            }

        }
        // Jumps react to the up key being released rather than pressed.
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {

            if (transform.position.y <= 1.3f)
            {
                if (isCrouch)
                {
                    isCrouch = false;
                    crouchCounter = 0;
                    GetComponent<CapsuleCollider>().height = 2.08f;
                    GetComponent<CapsuleCollider>().center = cacheNormalColliderSize;
                    jumpSpeed = 30;
                    fallSpeed = 10;
                }
                else
                {
                    jumpSpeed = 15;
                    fallSpeed = 10;
                }
                PlayerJump();
                if (jumpMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(jumpMissionID);
                }

            }

        }
        // Down is refused while climbing to or flying at flight height.
        if (Input.GetKeyDown(KeyCode.DownArrow) && !shouldFly && !playerFlying)
        {
            if (!playerJumped)
            {
                playerAnimator.SetTrigger("down");
                playerCrouch();

                if (crouchMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                }
            }
            else if (playerJumped)
            {
                playerCrouch();
                jumpSpeed = 50;
                fallSpeed = 50;
                if (crouchMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                }
            }
        }

        // Uses the same swipe detection as tutorialSwipe but without the tutorial gating. One
        // touch yields one swipe, because movingFlag stays set until the next touch begins.
        foreach (Touch touch in Input.touches)
        {

            if (touch.phase == TouchPhase.Began) // TouchPhase is short for touch.phase
            {
                movingFlag = false;
                cacheFp.x = touch.position.x;
                cacheFp.y = touch.position.y;
                fp = cacheFp;

            }
            else
            {
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    if (!movingFlag)
                    {
                        cacheLp.x = touch.position.x;
                        cacheLp.y = touch.position.y;
                        lp = cacheLp;

                        if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                        {//It's a drag
                            movingFlag = true;//so you don't allow a second swipe during this move
                                              //dragging
                            float distX = lp.x - fp.x;
                            float distY = lp.y - fp.y;
                            // The larger axis wins, and equal distances count as vertical.
                            // Horizontal swipes are ignored while the wings are visible.
                            if (Mathf.Abs(distX) > Mathf.Abs(distY) && !wings.activeSelf)
                            {
                                if(!playerFlying){
                                soundManager.PlaySound(0);
                            }
                                if (lp.x > fp.x)//If the movement was to the right)
                                {
                                    //Right swipe

                                    if (!playerFlying)
                                    {
                                        if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Right") && !playerJumped&&!isCrouch)
                                        {
                                            GetComponent<Animator>().SetTrigger("right");
                                        }
                                        else
                                        {
                                            playerAnimator.ResetTrigger("right");
                                        }
                                    }
                                    else
                                    {
                                    }
                                    if (positionSelector < maxPos && !disableInput)
                                    {
                                        positionSelector++;
                                        targetPos = positionsArray[positionSelector].transform;
                                    }
                                    
                                }
                                else if (lp.x < fp.x)//If the movement was to the left)
                                {
                                    //Left swipe
                                    if (!playerFlying)
                                    {
                                        if (!playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Left") && !playerJumped&&!isCrouch)
                                        {
                                            playerAnimator.SetTrigger("left");
                                        }
                                        else
                                        {
                                            playerAnimator.ResetTrigger("left");
                                        }
                                    }
                                    else
                                    {

                                    }
                                    if (positionSelector > minPos && !disableInput)
                                    {
                                        positionSelector--;
                                        targetPos = positionsArray[positionSelector].transform;
                                    }

                                }
                            }
                            else if (!playerFlying && !disableInput && !wings.activeSelf)
                            {
                                if (lp.y > fp.y)//If the movement was to the up)
                                {   //Up swipe
                                    // Jumps are allowed only at or below y 1.3, so a second up
                                    // swipe in the air does nothing.
                                    if (transform.position.y <= 1.3f)
                                    {
                                        if (isCrouch)
                                        {
                                            isCrouch = false;
                                            crouchCounter = 0;
                                            GetComponent<CapsuleCollider>().height = 2.08f;
                                            GetComponent<CapsuleCollider>().center = cacheNormalColliderSize;
                                            jumpSpeed = 30;
                                            fallSpeed = 10;
                                        }
                                        else
                                        {
                                            jumpSpeed = 15;
                                            fallSpeed = 10;
                                        }
                                        PlayerJump();
                                        if (jumpMissionActivated)
                                        {
                                            missionManager.UpdateAndCheckMissionParameter(jumpMissionID);
                                        }

                                    }


                                }
                                else if (!shouldFly && !playerFlying && lp.y < fp.y) //If the movement was to the down)
                                {  //Down swipe
                                    Debug.Log(playerJumped);

                                    if (!playerJumped)
                                    {
                                        playerAnimator.SetTrigger("down");
                                        playerCrouch();

                                        if (crouchMissionActivated)
                                        {
                                            missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                                        }
                                    }
                                    else if (playerJumped)
                                    {
                                        playerCrouch();
                                        jumpSpeed = 50;
                                        fallSpeed = 50;
                                        if (crouchMissionActivated)
                                        {
                                            missionManager.UpdateAndCheckMissionParameter(crouchMissionID);
                                        }
                                    }

                                }
                            }
                        }
                    }

                }
            }
        }

    }

    /// <summary>
    /// True from a jump until the landing in FixedUpdate. Leaving fly mode also sets it, so the
    /// drop from flight lands through the same path.
    /// </summary>
    public bool playerJumped = false;

    /// <summary>
    /// Only starts the jump and its sound and animation. FixedUpdate then moves the height through
    /// the rise and fall phases.
    /// </summary>
    void PlayerJump()
    {
        otherSoundManager.PlaySound(2);
        isLanded = false;
        playerJumped = true;
        rise = true;
        fall = false;
        playerAnimator.SetTrigger("jump");

    }

    /// <summary>
    /// Shrinks the capsule to height 0.97 with center y 0.5. Restarting the counter means a
    /// repeated crouch extends the current one by a full crouchCap.
    /// </summary>
    void playerCrouch()
    {
        isCrouch = true;
        crouchCounter = 0;
        GetComponent<CapsuleCollider>().height = .97f;
        GetComponent<CapsuleCollider>().center = cacheCrouchColliderSize;
    }
    /// <summary>
    /// Counts a crouch down and restores the standing capsule when crouchCap is exceeded, like the
    /// crouch block in FixedUpdate but without the run animation.
    /// </summary>
    void crouchTimer()
    {
        crouchCounter += Time.fixedDeltaTime;
        if (crouchCounter > crouchCap)
        {
            crouchCounter = 0;
            isCrouch = false;
            GetComponent<CapsuleCollider>().height = 2.08f;
            GetComponent<CapsuleCollider>().center = cacheNormalColliderSize;

        }
    }
    /// <summary>
    /// Adds multiplyCoin coins, so a pickup is worth 2 during the coin boost, and updates the
    /// counter text.
    /// </summary>
    void CollectCoin()
    {
        coinCollected += multiplyCoin;
        coinText.text = coinCollected.ToString();
        if (coinMissionActivated)
        {
            missionManager.UpdateAndCheckMissionParameter(coinMissionID);
        }
    }
    /// <summary>
    /// While invisibility time is running, a crash resumes play instead: ContinueToPlay(true) hides
    /// the obstacle and gives no extra invisibility. Otherwise the run stops, the body turns
    /// kinematic, the camera and UI react, and analytics data is sent if an object named Firebase
    /// exists.
    /// </summary>
    public void Crash()
    {
        Debug.Log("Crash"+invisibilityTimer);
        if (invisibilityTimer > 0)
        {
            ContinueToPlay(true);
        }
        else
        {
            // The second sound is delayed 0.4 seconds by the coroutine so it plays after the crash
            // sound.
            StartCoroutine(finishSoundDelay());
            soundManager.PlaySound(3);
            rigidbody.isKinematic = true;
            isPlaying = false;
            cameraScript.Crash(velocity);
            gameControllerScript.UpdateUIButtonsOnCrash();
            if (GameObject.Find("Firebase"))
            {
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendIntegerData("GamePlay", "Player Score", (int)playerScore);
                // Places 0, 1 and 2 are reported by name. Any other value sends no place.
                switch (pathManager.currentPlace)
                {
                    case 0:
                        GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendStringData("GamePlay", "CurrentPlace", "Getto");
                        break;
                    case 1:
                        GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendStringData("GamePlay", "CurrentPlace", "DownTown");
                        break;
                    case 2:
                        GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendStringData("GamePlay", "CurrentPlace", "HillTown");
                        break;
                }
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendIntegerData("GamePlay", "Total Distance", (int)km);
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendIntegerData("GamePlay", "Total time", (int)Time.timeSinceLevelLoad);
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendIntegerData("GamePlay", "Collected coin", coinCollected);
            }
        }
    }
    IEnumerator finishSoundDelay()
    {
        yield return new WaitForSeconds(.4f);
        otherSoundManager.PlaySound(3);
        
    }
    /// <summary>
    /// Returns control after inception by clearing both the inception and input locks.
    /// </summary>
    public void EndInception()
    {
        inception = false;


        disableInput = false;


    }
    /// <summary>
    /// Obstacle contacts through physics collisions. Unlike the trigger path, this does not check
    /// invisibility; Crash itself resumes play while invisibilityTimer is above 0.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
       


            if (collision.gameObject.GetComponent<TypeScript>())
            {
                int type = collision.gameObject.GetComponent<TypeScript>().type;

                // A TypeScript type of 200 or more marks an obstacle. A shield absorbs one hit and
                // is used up by it; a head start passes it, as in the trigger path.
                if (type >= 200)
                {
                    if (gotShield)
                    {
                        collision.gameObject.SetActive(false);
                        GotShieldBoost(false);
                    }
                    else if (!gotHeadstart)
                    {
                        // The time scale is restored first, so a crash during slow motion does not
                        // leave the game slowed.
                        Time.timeScale = 1;
                        crashedObstacle = collision.gameObject;
                        Crash();
                    }
                }
        }
    }
    /// <summary>
    /// Sorts touched objects by their TypeScript type: 100 is collected as a coin, 200 and above is
    /// treated as an obstacle, 101 to 106 start boosts or fly mode, and 110 is a collectible that
    /// is destroyed.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.GetComponent<TypeScript>())
        {

            int type = collider.gameObject.GetComponent<TypeScript>().type;
            if (type == 100)
            {
                collider.gameObject.SetActive(false);
                soundManager.PlaySound(2);
                collider.gameObject.GetComponent<CoinScript>().StopAnimation();
                // Switching the particle object off and on again restarts the effect for each
                // coin, even if the previous one is still playing.
                particleEffect.SetActive(false);
                particleEffect.SetActive(true);
                CollectCoin();
            }
            else if (type >= 200)
            {
                if (gotShield)
                {
                    // The obstacle hit is hidden, as in the collision path.
                    collider.gameObject.SetActive(false);
                    // Spawns a hit effect 3 units above the absorbed obstacle, loaded from
                    // Resources under the name HitEffect.
                    GameObject smoke = Instantiate(Resources.Load<GameObject>("HitEffect"),collider.transform.position+(Vector3.up*3), Quaternion.identity);
                    smoke.name="SMOKE";
                    GotShieldBoost(false);
                }
                else if (!gotHeadstart && !gotInvisibility)
                {
                    Time.timeScale = 1;
                    crashedObstacle = collider.gameObject;
                    Crash();
                }

            }
            else if (type == 101)
            {
                Debug.Log("got magnet");
                // The picked-up boost is moved under the pool's Boosts parent rather than
                // destroyed.
                ResetBoostObject(collider.transform);
                GotMagnetBoost(true);
            }
            else if (type == 102)
            {
                Debug.Log("got x2");
                ResetBoostObject(collider.transform);
                GotCoinBoost(true);
            }
            else if (type == 103)
            {
                Debug.Log("got invis");
                if (invisibilityMissionActivated)
                {
                    missionManager.UpdateAndCheckMissionParameter(invisibilityMissionId);
                }
                ResetBoostObject(collider.transform);
                GotInvincible(true);
            }
            else if (type == 105)
            {
                ResetBoostObject(collider.transform);
                GotShieldBoost(true);

            }
            else if (type == 106)
            {
                ActivateFlyMode(true);
                Debug.Log("Collect fly object");

            }
            else if (type == 110)
            {
                // This pickup is destroyed outright rather than returned to a pool.
                gotBlackBox = true;
                Destroy(collider.gameObject);
                Debug.Log("Collect BlackBox object");

            }
        }
    }
    void ResetBoostObject(Transform currentBoost)
    {
        currentBoost.SetParent(pathManager.poolManager.Boosts.transform);
        currentBoost.gameObject.SetActive(true);
    }

    IEnumerator TiltImageDelay()
    {
        yield return new WaitForSeconds(2f);
        titleObject.SetActive(false);
    }
    /// <summary>
    /// With true, it starts flight: sound, a title shown for 2 seconds, wings and the climb through
    /// shouldFly, with input locked until FixedUpdate reaches flight height. With false, it returns
    /// to the middle lane and starts a fall with playerJumped set, so the landing code resets the
    /// animation and hides the wings.
    /// </summary>
    public void ActivateFlyMode(bool status)
    {
        if (status)
        {
            if (GameObject.Find("Firebase"))
            {
                GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Activate fly mode");
            }
            GameObject.Find("FlySound").GetComponent<LocalSoundManager>().SetFlySound(true);
            otherSoundManager.PlaySound(0);
            titleObject.SetActive(true);
            titleObject.GetComponent<Animator>().SetTrigger("Anim");
            StartCoroutine(TiltImageDelay());
            fall = false;
            Debug.Log("Fly mode enable");
            playerFlying = true;
            wings.SetActive(true);
            shouldFly = true;
            disableInput = true;
            // A crouch is cancelled on entering flight, but the capsule keeps whatever size it
            // had.
            if (isCrouch)
            {
                crouchCounter = 0;
                isCrouch = false;

            }
            playerAnimator.SetTrigger("fly");
            if (flyMissionActivated)
            {
                missionManager.UpdateAndCheckMissionParameter(flyMissionId);

            }
        }
        else
        {
            GameObject.Find("FlySound").GetComponent<LocalSoundManager>().SetFlySound(false);
            otherSoundManager.PlaySound(1);
            Debug.Log("Fly mode disable");
            titleObject.SetActive(false);
            // Entry 1 of positionsArray is the middle lane, so leaving flight always puts the
            // player in the middle.
            targetPos = positionsArray[1].transform;
            positionSelector = 1;
            disableInput = false;
            playerFlying = false;
            shouldFly = false;
            playerJumped = true;
            rise = false;
            fall = true;
        }
    }

    /// <summary>
    /// Re-enables input 2 seconds after it starts.
    /// </summary>
    IEnumerator InputDelay()
    {
        yield return new WaitForSeconds(2f);
        disableInput = false;
    }

    /// <summary>
    /// Has no effect during a head start. The head start already shows the invisible materials, and
    /// turning invisibility off here would restore the normal look too early.
    /// </summary>
    public void GotInvincible(bool status)
    {
        if (!gotHeadstart)
        {
            SetInvisibleProperties(status);

            if (status)
            {
                gotInvisibility = status;
                invisibilityTimer = 0;
                // After a continue, continueplay keeps the 2-second tempInvisDuration. A normal
                // pickup resets it to invisibilityDuration.
                if (!continueplay)
                {
                    tempInvisDuration = invisibilityDuration;

                }
                continueplay = false;
                invisBoostImage.SetActive(true);
                invisBoostBar.GetComponent<Image>().fillAmount = 1;
                gotInvisibility = true;

            }
            else
            {
                gotInvisibility = status;
                invisibilityTimer = 0;
                invisBoostImage.SetActive(false);
                invisBoostBar.GetComponent<Image>().fillAmount = 1;
                gotInvisibility = false;

            }
        }
    }
    /// <summary>
    /// Doubles coin value until Update ends the boost. Ending it also offers the coin doubler
    /// button again.
    /// </summary>
    public void GotCoinBoost(bool status)
    {
        if (status)
        {
            gotCoinBoost = true;
            multiplyCoin = 2;
            coinBoostTimer = 0;
            x2BoostImage.SetActive(true);
        }
        else
        {
            multiplyCoin = 1;
            gotCoinBoost = false;
            coinBoostTimer = 0;
            x2BoostImage.SetActive(false);
            gameControllerScript.ActivateCoinDoublerButton();
        }
    }
    /// <summary>
    /// Starting it counts a magnet pickup for the mission and resets the timer, so a second pickup
    /// restarts the full duration.
    /// </summary>
    public void GotMagnetBoost(bool status)
    {
        if (status)
        {
            if (magnetMissionActivated)
            {

                missionManager.UpdateAndCheckMissionParameter(magnetMissionId);
            }
            gotMagnet = true;
            magnetTimer = 0;
            magnetBoostImage.SetActive(true);
        }
        else
        {
            gotMagnet = false;
            magnetTimer = 0;
            magnetBoostImage.SetActive(false);
        }
    }
    /// <summary>
    /// Ending the shield, by time or by absorbing a hit, offers the shield button again.
    /// </summary>
    public void GotShieldBoost(bool status)
    {
        if (status)
        {
            shieldTimer = 0;
            gotShield = true;
            shieldBoostImage.gameObject.SetActive(true);

        }
        else
        {
            gameControllerScript.ActivateShieldButton();
            shieldTimer = 0;
            gotShield = false;
            shieldBoostImage.gameObject.SetActive(false);
        }

    }




    /// <summary>
    /// Resumes after a crash. A wall crash moves the player into lane avaiableLaneIndex and 5 units
    /// back; otherwise the crashed obstacle is hidden. When resume is false, the player also gets 2
    /// seconds of invisibility: continueplay makes GotInvincible keep tempInvisDuration at 2
    /// instead of invisibilityDuration.
    /// </summary>
    public void ContinueToPlay(bool resume = false)
    {

        if (GameObject.Find("Firebase"))
        {
            GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Continue to play");
        }
        if (wallCrashed)
        {
            transform.position = new Vector3(positionsArray[avaiableLaneIndex].transform.position.x, transform.position.y, transform.position.z - 5);
            targetPos = positionsArray[avaiableLaneIndex].transform;
            positionSelector = avaiableLaneIndex;
            wallCrashed = false;
        }
        else
        {
            crashedObstacle.SetActive(false);
        }
        continueplay = !resume;
        rigidbody.isKinematic = false;
        isPlaying = true;
        isLanded = true;
        if (!resume)
        {
            tempInvisDuration = 2;
            GotInvincible(true);
        }

    }

    /// <summary>
    /// Starts a head start: input is locked (Update keeps it locked every frame), velocity jumps to
    /// 45 with a cap of 55, and the body switches to the invisible materials. Obstacles are passed
    /// while gotHeadstart is set.
    /// </summary>
    public void UseHeadStart()
    {
        if (GameObject.Find("Firebase"))
        {
            GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendData("Use head start");
        }
        headStartBoostImage.SetActive(true);
        disableInput = true;
        gotHeadstart = true;
        velocityMax = 55;
        velocity = 45;
        SetInvisibleProperties(true);
    }

    /// <summary>
    /// Ends the head start at velocity 29 under a cap of 30, so acceleration then adds 0.01 per
    /// step up to 30. Input and the normal materials are restored.
    /// </summary>
    public void DisableHeadStart(){
        headStartBoostImage.SetActive(false);
         gotHeadstart = false;
        velocityMax = 30;
        velocity = 29;
        playerAnimator.speed = 1;
        disableInput = false;
        SetInvisibleProperties(false);
    }
}
