/*
 * Lets the player draw a route with one finger, then walks the object along that route and snaps
 * it to the nearest of three lanes. StartDrawing spawns a trail object and turns drawing on.
 * Update then feeds each frame's touches to Draw, which converts screen points to world points and
 * stores them in pathList. Drawing stops when the touch ends or drawTime runs out, and EndDrawing
 * then ends the camera's top-down hold and starts path processing. FixedUpdate moves the object to
 * each stored point in turn. After the last point it picks the closest lane marker from
 * playerScript.positionsArray, writes that lane index into playerScript, clears the path and
 * destroys the trail.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PathDrawSystem : MonoBehaviour
{

    public bool isPlayerDrawing;
    public bool isPlayerCrashed;
    public bool startProcessingPath;
    /// <summary>
    /// Maximum length of a drawing session in seconds, measured by timer in Update.
    /// </summary>
    public float drawTime;

    private PlayerController playerScript;
    private float timer;
    /// <summary>
    /// Screen.height / 50 is integer division before conversion to float. Example: 1920 gives 38,
    /// so the per-point threshold below is 3.8 pixels.
    /// </summary>
    private float drawDragDistance;
    private Vector2 prevPos = Vector2.zero;

    private Vector3 currentPos = Vector3.zero;
    private GameObject trailRenderer;
    public GameObject trailRendererPrefab;
    public GameObject trailRendererPosition;
    /// <summary>
    /// Holds the y of the last accepted touch; a new point is added only when the finger has moved
    /// up past it by the threshold.
    /// </summary>
    private Vector2 oldLine = Vector2.zero;
    private Vector3 linePos = Vector3.zero;

    public bool drawStarted;
    public bool drawFlag;
    /// <summary>
    /// Drawn world points in order; pathIndex is the next point FixedUpdate walks toward.
    /// </summary>
    List<Vector3> pathList = new List<Vector3>();
    int pathIndex = 0;
    private Vector3 pathToGo;
    private Vector3 targetPath;
    public CameraSmoothFollow cameraScript;

    void Start()
    {

        playerScript = GetComponent<PlayerController>();

        drawDragDistance = Screen.height / 50;

        isPlayerDrawing = false;
        isPlayerCrashed = false;
        startProcessingPath = false;
    }

    void Update()
    {
        if (isPlayerDrawing)
        {
            timer += Time.deltaTime;
            Draw();
            // Timeout path: drawing ends even while the finger is still down.
            if (timer > drawTime)
            {
                EndDrawing();
            }
        }
    }

    void FixedUpdate()
    {
        if (startProcessingPath)
        {
            if (pathIndex != pathList.Count)
            {
                // The body is put to sleep so physics does not fight the direct position writes
                // while the path is walked.
                GetComponent<Rigidbody>().Sleep();
                if (pathIndex < pathList.Count)
                {
                    // The object keeps its own height and moves at most 0.5 units per physics step
                    // toward the point's x and z.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(pathList[pathIndex].x, transform.position.y, pathList[pathIndex].z), 0.5f);
                    // A point counts as reached within 0.01 units, and then the next one becomes
                    // the target.
                    if (Vector3.Distance(transform.position, new Vector3(pathList[pathIndex].x, transform.position.y, pathList[pathIndex].z)) < 0.01f)
                    {
                        pathIndex++;
                    }
                }




            }


            // An empty path also meets this at once (0 == 0), so a stroke with no points snaps
            // straight to the nearest lane.
            if (pathIndex == pathList.Count)
            {
                float leftLaneDistance = Vector3.Distance(transform.position, playerScript.positionsArray[0].transform.position);
                float middleLaneDistance = Vector3.Distance(transform.position, playerScript.positionsArray[1].transform.position);
                float rightLaneDistance = Vector3.Distance(transform.position, playerScript.positionsArray[2].transform.position);


                // Ties resolve left before middle before right because of the order of the checks.
                float minimum = Mathf.Min(leftLaneDistance, middleLaneDistance, rightLaneDistance);
                if (minimum == leftLaneDistance)
                {
                    Vector3 targetVector = new Vector3(playerScript.positionsArray[0].transform.position.x, transform.position.y, transform.position.z);
                    // Lerp with t = 1 returns the target, so only x jumps to the lane's x; y and z
                    // stay as they are.
                    transform.position = Vector3.Lerp(transform.position, targetVector, 1f);

                    playerScript.positionSelector = 0;
                    playerScript.targetPos = transform;
                }
                else if (minimum == middleLaneDistance)
                {
                    Vector3 targetVector = new Vector3(playerScript.positionsArray[1].transform.position.x, transform.position.y, transform.position.z);
                    transform.position = Vector3.Lerp(transform.position, targetVector, 1f);

                    playerScript.positionSelector = 1;
                    playerScript.targetPos = transform;
                }
                else if (minimum == rightLaneDistance)
                {
                    Vector3 targetVector = new Vector3(playerScript.positionsArray[2].transform.position.x, transform.position.y, transform.position.z);
                    transform.position = Vector3.Lerp(transform.position, targetVector, 1f);

                    playerScript.positionSelector = 2;
                    playerScript.targetPos = transform;
                }

                // The path is reset for the next stroke, and turning off startProcessingPath stops
                // FixedUpdate from running this block again.
                pathList = new List<Vector3>();
                pathIndex = 0;

                startProcessingPath = false;
                Destroy(trailRenderer);
            }
        }
    }

    void Draw()
    {
        foreach (Touch t in Input.touches)
        {

            // Touches are handled only when exactly one finger is down; multi-touch frames add
            // nothing and cannot end the stroke.
            if (Input.touchCount == 1)
            {
                if (t.phase == TouchPhase.Began && Input.touchCount == 1)
                {
                    drawStarted = true;
                    Vector3 oldLinePosition = linePos;
                    linePos = new Vector3(t.position.x, t.position.y);
                    // The z argument of ScreenToWorldPoint is the distance from the camera.
                    // Passing the camera's height places the point on the y = 0 plane when the
                    // camera looks straight down.
                    linePos = Camera.main.ScreenToWorldPoint(new Vector3(linePos.x, linePos.y, Camera.main.transform.position.y));
                    trailRenderer.transform.position = linePos;
                    trailRenderer.transform.position = new Vector3(trailRenderer.transform.position.x, trailRendererPosition.transform.localPosition.y, trailRenderer.transform.position.z);

                    // A stroke must begin within 2 units of the object. Otherwise drawFlag is set,
                    // and the move branch below then ignores the rest of the stroke.
                    if (Vector3.Distance(transform.position, linePos) < 2)
                    {
                        pathList.Add(linePos);

                        oldLine = oldLinePosition;
                    }
                    else
                    {
                        drawFlag = true;
                    }

                }
                else if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
                {

                    // Points are added only while the finger moves upward on screen by more than
                    // the threshold, so sideways or downward movement adds nothing.
                    if (Input.touchCount == 1 && !drawFlag && t.position.y - oldLine.y > (drawDragDistance / 10))
                    {
                        {
                            linePos = new Vector3(t.position.x, t.position.y);
                            Vector3 tLocationForOldLine = linePos;
                            linePos = Camera.main.ScreenToWorldPoint(new Vector3(linePos.x, linePos.y, Camera.main.transform.position.y));
                            // Each stored point takes the object's own height, so the walk in
                            // FixedUpdate stays level.
                            linePos.y = transform.position.y;
                            pathList.Add(linePos);
                            trailRenderer.transform.position = linePos;
                            trailRenderer.transform.position = new Vector3(trailRenderer.transform.position.x, trailRendererPosition.transform.localPosition.y, trailRenderer.transform.position.z);


                            // The screen position, not the world point, is saved here because the
                            // check above compares pixel y values.
                            oldLine = tLocationForOldLine;
                        }
                    }
                }

                if (t.phase == TouchPhase.Ended && drawStarted == true && Input.touchCount == 1)
                {
                    EndDrawing();
                }

            }
        }
    }

    /// <summary>
    /// Resets the session state. A valid stroke clears drawStarted, and a rejected stroke only
    /// clears drawFlag. Either way path processing starts on whatever pathList holds.
    /// </summary>
    void EndDrawing()
    {
        isPlayerDrawing = false;
        timer = 0;
        oldLine = Vector2.zero;
        linePos = Vector3.zero;
        pathIndex = 0;

        if (!drawFlag)
        {
            cameraScript.topDownEarlyEnd();
            drawStarted = false;
        }
        else
        {
            drawFlag = false;
        }


        cameraScript.topDownEarlyEnd();

        startProcessingPath = true;
    }


    /// <summary>
    /// Each call creates a new trail object; FixedUpdate destroys it when path processing finishes.
    /// </summary>
    public void StartDrawing()
    {
        isPlayerDrawing = true;
        trailRenderer = Instantiate(trailRendererPrefab, trailRendererPosition.transform.localPosition, transform.rotation);
        trailRenderer.transform.position = linePos;
    }

}
