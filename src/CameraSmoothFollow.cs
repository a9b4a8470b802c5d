/*
 * Moves the camera every LateUpdate in one of several modes, chosen by public flags that other
 * scripts set through this class's methods. In the chase mode the camera sits behind and above the
 * target and tilts toward a fixed pitch. In the crash mode it slides forward on its Rigidbody
 * while slowing down, then stops and starts the end-game call. In the top-down mode it lerps to
 * topDownPos, waits, and lerps back to the pose saved in ChangeToTopDown. An intro phase, gated by
 * inception, turns the camera to a fixed pitch and then hands control back to play. Start must run
 * first because it caches the Rigidbody and the target's starting height.
 */
using UnityEngine;


public class CameraSmoothFollow : MonoBehaviour
{
    public PathDrawSystem drawingSystem;
	
	// The target we are following
	public Transform target;
	
	// The distance in the x-z plane to the target
	private float distance = 3.0f;

	// the height we want the camera to be above the target
	private float height = 5.0f;

    /// <summary>
    /// Target's y at Start; it is only combined with height into a local that nothing else reads.
    /// </summary>
    private float startY;
	private float heightDamping = 8.0f;
    private float currentHeightNormal;


    private float rotationDamping = 3.0f;
    private bool accTimeScale;
    private bool changeToFly;
    private bool changeFromFly;
    public bool gameOver;
    public bool topDown;
    public bool inception;
    private bool isCrashed;
	#region Public Variables
	public bool isPlaying = true;
	public bool usedHeadStart;
	#endregion
	#region Private Variables


    /// <summary>
    /// Replaced in Crash so that the deceleration always takes about 15 frames, whatever the
    /// starting speed.
    /// </summary>
    private float crashSlowRate = 0.05f;
    /// <summary>
    /// Added to the lerp counter once per frame rather than scaled by time, so each top-down leg
    /// lasts 100 frames at any frame rate.
    /// </summary>
    private float topDownLerpSpeed = 0.01f;

	private float crashVelocity;
    /// <summary>
    /// Seconds the camera holds the top-down view; topDownEarlyEnd jumps the hold counter straight
    /// to this value.
    /// </summary>
    private float timeTopDown = 5f;
    private Rigidbody cameraRigidbody;
    public GameControllerScript gameControlScript;
    private Vector3 startPos;
    private Vector3 startRot;
    private Vector3 endPos;
    private Vector3 endRot;
    /// <summary>
    /// Grows by cameraLerpSpeed * 2.5 per frame and doubles as the lerp factor for the intro
    /// rotation.
    /// </summary>
    private float inceptionTimer;
    public float cameraLerpSpeed;


    /// <summary>
    /// Pose saved by ChangeToTopDown and used as the destination of the return lerp.
    /// </summary>
    private Vector3 preTopDownPos;
    private Vector3 preTopDownRot;
    public Transform topDownPos;
    private bool timerUp;
    /// <summary>
    /// These three counters step through the top-down phases in order (approach, hold, return), and
    /// all three are zeroed together when the return finishes.
    /// </summary>
    private float topDownLerpCounter;
    private float timeTopDownCounter;
    private float topDownReverseLerpCounter;

    public PlayerController playerScript;

    public Transform flyPos;



    #endregion
    #region Messages

    [AddComponentMenu("Camera-Control/Smooth Follow")]

    void Awake()
	{

	}
    void Start()
    {
        // Start must run before the first LateUpdate because this height and the Rigidbody are
        // read there.
        startY = target.position.y;

        cameraRigidbody = GetComponent<Rigidbody>();
        startPos = transform.position;
        startRot = transform.eulerAngles;
        endRot = new Vector3(30, 0, 0);
    }



