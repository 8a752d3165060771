/*
 * Runs the placing camera, the counterpart of CameraControl. Start chooses the environment's
 * colour lookups, registers this camera in GameLogic, hides it and subscribes to
 * GameEvents.SwitchCameras. When a selection turn begins, MoveToGameCamera sets the targets, and
 * Update eases position and rotation toward the game camera's pose each frame. On arrival it
 * restores its saved pose, reactivates the game camera, deactivates itself and fires
 * CameraSwitched. The two cameras read each other's public force-quit flag, switching flag and
 * saved pose to reverse a flight that is cut short.
 */
using UnityEngine;

public class PlacingCameraControl : MonoBehaviour {

    /// <summary>
    /// Set by CameraControl.SwitchCameras when this camera is mid-flight, then read by
    /// MoveToPlacingCamera and cleared by ForceQuitSwitchingCameras.
    /// </summary>
    public bool c_IsForceQuit = false;
    public bool c_IsSwitchingCameras = false;
    public Vector3 c_OldPosition;
    public Quaternion c_OldRotation;

    private Vector3 c_CurrentRotation, c_MoveDestination, c_RotateDestination, c_TotalMoveDistance, c_TotalRotateDistance;

    // Use this for initialization
    void Start () {
        string[] environmentNames = { "Default", "Jungle", "Winter" };

        // The environment enum's integer picks the name: 0 gives "Default", 1 "Jungle" and 2
        // "Winter". Lookups whose texture name lacks it are disabled.
        string environmentType = environmentNames[(int)GameLogic.c_EnvironmentType];
        UnityStandardAssets.ImageEffects.ColorCorrectionLookup[] lutEffects = transform.GetComponents<UnityStandardAssets.ImageEffects.ColorCorrectionLookup>();
        for (int i = 0; i < lutEffects.Length; i++)
        {
            if (!lutEffects[i].basedOnTempTex.Contains(environmentType))
            {
                lutEffects[i].enabled = false;
            }
        }

        GameLogic.c_PlacingCamera = this;
        // The placing camera starts hidden. It stays reachable through GameLogic.c_PlacingCamera,
        // and its event handler still runs while it is inactive.
        this.transform.gameObject.SetActive(false);
        GameEvents.SwitchCameras += SwitchCameras;
    }
	
	// Update is called once per frame
	void Update () {
        if (c_IsSwitchingCameras)
        {
            // Each axis moves by the step GameLogic.SmoothStepForDistance returns for the whole
            // leg and the part already covered. For example, with a leg of 6 from z -3 to 3 and z
            // at 0, the arguments are 6 and 3.
            float newX = transform.position.x + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.x, c_TotalMoveDistance.x - (c_MoveDestination.x - transform.position.x), 0.5f, 3.0f, -0.0025f, 0.0025f);
            float newY = transform.position.y + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.y, c_TotalMoveDistance.y - (c_MoveDestination.y - transform.position.y), 0.5f, 3.0f, -0.0025f, 0.0025f);
            float newZ = transform.position.z + GameLogic.SmoothStepForDistance(c_TotalMoveDistance.z, c_TotalMoveDistance.z - (c_MoveDestination.z - transform.position.z), 0.5f, 3.0f, -0.0025f, 0.0025f);
            transform.position = new Vector3(newX, newY, newZ);

