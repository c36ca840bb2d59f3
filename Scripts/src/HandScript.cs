/*
 * Runs an interactive 3D view of players and training items that a separate local process controls
 * by sending text commands over loopback UDP. A background thread receives each datagram, adds it
 * to a locked queue and replies "ack". Update empties that queue on the main thread, running
 * ProcessMessage as a coroutine for each command. The commands create, move, remove and restyle
 * objects kept in mObjectList by id, pick one of nine preset cameras, and set remote move, rotate
 * and zoom states that LateUpdate applies every frame. The active view lives in mCameraIndex,
 * mCameraRotationX/Y and one Current slot per camera; switching cameras saves the outgoing slot
 * and restores the incoming one, and the same slots are written to and read back from a line-based
 * settings file. OnGUI draws player name labels and a toolbar laid out by screen width; the export
 * button hides the toolbar, and LateUpdate then saves a PNG screenshot through a native save
 * dialog.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// One MonoBehaviour holds all the state. Most fields are static, so the flip flags, camera index,
/// object scale and message queue are shared by every instance and by the coroutines and receiver
/// thread that use them.
/// </summary>
public class HandScript : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Values of the second token of a 'lang' message. ProcessMessage maps 0, 1 and 2 to the
    /// English, Brazilian Portuguese and Portugal Portuguese label arrays; any other value leaves
    /// the current labels in place.
    /// </summary>
    private const int LANGUAGE_ENUS = 0;
    private const int LANGUAGE_PTBR = 1;
    private const int LANGUAGE_PTPT = 2;
    private const int HQ_WIDTH      = 4096;

    /// <summary>
    /// One camera record as the settings file stores it. ReadCameraState fills it from six lines,
    /// with CameraEulerAngles.x holding the yaw (mCameraRotationX), .y the pitch and .z always 0.
    /// UpdateCamera applies it to the main camera.
    /// </summary>
    public struct CAMERA_STATE
    {
        public Vector3 CameraPos;
        public Vector3 CameraEulerAngles;
        public float CameraFov;
    }

    /// <summary>
    /// A 'move_camera' message casts its integer straight to this enum, so the declaration order
    /// sets the wire values: 0 stops, 1 to 4 move left, right, forward and back along the view, and
    /// 5 and 6 raise and lower the camera. RemoteMoveCamera keeps applying the chosen direction
    /// every LateUpdate until another value arrives.
    /// </summary>
    public enum CameraMovingType
    {
        STOPPED,
        LEFT,
        RIGHT,
        UP,
        DOWN,
        YUP,
        YDOWN
    }
    
    /// <summary>
    /// Wire values for 'rotate_camera', in declaration order: 0 stops, 1 to 4 turn left, right, up
    /// and down. The state persists until the next message.
    /// </summary>
    public enum CameraRotatingType
    {
        STOPPED,
        LEFT,
        RIGHT,
        UP,
        DOWN
    }
    
    /// <summary>
    /// Wire values for 'zoom': 0 stops, 1 widens the field of view and 2 narrows it, repeated every
    /// frame by RemoteZoomCamera.
    /// </summary>
    public enum CameraZoomingType
    {
        STOPPED,
        ZOOM_OUT,
        ZOOM_IN
    }

    /// <summary>
    /// The third token of an 'add' message is cast to this enum, so the numeric order is part of
    /// the message format: UNKNOW is 0, HAND_PLAYER 1, and so on through the three coach colours.
    /// UNKNOW, and any number without a case in ProcessMessage, creates no object.
    /// </summary>
    public enum ItemType
    {
        UNKNOW,
        HAND_PLAYER,
        HAND_GK,
        HAND_BALL,
        HAND_CONE,
        SOCCER_DISCCONE,
        SOCCER_STICK,
        SOCCER_FLAGSTICK,
        SOCCER_LADDERH,
        SOCCER_LADDERV,
        SOCCER_RING,
        SOCCER_COACH_BLACK,
        SOCCER_COACH_BROWN,
        SOCCER_COACH_YELLOW,
    }

    #endregion

    #region Dll Import

    /// <summary>
    /// Native save dialog. ExportImage turns the returned pointer into a managed string with
    /// Marshal.PtrToStringAnsi and calls FreeString once it has copied the text.
    /// </summary>
    [DllImport("SaveFileDialog", EntryPoint="ShowMSSaveFileDialog", ExactSpelling=true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
    private static extern IntPtr ShowMSSaveFileDialog(String lpInitialDirectory, String lpFileExtensionFilter, String lpTitle, int filterIndex, bool addExtension, bool overwritePrompt, bool restoreDirectory);

    [DllImport("SaveFileDialog", EntryPoint="SaveAntiAliasedImage")]
    private static extern void SaveAntiAliasedImage(IntPtr ImageBytes, int ImageSize, String FileName, int width, int height);
    
    /// <summary>
    /// Called once at the end of each ExportImage run, including runs where the dialog returned an
    /// empty path.
    /// </summary>
    [DllImport("SaveFileDialog", EntryPoint="FreeString")]
    private static extern void FreeString();

    [DllImport("SaveFileDialog", EntryPoint="SaveWindowPos")]
    private static extern void SaveWindowPos();
    
    [DllImport("SaveFileDialog", EntryPoint="SetWindowPosition")]
    private static extern void SetWindowPosition();

    #endregion

    #region Camera Variables

    public static float CAMERA_CROSSFADE_TIME = 3.0f;
    /// <summary>
    /// Units per second for an input of 1.0. MoveCamera multiplies its direction by this and by
    /// Time.deltaTime, so a button rate of 0.08 at 60 frames per second moves 0.08 × 25 / 60 ≈
    /// 0.033 units per frame.
    /// </summary>
    public static float CAMERA_MOVE_SPEED = 25.0f;
    /// <summary>
    /// Degrees per second for an input of 1.0 in RotateCamera. A rotate button rate of 0.25
    /// therefore turns 10 degrees per second whatever the frame rate.
    /// </summary>
    public static float CAMERA_ROTATE_SPEED = 40.0f;

    /// <summary>
    /// The box the camera position is clamped to at the end of every MoveCamera call. SetCamera,
    /// UpdateCamera and loaded settings set the position without clamping, but LateUpdate calls
    /// MoveCamera every frame even with zero input, so any position outside the box is pulled back
    /// in on the next frame.
    /// </summary>
    private float CAMERA_X_MIN = -4.0f;
    private float CAMERA_X_MAX = 10.5f;
    private float CAMERA_Y_MIN = 2.0f;
    private float CAMERA_Y_MAX = 9.0f;
    private float CAMERA_Z_MIN = -9.0f;
    private float CAMERA_Z_MAX = 9.0f;
    
    public float mCameraMinimumX = -360.0f;                                                                                // The minimum horizontal angle for Vector cameras
    public float mCameraMaximumX = 360.0f;                                                                                // The maximum horizontal angle for Vector cameras
    public float mCameraMinimumY = -90.0f;                                                                                // The minimum vertical angle for Vector cameras
    public float mCameraMaximumY = 90.0f;                                                                                // The maximum vertical angle for Vector cameras

    /// <summary>
    /// Field of view restored when the active camera is reset. The per-camera Current fov fields
    /// start at 60, so the first switch to a camera that was never reset or zoomed shows 60, not
    /// 70.
    /// </summary>
    private float mDefaultFov            = 70.0f;
    /// <summary>
    /// Zoom limits used by every fov clamp: buttons, remote zoom, 'zoom_value', the slider and
    /// loaded settings. These fields are public, so the scene or Inspector may set other values
    /// than these defaults.
    /// </summary>
    public int    mFovMax                = 90;
    public int    mFovMin                = 20;
    /// <summary>
    /// Field of view shared by the slider and the zoom methods. When the screen is at least 900
    /// pixels wide, DrawGui writes it back to the main camera on every pass, so every path that
    /// changes the camera's fov updates this field as well.
    /// </summary>
    private float mCurrentFov            = 70.0f;

    /// <summary>
    /// Camera 0 preset. The RotationX/RotationY/Pos triple is the fixed default that
    /// SetCamera(true) restores. The Current fields are the live copy: saved when the camera is
    /// switched away, restored when it is switched back, and written to the settings file. Cameras
    /// 1 to 8 below follow the same pattern. RotationX is yaw in degrees about world up, and
    /// RotationY is pitch, where negative values tilt the view down.
    /// </summary>
    private float mCamera0RotationX      = 0.0f;
    private float mCamera0RotationY      = -43.00783f;
    private Vector3 mCamera0Pos          = new Vector3(3.250039f, 5.47267f, -6.233822f);
    private float mCamera0CurrentRotationX = 0.0f;
    private float mCamera0CurrentRotationY = -43.00783f;
    private Vector3 mCamera0CurrentPos   = new Vector3(3.250039f, 5.47267f, -6.233822f);
    private float mCamera0CurrentFov     = 60.0f;

    /// <summary>
    /// Camera 1 mirrors camera 0 across z and has a yaw near 180, which is why MoveCamera negates
    /// both horizontal axes for index 1.
    /// </summary>
    private float mCamera1RotationX      = 179.6205f;
    private float mCamera1RotationY      = -43.00784f;
    private Vector3 mCamera1Pos          = new Vector3(3.250039f, 5.47267f, 6.233822f);
    private float mCamera1CurrentRotationX = 179.6205f;
    private float mCamera1CurrentRotationY = -43.00784f;
    private Vector3 mCamera1CurrentPos   = new Vector3(3.250039f, 5.47267f, 6.233822f);
    private float mCamera1CurrentFov     = 60.0f;

    /// <summary>
    /// Cameras 2 to 7 have yaws near 53, 125, 234, 308, 90 and 270 degrees. MoveCamera gives each
    /// one a fixed axis-aligned mapping: 2, 3 and 6 are treated as facing +x, and 4, 5 and 7 as
    /// facing -x.
    /// </summary>
    private float mCamera2RotationX      = 53.30529f;
    private float mCamera2RotationY      = -42.32022f;
    private Vector3 mCamera2Pos          = new Vector3(-2.118053f, 4.475519f, -3.236368f);
    private float mCamera2CurrentRotationX = 53.30529f;
    private float mCamera2CurrentRotationY = -42.32022f;
    private Vector3 mCamera2CurrentPos   = new Vector3(-2.118053f, 4.475519f, -3.236368f);
    private float mCamera2CurrentFov     = 60.0f;

    private float mCamera3RotationX      = 125.3053f;
    private float mCamera3RotationY      = -42.32023f;
    private Vector3 mCamera3Pos          = new Vector3(-2.118053f, 4.475519f, 3.236368f);
    private float mCamera3CurrentRotationX = 125.3053f;
    private float mCamera3CurrentRotationY = -42.32023f;
    private Vector3 mCamera3CurrentPos   = new Vector3(-2.118053f, 4.475519f, 3.236368f);
    private float mCamera3CurrentFov     = 60.0f;

    private float mCamera4RotationX      = 234.1102f;
    private float mCamera4RotationY      = -41.8043f;
    private Vector3 mCamera4Pos          = new Vector3(8.677473f, 4.48189f, 3.240491f);
    private float mCamera4CurrentRotationX = 234.1102f;
    private float mCamera4CurrentRotationY = -41.8043f;
    private Vector3 mCamera4CurrentPos   = new Vector3(8.677473f, 4.48189f, 3.240491f);
    private float mCamera4CurrentFov     = 60.0f;

    private float mCamera5RotationX      = 308.1102f;
    private float mCamera5RotationY      = -41.8043f;
    private Vector3 mCamera5Pos          = new Vector3(8.677473f, 4.48189f, -3.240491f);
    private float mCamera5CurrentRotationX = 308.1102f;
    private float mCamera5CurrentRotationY = -41.8043f;
    private Vector3 mCamera5CurrentPos   = new Vector3(8.677473f, 4.48189f, -3.240491f);
    private float mCamera5CurrentFov     = 60.0f;

    private float mCamera6RotationX      = 90.0f;
    private float mCamera6RotationY      = -43.00784f;
    private Vector3 mCamera6Pos          = new Vector3(-3.44f, 5.47267f, 0.0f);
    private float mCamera6CurrentRotationX = 90.0f;
    private float mCamera6CurrentRotationY = -43.00784f;
    private Vector3 mCamera6CurrentPos   = new Vector3(-3.44f, 5.47267f, 0.0f);
    private float mCamera6CurrentFov     = 60.0f;

    private float mCamera7RotationX      = 270.0f;
    private float mCamera7RotationY      = -43.00784f;
    private Vector3 mCamera7Pos          = new Vector3(10f, 5.47267f, 0.0f);
    private float mCamera7CurrentRotationX = 270.0f;
    private float mCamera7CurrentRotationY = -43.00784f;
    private Vector3 mCamera7CurrentPos   = new Vector3(10f, 5.47267f, 0.0f);
    private float mCamera7CurrentFov     = 60.0f;

    /// <summary>
    /// Camera 8 has a pitch of -90, which is the lower pitch limit and looks straight down.
    /// MoveToCamera hides the 'scoreboard' object only while this camera is active.
    /// </summary>
    private float mCamera8RotationX      = 0.0f;
    private float mCamera8RotationY      = -90.0f;
    private Vector3 mCamera8Pos          = new Vector3(3.250039f, 8.495272f, -0.5f);
    private float mCamera8CurrentRotationX = 0.0f;
    private float mCamera8CurrentRotationY = -90.0f;
    private Vector3 mCamera8CurrentPos   = new Vector3(3.250039f, 8.495272f, -0.5f);
    private float mCamera8CurrentFov     = 60.0f;

    /// <summary>
    /// Selection flags bound to the camera toggles. Starting from one set flag, UpdateActiveCamera
    /// leaves only the flag for mCameraIndex set after any toggle or 'camera' message.
    /// </summary>
    private bool mCamera0Active          = true;
    private bool mCamera1Active          = false;
    private bool mCamera2Active          = false;
    private bool mCamera3Active          = false;
    private bool mCamera4Active          = false;
    private bool mCamera5Active          = false;
    private bool mCamera6Active          = false;
    private bool mCamera7Active          = false;
    private bool mCamera8Active          = false;
    private bool mCamera9Active          = false;

    private static bool mUpdateNamePositions = false;
    
    #endregion

    #region Camera Methods
    
    /// <summary>
    /// Writes the settings file in the fixed line order LoadSettings reads: camera index, 54 camera
    /// lines (six per camera, cameras 0 to 8), four home-team lines, the scale index, then four
    /// away-team lines. Nothing is written while mSettingsFile is empty, which is the case until a
    /// 'load' message names a file. Any exception is only logged.
    /// </summary>
    public void SaveSettings()
    {
        StreamWriter lSettingsWr = null;
        
        // Copies the live main-camera view into the active camera's Current slot first. Without
        // this step the file would hold that camera's state from the last switch instead of what
        // is on screen.
        SaveCameraParameters();
        
        try
        {
            if (mSettingsFile != string.Empty)
            {
                // The file is deleted and then rewritten. If writing stops part way, the file is
                // shorter, and LoadSettings stops at the first missing line with a logged
                // exception.
                if (File.Exists(mSettingsFile))
                {
                    File.Delete(mSettingsFile);
                }
                
                lSettingsWr = new StreamWriter(mSettingsFile);
                
                // Index of the selected camera, 0 to 8, written as one integer line.
                lSettingsWr.WriteLine(mCameraIndex);
                
                SaveAllCameraStates(lSettingsWr);
                
                // StreamWriter writes bool values as True/False, which bool.Parse accepts when
                // reading.
                SaveTeamInformation(lSettingsWr, true);
                
                // The scale index 0, 1 or 2 sits between the home and away blocks, matching the
                // read order in LoadSettings.
                lSettingsWr.WriteLine(mObjectsScale);
                
                SaveTeamInformation(lSettingsWr, false);
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            if (lSettingsWr != null)
            {
                lSettingsWr.Close();
            }
        }
    }
    
    /// <summary>
    /// Reads the file written by SaveSettings and applies it step by step: select the saved camera,
    /// fill all nine Current slots and apply the active one, then home visibility and facing,
    /// object scale, and away visibility and facing. A missing file, including an empty
    /// mSettingsFile, does nothing. A parse failure or short file throws, the exception is logged,
    /// and the steps already applied stay applied.
    /// </summary>
    public void LoadSettings()
    {
        StreamReader lSettingsRd = null;
        
        try
        {
            if (File.Exists(mSettingsFile))
            {
                lSettingsRd = new StreamReader(mSettingsFile);

                // The saved index toggles that camera's flag, so UpdateActiveCamera treats it like
                // a toolbar click. A different index switches to that camera. The current index
                // clears its own flag, and UpdateActiveCamera then re-selects that camera with a
                // reset to its preset. Values outside 0 to 8 change no flag and leave the camera
                // as it is.
                int lCameraId = int.Parse(lSettingsRd.ReadLine());
                switch (lCameraId)
                {
                case 0:
                    mCamera0Active = !mCamera0Active;
                    break;
                case 1:
                    mCamera1Active = !mCamera1Active;
                    break;
                case 2:
                    mCamera2Active = !mCamera2Active;
                    break;
                case 3:
                    mCamera3Active = !mCamera3Active;
                    break;
                case 4:
                    mCamera4Active = !mCamera4Active;
                    break;
                case 5:
                    mCamera5Active = !mCamera5Active;
                    break;
                case 6:
                    mCamera6Active = !mCamera6Active;
                    break;
                case 7:
                    mCamera7Active = !mCamera7Active;
                    break;
                case 8:
                    mCamera8Active = !mCamera8Active;
                    break;
                }
                UpdateActiveCamera();
                
                // Each block below reads six lines into one camera's Current slot. For the active
                // camera it also sets the yaw and pitch before calling UpdateCamera, because
                // UpdateCamera's RotateCamera(0, 0) builds the rotation from mCameraRotationX/Y
                // rather than from the record.
                CAMERA_STATE lCameraState;
                
                // Camera 0
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera0CurrentPos = lCameraState.CameraPos;
                mCamera0CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera0CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera0CurrentFov = lCameraState.CameraFov;
                // After UpdateActiveCamera only one flag is set, so one block pushes its state to
                // the main camera. The saved fov is clamped to mFovMin..mFovMax inside
                // UpdateCamera.
                if (mCamera0Active)
                {
                    mCameraRotationX = mCamera0CurrentRotationX;
                    mCameraRotationY = mCamera0CurrentRotationY;
                    UpdateCamera(lCameraState);
                }

                // Camera 1
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera1CurrentPos = lCameraState.CameraPos;
                mCamera1CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera1CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera1CurrentFov = lCameraState.CameraFov;
                if (mCamera1Active)
                {
                    mCameraRotationX = mCamera1CurrentRotationX;
                    mCameraRotationY = mCamera1CurrentRotationY;
                    UpdateCamera(lCameraState);
                }

                // Camera 2
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera2CurrentPos = lCameraState.CameraPos;
                mCamera2CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera2CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera2CurrentFov = lCameraState.CameraFov;
                if (mCamera2Active)
                {
                    mCameraRotationX = mCamera2CurrentRotationX;
                    mCameraRotationY = mCamera2CurrentRotationY;
                    UpdateCamera(lCameraState);
                }
                
                // Camera 3
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera3CurrentPos = lCameraState.CameraPos;
                mCamera3CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera3CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera3CurrentFov = lCameraState.CameraFov;
                if (mCamera3Active)
                {
                    mCameraRotationX = mCamera3CurrentRotationX;
                    mCameraRotationY = mCamera3CurrentRotationY;
                    UpdateCamera(lCameraState);
                }
                
                // Camera 4
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera4CurrentPos = lCameraState.CameraPos;
                mCamera4CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera4CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera4CurrentFov = lCameraState.CameraFov;
                if (mCamera4Active)
                {
                    mCameraRotationX = mCamera4CurrentRotationX;
                    mCameraRotationY = mCamera4CurrentRotationY;
                    UpdateCamera(lCameraState);
                }
                
                // Camera 5
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera5CurrentPos = lCameraState.CameraPos;
                mCamera5CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera5CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera5CurrentFov = lCameraState.CameraFov;
                if (mCamera5Active)
                {
                    mCameraRotationX = mCamera5CurrentRotationX;
                    mCameraRotationY = mCamera5CurrentRotationY;
                    UpdateCamera(lCameraState);
                }
                
                // Camera 6
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera6CurrentPos = lCameraState.CameraPos;
                mCamera6CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera6CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera6CurrentFov = lCameraState.CameraFov;
                if (mCamera6Active)
                {
                    mCameraRotationX = mCamera6CurrentRotationX;
                    mCameraRotationY = mCamera6CurrentRotationY;
                    UpdateCamera(lCameraState);
                }

                // Camera 7
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera7CurrentPos = lCameraState.CameraPos;
                mCamera7CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera7CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera7CurrentFov = lCameraState.CameraFov;
                if (mCamera7Active)
                {
                    mCameraRotationX = mCamera7CurrentRotationX;
                    mCameraRotationY = mCamera7CurrentRotationY;
                    UpdateCamera(lCameraState);
                }
                
                // Camera 8
                lCameraState = ReadCameraState(lSettingsRd);
                mCamera8CurrentPos = lCameraState.CameraPos;
                mCamera8CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera8CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera8CurrentFov = lCameraState.CameraFov;
                if (mCamera8Active)
                {
                    mCameraRotationX = mCamera8CurrentRotationX;
                    mCameraRotationY = mCamera8CurrentRotationY;
                    UpdateCamera(lCameraState);
                }

                // Three home flags in the order SaveTeamInformation writes them: show names, show
                // numbers, show players. SwitchTeamVisible(0) then enables or disables the home
                // player and goalkeeper renderers to match.
                mShowHomeTeamName = bool.Parse(lSettingsRd.ReadLine());
                mShowHomeTeamNumbers = bool.Parse(lSettingsRd.ReadLine());
                mShowHomeTeam = bool.Parse(lSettingsRd.ReadLine());

                SwitchTeamVisible(0);
                
                // Home facing uses the arrow pairing that DrawGui's toggle logic keeps: unflipped
                // lights the right arrow, flipped lights the left. When the saved value is
                // flipped, FlipHomeTeam also negates the yaw of the home objects already in the
                // scene.
                bool lFlipTeam = bool.Parse(lSettingsRd.ReadLine());
                if (lFlipTeam == false)
                {
                    mFlipHomeTeam = false;
                    mFlipHomeTeamRight = true;
                    mFlipHomeTeamLeft = false;
                }
                if (lFlipTeam == true)
                {
                    mFlipHomeTeam = true;
                    mFlipHomeTeamRight = false;
                    mFlipHomeTeamLeft = true;
                    
                    FlipHomeTeam();
                }
                
                // Sets only the matching scale flag. UpdateScale clears the other flags and
                // rescales when the index differs from mObjectsScale, so 1 moves every object to
                // the medium tables. An index outside 0 to 2 sets no flag and keeps the current
                // scale.
                int lObjectsScale = int.Parse(lSettingsRd.ReadLine());
                switch (lObjectsScale)
                {
                case 0:
                    mSmallScaleActive = true;
                    break;
                case 1:
                    mMediumScaleActive = true;
                    break;
                case 2:
                    mLargeScaleActive = true;
                    break;
                }
                UpdateScale();

                // The away block mirrors the home one, but the away arrows are paired the other
                // way round: the left arrow is lit when unflipped and the right when flipped.
                mShowAwayTeamName = bool.Parse(lSettingsRd.ReadLine());
                mShowAwayTeamNumbers = bool.Parse(lSettingsRd.ReadLine());
                mShowAwayTeam = bool.Parse(lSettingsRd.ReadLine());
                
                SwitchTeamVisible(1);
                
                lFlipTeam = bool.Parse(lSettingsRd.ReadLine());
                if (lFlipTeam == false)
                {
                    mFlipAwayTeam = false;
                    mFlipAwayTeamRight = false;
                    mFlipAwayTeamLeft = true;
                }
                if (lFlipTeam == true)
                {
                    mFlipAwayTeam = true;
                    mFlipAwayTeamRight = true;
                    mFlipAwayTeamLeft = false;
                    
                    FlipAwayTeam();
                }
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            if (lSettingsRd != null)
            {
                lSettingsRd.Close();
            }
        }
    }

    /// <summary>
    /// Reads six lines in SaveAllCameraStates order: x, y, z, yaw, pitch, fov. Every value is
    /// parsed with the invariant culture, so "3.25" reads the same under any system locale. At end
    /// of file ReadLine returns null and float.Parse throws, which the catch in LoadSettings
    /// reports.
    /// </summary>
    public CAMERA_STATE ReadCameraState(StreamReader fs)
    {
        CAMERA_STATE lCs;
        
        lCs.CameraPos = new Vector3(
                                    float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
                                    float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
                                    float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat)
                                   );
        // Yaw goes into x and pitch into y. The z component is always 0 because the camera
        // rotation is rebuilt from yaw and pitch only.
        lCs.CameraEulerAngles = new Vector3(
                                    float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
                                    float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
                                    0.0f
                                   );
        lCs.CameraFov = float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat);
        
        return lCs;
    }
    
    /// <summary>
    /// Writes 54 lines, six per camera for cameras 0 to 8, from the Current slots only. The active
    /// camera's slot is up to date because SaveSettings calls SaveCameraParameters first. The
    /// invariant culture keeps '.' as the decimal separator, so the file loads under any locale.
    /// </summary>
    public void SaveAllCameraStates(StreamWriter fs)
    {
        fs.WriteLine(mCamera0CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera1CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera2CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera3CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera4CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera5CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera6CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera7CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        fs.WriteLine(mCamera8CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
    }
    
    /// <summary>
    /// Writes four bool lines for one team, in the order LoadSettings reads them: show names, show
    /// numbers, show players, flipped.
    /// </summary>
    public void SaveTeamInformation(StreamWriter fs, bool homeTeam)
    {
        if (homeTeam == true)
        {
            fs.WriteLine(mShowHomeTeamName);
            fs.WriteLine(mShowHomeTeamNumbers);
            fs.WriteLine(mShowHomeTeam);
            fs.WriteLine(mFlipHomeTeam);
        }
        else
        {
            fs.WriteLine(mShowAwayTeamName);
            fs.WriteLine(mShowAwayTeamNumbers);
            fs.WriteLine(mShowAwayTeam);
            fs.WriteLine(mFlipAwayTeam);
        }
    }

    /// <summary>
    /// Loads every prefab from Resources before the receiver thread starts, so no 'add' message can
    /// arrive before the prefabs exist. It also selects English labels and seeds the yaw and pitch
    /// from camera 0's preset. The first LateUpdate makes that rotation visible, because
    /// RotateCamera runs every frame.
    /// </summary>
    void Start()
    {
        mHandGk = (GameObject)Resources.Load("Players/HandGoleiroMedium");
        mHandPlayer = (GameObject)Resources.Load("Players/HandJogadorMedium");
        mHandBall = (GameObject)Resources.Load("Items/HandBall");
        mHandCone = (GameObject)Resources.Load("Items/Cone");
        mDiscCone = (GameObject)Resources.Load("Items/ConeDemar");
        mStick = (GameObject)Resources.Load("Items/EstacaNormal");
        mFlagStick = (GameObject)Resources.Load("Items/EstacaFlag");
        mLadderV = (GameObject)Resources.Load("Items/EscadaVertical");
        mLadderH = (GameObject)Resources.Load("Items/EscadaHorizontal");
        mRing = (GameObject)Resources.Load("Items/Bambole");
        mCoach1 = (GameObject)Resources.Load("Players/HandCoach1");
        mCoach2 = (GameObject)Resources.Load("Players/HandCoach2");
        mCoach3 = (GameObject)Resources.Load("Players/HandCoach3");
        
        mCurrentLabels = mLabels_enUs;
        
        // Starts the shared fov from the scene camera's own value, so the slider shows the real
        // value before any camera switch.
        mCurrentFov = Camera.mainCamera.fov;
        
        // The receiver runs on its own thread because UdpClient.Receive blocks. The loop flag is
        // set before Start, otherwise the loop could exit at once.
        mMessageThread = new Thread(new ThreadStart(ReceiveMessages));
        mReceivingMessages = true;
        mMessageThread.Start();

        mCameraRotationX = mCamera0RotationX;
        mCameraRotationY = mCamera0RotationY;
        mCameraPos = mCamera0Pos;
        
        // Remembered so that a 'resolution' message asking for the current size skips
        // Screen.SetResolution.
        mCurrentWidth = Screen.width;
        mCurrentHeight = Screen.height;
    }
    
    /// <summary>
    /// Each frame this picks the GUI position table for the current width, passes queued messages
    /// to the main thread and polls the keyboard.
    /// </summary>
    void Update()
    {
        // Adjust GUI positions as needed, by resolution.
        if (Screen.width <= 700)
        {
            // Width bands: up to 700 uses the 600 table, 701 to 900 the 700 table, 901 to 999 the
            // 900 table, 1000 to 1199 the 1000 table, and 1200 and above the 1200 table. The bands
            // neither overlap nor leave gaps, so exactly one assignment runs.
            mCurrentGuiPositions = mGUIPositions600;
        }
        if (Screen.width > 700 && Screen.width <= 900)
        {
            mCurrentGuiPositions = mGUIPositions700;
        }
        if (Screen.width > 900 && Screen.width < 1000)
        {
            mCurrentGuiPositions = mGUIPositions900;
        }
        if (Screen.width >= 1000 && Screen.width < 1200)
        {
            mCurrentGuiPositions = mGUIPositions1000;
        }
        if (Screen.width >= 1200)
        {
            mCurrentGuiPositions = mGUIPositions1200;
        }
        
        // The receiver thread adds to mMessage under the same lock, so no message can slip in
        // between the loop and Clear. Each message becomes a coroutine. Every command except a
        // 'resolution' that changes the size runs to completion inside StartCoroutine, so commands
        // take effect in arrival order within this frame.
        lock (mMessage)
        {
            for (int index = 0; index < mMessage.Count; ++index)
            {
                StartCoroutine(ProcessMessage(mMessage[index]));
            }
            mMessage.Clear();
        }
        
        ProcessKeyEvents();
    }
    
    /// <summary>
    /// Runs after Update's message handling each frame. It starts at most one export while the
    /// toolbar is hidden, then applies button, free-mouse and remote camera motion.
    /// </summary>
    void LateUpdate()
    {
        // Export image
        if (!mShowGui && !mStartedExport)
        {
            // mStartedExport allows only one ExportImage coroutine while mShowGui stays false;
            // ExportImage clears both flags when it finishes. From the next GUI pass the toolbar
            // is replaced by the watermark (when the UI is on), so that is what the saved image
            // shows.
            mStartedExport = true;
            StartCoroutine(ExportImage());
        }

        // Move and rotate camera at same time
        if (mCameraIsMoving)
        {
            MoveFreeCamera();
        }
        // Called every frame even when mCameraMove is zero (DrawGui zeroes it on every pass). This
        // keeps the camera clamped to the allowed box after any direct position change.
        MoveCamera(mCameraMove.x, mCameraMove.y, mCameraMove.z);

        // Rotate buttons only store a rate in mCameraRotateX/Y during OnGUI. The rate is applied
        // here on the next frame, and DrawGui clears it on every pass, so releasing the button
        // stops the turn. With zero rates this call still rebuilds the rotation from
        // mCameraRotationX/Y.
        RotateCamera(mCameraRotateX, mCameraRotateY);
        if (mCameraIsRotating)
        {
            RotateFreeCamera();
        }
        
        // Process possible remote commands
        RemoteMoveCamera();
        // Remote states persist between messages, so a single 'move_camera', 'rotate_camera' or
        // 'zoom' message keeps acting every frame, alongside any toolbar input, until a STOPPED
        // value arrives.
        RemoteRotateCamera();
        RemoteZoomCamera();
    }
    
    #endregion
    
    #region Keyboard Methods

    /// <summary>
    /// Name labels are drawn on every GUI pass, even when the toolbar is switched off by 'ui' or
    /// hidden for export, so they also appear in exported images.
    /// </summary>
    void OnGUI()
    {
        UpdateNamePositions();
        
        if (mToggleUI)
        {
            DrawGui();
        }
    }

    /// <summary>
    /// N and M toggle name labels for home and away. Escape quits, which runs OnApplicationQuit and
    /// saves the settings.
    /// </summary>
    private void ProcessKeyEvents()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
        }
        
        if (Input.GetKeyDown(KeyCode.N))
        {
            ShowHomeTeamName();
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            ShowAwayTeamName();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        
        float lMouseX = 0.0f;
        float lMouseY = 0.0f;
        
        // Releasing the left mouse button ends free move and free rotate and unlocks the cursor
        // that DrawGui locked when either started.
        if (Input.GetMouseButtonUp(0))
        {
            mCameraIsMoving = false;
            mCameraIsRotating = false;
            
            Screen.lockCursor = false;
        }
    }

    private void ShowHomeTeamName()
    {
        mShowHomeTeamName = !mShowHomeTeamName;
    }

    private void ShowAwayTeamName()
    {
        mShowAwayTeamName = !mShowAwayTeamName;
    }
    
    #endregion
    
    #region Message methods

    /// <summary>
    /// Settings are saved before the receiver is stopped. Abort raises ThreadAbortException inside
    /// ReceiveMessages, whose handler returns quietly. The sockets are also closed here.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveSettings();

        if (mMessageThread != null)
        {
            mMessageThread.Abort();
            mListener.Close();
            mSender.Close();
        }
    }

    // Receive messages over UDP
    private void ReceiveMessages()
    {
        UTF8Encoding encoding = new UTF8Encoding();
        IPEndPoint sender = null;

        try 
        {
            mListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, mListenPort));

            mSender = new UdpClient();

            // Placeholder that Receive overwrites with each datagram's source. Replies always go
            // to the fixed send port, not back to that source.
            sender = new IPEndPoint(IPAddress.Any, 0);

            mSender.Connect(IPAddress.Loopback, mSendPort);
        } 
        catch (System.Exception exc) 
        { 
            // Setup failure is only logged. mListener may then still be null; the first Receive
            // below then throws, and the general handler logs it and ends the thread.
            Debug.Log("Erro ao criar socket. " + exc.Message);
        }

        try
        {
            // The flag is read only between blocking receives. After the main thread handles
            // 'stop', the loop may still wait for one more datagram before it exits.
            while (mReceivingMessages) 
            {
                byte[] bytes = mListener.Receive(ref sender); 

                string returnData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                // Zero-length datagrams are neither queued nor acknowledged.
                if (bytes.Length > 0) 
                {
                    lock (mMessage)
                    {
                        mMessage.Add(returnData);
                    }

                    // Only the command name is checked here; the full text is parsed later on the
                    // main thread.
                    string[] lTokens = returnData.Split(new char[] { '|' });
                    if (lTokens[0].Equals("resolution"))
                    {
                        // O envio da resposta será feito somente depois que a janela estiver posicionada.
                        while (!mResolutionChanged)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                        // The wait polls every 100 ms until ProcessMessage sets
                        // mResolutionChanged, then clears the flag so the next 'resolution' waits
                        // again. Every other command is acknowledged as soon as it is queued.
                        mResolutionChanged = false;
                    }

                    // One "ack" per non-empty datagram, sent after queueing. Apart from
                    // 'resolution', the reply confirms receipt, not that the command has already
                    // run.
                    byte[] data = encoding.GetBytes("ack");
                    mSender.Send(data, data.Length);
                }
            }
        }
        catch (ThreadAbortException)
        {
            // OnApplicationQuit's Abort lands here; the finally block still closes both sockets.
            return;
        }
        catch (System.Exception e)
        {
            Debug.Log("Erro ao receber mensagens: " + e.Message);
        }
        finally
        {
            if (mListener != null)
            {
                mListener.Close();
            }
            if (mSender != null)
            {
                mSender.Close();
            }
        }
    }
    
    #endregion
    
    #region Camera Methods

    /// <summary>
    /// Steps the camera index. MoveToCamera handles an index with no matching scene object by
    /// falling back to Camera0.
    /// </summary>
    private void MoveToNextCamera()
    {
        MoveToCamera(mCameraIndex + 1);
    }

    private void MoveToPreviousCamera()
    {
        MoveToCamera(mCameraIndex - 1);
    }
    
    /// <summary>
    /// Switches the enabled Unity camera between scene objects named "Camera" plus the index. It
    /// saves the outgoing view into its Current slot while mCameraIndex still names that camera,
    /// then loads the incoming slot through SetCamera. Asking for the camera that is already active
    /// resets it to its preset pose and mDefaultFov instead.
    /// </summary>
    private void MoveToCamera(int newCamera)
    {
        string oldCameraHolder = "Camera" + mCameraIndex;
        string newCameraHolder = "Camera" + newCamera;
        
        GameObject newCam = GameObject.Find(newCameraHolder);
        
        mPlayerOrderInvalid = true;
        
        // No object exists for the requested index, so Camera0 is used instead.
        if (newCam == null)
        {
            mCameraIndex = 0;
            newCameraHolder = "Camera" + mCameraIndex;
            newCam = GameObject.Find(newCameraHolder);
        }

        GameObject oldCam = GameObject.Find(oldCameraHolder);

        Camera lOldCameraState = oldCam.GetComponent<Camera>();
        Camera lNewCameraState = newCam.GetComponent<Camera>();
        
        // This must run while mCameraIndex still names the outgoing camera. Otherwise the old view
        // would be stored in the new camera's slot.
        SaveCameraParameters();

        bool resetCamera = false;

        // Same index: the enabled camera stays and is reset to its preset. UpdateActiveCamera
        // takes this path when the active camera's toggle is clicked off.
        if (newCamera != mCameraIndex)
        {
            lNewCameraState.enabled = true;
            lOldCameraState.enabled = false;
            mCameraIndex = newCamera;
        }
        else
        {
            resetCamera = true;
        }

        GameObject lScoreBoard = GameObject.Find("scoreboard");
        // The 'scoreboard' object is hidden only for camera 8, the straight-down view, and shown
        // again for every other camera. A scene without such an object is skipped without error.
        if (mCameraIndex == 8)
        {
            if (lScoreBoard != null)
            {
                lScoreBoard.renderer.enabled = false;
            }
        }
        else if (lScoreBoard != null)
        {
            lScoreBoard.renderer.enabled = true;
        }

        lNewCameraState.fov = mCurrentFov;
        
        SetCamera(resetCamera);
    }

    /// <summary>
    /// Copies the yaw, pitch, position and fov of the live main camera into the Current slot for
    /// mCameraIndex. An index outside 0 to 8 stores nothing. Called before every camera switch and
    /// before the settings are saved.
    /// </summary>
    private void SaveCameraParameters()
    {
        switch (mCameraIndex)
        {
            case 0:
                mCamera0CurrentRotationX = mCameraRotationX;
                mCamera0CurrentRotationY = mCameraRotationY;
                mCamera0CurrentPos = Camera.mainCamera.transform.position;
                mCamera0CurrentFov = Camera.mainCamera.fov;
                break;
            case 1:
                mCamera1CurrentRotationX = mCameraRotationX;
                mCamera1CurrentRotationY = mCameraRotationY;
                mCamera1CurrentPos = Camera.mainCamera.transform.position;
                mCamera1CurrentFov = Camera.mainCamera.fov;
                break;
            case 2:
                mCamera2CurrentRotationX = mCameraRotationX;
                mCamera2CurrentRotationY = mCameraRotationY;
                mCamera2CurrentPos = Camera.mainCamera.transform.position;
                mCamera2CurrentFov = Camera.mainCamera.fov;
                break;
            case 3:
                mCamera3CurrentRotationX = mCameraRotationX;
                mCamera3CurrentRotationY = mCameraRotationY;
                mCamera3CurrentPos = Camera.mainCamera.transform.position;
                mCamera3CurrentFov = Camera.mainCamera.fov;
                break;
            case 4:
                mCamera4CurrentRotationX = mCameraRotationX;
                mCamera4CurrentRotationY = mCameraRotationY;
                mCamera4CurrentPos = Camera.mainCamera.transform.position;
                mCamera4CurrentFov = Camera.mainCamera.fov;
                break;
            case 5:
                mCamera5CurrentRotationX = mCameraRotationX;
                mCamera5CurrentRotationY = mCameraRotationY;
                mCamera5CurrentPos = Camera.mainCamera.transform.position;
                mCamera5CurrentFov = Camera.mainCamera.fov;
                break;
            case 6:
                mCamera6CurrentRotationX = mCameraRotationX;
                mCamera6CurrentRotationY = mCameraRotationY;
                mCamera6CurrentPos = Camera.mainCamera.transform.position;
                mCamera6CurrentFov = Camera.mainCamera.fov;
                break;
            case 7:
                mCamera7CurrentRotationX = mCameraRotationX;
                mCamera7CurrentRotationY = mCameraRotationY;
                mCamera7CurrentPos = Camera.mainCamera.transform.position;
                mCamera7CurrentFov = Camera.mainCamera.fov;
                break;
            case 8:
                mCamera8CurrentRotationX = mCameraRotationX;
                mCamera8CurrentRotationY = mCameraRotationY;
                mCamera8CurrentPos = Camera.mainCamera.transform.position;
                mCamera8CurrentFov = Camera.mainCamera.fov;
                break;
        }
    }
    
    /// <summary>
    /// Applies one camera slot to the main camera. With aResetDefault it uses the fixed preset pose
    /// and mDefaultFov (70); otherwise it uses the saved Current pose and that camera's own fov.
    /// The position is set directly; the rotation comes from the final RotateCamera(0, 0), which
    /// rebuilds it from the yaw and pitch chosen in the switch.
    /// </summary>
    private void SetCamera(bool aResetDefault)
    {
        if (aResetDefault)
        {
            Camera.mainCamera.fov = mDefaultFov;
            mCurrentFov = mDefaultFov;
        }
        
        switch (mCameraIndex)
        {
            case 0:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera0RotationX;
                    mCameraRotationY = mCamera0RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera0Pos;
                }
                else
                {
                    mCameraRotationX = mCamera0CurrentRotationX;
                    mCameraRotationY = mCamera0CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera0CurrentPos;
                    Camera.mainCamera.fov = mCamera0CurrentFov;
                    mCurrentFov = mCamera0CurrentFov;
                }
                break;
            case 1:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera1RotationX;
                    mCameraRotationY = mCamera1RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera1Pos;
                }
                else
                {
                    mCameraRotationX = mCamera1CurrentRotationX;
                    mCameraRotationY = mCamera1CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera1CurrentPos;
                    Camera.mainCamera.fov = mCamera1CurrentFov;
                    mCurrentFov = mCamera1CurrentFov;
                }
                break;
            case 2: 
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera2RotationX;
                    mCameraRotationY = mCamera2RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera2Pos;
                }
                else
                {
                    mCameraRotationX = mCamera2CurrentRotationX;
                    mCameraRotationY = mCamera2CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera2CurrentPos;
                    Camera.mainCamera.fov = mCamera2CurrentFov;
                    mCurrentFov = mCamera2CurrentFov;
                }
                break;
            case 3:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera3RotationX;
                    mCameraRotationY = mCamera3RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera3Pos;
                }
                else
                {
                    mCameraRotationX = mCamera3CurrentRotationX;
                    mCameraRotationY = mCamera3CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera3CurrentPos;
                    Camera.mainCamera.fov = mCamera3CurrentFov;
                    mCurrentFov = mCamera3CurrentFov;
                }
                break;
            case 4:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera4RotationX;
                    mCameraRotationY = mCamera4RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera4Pos;
                }
                else
                {
                    mCameraRotationX = mCamera4CurrentRotationX;
                    mCameraRotationY = mCamera4CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera4CurrentPos;
                    Camera.mainCamera.fov = mCamera4CurrentFov;
                    mCurrentFov = mCamera4CurrentFov;
                }
                break;
            case 5:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera5RotationX;
                    mCameraRotationY = mCamera5RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera5Pos;
                }
                else
                {
                    mCameraRotationX = mCamera5CurrentRotationX;
                    mCameraRotationY = mCamera5CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera5CurrentPos;
                    Camera.mainCamera.fov = mCamera5CurrentFov;
                    mCurrentFov = mCamera5CurrentFov;
                }
                break;
            case 6:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera6RotationX;
                    mCameraRotationY = mCamera6RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera6Pos;
                }
                else
                {
                    mCameraRotationX = mCamera6CurrentRotationX;
                    mCameraRotationY = mCamera6CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera6CurrentPos;
                    Camera.mainCamera.fov = mCamera6CurrentFov;
                    mCurrentFov = mCamera6CurrentFov;
                }
                break;
            case 7:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera7RotationX;
                    mCameraRotationY = mCamera7RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera7Pos;
                }
                else
                {
                    mCameraRotationX = mCamera7CurrentRotationX;
                    mCameraRotationY = mCamera7CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera7CurrentPos;
                    Camera.mainCamera.fov = mCamera7CurrentFov;
                    mCurrentFov = mCamera7CurrentFov;
                }
                break;
            case 8:
                if (aResetDefault)
                {
                    mCameraRotationX = mCamera8RotationX;
                    mCameraRotationY = mCamera8RotationY;
                    
                    Camera.mainCamera.transform.position = mCamera8Pos;
                }
                else
                {
                    mCameraRotationX = mCamera8CurrentRotationX;
                    mCameraRotationY = mCamera8CurrentRotationY;
                    
                    Camera.mainCamera.transform.position = mCamera8CurrentPos;
                    Camera.mainCamera.fov = mCamera8CurrentFov;
                    mCurrentFov = mCamera8CurrentFov;
                }
                break;
        }
        
        // Zero deltas: the angles are only clamped and localRotation rebuilt, which is the step
        // that makes the new yaw and pitch visible.
        RotateCamera(0, 0);
    }
    
    private void CrossFadeCameras(Camera c1, Camera c2)
    {
    }
    
    /// <summary>
    /// Free move while the free-move button mode is on. Mouse axis deltas are clamped to ±4 and
    /// scaled by 0.15, so a fast delta of 10 becomes 4 × 0.15 = 0.6 before MoveCamera applies speed
    /// and frame time. Mouse X moves sideways and Mouse Y along the view's forward axis.
    /// </summary>
    private void MoveFreeCamera()
    {
        float lHorizontalVelocity = 0.0f;
        float lVerticalVelocity = 0.0f;
        
        lHorizontalVelocity = NormalizeInput(Input.GetAxis("Mouse X")) * CAMERA_MOVE_SENSITIVITY;
        lVerticalVelocity = NormalizeInput(Input.GetAxis("Mouse Y")) * CAMERA_MOVE_SENSITIVITY;
        
        MoveCamera(lHorizontalVelocity, lVerticalVelocity, 0.0f);
    }
    
    /// <summary>
    /// Moves the main camera by a view-relative input: aHorizontal is screen left/right, aVertical
    /// forward/back and aHeight world up/down. The switch maps the first two onto world x and z for
    /// the active camera's fixed heading. The result is then scaled by speed and frame time, and
    /// the position is clamped to the allowed box.
    /// </summary>
    private void MoveCamera(float aHorizontal, float aVertical, float aHeight)
    {
        Vector3 lVelocity = new Vector3(aHorizontal, aHeight, aVertical);
        // Cameras 0 and 8 move as if facing +z and camera 1 as facing -z. Cameras 2, 3 and 6 are
        // treated as facing +x, and 4, 5 and 7 as facing -x. Example for camera 6 (yaw 90):
        // forward input (0, 0, 1) becomes world (1, 0, 0). Any other index keeps the camera-0
        // mapping set above.
        switch (mCameraIndex)
        {
        case 0:
            lVelocity = new Vector3(aHorizontal, aHeight, aVertical);
            break;
        case 1:
            lVelocity = new Vector3(-aHorizontal, aHeight, -aVertical);
            break;
        case 2:
            lVelocity = new Vector3(aVertical, aHeight, -aHorizontal);
            break;
        case 3:
            lVelocity = new Vector3(aVertical, aHeight, -aHorizontal);
            break;
        case 4:
            lVelocity = new Vector3(-aVertical, aHeight, aHorizontal);
            break;
        case 5:
            lVelocity = new Vector3(-aVertical, aHeight, aHorizontal);
            break;
        case 6:
            lVelocity = new Vector3(aVertical, aHeight, -aHorizontal);
            break;
        case 7:
            lVelocity = new Vector3(-aVertical, aHeight, aHorizontal);
            break;
        case 8:
            lVelocity = new Vector3(aHorizontal, aHeight, aVertical);
            break;
        }
        
        // Example: button rate 0.08, speed 25, 60 fps gives 0.08 × 25 × 1/60 ≈ 0.033 units this
        // frame.
        lVelocity *= CAMERA_MOVE_SPEED * Time.deltaTime;
        Camera.mainCamera.transform.position += lVelocity;
        
        // Clamps to x -4..10.5, y 2..9 and z -9..9, so moving past a wall stops at the wall.
        Camera.mainCamera.transform.position = new Vector3(
                                    Mathf.Clamp(Camera.mainCamera.transform.position.x, CAMERA_X_MIN, CAMERA_X_MAX),
                                    Mathf.Clamp(Camera.mainCamera.transform.position.y, CAMERA_Y_MIN, CAMERA_Y_MAX),
                                    Mathf.Clamp(Camera.mainCamera.transform.position.z, CAMERA_Z_MIN, CAMERA_Z_MAX));
        mPlayerOrderInvalid = true;
    }

    /// <summary>
    /// Adds rate × 40 degrees per second to the yaw and pitch, clamps both, and rebuilds the local
    /// rotation as a yaw about world up followed by a pitch about the left axis, so no roll is ever
    /// produced. Example: a rotate button rate of 0.25 at 50 fps adds 0.25 × 40 × 0.02 = 0.2
    /// degrees.
    /// </summary>
    private void RotateCamera(float aHorizontal, float aVertical)
    {
        mCameraRotationX += aHorizontal * CAMERA_ROTATE_SPEED * Time.deltaTime;
        mCameraRotationY += aVertical * CAMERA_ROTATE_SPEED * Time.deltaTime;

        // Yaw is held in mCameraMinimumX..mCameraMaximumX and pitch in
        // mCameraMinimumY..mCameraMaximumY (by default -360..360 and -90..90), so the view cannot
        // tilt past straight down or straight up.
        mCameraRotationX = ClampAngle(mCameraRotationX, mCameraMinimumX, mCameraMaximumX);
        mCameraRotationY = ClampAngle(mCameraRotationY, mCameraMinimumY, mCameraMaximumY);

        Quaternion lRotationX = Quaternion.AngleAxis(mCameraRotationX, Vector3.up);
        // The axis is Vector3.left rather than right, so a negative pitch tilts the view downward;
        // this is why the presets use pitches near -43 and -90.
        Quaternion lRotationY = Quaternion.AngleAxis(mCameraRotationY, Vector3.left);
        
        Camera.mainCamera.transform.localRotation = Quaternion.identity * lRotationX * lRotationY;

        mPlayerOrderInvalid = true;
    }
    
    /// <summary>
    /// Mouse deltas are clamped to ±4 and scaled by 0.8, so a delta of 2 gives a rate of 1.6, which
    /// RotateCamera turns into 64 degrees per second.
    /// </summary>
    private void RotateFreeCamera()
    {
        float lHorizontalVelocity = 0.0f;
        float lVerticalVelocity = 0.0f;
        
        lHorizontalVelocity = NormalizeInput(Input.GetAxis("Mouse X")) * CAMERA_ROTATE_SENSITIVITY;
        lVerticalVelocity = NormalizeInput(Input.GetAxis("Mouse Y")) * CAMERA_ROTATE_SENSITIVITY;
        
        RotateCamera(lHorizontalVelocity, lVerticalVelocity);
    }

    /// <summary>
    /// A positive aFovChange narrows the view (zoom in). Example: fov 70 with the button rate 0.25
    /// becomes 69.75 on one call, clamped to mFovMin..mFovMax. Unlike moving and turning, the
    /// change is per call rather than per second.
    /// </summary>
    private void ZoomCamera(float aFovChange)
    {
        Camera.mainCamera.fov = ClampFOV(Camera.mainCamera.fieldOfView - aFovChange * CAMERA_FOV_SENSITIVITY, mFovMin, mFovMax);
        mCurrentFov = Camera.mainCamera.fov;
    }

    /// <summary>
    /// Sets an absolute fov from a 'zoom_value' message. With the default limits, 150 becomes 90
    /// and 5 becomes 20.
    /// </summary>
    private void ZoomCameraToValue(float aFovChange)
    {
        Camera.mainCamera.fov = ClampFOV(aFovChange, mFovMin, mFovMax);
        mCurrentFov = Camera.mainCamera.fov;
    }

   /// <summary>
   /// Plain Mathf.Clamp. NormalizeInput also uses it for mouse deltas, not only for fields of view.
   /// </summary>
   public static float ClampFOV(float fov, float min, float max)
   {
       return Mathf.Clamp(fov, min, max);
   }

    /// <summary>
    /// Wraps an angle by at most one turn before clamping: 370 becomes 10 and -400 becomes -40, but
    /// 800 only becomes 440 and is then clamped to max.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    private static float NormalizeInput(float input)
    {
        return ClampFOV(input, -4.0f, 4.0f);
    }
    
    /// <summary>
    /// Applies a loaded camera record. The position is copied as is, and the rotation comes from
    /// mCameraRotationX/Y, which the caller sets before this call. The fov is clamped before it
    /// replaces both mCurrentFov and the camera's own value.
    /// </summary>
    private void UpdateCamera(CAMERA_STATE cs)
    {
        Camera.mainCamera.transform.position = new Vector3(cs.CameraPos.x, cs.CameraPos.y, cs.CameraPos.z);

        RotateCamera(0, 0);

        mCurrentFov = ClampFOV(cs.CameraFov, mFovMin, mFovMax);
        Camera.mainCamera.fov = mCurrentFov;
    }

    /// <summary>
    /// Repeats a toolbar move button every frame for the direction set by 'move_camera', at the
    /// same 0.08 rate. STOPPED, and any value that matches no direction, does nothing.
    /// </summary>
    private void RemoteMoveCamera()
    {
        if (mRemoteCameraMoving == CameraMovingType.LEFT)
        {
            MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0, 0);
        }
        if (mRemoteCameraMoving == CameraMovingType.RIGHT)
        {
            MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0, 0);
        }
        if (mRemoteCameraMoving == CameraMovingType.UP)
        {
            MoveCamera(0, CAMERA_MOVE_BUTTON_SENSITIVITY, 0);
        }
        if (mRemoteCameraMoving == CameraMovingType.DOWN)
        {
            MoveCamera(0, -CAMERA_MOVE_BUTTON_SENSITIVITY, 0);
        }
        if (mRemoteCameraMoving == CameraMovingType.YUP)
        {
            MoveCamera(0, 0, CAMERA_MOVE_BUTTON_SENSITIVITY);
        }
        if (mRemoteCameraMoving == CameraMovingType.YDOWN)
        {
            MoveCamera(0, 0, -CAMERA_MOVE_BUTTON_SENSITIVITY);
        }
    }

    /// <summary>
    /// Repeats a rotate button every frame for the direction set by 'rotate_camera', at the toolbar
    /// rate of 0.25.
    /// </summary>
    private void RemoteRotateCamera()
    {
        if (mRemoteCameraRotating == CameraRotatingType.LEFT)
        {
            RotateCamera(-CAMERA_ROTATE_BUTTON_SENSITIVITY, 0);
        }
        if (mRemoteCameraRotating == CameraRotatingType.RIGHT)
        {
            RotateCamera(CAMERA_ROTATE_BUTTON_SENSITIVITY, 0);
        }
        if (mRemoteCameraRotating == CameraRotatingType.UP)
        {
            RotateCamera(0, CAMERA_ROTATE_BUTTON_SENSITIVITY);
        }
        if (mRemoteCameraRotating == CameraRotatingType.DOWN)
        {
            RotateCamera(0, -CAMERA_ROTATE_BUTTON_SENSITIVITY);
        }
    }

    /// <summary>
    /// ZOOM_OUT widens and ZOOM_IN narrows the fov by 0.25 degrees per frame until STOPPED arrives.
    /// </summary>
    private void RemoteZoomCamera()
    {
        if (mRemoteCameraZooming == CameraZoomingType.ZOOM_OUT)
        {
            ZoomCamera(-CAMERA_FOV_BUTTON_SENSITIVITY);
        }
        if (mRemoteCameraZooming == CameraZoomingType.ZOOM_IN)
        {
            ZoomCamera(CAMERA_FOV_BUTTON_SENSITIVITY);
        }
    }

    #endregion
    
    #region Object Methods
    
    /// <summary>
    /// Sets every tracked object to the size and ground height for scale index 0, 1 or 2, chosen by
    /// tag. Players, goalkeepers and coaches use the player tables; every other item uses the
    /// tables for its own tag. Objects keep their x and z. Example: index 1 gives players scale
    /// 0.12 at height 0.5509066.
    /// </summary>
    private void ScaleObjects(int aScale)
    {
        // Stored first, because the 'add' handler reads the same index when creating objects, so
        // items added later match the current scale.
        mObjectsScale = aScale;
        
        float lHandPlayerScale = HAND_PLAYER_SCALE[mObjectsScale];
        float lHandConeScale = HAND_CONE_SCALE[mObjectsScale];
        float lHandBallScale = HAND_BALL_SCALE[mObjectsScale];
        float lSoccerDiscConeScale = SOCCER_DISCCONE_SCALE[mObjectsScale];
        float lSoccerStickScale = SOCCER_STICK_SCALE[mObjectsScale];
        float lSoccerFlagStickScale = SOCCER_FLAGSTICK_SCALE[mObjectsScale];
        float lSoccerLadderScaleXY = SOCCER_LADDER_SCALE_X_Y[mObjectsScale];
        float lSoccerLadderScaleZ = SOCCER_LADDER_SCALE_Z[mObjectsScale];
        float lSoccerRingScale = SOCCER_RING_SCALE[mObjectsScale];
        
        foreach (GameObject obj in mObjectList.Values)
        {
            if (obj.tag.Contains("Jogador") || obj.tag.Contains("Goleiro") || obj.tag.Contains("Coach"))
            {
                obj.transform.localScale = new Vector3(lHandPlayerScale, lHandPlayerScale, lHandPlayerScale);
                obj.transform.position = new Vector3(obj.transform.position.x, HAND_PLAYER_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            else if (obj.tag.Equals("Cone"))
            {
                obj.transform.localScale = new Vector3(lHandConeScale, lHandConeScale, lHandConeScale);
                obj.transform.position = new Vector3(obj.transform.position.x, HAND_CONE_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            else if (obj.tag.Equals("Bola"))
            {
                obj.transform.localScale = new Vector3(lHandBallScale, lHandBallScale, lHandBallScale);
                MeshFilter ball = obj.GetComponentInChildren<MeshFilter>();
                // The ball's mesh child is set back to unit scale so that only the parent's factor
                // applies.
                ball.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                obj.transform.position = new Vector3(obj.transform.position.x, HAND_BALL_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            
            if (obj.tag.Equals("DiscCone"))
            {
                obj.transform.localScale = new Vector3(lSoccerDiscConeScale, lSoccerDiscConeScale, lSoccerDiscConeScale);
                obj.transform.position = new Vector3(obj.transform.position.x, SOCCER_DISCCONE_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            else if (obj.tag.Equals("Stick"))
            {
                obj.transform.localScale = new Vector3(lSoccerStickScale, lSoccerStickScale, lSoccerStickScale);
                obj.transform.position = new Vector3(obj.transform.position.x, SOCCER_STICK_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            else if (obj.tag.Equals("FlagStick"))
            {
                obj.transform.localScale = new Vector3(lSoccerFlagStickScale, lSoccerFlagStickScale, lSoccerFlagStickScale);
                obj.transform.position = new Vector3(obj.transform.position.x, SOCCER_FLAGSTICK_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            else if (obj.tag.Contains("Ladder"))
            {
                obj.transform.localScale = new Vector3(lSoccerLadderScaleXY, lSoccerLadderScaleXY, lSoccerLadderScaleZ);
                obj.transform.position = new Vector3(obj.transform.position.x, SOCCER_LADDER_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
            else if (obj.tag.Equals("Ring"))
            {
                obj.transform.localScale = new Vector3(lSoccerRingScale, lSoccerRingScale, lSoccerRingScale);
                obj.transform.position = new Vector3(obj.transform.position.x, SOCCER_RING_HEIGHT[mObjectsScale], obj.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Mirrors the home players, goalkeepers and objects with the home coach tag by negating their
    /// yaw; for example 30 becomes -30. Calling it twice restores the original facing, so each
    /// caller toggles mFlipHomeTeam together with the call to keep the flag and the scene in step.
    /// </summary>
    private void FlipHomeTeam()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag(HOME_TEAM_TAG);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].transform.eulerAngles = new Vector3(0, -players[i].transform.eulerAngles.y, 0);
        }
        players = GameObject.FindGameObjectsWithTag(GK_HOME_TEAM_TAG);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].transform.eulerAngles = new Vector3(0, -players[i].transform.eulerAngles.y, 0);
        }
        players = GameObject.FindGameObjectsWithTag(COACH_HOME_TAG);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].transform.eulerAngles = new Vector3(0, -players[i].transform.eulerAngles.y, 0);
        }
    }
    
    /// <summary>
    /// The same mirror for the away tags. Coaches created by 'add' all carry the away coach tag, so
    /// they turn with the away team.
    /// </summary>
    private void FlipAwayTeam()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag(AWAY_TEAM_TAG);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].transform.eulerAngles = new Vector3(0, -players[i].transform.eulerAngles.y, 0);
        }
        players = GameObject.FindGameObjectsWithTag(GK_AWAY_TEAM_TAG);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].transform.eulerAngles = new Vector3(0, -players[i].transform.eulerAngles.y, 0);
        }
        players = GameObject.FindGameObjectsWithTag(COACH_AWAY_TAG);
        for (int i = 0; i < players.Length; ++i)
        {
            players[i].transform.eulerAngles = new Vector3(0, -players[i].transform.eulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Applies mShowHomeTeam (team 0) or mShowAwayTeam (team 1) to the first renderer of every
    /// player and goalkeeper of that team; coaches are not affected. Any other team value does
    /// nothing. Objects created later get the same visibility in the 'add' handler.
    /// </summary>
    private void SwitchTeamVisible(int aTeam)
    {
        switch (aTeam)
        {
            case 0: 
                GameObject[] lHomeTeam = GameObject.FindGameObjectsWithTag(HOME_TEAM_TAG);
                for (int i = 0; i < lHomeTeam.Length; ++i)
                {
                    Renderer lRenderer = lHomeTeam[i].GetComponentInChildren<Renderer>() as Renderer;
                    lRenderer.enabled = mShowHomeTeam;
                }
                lHomeTeam = GameObject.FindGameObjectsWithTag(GK_HOME_TEAM_TAG);
                for (int i = 0; i < lHomeTeam.Length; ++i)
                {
                    Renderer lRenderer = lHomeTeam[i].GetComponentInChildren<Renderer>() as Renderer;
                    lRenderer.enabled = mShowHomeTeam;
                }
                break;
            case 1:
                GameObject[] lAwayTeam = GameObject.FindGameObjectsWithTag(AWAY_TEAM_TAG);
                for (int i = 0; i < lAwayTeam.Length; ++i)
                {
                    Renderer lRenderer = lAwayTeam[i].GetComponentInChildren<Renderer>() as Renderer;
                    lRenderer.enabled = mShowAwayTeam;
                }
                lAwayTeam = GameObject.FindGameObjectsWithTag(GK_AWAY_TEAM_TAG);
                for (int i = 0; i < lAwayTeam.Length; ++i)
                {
                    Renderer lRenderer = lAwayTeam[i].GetComponentInChildren<Renderer>() as Renderer;
                    lRenderer.enabled = mShowAwayTeam;
                }
                break;
        }
    }
    
    /// <summary>
    /// Draws a label box above each named player and goalkeeper that passes its team's settings.
    /// For each team it picks one of three styles by distance from the camera, and it skips players
    /// behind the camera. Names come from mPlayerNames, which 'add' fills when a ninth token is
    /// present.
    /// </summary>
    private void UpdateNamePositions()
    {
        List<GameObject> lVisibleAuxPlayers = new List<GameObject>();
        List<String> lTextsAuxPlayers = new List<string>();
        
        // Minimum box width in pixels.
        int lWidth = 20;
        
        if (mPlayerOrderInvalid)
        {
            mPlayerOrderInvalid = false;
        }
        
        foreach (int i in mObjectList.Keys)
        {
            GameObject lObject = mObjectList[i];

            if (lObject.tag.Contains("Jogador") || lObject.tag.Contains("Goleiro"))
            {
                string lName;
                GUIStyle lStyle = mGUISkin.box;
                
                // Objects without an entry in mPlayerNames get no label.
                if (mPlayerNames.TryGetValue(i, out lName))
                {
                    // A home label is skipped when home players are hidden or when both name and
                    // number display are off.
                    if (lObject.tag.Contains("Home") && (mShowHomeTeamName == false && mShowHomeTeamNumbers == false || mShowHomeTeam == false))
                    {
                        continue;
                    }
                    if (lObject.tag.Contains("Home") == true)
                    {
                        if (mShowHomeTeamName == true || mShowHomeTeamNumbers == true)
                        {
                            // Names are expected in "number-name" form, split at the first '-'.
                            // With numbers off, "7-Left Wing" becomes "Left Wing"; with names off
                            // it becomes "7"; with both on it stays whole.
                            if (mShowHomeTeamNumbers == false)
                            {
                                lName = lName.Substring(lName.IndexOf('-') + 1);
                            }
                            if (mShowHomeTeamName == false)
                            {
                                lName = lName.Substring(0, lName.IndexOf('-'));
                            }
                            if (mShowHomeTeamName == true && mShowHomeTeamNumbers == true)
                            {
                            }
                        }
                    }
                    if (lObject.tag.Contains("Away") && (mShowAwayTeamName == false && mShowAwayTeamNumbers == false || mShowAwayTeam == false))
                    {
                        continue;
                    }
                    if (lObject.tag.Contains("Away") == true)
                    {
                        if (mShowAwayTeamName == true || mShowAwayTeamNumbers == true)
                        {
                            if (mShowAwayTeamNumbers == false)
                            {
                                lName = lName.Substring(lName.IndexOf('-') + 1);
                            }
                            if (mShowAwayTeamName == false)
                            {
                                lName = lName.Substring(0, lName.IndexOf('-'));
                            }
                            if (mShowAwayTeamName == true && mShowAwayTeamNumbers == true)
                            {
                            }
                        }
                    }
                    Vector3 lPos = Camera.mainCamera.WorldToScreenPoint(lObject.transform.position);
                    float lDist = Vector3.Distance(Camera.mainCamera.transform.position, lObject.transform.position);

                    // Distance bands: up to 8 units uses style 37 (home) or 40 (away), above 8 up
                    // to 9 uses 38 or 41, and beyond 9 uses 39 or 42. The 'texture' kinds 4 and 5
                    // and the 'tcolor' message restyle these same three styles for each team.
                    if (lDist <= 8.0f)
                    {
                        if (lObject.tag.Contains("Home"))
                        {
                            lStyle = mGUISkin.customStyles[37];
                        }
                        else
                        {
                            lStyle = mGUISkin.customStyles[40];
                        }
                    }
                    if (lDist > 8.0f && lDist <= 9.0f)
                    {
                        if (lObject.tag.Contains("Home"))
                        {
                            lStyle = mGUISkin.customStyles[38];
                        }
                        else
                        {
                            lStyle = mGUISkin.customStyles[41];
                        }
                    }
                    if (lDist > 9.0f)
                    {
                        if (lObject.tag.Contains("Home"))
                        {
                            lStyle = mGUISkin.customStyles[39];
                        }
                        else
                        {
                            lStyle = mGUISkin.customStyles[42];
                        }
                    }
                    // WorldToScreenPoint returns a negative z for points behind the camera; those
                    // players are skipped.
                    if (lPos.z >= 0f)
                    {
                        Vector2 lSize = lStyle.CalcSize(new GUIContent(lName));

                        // Pushes the text down inside the box; with a text height of 15 pixels the
                        // offset is 9.
                        lStyle.contentOffset = new Vector2(0, lSize.y - 6);
                        
                        // The box is scaled by 87/60 in width and 43/15 in height, so text
                        // measuring 60 × 15 gets an 87 × 43 box.
                        lSize = new Vector2(lSize.x * 87.0f / 60.0f, lSize.y * 43.0f / 15.0f);
                        
                        // The box is centred on the player's screen x, at least 20 pixels wide,
                        // and placed above the screen point. GUI y grows downward while screen y
                        // grows upward, hence Screen.height minus the point's y, the box height
                        // and the -8 offset.
                        GUI.Box(new Rect(lPos.x - (Mathf.Max(lSize.x, lWidth) / 2f), Screen.height - (lPos.y + lSize.y + PLAYER_NAME_Y_OFFSET), Mathf.Max(lSize.x, lWidth), lSize.y), lName,
                                lStyle);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Rates passed to the move, rotate and zoom methods. Mouse deltas use the plain sensitivities;
    /// toolbar buttons and remote commands use the button ones.
    /// </summary>
    public static float CAMERA_MOVE_SENSITIVITY = 0.15f;
    public static float CAMERA_MOVE_BUTTON_SENSITIVITY = 0.08f;
    public static float CAMERA_ROTATE_BUTTON_SENSITIVITY = 0.25f;
    public static float CAMERA_ROTATE_SENSITIVITY = 0.8f;
    public static float CAMERA_FOV_SENSITIVITY = 1.0f;
    public static float CAMERA_FOV_BUTTON_SENSITIVITY = 0.25f;
    
    private static float MAX_INPUT_VALUE = 1.0f;
    
    /// <summary>
    /// Per-scale tables indexed by mObjectsScale (0 small, 1 medium, 2 large). ScaleObjects and the
    /// 'add' handler both read a scale entry and a height entry for each item type, so a new type
    /// needs both tables.
    /// </summary>
    private static float[] HAND_PLAYER_SCALE = new float[] { 0.1f, 0.12f, 0.15f };
    private static float[] HAND_CONE_SCALE = new float[] { 0.05f, 0.06f, 0.075f };
    private static float[] HAND_BALL_SCALE = new float[] { 0.025f, 0.03f, 0.04f };
    private static float[] SOCCER_DISCCONE_SCALE = new float[] { 0.49f, 0.545f, 0.654f };
    private static float[] SOCCER_STICK_SCALE = new float[] { 0.654f, 0.727f, 0.872f };
    private static float[] SOCCER_FLAGSTICK_SCALE = new float[] { 0.122f, 0.136f, 0.163f };
    private static float[] SOCCER_LADDER_SCALE_X_Y = new float[] { 0.681f, 0.757f, 0.909f };
    private static float[] SOCCER_LADDER_SCALE_Z = new float[] { 0.613f, 0.681f, 0.818f };
    private static float[] SOCCER_RING_SCALE = new float[] { 0.163f, 0.181f, 0.218f };
    /// <summary>
    /// World y given to each item type at each scale. Messages never set y themselves: 'add' and
    /// 'move' ignore the y token.
    /// </summary>
    private static float[] HAND_PLAYER_HEIGHT = new float[] { 0.470086f, 0.5509066f, 0.6751235f };
    private static float[] HAND_BALL_HEIGHT = new float[] { 0.07395566f, 0.07904851f, 0.08918566f };
    private static float[] HAND_CONE_HEIGHT = new float[] { 0.099f, 0.108f, 0.123f };
    private static float[] SOCCER_DISCCONE_HEIGHT = new float[] { 0.04367065f, 0.04367065f, 0.04367065f };
    private static float[] SOCCER_STICK_HEIGHT = new float[] { 0.05019319f, 0.05088371f, 0.06670737f };
    private static float[] SOCCER_FLAGSTICK_HEIGHT = new float[] { 0.05547547f, 0.05547547f, 0.05547547f };
    private static float[] SOCCER_LADDER_HEIGHT = new float[] { 0.05279374f, 0.05282849f, 0.05283892f };
    private static float[] SOCCER_RING_HEIGHT = new float[] { 0.05671942f, 0.05965406f, 0.0002982967f };
    
    #endregion
    
    #region Gui Methods
    
    /// <summary>
    /// Immediate-mode toolbar drawn on each GUI pass, laid out left to right from offsets in the
    /// current position table scaled by Screen.width / 1280. It holds the camera toggles, move and
    /// rotate buttons, home team controls, scale toggles, away team controls, zoom controls and the
    /// export button. Toggle results go straight into the state fields and are then reconciled by
    /// UpdateActiveCamera and UpdateScale. While an export is pending or running, only the
    /// watermark is drawn.
    /// </summary>
    private void DrawGui()
    {
        // Clear camera orientations
        mCameraMove = new Vector3(0f, 0f, 0f);
        // Rotate rates are cleared on every pass and set again only while a rotate button is held,
        // so letting go stops the rotation.
        mCameraRotateX = 0f;
        mCameraRotateY = 0f;

        if (mShowGui)
        {
            // GUI background
            GUI.Label(new Rect(0, 0, Screen.width, mGUISkin.customStyles[ 0 ].fixedHeight), string.Empty, mGUISkin.customStyles[ 0 ]);

            // Camera parameter controls
            float lRatio = (float)Screen.width / (float)GUI_BASE_RES_WIDTH;
            // Left edge of the toolbar. Below 1280 pixels it is the table's gap scaled by width /
            // 1280, but at least 8. At 1280 and above, the 1280-pixel layout is centred: 1600
            // gives (1600 - 1280) / 2 = 160.
            float lLeft = Math.Max(8.0f, lRatio * mCurrentGuiPositions[GUI_CAMERA_FRAME_LEFT]);
            if (Screen.width >= GUI_BASE_RES_WIDTH)
            {
                lLeft = (Screen.width - GUI_BASE_RES_WIDTH) / 2;
            }
            GUI.Label(new Rect(lLeft, mCurrentGuiPositions[GUI_CAMERA_FRAME_TOP], mGUISkin.customStyles[ 1 ].fixedWidth, mGUISkin.customStyles[ 1 ].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_CAMERA]), mGUISkin.customStyles[ 1 ]);
            // Toggle results become the camera flags directly. Clicking another camera sets a
            // second flag, and clicking the active one clears its flag; UpdateActiveCamera below
            // turns the first into a switch and the second into a reset.
            mCamera0Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA0_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA0_BUTTON_TOP], mGUISkin.customStyles[2].fixedWidth, mGUISkin.customStyles[2].fixedHeight), mCamera0Active, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[2]);
            mCamera1Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA1_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA1_BUTTON_TOP], mGUISkin.customStyles[3].fixedWidth, mGUISkin.customStyles[3].fixedHeight), mCamera1Active, new GUIContent(string.Empty, mCurrentLabels[TXT_OPPOSITE_SIDE_CAMERA]), mGUISkin.customStyles[3]);
            mCamera2Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA2_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA2_BUTTON_TOP], mGUISkin.customStyles[4].fixedWidth, mGUISkin.customStyles[4].fixedHeight), mCamera2Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_HOME_CAMERA]), mGUISkin.customStyles[4]);
            mCamera3Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA3_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA3_BUTTON_TOP], mGUISkin.customStyles[5].fixedWidth, mGUISkin.customStyles[5].fixedHeight), mCamera3Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_HOME_CAMERA]), mGUISkin.customStyles[5]);
            mCamera4Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA4_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA4_BUTTON_TOP], mGUISkin.customStyles[6].fixedWidth, mGUISkin.customStyles[6].fixedHeight), mCamera4Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_AWAY_CAMERA]), mGUISkin.customStyles[6]);
            mCamera5Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA5_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA5_BUTTON_TOP], mGUISkin.customStyles[7].fixedWidth, mGUISkin.customStyles[7].fixedHeight), mCamera5Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_AWAY_CAMERA]), mGUISkin.customStyles[7]);
            mCamera6Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA6_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA6_BUTTON_TOP], mGUISkin.customStyles[8].fixedWidth, mGUISkin.customStyles[8].fixedHeight), mCamera6Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_HOME_CAMERA]), mGUISkin.customStyles[8]);
            mCamera7Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA7_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA7_BUTTON_TOP], mGUISkin.customStyles[9].fixedWidth, mGUISkin.customStyles[9].fixedHeight), mCamera7Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_AWAY_CAMERA]), mGUISkin.customStyles[9]);
            mCamera8Active = GUI.Toggle(new Rect(lLeft + mCurrentGuiPositions[GUI_CAMERA8_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA8_BUTTON_TOP], mGUISkin.customStyles[10].fixedWidth, mGUISkin.customStyles[10].fixedHeight), mCamera8Active, new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[10]);
            
            // Update current active camera
            UpdateActiveCamera();
            
            // Each control group starts at the previous group's right edge plus a gap scaled by
            // the width ratio, never under 2 pixels.
            float lOffset = lLeft + mCurrentGuiPositions[GUI_CAMERA4_BUTTON_LEFT] + mGUISkin.customStyles[6].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_MOVE_LEFT_LEFT]);
            
            // Move camera controls
            if (GUI.RepeatButton(new Rect(lOffset, mCurrentGuiPositions[GUI_CAMERA_MOVE_LEFT_TOP], mGUISkin.customStyles[11].fixedWidth, mGUISkin.customStyles[11].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_LEFT]), mGUISkin.customStyles[11]))
            {
                // Move buttons call MoveCamera immediately, unlike the rotate buttons, which only
                // set a rate for LateUpdate.
                MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0, 0);
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_RIGHT_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_RIGHT_TOP], mGUISkin.customStyles[12].fixedWidth, mGUISkin.customStyles[12].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_RIGHT]), mGUISkin.customStyles[12]))
            {
                MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0, 0);
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_UP_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_UP_TOP], mGUISkin.customStyles[13].fixedWidth, mGUISkin.customStyles[13].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_FORWARD]), mGUISkin.customStyles[13]))
            {
                MoveCamera(0, CAMERA_MOVE_BUTTON_SENSITIVITY, 0);
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_DOWN_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_DOWN_TOP], mGUISkin.customStyles[14].fixedWidth, mGUISkin.customStyles[14].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_BACKWARD]), mGUISkin.customStyles[14]))
            {
                MoveCamera(0, -CAMERA_MOVE_BUTTON_SENSITIVITY, 0);
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_FREE_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_FREE_TOP], mGUISkin.customStyles[15].fixedWidth, mGUISkin.customStyles[15].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_FREE]), mGUISkin.customStyles[15]))
            {
                // Only starts free move. LateUpdate calls MoveFreeCamera while the flag stays set,
                // and ProcessKeyEvents clears it when the left mouse button is released.
                mCameraIsMoving = true;
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_TOP], mGUISkin.customStyles[43].fixedWidth, mGUISkin.customStyles[43].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_UP]), mGUISkin.customStyles[43]))
            {
                MoveCamera(0, 0, CAMERA_MOVE_BUTTON_SENSITIVITY);
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_DOWN_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_DOWN_TOP], mGUISkin.customStyles[44].fixedWidth, mGUISkin.customStyles[44].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_DOWN]), mGUISkin.customStyles[44]))
            {
                MoveCamera(0, 0, -CAMERA_MOVE_BUTTON_SENSITIVITY);
            }
            
            lOffset = lOffset + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_LEFT] + mGUISkin.customStyles[43].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_ROTATE_LEFT_LEFT]);
            
            // Rotate camera controls
            if (GUI.RepeatButton(new Rect(lOffset, mCurrentGuiPositions[GUI_CAMERA_ROTATE_LEFT_TOP], mGUISkin.customStyles[16].fixedWidth, mGUISkin.customStyles[16].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_LEFT]), mGUISkin.customStyles[16]))
            {
                mCameraRotateX = -CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_TOP], mGUISkin.customStyles[17].fixedWidth, mGUISkin.customStyles[17].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_RIGHT]), mGUISkin.customStyles[17]))
            {
                mCameraRotateX = CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_ROTATE_UP_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_UP_TOP], mGUISkin.customStyles[18].fixedWidth, mGUISkin.customStyles[18].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_UP]), mGUISkin.customStyles[18]))
            {
                mCameraRotateY = CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_ROTATE_DOWN_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_DOWN_TOP], mGUISkin.customStyles[19].fixedWidth, mGUISkin.customStyles[19].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_DOWN]), mGUISkin.customStyles[19]))
            {
                mCameraRotateY = -CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }
            if (GUI.RepeatButton(new Rect(lOffset + mCurrentGuiPositions[GUI_CAMERA_ROTATE_FREE_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_FREE_TOP], mGUISkin.customStyles[15].fixedWidth, mGUISkin.customStyles[15].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_FREE]), mGUISkin.customStyles[15]))
            {
                // Starts free rotation the same way; RotateFreeCamera runs from LateUpdate until
                // the button is released.
                mCameraIsRotating = true;
            }
            
            lOffset = lOffset + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT] + mGUISkin.customStyles[17].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_LEFT]);
            
            // Home team controls
            bool lPreShowHomeTeam = mShowHomeTeam;
            
            // For small resolutions
            if (Screen.width <= 700)
            {
                // GUI Background
                GUI.Box(new Rect(lOffset, 0, mGUISkin.customStyles[35].fixedWidth, mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);

                // Narrow layout (700 pixels or less): only the name and number toggles are drawn
                // for the home team. Team visibility and flipping then change only through
                // messages or the settings file.
                mShowHomeTeamName = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth, mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_TOP],
                    mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NAME]),
                    mGUISkin.customStyles[28]);

                mShowHomeTeamNumbers = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_LEFT] + mGUISkin.customStyles[35].fixedWidth, mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_TOP],
                    mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NUMBER]),
                    mGUISkin.customStyles[29]);
            }
            
            // For wider resolutions
            if (Screen.width > 700)
            {
                // GUI  Background
                GUI.Box(new Rect(lOffset, mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_TOP], mGUISkin.customStyles[27].fixedWidth, mGUISkin.customStyles[27].fixedHeight), new GUIContent(string.Empty),
                    mGUISkin.customStyles[27]);
                // Team logo box (style 35, whose background a 'logo' message replaces), drawn just
                // left of the home frame.
                GUI.Box(new Rect(lOffset - mGUISkin.customStyles[35].fixedWidth, 0, mGUISkin.customStyles[35].fixedWidth, mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);
                
                mShowHomeTeamName = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_TOP],
                    mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NAME]), mGUISkin.customStyles[28]);
                mShowHomeTeamNumbers = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_TOP],
                    mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NUMBER]), mGUISkin.customStyles[29]);
                mFlipHomeTeamLeft = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP],
                    mGUISkin.customStyles[30].fixedWidth, mGUISkin.customStyles[30].fixedHeight), mFlipHomeTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_HT_LEFT]), mGUISkin.customStyles[30]);
                mFlipHomeTeamRight = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP],
                    mGUISkin.customStyles[32].fixedWidth, mGUISkin.customStyles[32].fixedHeight), mFlipHomeTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_HT_RIGHT]), mGUISkin.customStyles[32]);
                mShowHomeTeam = GUI.Toggle(new Rect(lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_ICON_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_ICON_TOP],
                    mGUISkin.customStyles[31].fixedWidth, mGUISkin.customStyles[31].fixedHeight), mShowHomeTeam, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_PLAYERS]),
                    mGUISkin.customStyles[31]);
                
                // Renderers are updated only when the toggle actually changed during this pass.
                if (lPreShowHomeTeam != mShowHomeTeam)
                {
                    SwitchTeamVisible(0);
                }
                
                // The two home arrows act as one two-state switch: the right arrow is lit when
                // unflipped and the left when flipped. Clicking the unlit arrow makes both lit,
                // which flips the team and unlights the other arrow. Clicking the lit arrow
                // unlights both, and the else branches light it again, so nothing changes.
                if (mFlipHomeTeamLeft && mFlipHomeTeamRight)
                {
                    if (mFlipHomeTeam)
                    {
                        mFlipHomeTeamLeft = false;
                    }
                    else
                    {
                        mFlipHomeTeamRight = false;
                    }
                    mFlipHomeTeam = !mFlipHomeTeam;

                    FlipHomeTeam();
                }
                else if (mFlipHomeTeam)
                {
                    mFlipHomeTeamLeft = true;
                }
                else
                {
                    mFlipHomeTeamRight = true;
                }
            }
            
            float lScaleOffset = lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth + mGUISkin.customStyles[28].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
            
            // For small resolutions
            if (Screen.width <= 700)
            {
                lScaleOffset = lOffset + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth + mGUISkin.customStyles[28].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
            }

            // For wider resolutions
            if (Screen.width > 700)
            {
                lScaleOffset = lOffset + mGUISkin.customStyles[27].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
            }

            // The current scale is remembered as 1 to 3 (0 when no flag is set), so unticking the
            // active scale can be undone below.
            int lObjectsScale = 0;
            if (mSmallScaleActive) lObjectsScale = 1;
            if (mMediumScaleActive) lObjectsScale = 2;
            if (mLargeScaleActive) lObjectsScale = 3;
            
            mSmallScaleActive = GUI.Toggle(new Rect(lScaleOffset, mCurrentGuiPositions[GUI_SMALL_SCALE_TOP], mGUISkin.customStyles[24].fixedWidth, mGUISkin.customStyles[24].fixedHeight),
                mSmallScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_SMALL_SCALE]), mGUISkin.customStyles[24]);
            mMediumScaleActive = GUI.Toggle(new Rect(lScaleOffset + mCurrentGuiPositions[GUI_MEDIUM_SCALE_LEFT], mCurrentGuiPositions[GUI_MEDIUM_SCALE_TOP], mGUISkin.customStyles[25].fixedWidth,
                mGUISkin.customStyles[25].fixedHeight), mMediumScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_MEDIUM_SCALE]), mGUISkin.customStyles[25]);
            mLargeScaleActive = GUI.Toggle(new Rect(lScaleOffset + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT], mCurrentGuiPositions[GUI_LARGE_SCALE_TOP], mGUISkin.customStyles[26].fixedWidth,
                mGUISkin.customStyles[26].fixedHeight), mLargeScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_LARGE_SCALE]), mGUISkin.customStyles[26]);
            // Unticking the only selected scale would leave none selected; the remembered flag is
            // set again instead, so one scale stays selected.
            if (!mSmallScaleActive && !mMediumScaleActive && !mLargeScaleActive)
            {
                switch (lObjectsScale)
                {
                    case 1: 
                        mSmallScaleActive = true;
                        break;
                    case 2:
                        mMediumScaleActive = true;
                        break;
                    case 3:
                        mLargeScaleActive = true;
                        break;
                }
            }
            
            float lRightPartOffset = lScaleOffset + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_LEFT]);
            
            // For small resolutions
            if (Screen.width <= 700)
            {
                mShowAwayTeamName = GUI.Toggle(new Rect(lRightPartOffset, mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_TOP], mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight),
                    mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NAME]), mGUISkin.customStyles[28]);
                mShowAwayTeamNumbers = GUI.Toggle(new Rect(lRightPartOffset, mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_TOP], mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight),
                    mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NUMBER]), mGUISkin.customStyles[29]);

                // GUI Background
                GUI.Box(new Rect(lRightPartOffset + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT], 0, mGUISkin.customStyles[36].fixedWidth,
                    mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[36]);
            }

            // For wider resolutions
            if (Screen.width > 700)
            {
                lRightPartOffset = lScaleOffset + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_LEFT]);

                // GUI Background
                GUI.Box(new Rect(lRightPartOffset, mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_TOP], mGUISkin.customStyles[33].fixedWidth, mGUISkin.customStyles[33].fixedHeight), new GUIContent(string.Empty),
                    mGUISkin.customStyles[33]);
                GUI.Box(new Rect(lRightPartOffset + mGUISkin.customStyles[33].fixedWidth, 0, mGUISkin.customStyles[36].fixedWidth, mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty),
                    mGUISkin.customStyles[36]);
                
                mShowAwayTeamName = GUI.Toggle(new Rect(lRightPartOffset + mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_TOP],
                    mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NAME]), mGUISkin.customStyles[28]);
                mShowAwayTeamNumbers = GUI.Toggle(new Rect(lRightPartOffset + mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_TOP],
                    mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NUMBER]), mGUISkin.customStyles[29]);
                mFlipAwayTeamLeft = GUI.Toggle(new Rect(lRightPartOffset + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP],
                    mGUISkin.customStyles[30].fixedWidth, mGUISkin.customStyles[30].fixedHeight), mFlipAwayTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_AW_LEFT]), mGUISkin.customStyles[30]);
                mFlipAwayTeamRight = GUI.Toggle(new Rect(lRightPartOffset + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP],
                    mGUISkin.customStyles[32].fixedWidth, mGUISkin.customStyles[32].fixedHeight), mFlipAwayTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_AW_RIGHT]), mGUISkin.customStyles[32]);
                
                // The home variable is reused here to hold the previous away visibility.
                lPreShowHomeTeam = mShowAwayTeam;
                mShowAwayTeam = GUI.Toggle(new Rect(lRightPartOffset + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_ICON_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_ICON_TOP],
                    mGUISkin.customStyles[31].fixedWidth, mGUISkin.customStyles[31].fixedHeight), mShowAwayTeam, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_PLAYERS]), mGUISkin.customStyles[31]);

                if (lPreShowHomeTeam != mShowAwayTeam)
                {
                    SwitchTeamVisible(1);
                }

                // Away arrows are the mirror case: the left arrow is lit when unflipped and the
                // right when flipped, and the same both-lit rule flips the team.
                if (mFlipAwayTeamLeft && mFlipAwayTeamRight)
                {
                    if (mFlipAwayTeam)
                    {
                        mFlipAwayTeamRight = false;
                    }
                    else
                    {
                        mFlipAwayTeamLeft = false;
                    }
                    mFlipAwayTeam = !mFlipAwayTeam;

                    FlipAwayTeam();
                }
                else if (mFlipAwayTeam)
                {
                    mFlipAwayTeamRight = true;
                }
                else
                {
                    mFlipAwayTeamLeft = true;
                }
            }

            float lTempMinLeft = lScaleOffset + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_LEFT]);
            float lTempZoomInLeft = lTempMinLeft + mGUISkin.customStyles[20].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]);

            // For wider resolutions
            if (Screen.width >= 900)
            {
                // The zoom buttons appear only from 900 pixels wide, and the slider only from
                // 1000. Below 900, zoom is available only through remote messages.
                lTempMinLeft = lRightPartOffset + mGUISkin.customStyles[33].fixedWidth + mGUISkin.customStyles[36].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_LEFT]);
                lTempZoomInLeft = lTempMinLeft + mGUISkin.customStyles[20].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]);

                // Zoom controls
                if (GUI.RepeatButton(new Rect(lTempMinLeft, mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_TOP], mGUISkin.customStyles[20].fixedWidth, mGUISkin.customStyles[20].fixedHeight),
                    new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_OUT]), mGUISkin.customStyles[20]))
                {
                    ZoomCamera(-CAMERA_FOV_BUTTON_SENSITIVITY);
                }
                
                if (Screen.width >= 1000)
                {
                    if (GUI.RepeatButton(new Rect(lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT], mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_TOP], mGUISkin.customStyles[21].fixedWidth,
                        mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_IN]), mGUISkin.customStyles[21]))
                    {
                        ZoomCamera(CAMERA_FOV_BUTTON_SENSITIVITY);
                    }
                }
                else
                {
                    if (GUI.RepeatButton(new Rect(lTempZoomInLeft + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]), mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_TOP], mGUISkin.customStyles[21].fixedWidth,
                        mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_IN]), mGUISkin.customStyles[21]))
                    {
                        ZoomCamera(CAMERA_FOV_BUTTON_SENSITIVITY);
                    }
                }
                if (Screen.width >= 1000)
                {
                    // The slider's left end is mFovMax and its right end mFovMin, so dragging
                    // right narrows the view.
                    mCurrentFov = GUI.HorizontalSlider(new Rect(lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_SLIDER_LEFT],
                    mCurrentGuiPositions[GUI_CAMERA_ZOOM_SLIDER_TOP], mGUISkin.customStyles[22].fixedWidth, mGUISkin.customStyles[22].fixedHeight), mCurrentFov, mFovMax, mFovMin, mGUISkin.horizontalSlider, 
                    mGUISkin.horizontalSliderThumb);
                }
                // The slider value, or the value a zoom button just changed, is clamped and pushed
                // to the camera on every pass.
                Camera.mainCamera.fov = ClampFOV(mCurrentFov, mFovMin, mFovMax);
            }
            
            // Watermark and image export control
            float lWatermarkX = lRightPartOffset + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[36].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            
            // For small resolutions
            if (Screen.width <= 700)
            {
                lWatermarkX = lRightPartOffset + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[36].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }
            
            // For wider resolutions (lesser than 900)
            if (Screen.width > 700 && Screen.width <= 900)
            {
                lWatermarkX = lRightPartOffset + mGUISkin.customStyles[33].fixedWidth + mGUISkin.customStyles[36].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }
            
            // For wider resolutions (lesser than 1000)
            if (Screen.width > 900 && Screen.width < 1000)
            {
                lWatermarkX = lTempZoomInLeft + mGUISkin.customStyles[21].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }
            
            // For wider resolutions (greater or equal than 1000)
            if (Screen.width >= 1000)
            {
                lWatermarkX = lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT] + mGUISkin.customStyles[21].fixedWidth + Math.Max(2, lRatio * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }
            
            // Export only clears mShowGui. LateUpdate sees this and starts ExportImage, which sets
            // it again when done.
            if (GUI.Button(new Rect(lWatermarkX, mCurrentGuiPositions[GUI_EXPORT_ICON_TOP], mGUISkin.customStyles[34].fixedWidth, mGUISkin.customStyles[34].fixedHeight),
                new GUIContent(string.Empty, mCurrentLabels[TXT_EXPORT_IMG]), mGUISkin.customStyles[34]))
            {
                mShowGui = false;
            }
            
            if (mCameraIsMoving || mCameraIsRotating)
            {
                // The cursor is locked once when free move or free rotate starts, and the tooltip
                // position is stored at that moment for use while the cursor stays locked.
                if (!Screen.lockCursor)
                {
                    mLastTooltipPos = new Vector2(Input.mousePosition.x + TOOLTIP_X_OFFSET, Input.mousePosition.y + TOOLTIP_Y_OFFSET);
                    Screen.lockCursor = true;
                }
            }
            if (GUI.tooltip != string.Empty)
            {
                // While dragging, the hovered tooltip is replaced by the matching mouse
                // instruction.
                if (mCameraIsMoving)
                {
                    GUI.tooltip = mCurrentLabels[TXT_MOVE_MOUSE_MOVE_CAMERA];    
                }
                if (mCameraIsRotating)
                {
                GUI.tooltip = mCurrentLabels[TXT_MOVE_MOUSE_ROTATE_CAMERA];    
                }
                Vector2 lBoxContentSize = mGUISkin.box.CalcSize(new GUIContent(GUI.tooltip));
                Vector2 lBoxContentPos = new Vector2(0, 0);
                if (!Screen.lockCursor)
                {
                    lBoxContentPos = new Vector2(Input.mousePosition.x + TOOLTIP_X_OFFSET, Input.mousePosition.y + TOOLTIP_Y_OFFSET);
                }
                else
                {
                    lBoxContentPos = mLastTooltipPos;
                }
                // Keeps the tooltip on screen: a 200-pixel box at x 900 on a 1024-wide screen
                // moves to x 824.
                if (lBoxContentSize.x + lBoxContentPos.x > Screen.width)
                {
                    lBoxContentPos = new Vector2(lBoxContentPos.x - (lBoxContentSize.x + lBoxContentPos.x - Screen.width), lBoxContentPos.y);
                }
                // Mouse y counts up from the bottom and GUI y down from the top, hence
                // Screen.height minus y.
                GUI.Box(new Rect(lBoxContentPos.x, Screen.height - lBoxContentPos.y, lBoxContentSize.x, lBoxContentSize.y), GUI.tooltip, mGUISkin.box);
            }
                        
            // Update scale
            UpdateScale();
        }
        else
        {
            // 3D view screen watermark
            GUI.Label(new Rect(Screen.width - mGUISkin.customStyles[45].fixedWidth, WATERMARK_3D_TOP, mGUISkin.customStyles[45].fixedWidth, mGUISkin.customStyles[45].fixedHeight), string.Empty,
                mGUISkin.customStyles[45]);
        }
    }
    
    /// <summary>
    /// Turns the camera flags into a single selection. For each camera in order 0 to 8, a set flag
    /// on a camera that is not active, or a cleared flag on the active one, clears every flag,
    /// calls MoveToCamera for that camera and sets its flag again. In the first case this switches
    /// cameras; in the second MoveToCamera receives the current index and resets the active camera
    /// to its preset. Each match updates mCameraIndex before the following checks run.
    /// </summary>
    private void UpdateActiveCamera()
    {
        if (mCamera0Active && mCameraIndex != 0 || !mCamera0Active && mCameraIndex == 0)
        {
            ResetCamerasState();
            MoveToCamera(0);
            mCamera0Active = true;
        }
        if (mCamera1Active && mCameraIndex != 1 || !mCamera1Active && mCameraIndex == 1)
        {
            ResetCamerasState();
            MoveToCamera(1);
            mCamera1Active = true;
        }
        if (mCamera2Active && mCameraIndex != 2 || !mCamera2Active && mCameraIndex == 2)
        {
            ResetCamerasState();
            MoveToCamera(2);
            mCamera2Active = true;
        }
        if (mCamera3Active && mCameraIndex != 3 || !mCamera3Active && mCameraIndex == 3)
        {
            ResetCamerasState();
            MoveToCamera(3);
            mCamera3Active = true;
        }
        if (mCamera4Active && mCameraIndex != 4 || !mCamera4Active && mCameraIndex == 4)
        {
            ResetCamerasState();
            MoveToCamera(4);
            mCamera4Active = true;
        }
        if (mCamera5Active && mCameraIndex != 5 || !mCamera5Active && mCameraIndex == 5)
        {
            ResetCamerasState();
            MoveToCamera(5);
            mCamera5Active = true;
        }
        if (mCamera6Active && mCameraIndex != 6 || !mCamera6Active && mCameraIndex == 6)
        {
            ResetCamerasState();
            MoveToCamera(6);
            mCamera6Active = true;
        }
        if (mCamera7Active && mCameraIndex != 7 || !mCamera7Active && mCameraIndex == 7)
        {
            ResetCamerasState();
            MoveToCamera(7);
            mCamera7Active = true;
        }
        if (mCamera8Active && mCameraIndex != 8 || !mCamera8Active && mCameraIndex == 8)
        {
            ResetCamerasState();
            MoveToCamera(8);
            mCamera8Active = true;
        }
    }
    
    /// <summary>
    /// Single-selection logic for the three scale flags. The first set flag whose index differs
    /// from mObjectsScale clears all flags, rescales to that index and sets its own flag again. A
    /// newly ticked scale wins in either order: with small active and medium ticked, the small
    /// check sees index 0 already applied, and the medium check rescales to 1 and leaves only
    /// medium set.
    /// </summary>
    private void UpdateScale()
    {
        if (mSmallScaleActive && mObjectsScale != 0)
        {
            ResetScale();
            ScaleObjects(0);
            mSmallScaleActive = true;
        }
        if (mMediumScaleActive && mObjectsScale != 1)
        {
            ResetScale();
            ScaleObjects(1);
            mMediumScaleActive = true;
        }
        if (mLargeScaleActive && mObjectsScale != 2)
        {
            ResetScale();
            ScaleObjects(2);
            mLargeScaleActive = true;
        }
    }

    private void ResetCamerasState()
    {
        mCamera0Active = mCamera1Active = mCamera2Active = mCamera3Active = mCamera4Active = mCamera5Active = mCamera6Active = mCamera7Active = mCamera8Active = false;
    }

    private void ResetScale()
    {
        mSmallScaleActive = mMediumScaleActive = mLargeScaleActive = false;
    }

    /// <summary>
    /// Coroutine that LateUpdate starts while the toolbar is hidden. It asks the native dialog for
    /// a path, starting in the folder set by 'appdir', renders one frame at the highest quality
    /// level, reads the screen into a texture and writes it as PNG. It ends by freeing the dialog
    /// string and showing the toolbar again, which lets a later export start.
    /// </summary>
    private IEnumerator ExportImage()
    {
        string lInitialDirectory = mDataDirectory;
        string lFilter = "Image file (*.png)|*.png";
        string lTitle = "Save 3D Image as";
        int lFilterIndex = 2;
        bool lAddExtension = true;
        bool lOverwritePrompt = true;
        bool lRestoreDirectory = true;

        string lFilename = Marshal.PtrToStringAnsi(ShowMSSaveFileDialog(lInitialDirectory, lFilter, lTitle, lFilterIndex, lAddExtension, lOverwritePrompt, lRestoreDirectory));

        // An empty path skips the capture but still reaches the cleanup below.
        if (lFilename != string.Empty)
        {
            // Render the screenshot with the best quality
            QualityLevel lCurrentLevel = QualitySettings.currentLevel;
            // The quality change is given one frame to take effect before rendering.
            QualitySettings.currentLevel = QualityLevel.Fantastic;
            yield return 0;

            Texture2D lScreenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            Camera.mainCamera.Render();
            // ReadPixels has to run after the frame has finished rendering, hence the wait for end
            // of frame. The image therefore includes this frame's GUI: the watermark and the name
            // labels.
            yield return new WaitForEndOfFrame();

            lScreenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            // Quality is restored right after reading, before the slower encode and file write.
            QualitySettings.currentLevel = lCurrentLevel;

            byte[] bytes = lScreenShot.EncodeToPNG();
            try
            {
                File.WriteAllBytes(lFilename, bytes);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }

            // The texture is destroyed explicitly because Unity textures hold native memory that
            // is not freed with the managed object.
            Destroy(lScreenShot);
        }

        FreeString();

        // Shows the toolbar again and allows another export.
        mShowGui = true;
        mStartedExport = false;
    }
    
    /// <summary>
    /// Tags are matched exactly by FindGameObjectsWithTag, and by the parts "Jogador", "Goleiro",
    /// "Coach", "Home" and "Away" in ScaleObjects and UpdateNamePositions, so any new tag must keep
    /// these parts.
    /// </summary>
    private static string HOME_TEAM_TAG = "Jogador|Home";
    private static string GK_HOME_TEAM_TAG = "Goleiro|Home";
    private static string AWAY_TEAM_TAG = "Jogador|Away";
    private static string GK_AWAY_TEAM_TAG = "Goleiro|Away";
    
    private static string COACH_HOME_TAG = "Coach|Home";
    private static string COACH_AWAY_TAG = "Coach|Away";
    
    public static int PLAYER_NAME_Y_OFFSET = -8;
    /// <summary>
    /// Layout reference width. Gaps in the position tables are scaled by Screen.width / 1280, and
    /// at or above this width the toolbar is centred.
    /// </summary>
    private static int GUI_BASE_RES_WIDTH = 1280;
    private static int TOOLTIP_Y_OFFSET = -25;
    private static int TOOLTIP_X_OFFSET = 10;
    
    private static int WATERMARK_3D_TOP = 4;
    
    // Indexes to arrays with top and left spaces between GUI elements.
    private static int GUI_CAMERA_FRAME_TOP = 0;
    /// <summary>
    /// The constants come in pairs: even indexes are top positions and odd indexes horizontal gaps
    /// or offsets. All five position tables keep this order and length.
    /// </summary>
    private static int GUI_CAMERA_FRAME_LEFT = 1;
    private static int GUI_CAMERA0_BUTTON_TOP = 2;
    private static int GUI_CAMERA0_BUTTON_LEFT = 3;
    private static int GUI_CAMERA1_BUTTON_TOP = 4;
    private static int GUI_CAMERA1_BUTTON_LEFT = 5;
    private static int GUI_CAMERA2_BUTTON_TOP = 6;
    private static int GUI_CAMERA2_BUTTON_LEFT = 7;
    private static int GUI_CAMERA3_BUTTON_TOP = 8;
    private static int GUI_CAMERA3_BUTTON_LEFT = 9;
    private static int GUI_CAMERA4_BUTTON_TOP = 10;
    private static int GUI_CAMERA4_BUTTON_LEFT = 11;
    private static int GUI_CAMERA5_BUTTON_TOP = 12;
    private static int GUI_CAMERA5_BUTTON_LEFT = 13;
    private static int GUI_CAMERA6_BUTTON_TOP = 14;
    private static int GUI_CAMERA6_BUTTON_LEFT = 15;
    private static int GUI_CAMERA7_BUTTON_TOP = 16;
    private static int GUI_CAMERA7_BUTTON_LEFT = 17;
    private static int GUI_CAMERA8_BUTTON_TOP = 18;
    private static int GUI_CAMERA8_BUTTON_LEFT = 19;
    private static int GUI_CAMERA_MOVE_LEFT_TOP = 20;
    private static int GUI_CAMERA_MOVE_LEFT_LEFT = 21;
    private static int GUI_CAMERA_MOVE_RIGHT_TOP = 22;
    private static int GUI_CAMERA_MOVE_RIGHT_LEFT = 23;
    private static int GUI_CAMERA_MOVE_UP_TOP = 24;
    private static int GUI_CAMERA_MOVE_UP_LEFT = 25;
    private static int GUI_CAMERA_MOVE_DOWN_TOP = 26;
    private static int GUI_CAMERA_MOVE_DOWN_LEFT = 27;
    private static int GUI_CAMERA_MOVE_FREE_TOP = 28;
    private static int GUI_CAMERA_MOVE_FREE_LEFT = 29;
    private static int GUI_CAMERA_MOVE_Y_UP_TOP = 30;
    private static int GUI_CAMERA_MOVE_Y_UP_LEFT = 31;
    private static int GUI_CAMERA_MOVE_Y_DOWN_TOP = 32;
    private static int GUI_CAMERA_MOVE_Y_DOWN_LEFT = 33;
    private static int GUI_CAMERA_ROTATE_LEFT_TOP = 34;
    private static int GUI_CAMERA_ROTATE_LEFT_LEFT = 35;
    private static int GUI_CAMERA_ROTATE_RIGHT_TOP = 36;
    private static int GUI_CAMERA_ROTATE_RIGHT_LEFT = 37;
    private static int GUI_CAMERA_ROTATE_UP_TOP = 38;
    private static int GUI_CAMERA_ROTATE_UP_LEFT = 39;
    private static int GUI_CAMERA_ROTATE_DOWN_TOP = 40;
    private static int GUI_CAMERA_ROTATE_DOWN_LEFT = 41;
    private static int GUI_CAMERA_ROTATE_FREE_TOP = 42;
    private static int GUI_CAMERA_ROTATE_FREE_LEFT = 43;
    private static int GUI_CAMERA_ZOOM_OUT_TOP = 44;
    private static int GUI_CAMERA_ZOOM_OUT_LEFT = 45;
    private static int GUI_CAMERA_ZOOM_SLIDER_TOP = 46;
    private static int GUI_CAMERA_ZOOM_SLIDER_LEFT = 47;
    private static int GUI_CAMERA_ZOOM_IN_TOP = 48;
    private static int GUI_CAMERA_ZOOM_IN_LEFT = 49;
    private static int GUI_SMALL_SCALE_TOP = 50;
    private static int GUI_SMALL_SCALE_LEFT = 51;
    private static int GUI_MEDIUM_SCALE_TOP = 52;
    private static int GUI_MEDIUM_SCALE_LEFT = 53;
    private static int GUI_LARGE_SCALE_TOP = 54;
    private static int GUI_LARGE_SCALE_LEFT = 55;
    private static int GUI_TEAM_LEFT_FRAME_TOP = 56;
    private static int GUI_TEAM_LEFT_FRAME_LEFT = 57;
    private static int GUI_TEAM_LEFT_NAME_TOP = 58;
    private static int GUI_TEAM_LEFT_NAME_LEFT = 59;
    private static int GUI_TEAM_LEFT_NUMBER_TOP = 60;
    private static int GUI_TEAM_LEFT_NUMBER_LEFT = 61;
    private static int GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP = 62;
    private static int GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT = 63;
    private static int GUI_TEAM_LEFT_FLIP_ICON_TOP = 64;
    private static int GUI_TEAM_LEFT_FLIP_ICON_LEFT = 65;
    private static int GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP = 66;
    private static int GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT = 67;
    private static int GUI_TEAM_RIGHT_FRAME_TOP = 68;
    private static int GUI_TEAM_RIGHT_FRAME_LEFT = 69;
    private static int GUI_TEAM_RIGHT_NAME_TOP = 70;
    private static int GUI_TEAM_RIGHT_NAME_LEFT = 71;
    private static int GUI_TEAM_RIGHT_NUMBER_TOP = 72;
    private static int GUI_TEAM_RIGHT_NUMBER_LEFT = 73;
    private static int GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP = 74;
    private static int GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT = 75;
    private static int GUI_TEAM_RIGHT_FLIP_ICON_TOP = 76;
    private static int GUI_TEAM_RIGHT_FLIP_ICON_LEFT = 77;
    private static int GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_TOP = 78;
    private static int GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT = 79;
    private static int GUI_EXPORT_ICON_TOP = 80;
    private static int GUI_EXPORT_ICON_LEFT = 81;
    
    // Indexes to arrays with GUI labels.
    private static int TXT_CAMERA = 0;
    /// <summary>
    /// Every label array lists its strings in this index order; DrawGui shows them as tooltips.
    /// </summary>
    private static int TXT_SIDE_CAMERA = 1;
    private static int TXT_OPPOSITE_SIDE_CAMERA = 2;
    private static int TXT_LEFT_AWAY_CAMERA = 3;
    private static int TXT_RIGHT_AWAY_CAMERA = 4;
    private static int TXT_BACK_AWAY_CAMERA = 5;
    private static int TXT_LEFT_HOME_CAMERA = 6;
    private static int TXT_RIGHT_HOME_CAMERA = 7;
    private static int TXT_BACK_HOME_CAMERA = 8;
    private static int TXT_AERIAL_CAMERA = 9;
    private static int TXT_MOVE_CAMERA_LEFT = 10;
    private static int TXT_MOVE_CAMERA_RIGHT = 11;
    private static int TXT_MOVE_CAMERA_UP = 12;
    private static int TXT_MOVE_CAMERA_DOWN = 13;
    private static int TXT_MOVE_CAMERA_FREE = 14;
    private static int TXT_ROTATE_CAMERA_LEFT = 15;
    private static int TXT_ROTATE_CAMERA_RIGHT = 16;
    private static int TXT_ROTATE_CAMERA_UP = 17;
    private static int TXT_ROTATE_CAMERA_DOWN = 18;
    private static int TXT_ROTATE_CAMERA_FREE = 19;
    private static int TXT_SHOW_HT_NAME = 20;
    private static int TXT_SHOW_HT_NUMBER = 21;
    private static int TXT_FLIP_HT_LEFT = 22;
    private static int TXT_SHOW_HT_PLAYERS = 23;
    private static int TXT_FLIP_HT_RIGHT = 24;
    private static int TXT_SMALL_SCALE = 25;
    private static int TXT_MEDIUM_SCALE = 26;
    private static int TXT_LARGE_SCALE = 27;
    private static int TXT_SHOW_AW_NAME = 28;
    private static int TXT_SHOW_AW_NUMBER = 29;
    private static int TXT_FLIP_AW_LEFT = 30;
    private static int TXT_SHOW_AW_PLAYERS = 31;
    private static int TXT_FLIP_AW_RIGHT = 32;
    private static int TXT_ZOOM_IN = 33;
    private static int TXT_ZOOM_OUT = 34;
    private static int TXT_EXPORT_IMG = 35;
    private static int TXT_MOVE_CAMERA_FORWARD = 36;
    private static int TXT_MOVE_CAMERA_BACKWARD = 37;
    private static int TXT_MOVE_MOUSE_MOVE_CAMERA = 38;
    private static int TXT_MOVE_MOUSE_ROTATE_CAMERA = 39;

    // Array with positions for display widths lesser or equal than 700.
    private float[] mGUIPositions600 = { 7.0f, 5.0f, 53.0f, 46.0f, 1.0f, 46.0f, 55.0f, -7.0f, 0.0f, -7.0f, 0.0f, 90.0f, 53.0f, 90.0f, 28.0f, -5.0f, 28.0f, 90.0f, 30.0f, 47.0f, 24.0f, 5.0f, 24.0f, 44.0f, 6.0f, 17.0f, 50.0f, 17.0f, 28.0f, 22.0f, 2.0f, 70.0f, 38.0f, 70.0f, 24.0f, 5.0f, 24.0f, 46.0f, 6.0f, 17.0f, 50.0f, 18.0f, 28.0f, 23.0f, 20.0f, 5.0f, 33.0f, 35.0f, 20.0f, 154.0f, 25.0f, 5.0f, 16.0f, 15.0f, 8.0f, 40.0f, 0.0f, 5.0f, 5.0f, 2.0f, 39.0f, 2.0f, 25.0f, 72.0f, 16.0f, 93.0f, 25.0f, 109.0f, 0.0f, 5.0f, 5.0f, 87.0f, 39.0f, 87.0f, 25.0f, 18.0f, 16.0f, 39.0f, 16.0f, 55.0f, 20.0f, 30.0f };
    // Array with positions for display resolutions lesser than 900x800.
    private float[] mGUIPositions700 = { 7.0f, 5.0f, 53.0f, 46.0f, 1.0f, 46.0f, 55.0f, -7.0f, 0.0f, -7.0f, 0.0f, 90.0f, 53.0f, 90.0f, 28.0f, -5.0f, 28.0f, 90.0f, 30.0f, 47.0f, 24.0f, 5.0f, 24.0f, 44.0f, 6.0f, 17.0f, 50.0f, 17.0f, 28.0f, 22.0f, 2.0f, 70.0f, 38.0f, 70.0f, 24.0f, 5.0f, 24.0f, 45.0f, 6.0f, 17.0f, 50.0f, 18.0f, 28.0f, 23.0f, 20.0f, 5.0f, 33.0f, 35.0f, 20.0f, 154.0f, 25.0f, 5.0f, 16.0f, 15.0f, 8.0f, 40.0f, 0.0f, 90.0f, 5.0f, 16.0f, 39.0f, 16.0f, 25.0f, 61.0f, 16.0f, 82.0f, 25.0f, 98.0f, 0.0f, 5.0f, 5.0f, 87.0f, 39.0f, 87.0f, 25.0f, 18.0f, 16.0f, 39.0f, 16.0f, 55.0f, 20.0f, 40.0f };
    // Array with positions for display resolutions lesser than 1000x800.
    private float[] mGUIPositions900 = { 7.0f, 20.0f, 53.0f, 46.0f, 1.0f, 46.0f, 55.0f, -7.0f, 0.0f, -7.0f, 0.0f, 90.0f, 53.0f, 90.0f, 28.0f, -5.0f, 28.0f, 90.0f, 30.0f, 47.0f, 24.0f, 15.0f, 24.0f, 44.0f, 6.0f, 17.0f, 50.0f, 17.0f, 28.0f, 22.0f, 2.0f, 70.0f, 38.0f, 70.0f, 24.0f, 15.0f, 24.0f, 45.0f, 6.0f, 17.0f, 50.0f, 18.0f, 28.0f, 23.0f, 20.0f, 35.0f, 33.0f, 35.0f, 20.0f, 0.0f, 25.0f, 5.0f, 16.0f, 15.0f, 8.0f, 40.0f, 0.0f, 90.0f, 5.0f, 16.0f, 39.0f, 16.0f, 25.0f, 61.0f, 16.0f, 82.0f, 25.0f, 98.0f, 0.0f, 5.0f, 5.0f, 87.0f, 39.0f, 87.0f, 25.0f, 18.0f, 16.0f, 39.0f, 16.0f, 55.0f, 20.0f, 40.0f };
    // Array with positions for display resolutions lesser than 1200x800.
    private float[] mGUIPositions1000 = { 7.0f, 20.0f, 53.0f, 46.0f, 1.0f, 46.0f, 55.0f, -7.0f, 0.0f, -7.0f, 0.0f, 90.0f, 53.0f, 90.0f, 28.0f, -5.0f, 28.0f, 90.0f, 30.0f, 47.0f, 24.0f, 30.0f, 24.0f, 44.0f, 6.0f, 17.0f, 50.0f, 17.0f, 28.0f, 22.0f, 2.0f, 70.0f, 38.0f, 70.0f, 24.0f, 20.0f, 24.0f, 45.0f, 6.0f, 17.0f, 50.0f, 18.0f, 28.0f, 23.0f, 20.0f, 20.0f, 33.0f, 35.0f, 20.0f, 152.0f, 25.0f, 5.0f, 16.0f, 15.0f, 8.0f, 40.0f, 0.0f, 90.0f, 5.0f, 16.0f, 39.0f, 16.0f, 25.0f, 61.0f, 16.0f, 82.0f, 25.0f, 98.0f, 0.0f, 5.0f, 5.0f, 87.0f, 39.0f, 87.0f, 25.0f, 18.0f, 16.0f, 39.0f, 16.0f, 55.0f, 20.0f, 10.0f };
    // Array with positions for display resolutions greater than or equal to 1200x800.
    private float[] mGUIPositions1200 = { 7.0f, 45.0f, 53.0f, 46.0f, 1.0f, 46.0f, 55.0f, -7.0f, 0.0f, -7.0f, 0.0f, 90.0f, 53.0f, 90.0f, 28.0f, -5.0f, 28.0f, 90.0f, 30.0f, 47.0f, 24.0f, 45.0f, 24.0f, 44.0f, 6.0f, 17.0f, 50.0f, 17.0f, 28.0f, 22.0f, 2.0f, 70.0f, 38.0f, 70.0f, 24.0f, 32.0f, 24.0f, 45.0f, 6.0f, 17.0f, 50.0f, 18.0f, 28.0f, 23.0f, 20.0f, 38.0f, 33.0f, 35.0f, 20.0f, 152.0f, 25.0f, 22.0f, 16.0f, 15.0f, 8.0f, 40.0f, 0.0f, 58.0f, 5.0f, 16.0f, 39.0f, 16.0f, 25.0f, 61.0f, 16.0f, 82.0f, 25.0f, 98.0f, 0.0f, 26.0f, 5.0f, 87.0f, 39.0f, 87.0f, 25.0f, 18.0f, 16.0f, 39.0f, 16.0f, 55.0f, 20.0f, 32.0f };
    // Labels in Brazilian Portuguese
    private string[] mLabels_ptBr = {   "Clique no ícone da câmera desejada para trocar a visão", "Trocar para câmera lateral", "Trocar para câmera lateral oposta",
                                        "Trocar para câmera adversário esquerda", "Trocar para câmera adversário direita", "Trocar para câmera adversário gol", "Trocar para câmera casa esquerda",
                                        "Trocar para câmera casa direita", "Trocar para câmera casa gol", "Trocar para câmera aérea",
                                        "Clique e segure o botão do mouse para mover a câmera para a esquerda", "Clique e segure o botão do mouse para mover a câmera para a direta",
                                        "Clique e segure o botão do mouse para mover a câmera para cima", "Clique e segure o botão do mouse para mover a câmera para baixo",
                                        "Clique e segure o botão do mouse para mover a câmera livremente", "Clique e segure o botão do mouse para girar a câmera para a esquerda",
                                        "Clique e segure o botão do mouse para girar a câmera para a direita", "Clique e segure o botão do mouse para girar a câmera para cima",
                                        "Clique e segure o botão do mouse para girar a câmera para baixo", "Clique e segure o botão do mouse para girar a câmera livremente",
                                        "Clique para exibir/esconder os nomes dos jogadores do time da casa", "Clique para exibir/esconder o número dos jogadores do time da casa",
                                        "Clique para inverter o lado dos jogadores do time da casa", "Clique para exibir/esconder os jogadores do time da casa",
                                        "Clique para inverter o lado dos jogadores do time da casa", "Clique para colocar os objetos na escala pequena",
                                        "Clique para colocar os objetos na escala média", "Clique para colocar os objetos na escala grande",
                                        "Clique para exibir/esconder os nomes dos jogadores do time adversário", "Clique para exibir/esconder o número dos jogadores do time adversário",
                                        "Clique para inverter o lado dos jogadores do time adversário", "Clique para exibir/esconder os jogadores do time adversário",
                                        "Clique para inverter o lado dos jogadores do time adversário", "Clique e segure o botão do mouse para aumentar o zoom",
                                        "Clique e segure o botão do mouse para diminuir o zoom", "Clique para exportar a visualização 3D como uma imagem",
                                        "Clique e segure o botão do mouse para mover a câmera para a frente", "Clique e segure o botão do mouse para mover a câmera para trás",
                                        "Movimente o mouse para mover a câmera", "Movimente o mouse para girar a câmera"};
    // Labels in Portuguese from Portugal
    private string[] mLabels_ptPt = {   "Clique no ícone da câmera desejada para trocar a visão", "Trocar para câmera lateral", "Trocar para câmera lateral oposta",
                                        "Trocar para câmera da baliza adversária esquerda", "Trocar para câmera da baliza adversária direita", "Trocar para câmera da baliza adversária", "Trocar para câmera da baliza da casa esquerda",
                                        "Trocar para câmera da baliza da casa direita", "Trocar para câmera da baliza da casa", "Trocar para câmera aérea",
                                        "Clique e segure o botão do rato para mover a câmera para a esquerda", "Clique e segure o botão do rato para mover a câmera para a direta",
                                        "Clique e segure o botão do rato para mover a câmera para cima", "Clique e segure o botão do rato para mover a câmera para baixo",
                                        "Clique e segure o botão do rato para mover a câmera livremente", "Clique e segure o botão do rato para girar a câmera para a esquerda",
                                        "Clique e segure o botão do rato para girar a câmera para a direita", "Clique e segure o botão do rato para girar a câmera para cima",
                                        "Clique e segure o botão do rato para girar a câmera para baixo", "Clique e segure o botão do rato para girar a câmera livremente",
                                        "Clique para exibir/esconder os nomes dos jogadores da equipa da casa", "Clique para exibir/esconder o número dos jogadores da equipa da casa",
                                        "Clique para inverter o lado dos jogadores da equipa da casa", "Clique para exibir/esconder os jogadores da equipa da casa",
                                        "Clique para inverter o lado dos jogadores da equipa da casa", "Clique para colocar os objetos na escala pequena",
                                        "Clique para colocar os objetos na escala média", "Clique para colocar os objetos na escala grande",
                                        "Clique para exibir/esconder os nomes dos jogadores da equipa adversária", "Clique para exibir/esconder o número dos jogadores da equipa adversária",
                                        "Clique para inverter o lado dos jogadores da equipa adversária", "Clique para exibir/esconder os jogadores da equipa adversária",
                                        "Clique para inverter o lado dos jogadores da equipa adversária", "Clique e segure o botão do rato para aumentar o zoom",
                                        "Clique e segure o botão do rato para diminuir o zoom", "Clique para exportar a visualização 3D como uma imagem",
                                        "Clique e segure o botão do rato para mover a câmera para a frente", "Clique e segure o botão do rato para mover a câmera para trás",
                                        "Movimente o rato para mover a câmera", "Movimente o rato para girar a câmera"};
    // Labels in English from USA
    private string[] mLabels_enUs = {   "Click a camera icon to switch among angles", "Switch to side camera", "Switch to opposite side camera",
                                        "Switch to left away team camera", "Switch to right away team camera", "Switch to back away team camera", "Switch to left home team camera",
                                        "Switch to right home team camera", "Switch to back home team camera", "Switch to aerial camera",
                                        "Click and hold to move the camera to the left", "Click and hold to move the camera to the right", "Click and hold to move the camera up",
                                        "Click and hold to move the camera down", "Click and hold to freely move the camera", "Click and hold to rotate the camera to the left",
                                        "Click and hold to rotate the camera to the right", "Click and hold to rotate the camera up", "Click and hold to rotate the camera down",
                                        "Click and hold to freely rotate the camera", "Click to show/hide the home team players' name", "Click to show/hide the home team players' number",
                                        "Click to flip the home team players", "Click to show/hide the home team players", "Click to flip the home team players",
                                        "Click to switch to small object scale", "Click to switch to medium object scale", "Click to switch to large object scale",
                                        "Click to show/hide the away team players' name", "Click to show/hide the away team players' number", "Click to flip the away team players",
                                        "Click to show/hide the away team players", "Click to flip the away team players", "Click and hold to zoom the camera in",
                                        "Click and hold to zoom the camera out", "Click to export 3D-view as image", "Click and hold to move the camera forward",
                                        "Click and hold to move the camera backward", "Move the the mouse to move the camera", "Move the mouse to rotate the camera"};
    
    /// <summary>
    /// Set by Update from Screen.width on every frame and read by DrawGui.
    /// </summary>
    float[] mCurrentGuiPositions;
    /// <summary>
    /// Points to one of the three label arrays; Start sets English and a 'lang' message can switch
    /// it.
    /// </summary>
    string[] mCurrentLabels;
    
    /// <summary>
    /// Scale toggle flags. UpdateScale keeps one of them set and in step with mObjectsScale.
    /// </summary>
    private bool mSmallScaleActive = true;
    private bool mMediumScaleActive = false;
    private bool mLargeScaleActive = false;
    
    // Skin used in the application
    public GUISkin mGUISkin;
    
    #endregion

    #region Message constants

    /// <summary>
    /// The receiver listens on loopback port 10666 and sends its acknowledgments to loopback port
    /// 11666.
    /// </summary>
    private const int    mListenPort = 10666;
    private const int    mSendPort = 11666;

    #endregion

    #region Message variables

    /// <summary>
    /// Cleared by a 'stop' message, which ends the receiver loop after its current blocking
    /// receive.
    /// </summary>
    private static bool                   mReceivingMessages;
    private static Thread                 mMessageThread;

    /// <summary>
    /// Objects keyed by the numeric id from 'add'. A duplicate 'add' is ignored, so an id is reused
    /// only after 'remove'.
    /// </summary>
    private Dictionary<int, GameObject>   mObjectList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Label text per object id, in "number-name" form, removed together with the object.
    /// </summary>
    private Dictionary<int, String>       mPlayerNames = new Dictionary<int, String>();

    /// <summary>
    /// Queue from the receiver thread to Update, and also the lock object both sides use.
    /// </summary>
    private static List<string>           mMessage = new List<string>();

    private static UdpClient              mListener = null;
    private static UdpClient              mSender = null;
    
    /// <summary>
    /// Prefabs loaded in Start and instantiated by 'add'.
    /// </summary>
    private static GameObject             mHandGk;
    private static GameObject             mHandPlayer;
    private static GameObject             mHandBall;
    private static GameObject             mHandCone;
    private static GameObject             mDiscCone;
    private static GameObject             mStick;
    private static GameObject             mFlagStick;
    private static GameObject             mLadderV;
    private static GameObject             mLadderH;
    private static GameObject             mRing;
    
    private static GameObject             mCoach1;
    private static GameObject             mCoach2;
    private static GameObject             mCoach3;
    
    /// <summary>
    /// Last applied window size, compared with each 'resolution' message.
    /// </summary>
    private static int                    mCurrentWidth;
    private static int                    mCurrentHeight;
    /// <summary>
    /// Latest team textures. 'add' applies them to new players, so a texture sent before its
    /// players arrive still reaches them.
    /// </summary>
    private static Texture2D              mHomeTeamTexture = null;
    private static Texture2D              mAwayTeamTexture = null;
    private static Texture2D              mGKHomeTeamTexture = null;
    private static Texture2D              mGKAwayTeamTexture = null;
    private static Texture2D              mHomeTeamLogo = null;
    private static Texture2D              mAwayTeamLogo = null;
    
    /// <summary>
    /// Handshake between the two threads: ProcessMessage sets it once a 'resolution' message has
    /// been handled, and the receiver thread clears it when it sends the ack.
    /// </summary>
    private static bool                   mResolutionChanged = false;

    #endregion

    #region Camera Variables

    /// <summary>
    /// Accumulated yaw and pitch in degrees. RotateCamera rebuilds the camera rotation from these
    /// fields and never reads the angles back from the transform.
    /// </summary>
    public static float                     mCameraRotationX;
    public static float                     mCameraRotationY;
    /// <summary>
    /// Per-frame rotate rates from the toolbar buttons, applied in LateUpdate.
    /// </summary>
    private static float                    mCameraRotateX;
    private static float                    mCameraRotateY;
    private static Vector3                  mCameraMove;
    /// <summary>
    /// Free-drag modes, set by their toolbar buttons and cleared when the left mouse button is
    /// released.
    /// </summary>
    public static bool                      mCameraIsMoving = false;
    public static bool                      mCameraIsRotating = false;
    private static bool                     mPlayerOrderInvalid = true;
    private static Vector2                  mLastTooltipPos = new Vector2(0, 0);
    private static Vector3                  mCameraPos = new Vector3(0.0f, 0.0f, 0.0f);

    #endregion
    
    #region Move / Rotate / Zoom constants
    
    /// <summary>
    /// Remote motion states from messages, applied every LateUpdate until a new message changes
    /// them.
    /// </summary>
    private static CameraMovingType   mRemoteCameraMoving = CameraMovingType.STOPPED;
    private static CameraRotatingType mRemoteCameraRotating = CameraRotatingType.STOPPED;
    private static CameraZoomingType  mRemoteCameraZooming = CameraZoomingType.STOPPED;

    #endregion
    
    #region Item handling methods

    /// <summary>
    /// Runs one '|'-separated command on the main thread: the first token names the command and the
    /// rest are its arguments, and unknown commands are ignored. It is a coroutine so that
    /// 'resolution' can wait a frame after changing the window; every other case runs to completion
    /// inside StartCoroutine.
    /// </summary>
    private IEnumerator ProcessMessage(string aMessage)
    {
        string[] lTokens = aMessage.Split(new char[] { '|' });

        switch (lTokens[0])
        {
            case "resolution":
                // resolution|width|height. The window is set to that size, windowed, only when the
                // size differs from the last one applied, followed by a one-frame wait.
                int lWidth = int.Parse(lTokens[1]);
                int lHeight = int.Parse(lTokens[2]);
                if (mCurrentWidth != lWidth || mCurrentHeight != lHeight)
                {
                    mCurrentWidth = lWidth;
                    mCurrentHeight = lHeight;
                    Screen.SetResolution(lWidth, lHeight, false);
                    yield return 0;
                }
                // The receiver thread waits for this flag before it sends 'ack', so every
                // 'resolution' message has to reach this line.
                mResolutionChanged = true;
                break;

            // texture|path|kind. Kinds 0 to 3 replace the home, away, home goalkeeper and away
            // goalkeeper textures and reapply them to existing objects with that tag. Kinds 4 and
            // 5 become the backgrounds of the home and away name-label styles. A missing file is
            // ignored.
            case "texture":
                int lTeamNumber = int.Parse(lTokens[2]);
                {
                    Texture2D lNewTexture = null;
                    string lObjectsUpdateTag = null;
                    if (File.Exists(lTokens[1]))
                    {
                        // 4 × 4 is only a starting size; LoadImage replaces it with the image
                        // file's own size.
                        lNewTexture = new Texture2D(4, 4,
                                                           TextureFormat.ARGB32, true);
                        FileStream fs = new FileStream(lTokens[1], FileMode.Open, FileAccess.Read);
                        byte[] imageData = new byte[fs.Length];
                        fs.Read(imageData, 0, (int)fs.Length);
                        fs.Close();
                        
                        lNewTexture.LoadImage(imageData);
                        lNewTexture.anisoLevel = 9;
                        lNewTexture.filterMode = FilterMode.Trilinear;
                    
                        if (lTeamNumber == 0)
                        {
                            mHomeTeamTexture = lNewTexture;
                            lObjectsUpdateTag = HOME_TEAM_TAG;
                        }
                        if (lTeamNumber == 1)
                        {
                            mAwayTeamTexture = lNewTexture;
                            lObjectsUpdateTag = AWAY_TEAM_TAG;
                        }
                        if (lTeamNumber == 2)
                        {
                            mGKHomeTeamTexture = lNewTexture;
                            lObjectsUpdateTag = GK_HOME_TEAM_TAG;
                        }
                        if (lTeamNumber == 3)
                        {
                            mGKAwayTeamTexture = lNewTexture;
                            lObjectsUpdateTag = GK_AWAY_TEAM_TAG;
                        }
                        if (lTeamNumber == 4)
                        {
                            mGUISkin.customStyles[37].normal.background = lNewTexture;
                            mGUISkin.customStyles[38].normal.background = lNewTexture;
                            mGUISkin.customStyles[39].normal.background = lNewTexture;
                        }
                        if (lTeamNumber == 5)
                        {
                            mGUISkin.customStyles[40].normal.background = lNewTexture;
                            mGUISkin.customStyles[41].normal.background = lNewTexture;
                            mGUISkin.customStyles[42].normal.background = lNewTexture;
                        }
                        
                        if (lObjectsUpdateTag != null)
                        {
                            GameObject[] lUpdateGameObjects = GameObject.FindGameObjectsWithTag(lObjectsUpdateTag);
                            for (int i = 0; i < lUpdateGameObjects.Length; ++i)
                            {
                                Renderer lTempRenderer = lUpdateGameObjects[i].GetComponentInChildren<Renderer>() as Renderer;
                                if (lTempRenderer != null)
                                {
                                    lTempRenderer.material.mainTexture = lNewTexture;
                                }
                            }
                        }
                    }
                }
                break;

            // add|id|type|x|y|z|yaw|team|extra. x and z come from tokens 3 and 5. Token 4 is
            // ignored because y comes from the height table for the current scale. An id already
            // in mObjectList is ignored, and a type with no case creates nothing.
            case "add":
                GameObject lTempObject = null;
                if (!mObjectList.ContainsKey(int.Parse(lTokens[1])))
                {
                    ItemType itemType = (ItemType)(int.Parse(lTokens[2]));
                    switch (itemType)
                    {
                        case ItemType.HAND_GK:
                        case ItemType.HAND_PLAYER:
                            // Team 0 is home and 1 away. With fewer than eight tokens, or any
                            // other team value, the player keeps the prefab's tag and texture, so
                            // team visibility, flipping and team textures do not reach it.
                            int lTeam = -1;
                            bool lFlipTeam = false;
                            if (lTokens.Length >= 8)
                            {
                                lTeam = int.Parse(lTokens[7]);
                            }
                            if (itemType.Equals(ItemType.HAND_GK))
                            {
                                lTempObject = (GameObject)GameObject.Instantiate(mHandGk);
                                Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>() as Renderer;
                                if (lTempRenderer != null)
                                {
                                    if (lTeam == 0)
                                    {
                                        lTempRenderer.material.mainTexture = mGKHomeTeamTexture;
                                        lTempObject.tag = GK_HOME_TEAM_TAG;
                                        lFlipTeam = mFlipHomeTeam;
                                        lTempRenderer.enabled = mShowHomeTeam;
                                    }
                                    if (lTeam == 1)
                                    {
                                        lTempRenderer.material.mainTexture = mGKAwayTeamTexture;
                                        lTempObject.tag = GK_AWAY_TEAM_TAG;
                                        lFlipTeam = mFlipAwayTeam;
                                        lTempRenderer.enabled = mShowAwayTeam;
                                    }
                                }
                            }
                            else
                            {
                                lTempObject = (GameObject)GameObject.Instantiate(mHandPlayer);
                                Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>() as Renderer;
                                if (lTempRenderer != null)
                                {
                                    if (lTeam == 0)
                                    {
                                        lTempRenderer.material.mainTexture = mHomeTeamTexture;
                                        lTempObject.tag = HOME_TEAM_TAG;
                                        lFlipTeam = mFlipHomeTeam;
                                        lTempRenderer.enabled = mShowHomeTeam;
                                    }
                                    if (lTeam == 1)
                                    {
                                        lTempRenderer.material.mainTexture = mAwayTeamTexture;
                                        lTempObject.tag = AWAY_TEAM_TAG;
                                        lFlipTeam = mFlipAwayTeam;
                                        lTempRenderer.enabled = mShowAwayTeam;
                                    }
                                }
                            }
                            lTempObject.transform.localScale = new Vector3(HAND_PLAYER_SCALE[mObjectsScale], HAND_PLAYER_SCALE[mObjectsScale], HAND_PLAYER_SCALE[mObjectsScale]);
                            lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), HAND_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            // The ninth token, when present, is the label text that
                            // UpdateNamePositions shows.
                            if (lTokens.Length >= 9)
                            {
                                mPlayerNames.Add(int.Parse(lTokens[1]), lTokens[8]);
                            }
                            // For a team that is already flipped, the yaw is negated on arrival,
                            // matching what FlipHomeTeam or FlipAwayTeam did to the existing
                            // players; for example 45 becomes -45.
                            lTempObject.transform.eulerAngles = new Vector3(0, lFlipTeam ? -float.Parse(lTokens[6], CultureInfo.InvariantCulture) : float.Parse(lTokens[6], CultureInfo.InvariantCulture), 0);
                            mPlayerOrderInvalid = true;
                            break;

                        case ItemType.HAND_BALL:
                            lTempObject = (GameObject)GameObject.Instantiate(mHandBall);
                            lTempObject.transform.localScale = new Vector3(HAND_BALL_SCALE[mObjectsScale], HAND_BALL_SCALE[mObjectsScale], HAND_BALL_SCALE[mObjectsScale]);
                            lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), HAND_BALL_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            break;

                        case ItemType.HAND_CONE:
                            lTempObject = (GameObject)GameObject.Instantiate(mHandCone);
                            lTempObject.transform.localScale = new Vector3(HAND_CONE_SCALE[mObjectsScale], HAND_CONE_SCALE[mObjectsScale], HAND_CONE_SCALE[mObjectsScale]);
                            lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), HAND_CONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            break;

                        case ItemType.SOCCER_DISCCONE:
                            // The ninth token holds "R G B" in 0 to 255, so "255 128 0" gives (1,
                            // 0.502, 0). Without that token the cone is black.
                            float lSoccerDiscConeR = 0.0f, lSoccerDiscConeG = 0.0f, lSoccerDiscConeB = 0.0f;
                            if (lTokens.Length > 8 && lTokens[8] != null)
                            {
                                string[] lColorString = lTokens[8].Split(new char[] { ' ' });
                                lSoccerDiscConeR = int.Parse(lColorString[0]) / 255.0f;
                                lSoccerDiscConeG = int.Parse(lColorString[1]) / 255.0f;
                                lSoccerDiscConeB = int.Parse(lColorString[2]) / 255.0f;
                            }
                            lTempObject = (GameObject)GameObject.Instantiate(mDiscCone);
                            lTempObject.transform.localScale = new Vector3(SOCCER_DISCCONE_SCALE[mObjectsScale], SOCCER_DISCCONE_SCALE[mObjectsScale], SOCCER_DISCCONE_SCALE[mObjectsScale]);
                            Vector3 lDiscConePos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_DISCCONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.position = lDiscConePos;
                            {
                                Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>() as Renderer;
                                lTempRenderer.material.color = new Color(lSoccerDiscConeR, lSoccerDiscConeG, lSoccerDiscConeB);
                            }
                            break;

                        case ItemType.SOCCER_STICK:
                            lTempObject = (GameObject)GameObject.Instantiate(mStick);
                            lTempObject.transform.localScale = new Vector3(SOCCER_STICK_SCALE[mObjectsScale], SOCCER_STICK_SCALE[mObjectsScale], SOCCER_STICK_SCALE[mObjectsScale]);
                            Vector3 lStickPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_STICK_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.position = lStickPos;
                            break;
                            
                        case ItemType.SOCCER_FLAGSTICK:
                            lTempObject = (GameObject)GameObject.Instantiate(mFlagStick);
                            lTempObject.transform.localScale = new Vector3(SOCCER_FLAGSTICK_SCALE[mObjectsScale], SOCCER_FLAGSTICK_SCALE[mObjectsScale], SOCCER_FLAGSTICK_SCALE[mObjectsScale]);
                            Vector3 lFlagStickPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_FLAGSTICK_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.position = lFlagStickPos;
                            break;
                            
                        case ItemType.SOCCER_LADDERH:
                            lTempObject = (GameObject)GameObject.Instantiate(mLadderH);
                            lTempObject.transform.localScale = new Vector3(SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_Z[mObjectsScale]);
                            Vector3 lLadderPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_LADDER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.position = lLadderPos;
                            break;
                            
                        case ItemType.SOCCER_LADDERV:
                            lTempObject = (GameObject)GameObject.Instantiate(mLadderV);
                            lTempObject.transform.localScale = new Vector3(SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_Z[mObjectsScale]);
                            lLadderPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_LADDER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.position = lLadderPos;
                            break;

                        case ItemType.SOCCER_RING:
                            float lSoccerRingR = 0.0f, lSoccerRingG = 0.0f, lSoccerRingB = 0.0f;
                            if (lTokens.Length > 8 && lTokens[8] != null)
                            {
                                string[] lColorString = lTokens[8].Split(new char[] { ' ' });

                                lSoccerRingR = int.Parse(lColorString[0]) / 255.0f;
                                lSoccerRingG = int.Parse(lColorString[1]) / 255.0f;
                                lSoccerRingB = int.Parse(lColorString[2]) / 255.0f;
                            }
                            lTempObject = (GameObject)GameObject.Instantiate(mRing);
                            lTempObject.transform.localScale = new Vector3(SOCCER_RING_SCALE[mObjectsScale], SOCCER_RING_SCALE[mObjectsScale], SOCCER_RING_SCALE[mObjectsScale]);
                            Vector3 lRingPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_RING_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.position = lRingPos;
                            {
                                Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>() as Renderer;
                                lTempRenderer.material.color = new Color(lSoccerRingR, lSoccerRingG, lSoccerRingB);
                            }
                            break;

                        // All three coach variants get the away coach tag and follow the away
                        // team's flip state.
                        case ItemType.SOCCER_COACH_BLACK:
                        case ItemType.SOCCER_COACH_BROWN:
                        case ItemType.SOCCER_COACH_YELLOW:
                            bool lFlipCoach = false;
                            switch (itemType)
                            {
                                case ItemType.SOCCER_COACH_BLACK:
                                    lTempObject = (GameObject)GameObject.Instantiate(mCoach1);
                                    lTempObject.tag = COACH_AWAY_TAG;
                                    break;
                                case ItemType.SOCCER_COACH_BROWN:
                                    lTempObject = (GameObject)GameObject.Instantiate(mCoach2);
                                    lTempObject.tag = COACH_AWAY_TAG;
                                    break;
                                case ItemType.SOCCER_COACH_YELLOW:
                                    lTempObject = (GameObject)GameObject.Instantiate(mCoach3);
                                    lTempObject.tag = COACH_AWAY_TAG;
                                    break;
                            }
                            lFlipCoach = mFlipAwayTeam;
                            
                            lTempObject.transform.localScale = new Vector3(HAND_PLAYER_SCALE[mObjectsScale], HAND_PLAYER_SCALE[mObjectsScale], HAND_PLAYER_SCALE[mObjectsScale]);
                            lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), HAND_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                            lTempObject.transform.eulerAngles = new Vector3(0, lFlipCoach ? -float.Parse(lTokens[6], CultureInfo.InvariantCulture) : float.Parse(lTokens[6], CultureInfo.InvariantCulture), 0);
                            break;
                    }
                    
                    if (lTempObject != null)
                    {
                        mObjectList.Add(int.Parse(lTokens[1]), lTempObject);
                    }
                }
                break;

            // remove|id. The object and its label are unregistered and the object is destroyed;
            // unknown ids are ignored.
            case "remove":
                if (mObjectList.ContainsKey(int.Parse(lTokens[1])))
                {
                    GameObject go = mObjectList[int.Parse(lTokens[1])];
                    mObjectList.Remove(int.Parse(lTokens[1]));

                    if (mPlayerNames.ContainsKey(int.Parse(lTokens[1])))
                    {
                        mPlayerNames.Remove(int.Parse(lTokens[1]));
                    }
                    GameObject.Destroy(go);
                }
                break;

            // move|id|x|y|z. Only x and z change; the height stays the one set by the current
            // scale.
            case "move":
                GameObject tempObject = null;
                if (mObjectList.ContainsKey(int.Parse(lTokens[1])))
                {
                    tempObject = mObjectList[int.Parse(lTokens[1])];
                    tempObject.transform.position = new Vector3(float.Parse(lTokens[2], CultureInfo.InvariantCulture), tempObject.transform.position.y, float.Parse(lTokens[4], CultureInfo.InvariantCulture));
                }
                mPlayerOrderInvalid = true;
                break;

            // quality|n. The value is cast straight to QualityLevel, the same setting ExportImage
            // raises for the duration of a capture.
            case "quality":
                QualitySettings.currentLevel = (QualityLevel)(int.Parse(lTokens[1]));
                break;

            case "lang":
                switch (int.Parse(lTokens[1]))
                {
                    case LANGUAGE_ENUS:
                        mCurrentLabels = mLabels_enUs;
                        break;
                    case LANGUAGE_PTBR:
                        mCurrentLabels = mLabels_ptBr;
                        break;
                    case LANGUAGE_PTPT:
                        mCurrentLabels = mLabels_ptPt;
                        break;
                }
                break;

            case "stop":
                mReceivingMessages = false;
                break;
            
            // appdir|path. Sets the starting folder of the export dialog.
            case "appdir":
                mDataDirectory = lTokens[1];
                break;
            
            // logo|path|team. Team 0 or 1 replaces the background of style 35 or 36, the logo
            // boxes beside each team's controls.
            case "logo":
                int lTeamDescriptorType = int.Parse(lTokens[2]);
                {
                    Texture2D lNewTexture = null;
                    if (File.Exists(lTokens[1]))
                    {
                        lNewTexture = new Texture2D(4, 4);
                        FileStream fs = new FileStream(lTokens[1], FileMode.Open, FileAccess.Read);
                        byte[] imageData = new byte[fs.Length];
                        fs.Read(imageData, 0, (int)fs.Length);
                        fs.Close();
                        
                        lNewTexture.LoadImage(imageData);
                        
                        if (lTeamDescriptorType == 0)
                        {
                            mHomeTeamLogo = lNewTexture;
                            mGUISkin.customStyles[35].normal.background = mHomeTeamLogo;
                        }
                        if (lTeamDescriptorType == 1)
                        {
                            mAwayTeamLogo = lNewTexture;
                            mGUISkin.customStyles[36].normal.background = mAwayTeamLogo;
                        }
                    }
                }
                break;
            
            // tcolor|team|r|g|b. Components in 0 to 255 set the normal, on-normal and font colour
            // of all three distance styles for that team.
            case "tcolor":
                int lTextId = int.Parse(lTokens[1]);
                {
                    Color lTeamColor = new Color((int.Parse(lTokens[2]) / 255.0f), (int.Parse(lTokens[3]) / 255.0f), (int.Parse(lTokens[4]) / 255.0f));
                    switch (lTextId)
                    {
                        case 0:
                            mGUISkin.customStyles[37].normal.textColor = lTeamColor;
                            mGUISkin.customStyles[37].onNormal.textColor = lTeamColor;
                            mGUISkin.customStyles[37].font.material.color = lTeamColor;
                            mGUISkin.customStyles[38].normal.textColor = lTeamColor;
                            mGUISkin.customStyles[38].onNormal.textColor = lTeamColor;
                            mGUISkin.customStyles[38].font.material.color = lTeamColor;
                            mGUISkin.customStyles[39].normal.textColor = lTeamColor;
                            mGUISkin.customStyles[39].onNormal.textColor = lTeamColor;
                            mGUISkin.customStyles[39].font.material.color = lTeamColor;
                            break;
                        case 1:
                            mGUISkin.customStyles[40].normal.textColor = lTeamColor;
                            mGUISkin.customStyles[40].onNormal.textColor = lTeamColor;
                            mGUISkin.customStyles[40].font.material.color = lTeamColor;
                            mGUISkin.customStyles[41].normal.textColor = lTeamColor;
                            mGUISkin.customStyles[41].onNormal.textColor = lTeamColor;
                            mGUISkin.customStyles[41].font.material.color = lTeamColor;
                            mGUISkin.customStyles[42].normal.textColor = lTeamColor;
                            mGUISkin.customStyles[42].onNormal.textColor = lTeamColor;
                            mGUISkin.customStyles[42].font.material.color = lTeamColor;
                            break;
                    }
                }
                break;
            
            // name and number messages take a team (0 or 1) and "true"/"false". They take effect
            // on the next GUI pass, since labels are rebuilt on every pass.
            case "name":
                int lTeamNameId = int.Parse(lTokens[1]);
                {
                    switch (lTeamNameId)
                    {
                        case 0:
                            mShowHomeTeamName = bool.Parse(lTokens[2]);
                            break;
                        case 1:
                            mShowAwayTeamName = bool.Parse(lTokens[2]);
                            break;
                    }
                }
                break;
            
            case "number":
                int lTeamNumberId = int.Parse(lTokens[1]);
                {
                    switch (lTeamNumberId)
                    {
                        case 0:
                            mShowHomeTeamNumbers = bool.Parse(lTokens[2]);
                            break;
                        case 1:
                            mShowAwayTeamNumbers = bool.Parse(lTokens[2]);
                            break;
                    }
                }
                break;
            
            // show_team also updates the existing renderers at once.
            case "show_team":
                int lShowTeamId = int.Parse(lTokens[1]);
                {
                    switch (lShowTeamId)
                    {
                        case 0:
                            mShowHomeTeam = bool.Parse(lTokens[2]);
                            SwitchTeamVisible(0);
                            break;
                        case 1:
                            mShowAwayTeam = bool.Parse(lTokens[2]);
                            SwitchTeamVisible(1);
                            break;
                    }
                }
                break;
            
            // camera|n. Toggles the flag like a toolbar click, so an n equal to the current camera
            // resets that camera to its preset.
            case "camera":
                int lCameraId = int.Parse(lTokens[1]);
                {
                    switch (lCameraId)
                    {
                        case 0:
                            mCamera0Active = !mCamera0Active;
                            break;
                        case 1:
                            mCamera1Active = !mCamera1Active;
                            break;
                        case 2:
                            mCamera2Active = !mCamera2Active;
                            break;
                        case 3:
                            mCamera3Active = !mCamera3Active;
                            break;
                        case 4:
                            mCamera4Active = !mCamera4Active;
                            break;
                        case 5:
                            mCamera5Active = !mCamera5Active;
                            break;
                        case 6:
                            mCamera6Active = !mCamera6Active;
                            break;
                        case 7:
                            mCamera7Active = !mCamera7Active;
                            break;
                        case 8:
                            mCamera8Active = !mCamera8Active;
                            break;
                    }
                }
                UpdateActiveCamera();
                break;
            
            // move_camera, rotate_camera and zoom cast the integer to their enum without a range
            // check. An out-of-range value matches no direction and behaves like stopped.
            case "move_camera":
                CameraMovingType lCameraMovingType = (CameraMovingType) (int.Parse(lTokens[1]));
                mRemoteCameraMoving = lCameraMovingType;
                break;
            
            case "rotate_camera":
                CameraRotatingType lCameraRotatingType = (CameraRotatingType) (int.Parse(lTokens[1]));
                mRemoteCameraRotating = lCameraRotatingType;
                break;
            
            case "zoom":
                CameraZoomingType lCameraZoomingType = (CameraZoomingType) (int.Parse(lTokens[1]));
                mRemoteCameraZooming = lCameraZoomingType;
                break;
            
            // The value is parsed as an int, so "45" works but "45.5" throws a FormatException.
            case "zoom_value":
                float lFovChange = int.Parse(lTokens[1]);
                {
                    ZoomCameraToValue(lFovChange);
                }
                break;
            
            // scale|n. Accepts 0, 1 or 2 and applies it through UpdateScale.
            case "scale":
                int lObjectsScale = int.Parse(lTokens[1]);
                {
                    switch (lObjectsScale)
                    {
                        case 0:
                            mSmallScaleActive = true;
                            break;
                        case 1:
                            mMediumScaleActive = true;
                            break;
                        case 2:
                            mLargeScaleActive = true;
                            break;
                    }
                }
                UpdateScale();
                break;
            
            // flip|team|side. For home, side 0 flips and side 1 unflips; for away it is the other
            // way round. Each branch acts only when the state differs, so a repeated message does
            // not negate the yaw twice.
            case "flip":
                int lFlipTeamId = int.Parse(lTokens[1]);
                int lSide = int.Parse(lTokens[2]);
                {
                    if (lFlipTeamId == 0)
                    {
                        if (lSide == 0 && mFlipHomeTeam == false)
                        {
                            mFlipHomeTeam = true;
                            mFlipHomeTeamRight = false;
                            mFlipHomeTeamLeft = true;
                            FlipHomeTeam();
                        }
                        if (lSide == 1 && mFlipHomeTeam == true)
                        {
                            mFlipHomeTeam = false;
                            mFlipHomeTeamRight = true;
                            mFlipHomeTeamLeft = false;
                            FlipHomeTeam();
                        }
                    }
                    if (lFlipTeamId == 1)
                    {
                        if (lSide == 0 && mFlipAwayTeam == true)
                        {
                            mFlipAwayTeam = false;
                            mFlipAwayTeamRight = false;
                            mFlipAwayTeamLeft = true;
                            FlipAwayTeam();
                        }
                        if (lSide == 1 && mFlipAwayTeam == false)
                        {
                            mFlipAwayTeam = true;
                            mFlipAwayTeamRight = true;
                            mFlipAwayTeamLeft = false;
                            FlipAwayTeam();
                        }
                    }
                }
                break;
            
            // load|path. The path also becomes the file that SaveSettings writes on quit.
            case "load":
                mSettingsFile = lTokens[1];
                LoadSettings();
                break;
            
            // ui|bool. Hides or shows the whole toolbar; name labels are still drawn.
            case "ui":
                mToggleUI = bool.Parse(lTokens[1]);
                break;
        }

        yield break;
    }
    
    #endregion
    
    #region Other variables

    /// <summary>
    /// Index of the enabled camera, 0 to 8, whose scene object is named "Camera" plus the index.
    /// </summary>
    private static int                      mCameraIndex = 0;

    /// <summary>
    /// Current scale index, 0 to 2, into the scale and height tables.
    /// </summary>
    private static int                      mObjectsScale = 0;

    /// <summary>
    /// Home arrow flags: right lit when unflipped, left lit when flipped. mFlipHomeTeam holds the
    /// actual facing state.
    /// </summary>
    private static bool                     mFlipHomeTeamLeft = false;
    private static bool                     mFlipHomeTeamRight = true;
    private static bool                     mFlipHomeTeam = false;
    private static bool                     mShowHomeTeamNumbers = true;
    private static bool                     mShowHomeTeamName = false;
    private static bool                     mShowHomeTeam = true;

    /// <summary>
    /// The away arrows are paired the other way: left lit when unflipped, right lit when flipped.
    /// </summary>
    private static bool                     mFlipAwayTeamLeft = true;
    private static bool                     mFlipAwayTeamRight = false;
    private static bool                     mFlipAwayTeam = false;
    private static bool                     mShowAwayTeamNumbers = true;
    private static bool                     mShowAwayTeamName = false;
    private static bool                     mShowAwayTeam = true;
    
    /// <summary>
    /// Set by 'ui' messages; false hides the toolbar.
    /// </summary>
    private static bool                     mToggleUI = true;
    /// <summary>
    /// False while an export is pending or running.
    /// </summary>
    private static bool                     mShowGui = true;
    private static bool                     mStartedExport = false;
    /// <summary>
    /// Empty until an 'appdir' message arrives.
    /// </summary>
    private static string                   mDataDirectory = string.Empty;
    /// <summary>
    /// Empty until a 'load' message arrives; SaveSettings writes nothing while it is empty.
    /// </summary>
    private static string                   mSettingsFile = string.Empty;
    
    #endregion
}