    /*

	It is generally a good idea to perform all camera calculations and movement in LateUpdate, 
	after all character Update functions have been called. 
	This will ensure the camera tracks the target position exactly, otherwise there might be 
	a situation where the character is already rendered in a new position while the camera has
	the maximum delay on smoothing coming to effect.
	*/
    void LateUpdate()
    {
        if (inception)
        {
            // LerpAngle with t = 1 returns its end value, so this sets the target's yaw to 0 on
            // every intro frame.
            target.transform.eulerAngles = new Vector3(0, Mathf.LerpAngle(transform.eulerAngles.y,0, 1f), 0f);
            endPos = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
            
            // Pitch uses half the timer as its factor, so it reaches 30 degrees more slowly than
            // yaw and roll reach 0.
            transform.localEulerAngles = new Vector3(Mathf.LerpAngle(transform.localEulerAngles.x, 30, (inceptionTimer / 2f))
                , Mathf.LerpAngle(transform.localEulerAngles.y, 0, inceptionTimer)
                , Mathf.LerpAngle(transform.localEulerAngles.z, 0, inceptionTimer));

            // Example: with cameraLerpSpeed at 0.02 the timer rises by 0.05 per frame and reaches
            // 1 after 20 frames.
            inceptionTimer += (cameraLerpSpeed*2.5f);

            // The intro ends only when the player's tutorialIsActive equals 1; until then the
            // timer keeps rising and the rotation stays at its end values.
            if (inceptionTimer >= 1 && playerScript.tutorialIsActive==1)
            {
                
                endInception();

            }
        }

        // gameOver and topDown both block this branch, so a finished crash or a top-down excursion
        // stops the chase placement.
        if (!gameOver && !topDown)
        {
            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;

            var wantedHeight = startY + height;


            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Convert the angle into a rotation

            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
            
            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target

            if (isPlaying)
            {
                // The camera is first placed distance units behind the target along its own yaw,
                // and then x and y are overwritten. Only z keeps the offset. Example: at yaw 0
                // with the target at (2,1,10), step one gives (2,1,7) and the final position is
                // (2,6,7).
                transform.position = target.position;
                transform.position -= currentRotation * Vector3.forward * distance;

                // Set the height of the camera
                transform.position = new Vector3(target.transform.position.x, target.transform.position.y + height, transform.position.z);

                // While the player is rising the pitch eases to 25 degrees instead of 30. The
                // Euler vector moves at most 8 degrees per second per axis.
                if (target.GetComponent<PlayerController>().rise)
                {
                    transform.eulerAngles = Vector3.MoveTowards(transform.eulerAngles, new Vector3(25, 0, 0), Time.deltaTime * 8);
                }
                else
                {
                    transform.eulerAngles = Vector3.MoveTowards(transform.eulerAngles, new Vector3(30, 0, 0), Time.deltaTime * 8);
                }
            }
            else
            {
                if (usedHeadStart)
                {
                    // During a head start the camera is carried by a constant forward Rigidbody
                    // velocity instead of being placed each frame.
                    cameraRigidbody.velocity = new Vector3(0, 0, 80f);
                }
                else if (isCrashed)
                {
                    // Example: Crash(30) sets the rate to 2, so the velocity steps 30, 28, … and
                    // reaches 0 after 15 frames.
                    if (crashVelocity > 0)
                    {
                        cameraRigidbody.velocity = new Vector3(0, 0, crashVelocity);
                        crashVelocity -= crashSlowRate;
                    }
                    else
                    {
                        // When it stops, the body is made kinematic and gameOver is set so this
                        // branch is not entered again. The end-game call then runs and the
                        // target's first child is hidden; ContinueToPlay undoes each of these.
                        GetComponent<Rigidbody>().isKinematic = true;
                        gameOver = true;
                        crashVelocity = 0;
                        
                        gameControlScript.PreEndGame();
                        target.GetChild(0).gameObject.SetActive(false);
                    }
                }
            }

        }

        else if (topDown)
        {
            // The camera approaches while the counter is below 1, holds for timeTopDown seconds,
            // returns, and then clears the flag.
            if (topDownLerpCounter < 1)
            {
                topDownLerpCounter += topDownLerpSpeed;

                // The lerp starts from the current position and t keeps growing, so the movement
                // eases out. The snap below sets the exact pose once t reaches 1.
                transform.position = Vector3.Lerp(transform.position, topDownPos.position, topDownLerpCounter);

                transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, topDownPos.eulerAngles, topDownLerpCounter);

                if (topDownLerpCounter >= 1)
                {
                    transform.position = topDownPos.position;
                    transform.eulerAngles = topDownPos.eulerAngles;
                }

            }
            else if (timeTopDownCounter < timeTopDown)
            {
                // The hold counts real frame time, unlike the frame-counted lerps.
                timeTopDownCounter += Time.deltaTime;
            }
            else if (topDownReverseLerpCounter < 1)
            {
                // The return mirrors the approach toward the saved pose, with a frame-based step
                // of the same size.
                topDownReverseLerpCounter += topDownLerpSpeed;

                transform.position = Vector3.Lerp(transform.position, preTopDownPos, topDownReverseLerpCounter);
                transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, preTopDownRot, topDownReverseLerpCounter);

                if (topDownReverseLerpCounter >= 1)
                {
                    // All counters are reset so the next ChangeToTopDown starts a fresh approach,
                    // and time scale is restored to normal speed.
                    topDownReverseLerpCounter = 0;
                    topDownLerpCounter = 0;
                    timeTopDownCounter = 0;
                    Time.timeScale = 1f;
                    topDown = false;
                }
            }
        }

    }

    /// <summary>
    /// Switches LateUpdate to the crash branch and stops chase placement; the given velocity is the
    /// starting forward speed.
    /// </summary>
    public void Crash(float velocity)
    {
        isPlaying = false;
        isCrashed = true;
        crashVelocity = velocity;
        crashSlowRate = crashVelocity / 15;

    }

    /// <summary>
    /// Reverses the crash stop: it shows the target's first child again, restarts the run
    /// animation, and clears the crash and game-over flags.
    /// </summary>
    public void ContinueToPlay()
    {
        target.GetChild(0).gameObject.SetActive(true);
        playerScript.playerAnimator.SetTrigger("run");
        isPlaying = true;
        isCrashed = false;
        gameOver = false;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// The current pose must be captured before setting the flag, because the return leg lerps back
    /// to it.
    /// </summary>
    public void ChangeToTopDown()
    {
        preTopDownPos = transform.position;
        preTopDownRot = transform.eulerAngles;


        

        topDown = true;
    }


    /// <summary>
    /// Skips only the hold phase. If it is called during the approach, the return follows as soon
    /// as the approach ends. If it is called outside an excursion, the counter stays at the limit
    /// until the next return resets it.
    /// </summary>
    public void topDownEarlyEnd()
    {
        timeTopDownCounter = timeTopDown;
    }

    /// <summary>
    /// Called every intro frame once the timer and tutorial condition are met; it clears inception
    /// and restores play mode.
    /// </summary>
    public void endInception()
    {
        Debug.Log("endInception");
        inception = false;
        playerScript.EndInception();
        isPlaying = true;
        gameControlScript.EnableIngamePanel();
    }
    /// <summary>
    /// Sets a flag and a height value that LateUpdate does not read.
    /// </summary>
    public void ChangeToFly()
    {
        changeToFly = true;
        currentHeightNormal = 25;
    }

    public void ChangeFromFly()
    {
        changeFromFly = true;
        currentHeightNormal = 15;
    }
    #endregion
}
