using UnityEngine;

/// <summary>
/// Turns the player around Y by horizontal drag and tilts the camera pivot by vertical drag, only
/// while a touch has been validated.
/// </summary>
public class CamMoveTouch : MonoBehaviour
{

    //
    // VARIABLES
    //
    public GameObject playerGO;


    private bool validTouch;
    private Vector2 fp;   //First touch position
    private Vector2 lp;   //Last touch position
    private float rotation;     //Camera movement in X axis
    private float lastRot;    //Stores touch direction
    private float multiplier;    //Rotation multiplier
    private float camStartY;  //Camera start vertical position
    private float camMovementRatio; //Camera movement ratio for touch vertical movement
    private Vector2 camFP;
    private Vector2 camLP;

    public float ySpeed = 0.05f;

    public float minCamRot;
    public float maxCamRot;

    private Transform pivot;

    private float camStartRotX;

    void Start()
    {
        validTouch = false;
        pivot = transform.parent;
        ySpeed = 0.05f;
        multiplier = 10.0f;
        minCamRot = 0.0f;
        maxCamRot = 45.0f;
        camStartY = transform.position.y;
        camMovementRatio = 10.0f;
        camStartRotX = pivot.localEulerAngles.x;
    }
    void Update()
    {
        if (validTouch)
        {
            //
            // LOOK LEFT / RIGHT
            //
            rotation = FingerInput() / multiplier; //How much camera will rotate? 

            //This function will process the look up and down movement
            TouchOrient();

        }

    }

    void FixedUpdate()
    {
        Vector3 euler = playerGO.transform.localEulerAngles;
        // The rotation is applied every physics step, and without a touch it eases toward zero, so
        // a turn glides to a stop instead of halting.
        playerGO.transform.localEulerAngles = new Vector3(euler.x, euler.y - rotation, euler.z);

        if (!validTouch)
        {
            rotation = Mathf.Lerp(rotation, 0, Time.deltaTime * 5.0f);
        }
    }
    //
    // FingerInput 
    //
    // Returns the horizontal finger movement since the previous touch position
    //
    // Inputs: Touch and the previous one
    // Returns: Horizontal movement (0 when the finger does not move)
    //
    //
    float FingerInput()
    {
        foreach (Touch touch in Input.touches)
        {
            //First touch should be processed and getting the position
            if (touch.phase == TouchPhase.Began)
            {
                //Initialise finger position at first touch

                //Ex.: Start = 1028, 400
                fp = new Vector2(touch.position.x, touch.position.y);
                lp = new Vector2(touch.position.x, touch.position.y);
            }
            //Getting the movement after a touch, by holding the finger still or moving
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // fp takes the new position and lp still holds the previous one, so lastRot is the
                // drag since the last frame, e.g. 1128 − 1028 = 100, which turns 10 degrees at a
                // multiplier of 10.
                fp = new Vector2(touch.position.x, touch.position.y);//Last touch position

                //Detecting which direction you are dragging
                //If last touch is smaller than the first one, it's positive, otherwise it's negative
                //Ex.: Move 100 units
                //FP = 1128, 400
                //LP = 1028, 400
                if (fp.x != lp.x)
                    lastRot = fp.x - lp.x;

                lp = new Vector2(touch.position.x, touch.position.y); //This touch is now the old touch

                if (fp.x != lp.x)
                {
                    return lastRot;
                }



            }

        }

        // With no new movement the last delta is returned again, so the player keeps turning at
        // the last rate while the finger stays still.
        return lastRot;
    }

    //
    // TouchCameraOrientation
    //
    // This function gets the vertical finger movement and tilts the camera pivot,
    // giving it the movement of looking up and down.
    //
    void TouchOrient()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                //Store camera start height
                camStartY = transform.position.y;

                //First Finger position
                camFP = new Vector2(touch.position.x, touch.position.y);
                camLP = new Vector2(touch.position.x, touch.position.y);
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                camFP = new Vector2(touch.position.x, touch.position.y);//Last touch position

                // Vertical drag is divided by 10, so a 50 pixel move tilts the pivot by 5 degrees.
                float posY = (camFP.y - camLP.y) / camMovementRatio;
                camLP = new Vector2(touch.position.x, touch.position.y);


                OrientCam(posY);

            }
        }
    }

    // 
    // OrientCam
    //
    // Applies the vertical movement to the pivot's X rotation, clamped between
    // the start rotation and the maximum camera rotation.
    //
    // Input: new Position
    //
    void OrientCam(float posY)
    {

        float newPosY = pivot.localEulerAngles.x - posY;

        //movement control
        if (newPosY < (camStartRotX - minCamRot))
        {
            newPosY = camStartRotX;
        }
        else if (newPosY > (camStartRotX + maxCamRot))
        {
            newPosY = camStartRotX + maxCamRot;
        }


        pivot.localEulerAngles = new Vector3(newPosY, pivot.localEulerAngles.y, pivot.localEulerAngles.z);

    }

    //
    // ValidateTouch
    //
    // Activates the script functionality until the touch ends
    //
    // Input: nothing
    // Output: enable or disable
    //
    public void ValidateTouch()
    {
        validTouch = true;
    }

    public void EndValidTouch()
    {
        validTouch = false;
    }

}