            newX = c_CurrentRotation.x + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.x, c_TotalRotateDistance.x - (c_RotateDestination.x - c_CurrentRotation.x), 0.5f, 3.0f, -0.0025f, 0.0025f);
            newY = c_CurrentRotation.y + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.y, c_TotalRotateDistance.y - (c_RotateDestination.y - c_CurrentRotation.y), 0.5f, 3.0f, -0.0025f, 0.0025f);
            newZ = c_CurrentRotation.z + GameLogic.SmoothStepForDistance(c_TotalRotateDistance.z, c_TotalRotateDistance.z - (c_RotateDestination.z - c_CurrentRotation.z), 0.5f, 3.0f, -0.0025f, 0.0025f);
            transform.rotation = Quaternion.Euler(newX, newY, newZ);
            // The angles are carried in c_CurrentRotation, not read back from the transform, so
            // the values Unity normalises never feed the next step.
            c_CurrentRotation = new Vector3(newX, newY, newZ);
            // Arrival is decided by position alone, using Unity's tolerant Vector3 equality.
            if (c_MoveDestination == transform.position)
            {
                c_IsSwitchingCameras = false;
                c_MoveDestination = Vector3.zero;
                c_TotalMoveDistance = Vector3.zero;
                c_CurrentRotation = Vector3.zero;
                c_RotateDestination = Vector3.zero;
                c_TotalRotateDistance = Vector3.zero;

                // Restores the pose saved in MoveToGameCamera so the next placement turn opens
                // from this camera's own view.
                transform.position = c_OldPosition;
                transform.rotation = c_OldRotation;
                GameLogic.c_GameCamera.gameObject.SetActive(true);
                this.gameObject.SetActive(false);
                GameEvents.TriggerCameraSwitched();
            }   
        }
    }

    /// <summary>
    /// Acts only when c_IsForceQuit is set. It resets all flight fields, restores the saved pose
    /// and ends with this object inactive before firing CameraSwitched.
    /// </summary>
    public void ForceQuitSwitchingCameras()
    {
        if (c_IsForceQuit)
        {
            c_IsForceQuit = false;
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

    /// <summary>
    /// Moves the camera over to the game camera's perspective.
    /// </summary>
    void MoveToGameCamera()
    {
        // In a normal switch the game camera ends inactive once its pose has been read. In a
        // force-quit it stays active until its own ForceQuitSwitchingCameras runs.
        if (!(GameLogic.c_GameCamera.c_IsForceQuit))
        {
            GameLogic.c_GameCamera.gameObject.SetActive(true);
        }
        c_OldPosition = transform.position;
        c_OldRotation = transform.rotation;
        c_IsSwitchingCameras = true;
        if (GameLogic.c_GameCamera.c_IsForceQuit)
        {
            // Force-quit case: this camera takes over from the game camera's in-flight pose and
            // heads to the pose the game camera started from.
            c_MoveDestination = GameLogic.c_GameCamera.c_OldPosition;
            c_TotalMoveDistance = new Vector3(c_MoveDestination.x - GameLogic.c_GameCamera.transform.position.x, c_MoveDestination.y - GameLogic.c_GameCamera.transform.position.y, c_MoveDestination.z - GameLogic.c_GameCamera.transform.position.z);

            c_CurrentRotation = GameLogic.c_GameCamera.transform.rotation.eulerAngles;
            c_RotateDestination = GameLogic.c_GameCamera.c_OldRotation.eulerAngles;
            c_TotalRotateDistance = new Vector3(c_RotateDestination.x - c_CurrentRotation.x, c_RotateDestination.y - c_CurrentRotation.y, c_RotateDestination.z - c_CurrentRotation.z);
            // The total rotation is the raw Euler difference. Only the destination is replaced by
            // GameLogic.CalculateShortestRotation.
            c_RotateDestination = GameLogic.CalculateShortestRotation(c_TotalRotateDistance, c_RotateDestination);

            transform.position = GameLogic.c_GameCamera.transform.position;
            transform.rotation = GameLogic.c_GameCamera.transform.rotation;
        }
        else
        {
            c_MoveDestination = GameLogic.c_GameCamera.transform.position;
            c_TotalMoveDistance = new Vector3(c_MoveDestination.x - transform.position.x, c_MoveDestination.y - transform.position.y, c_MoveDestination.z - transform.position.z);

            c_CurrentRotation = transform.rotation.eulerAngles;
            c_RotateDestination = GameLogic.c_GameCamera.transform.rotation.eulerAngles;
            c_TotalRotateDistance = new Vector3(c_RotateDestination.x - transform.rotation.eulerAngles.x, c_RotateDestination.y - transform.rotation.eulerAngles.y, c_RotateDestination.z - transform.rotation.eulerAngles.z);
            c_RotateDestination = GameLogic.CalculateShortestRotation(c_TotalRotateDistance, c_RotateDestination);
        }

        if (!(GameLogic.c_GameCamera.c_IsForceQuit))
        {
            GameLogic.c_GameCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the move to the game camera when a selection turn begins.
    /// </summary>
    void SwitchCameras()
    {
        if (GameLogic.c_GameState == GameLogic.GameState.SelectionTurn)
        {
            // An interrupted game-camera flight is flagged, and this camera is activated so its
            // Update can run the reverse flight.
            if (GameLogic.c_GameCamera.c_IsSwitchingCameras)
            {
                GameLogic.c_GameCamera.c_IsForceQuit = true;

                this.transform.gameObject.SetActive(true);
            }
            MoveToGameCamera();
            // This must follow MoveToGameCamera, which needs the game camera's in-flight pose
            // before this call snaps it back to its saved pose.
            GameLogic.c_GameCamera.ForceQuitSwitchingCameras();
        }
    }
}
