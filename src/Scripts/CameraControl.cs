/*
 * Runs the main game camera. Each frame it either flies toward the placing camera's pose or pans
 * along x while the screen is dragged. Start picks the colour-grading lookups for the current
 * environment, registers the camera in GameLogic and subscribes SwitchCameras to
 * GameEvents.SwitchCameras. When a placement turn starts, MoveToPlacingCamera records the flight
 * targets and Update steps the pose each frame until it arrives. On arrival it snaps back to its
 * saved pose, activates the placing camera, deactivates itself and fires CameraSwitched. This
 * class and PlacingCameraControl read and write each other's public flags and saved poses through
 * GameLogic.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraControl : MonoBehaviour {

    /// <summary>
    /// Set by PlacingCameraControl.SwitchCameras when this camera is mid-flight. It makes
    /// MoveToGameCamera start from this camera's in-flight pose, and it makes
    /// ForceQuitSwitchingCameras end the flight.
    /// </summary>
    public bool c_IsForceQuit = false;
    public bool c_IsSwitchingCameras = false;
    public int c_MinScrollX, c_MaxScrollX;
    /// <summary>
    /// Pose saved when a flight starts and restored when it ends, so the camera reopens at its own
    /// view. The placing camera also reads it as its destination when it cuts a flight short.
    /// </summary>
    public Vector3 c_OldPosition;
    public Quaternion c_OldRotation;
    public GameObject c_SnowParticleEffects;

    private bool c_IsMoving = false;
    private float c_DestinationX, c_TotalDistanceX;
    /// <summary>
    /// NaN means no drag anchor is set; the first dragged frame records one.
    /// </summary>
    private float c_StartingMouseX, c_StartingXPosition = float.NaN;
    /// <summary>
    /// The Euler angles are kept in c_CurrentRotation and fed back each frame. Reading
    /// transform.rotation.eulerAngles again would return Unity's own normalised angles, which may
    /// differ from the values compared against c_RotateDestination.
    /// </summary>
    private Vector3 c_CurrentRotation, c_MoveDestination, c_RotateDestination, c_TotalMoveDistance, c_TotalRotateDistance;

    // Use this for initialization
    void Start () {
        string[] environmentNames = { "Default", "Jungle", "Winter" };

        // The enum's integer value indexes the array, so 0 selects "Default" and 2 selects
        // "Winter". A value outside 0 to 2 would throw.
        string environmentType = environmentNames[(int)GameLogic.c_EnvironmentType];
        ColorCorrectionLookup[] lutEffects = transform.GetComponents<ColorCorrectionLookup>();
        for (int i = 0; i < lutEffects.Length; i++)
        {
            // This is a substring test on the lookup texture's name. Every lookup whose name lacks
            // the environment name is disabled, and matching ones keep their current enabled
            // state.
            if (!lutEffects[i].basedOnTempTex.Contains(environmentType))
            {
                lutEffects[i].enabled = false;
            }
        }

        if (GameLogic.c_EnvironmentType == GameLogic.EnvironmentType.Winter)
        {
            c_SnowParticleEffects.SetActive(true);
        }
        else
        {
            c_SnowParticleEffects.SetActive(false);
        }

        GameLogic.c_GameCamera = this;
        transform.gameObject.SetActive(true);
        // GameEvents.ResetGame clears this subscription, so it is made again each time the scene
        // starts.
        GameEvents.SwitchCameras += SwitchCameras;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameLogic.c_GameState == GameLogic.GameState.PlacementTurn || GameLogic.c_GameState == GameLogic.GameState.PlacingUnit)
        {
            // The flight only advances during a placement or unit-placing state, and the early
            // return keeps drag input from moving the camera mid-flight.
            if (c_IsSwitchingCameras)
            {
                // The first argument is the whole leg and the second is the part already covered.
                // For example, with a leg of 10 from x 0 to 10 and the camera at x 4, the
                // arguments are 10 and 4. The returned step is added to the current coordinate.
                float newX = transform.position.x + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.x, c_TotalMoveDistance.x - (c_MoveDestination.x - transform.position.x), 0.5f, 3.0f, -0.0025f, 0.0025f);
                float newY = transform.position.y + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.y, c_TotalMoveDistance.y - (c_MoveDestination.y - transform.position.y), 0.5f, 3.0f, -0.0025f, 0.0025f);
                float newZ = transform.position.z + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.z, c_TotalMoveDistance.z - (c_MoveDestination.z - transform.position.z), 0.5f, 3.0f, -0.0025f, 0.0025f);
                transform.position = new Vector3(newX, newY, newZ);

                newX = c_CurrentRotation.x + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.x, c_TotalRotateDistance.x - (c_RotateDestination.x - c_CurrentRotation.x), 0.5f, 3.0f, -0.0025f, 0.0025f);
                newY = c_CurrentRotation.y + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.y, c_TotalRotateDistance.y - (c_RotateDestination.y - c_CurrentRotation.y), 0.5f, 3.0f, -0.0025f, 0.0025f);
                newZ = c_CurrentRotation.z + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.z, c_TotalRotateDistance.z - (c_RotateDestination.z - c_CurrentRotation.z), 0.5f, 3.0f, -0.0025f, 0.0025f);
                transform.rotation = Quaternion.Euler(newX, newY, newZ);
                c_CurrentRotation = new Vector3(newX, newY, newZ);
                // Unity's Vector3 equality tolerates tiny differences. Both position and rotation
                // must match before the hand-off runs.
                if (c_MoveDestination == transform.position && c_RotateDestination == c_CurrentRotation)
                {
                    c_IsMoving = false;
                    c_IsSwitchingCameras = false;
                    c_MoveDestination = Vector3.zero;
                    c_TotalMoveDistance = Vector3.zero;
                    c_CurrentRotation = Vector3.zero;
                    c_RotateDestination = Vector3.zero;
                    c_TotalRotateDistance = Vector3.zero;

                    // The pose is reset after all the fields are cleared, so the next activation
                    // starts from the view saved in MoveToPlacingCamera, not from the placing
                    // camera's pose.
                    transform.position = c_OldPosition;
                    transform.rotation = c_OldRotation;
                    GameLogic.c_PlacingCamera.gameObject.SetActive(true);
                    this.gameObject.SetActive(false);
                    GameEvents.TriggerCameraSwitched();
                }
                return;
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Clicking a target returns from the whole Update, so DragCamera does not run that
            // frame.
            if (GameLogic.c_IsClickingTarget)
            {
                return;
            }
            GameLogic.c_IsDraggingScreen = true;
        }

        if (GameLogic.c_IsDraggingScreen)
        {
            Vector3 mousePos = Input.mousePosition;
            Vector3 newCamPos = transform.position;
            float xPos = newCamPos.x;

            if (float.IsNaN(c_StartingXPosition))
            {
                c_StartingXPosition = xPos;
                // The offset maps the press point to screen centre. For example, a 1000-pixel
                // screen pressed at x 700 gives an offset of -200. Moving the mouse to 600 then
                // reads as 400, left of centre, so the destination moves left with the mouse.
                c_StartingMouseX = (Screen.width / 2.0f) - mousePos.x;
            }
            newCamPos.x = c_StartingXPosition;

            mousePos.x += c_StartingMouseX;
            // ScreenToWorldPoint takes z as the distance in front of the camera, here taken as the
            // camera's distance from z 0.
            mousePos.z = -transform.position.z;
            // The camera is moved to its anchor x only for the conversion and then put back. This
            // keeps the mapping fixed for the whole drag while the eased motion continues from the
            // real position.
            transform.position = newCamPos;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            newCamPos.x = xPos;
            transform.position = newCamPos;
            // Destinations are clamped to world x between -4 and 4.
            if (mousePos.x < -4 || mousePos.x > 4)
            {
                mousePos.x = (mousePos.x > 4) ? 4 : -4;
            }
            c_DestinationX = mousePos.x;
            // The total distance is recomputed every dragged frame, so the easing restarts from
            // the current position toward the latest mouse target.
            c_TotalDistanceX = mousePos.x - transform.position.x;
            c_IsMoving = true;
        }
        else
        {
            // Clearing the anchor makes the next drag re-anchor at the camera's position at that
            // time.
            c_StartingXPosition = float.NaN;
        }
        DragCamera();
    }

    /// <summary>
    /// Does nothing unless c_IsForceQuit is set. It ends a flight at once, with the same reset,
    /// pose restore and hand-off as a normal arrival.
    /// </summary>
    public void ForceQuitSwitchingCameras()
    {
        if (c_IsForceQuit)
        {
            c_IsForceQuit = false;
            c_IsMoving = false;
            c_IsSwitchingCameras = false;
            c_MoveDestination = Vector3.zero;
            c_TotalMoveDistance = Vector3.zero;
            c_CurrentRotation = Vector3.zero;
            c_RotateDestination = Vector3.zero;
            c_TotalRotateDistance = Vector3.zero;

            transform.position = c_OldPosition;
            transform.rotation = c_OldRotation;
            GameLogic.c_PlacingCamera.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
            GameEvents.TriggerCameraSwitched();
        }
    }

    void DragCamera()
    {
        if (c_IsMoving)
        {
            float x = this.transform.position.x + GameLogic.SmoothStepForDistance(c_TotalDistanceX, c_TotalDistanceX - (c_DestinationX - transform.position.x), 0.8f, 3.0f, -0.0025f, 0.0025f);
            this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);
            // This is an exact float comparison, so movement stops only when the step lands
            // exactly on c_DestinationX.
            if (this.transform.position.x == c_DestinationX)
            {
                c_IsMoving = false;
            }
        }
    }

    /// <summary>
    /// Moves the camera over to the placing camera's perspective.
    /// </summary>
    void MoveToPlacingCamera()
    {
        // In a normal switch, the placing camera is active only while its pose is read and ends
        // inactive at the end of this method. In a force-quit it is left active for
        // ForceQuitSwitchingCameras to handle.
        if (!(GameLogic.c_PlacingCamera.c_IsForceQuit))
        {
            GameLogic.c_PlacingCamera.gameObject.SetActive(true);
        }
        c_OldPosition = transform.position;
        c_OldRotation = transform.rotation;
        c_IsSwitchingCameras = true;
        c_IsMoving = true;
        if (GameLogic.c_PlacingCamera.c_IsForceQuit)
        {
            // Force-quit case: the placing camera is mid-flight toward this camera. This camera
            // starts from the placing camera's current pose and flies back to the pose that camera
            // started from.
            c_MoveDestination = GameLogic.c_PlacingCamera.c_OldPosition;
            c_TotalMoveDistance = new Vector3(c_MoveDestination.x - GameLogic.c_PlacingCamera.transform.position.x, c_MoveDestination.y - GameLogic.c_PlacingCamera.transform.position.y, c_MoveDestination.z - GameLogic.c_PlacingCamera.transform.position.z);

            c_CurrentRotation = GameLogic.c_PlacingCamera.transform.rotation.eulerAngles;
            c_RotateDestination = GameLogic.c_PlacingCamera.c_OldRotation.eulerAngles;
            // The distances are measured before the destination is replaced by
            // GameLogic.CalculateShortestRotation, so the step uses the raw difference as its
            // total.
            c_TotalRotateDistance = new Vector3(c_RotateDestination.x - c_CurrentRotation.x, c_RotateDestination.y - c_CurrentRotation.y, c_RotateDestination.z - c_CurrentRotation.z);
            c_RotateDestination = GameLogic.CalculateShortestRotation(c_TotalRotateDistance, c_RotateDestination);

            // Jumping to the in-flight pose makes the view continue from where the interrupted
            // flight was.
            transform.position = GameLogic.c_PlacingCamera.transform.position;
            transform.rotation = GameLogic.c_PlacingCamera.transform.rotation;
        }
        else
        {   
            c_MoveDestination = GameLogic.c_PlacingCamera.transform.position;
            c_TotalMoveDistance = new Vector3(c_MoveDestination.x - transform.position.x, c_MoveDestination.y - transform.position.y, c_MoveDestination.z - transform.position.z);

            c_CurrentRotation = transform.rotation.eulerAngles;
            c_RotateDestination = GameLogic.c_PlacingCamera.transform.rotation.eulerAngles;
            c_TotalRotateDistance = new Vector3(c_RotateDestination.x - transform.rotation.eulerAngles.x, c_RotateDestination.y - transform.rotation.eulerAngles.y, c_RotateDestination.z - transform.rotation.eulerAngles.z);
            c_RotateDestination = GameLogic.CalculateShortestRotation(c_TotalRotateDistance, c_RotateDestination);
        }

        if (!(GameLogic.c_PlacingCamera.c_IsForceQuit))
        {
            GameLogic.c_PlacingCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the move to the placing camera when a placement turn begins.
    /// </summary>
    void SwitchCameras()
    {
        if (GameLogic.c_GameState == GameLogic.GameState.PlacementTurn)
        {
            // If the placing camera is still flying, it is flagged and this inactive camera is
            // re-enabled. The event still reaches it because delegate subscriptions stay in place
            // while a GameObject is inactive.
            if (GameLogic.c_PlacingCamera.c_IsSwitchingCameras)
            {
                GameLogic.c_PlacingCamera.c_IsForceQuit = true;
                
                this.transform.gameObject.SetActive(true);
            }
            // The order matters here. MoveToPlacingCamera must copy the placing camera's in-flight
            // pose before ForceQuitSwitchingCameras snaps it back, and the latter does nothing
            // when no flag was set.
            MoveToPlacingCamera();
            GameLogic.c_PlacingCamera.ForceQuitSwitchingCameras();
        }
    }
}
