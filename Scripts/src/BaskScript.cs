#region Using Directives
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.Globalization;
using UnityEngine;
#endregion

/// <summary>
/// Unity callbacks split the work: Start loads prefabs and starts the receiver thread, Update picks
/// the layout table and runs queued messages, LateUpdate applies camera motion, OnGUI draws labels
/// and the toolbar, and OnApplicationQuit saves settings and closes the sockets. Most state is
/// static, so every instance of this component would share the same camera angles, flags, textures
/// and message queue.
/// </summary>
public class BaskScript : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// These values arrive in the second field of a "lang" message. ProcessMessage maps 0, 1 and 2
    /// to the English, Brazilian Portuguese and European Portuguese label arrays, and any other
    /// value leaves the current labels in place.
    /// </summary>
    private const int LANGUAGE_ENUS = 0;
    private const int LANGUAGE_PTBR = 1;
    private const int LANGUAGE_PTPT = 2;
    private const int HQ_WIDTH = 4096;    
    
    #endregion
    
    #region Inner Types

    /// <summary>
    /// Holds the pose of one preset camera as read back by ReadCameraState. CameraEulerAngles.x
    /// carries the yaw that LoadSettings copies into mCameraRotationX, .y carries the pitch for
    /// mCameraRotationY, and .z is always built as zero. UpdateCamera applies only the position and
    /// FOV, so callers must copy the angles into the rotation fields first.
    /// </summary>
    public struct CAMERA_STATE
    {
        // Camera position
        public Vector3 CameraPos;
        // Camera rotation
        public Vector3 CameraEulerAngles;
        // Camera field of view
        public float CameraFov;
    }    
    
    /// <summary>
    /// Wire values for "move_camera". The message's second field is cast straight to this enum, so
    /// 0 stops and 1 to 6 pick a direction, and reordering the members changes what a sender's
    /// numbers mean. UP and DOWN move along the ground plane through MoveCamera's forward input,
    /// while YUP and YDOWN change the camera's height.
    /// </summary>
    public enum CameraMovingType { STOPPED, LEFT, RIGHT, UP, DOWN, YUP, YDOWN };
    /// <summary>
    /// Cast from the "rotate_camera" field in the same way. The chosen direction is applied again
    /// on every LateUpdate until a message stores STOPPED.
    /// </summary>
    public enum CameraRotatingType { STOPPED, LEFT, RIGHT, UP, DOWN };
    /// <summary>
    /// Cast from the "zoom" field. ZOOM_OUT widens and ZOOM_IN narrows the field of view on every
    /// LateUpdate until STOPPED arrives.
    /// </summary>
    public enum CameraZoomingType { STOPPED, ZOOM_OUT, ZOOM_IN };    
    /// <summary>
    /// Field 2 of an "add" message is cast to this enum, so the member order is the numbering
    /// senders use: UNKNOW is 0, BASK_PLAYER 1, BASK_BALL 3, and so on up to SOCCER_COACH_YELLOW at
    /// 13. UNKNOW and BASK_VOID have no case in ProcessMessage, so an add with either creates and
    /// stores nothing.
    /// </summary>
    public enum ItemType { UNKNOW, BASK_PLAYER, BASK_VOID, BASK_BALL, BASK_CONE, SOCCER_DISCCONE, SOCCER_STICK, SOCCER_FLAGSTICK, SOCCER_LADDERH, SOCCER_LADDERV, SOCCER_RING, SOCCER_COACH_BLACK, SOCCER_COACH_BROWN, SOCCER_COACH_YELLOW };

    #endregion

    #region Prefabs

    /// <summary>
    /// Prefab templates loaded from Resources in Start and cloned with Instantiate by the "add"
    /// handler. They are static and stay null until Start has run.
    /// </summary>
    private static GameObject mBasqPlayer = null;
    private static GameObject mBasqBall = null;
    private static GameObject mBasqCone = null;
    private static GameObject mDiscCone = null;
    private static GameObject mStick = null;
    private static GameObject mFlagStick = null;
    private static GameObject mLadderV = null;
    private static GameObject mLadderH = null;
    private static GameObject mRing = null;
    private static GameObject mCoach1 = null;
    private static GameObject mCoach2 = null;
    private static GameObject mCoach3 = null;

    #endregion

    #region Fields

    // Thread to receive inter-application messages
    private static Thread mMessageThread;
    // Controls if application is receiving messages
    private static bool mReceivingMessages;
    // Application current width
    private static int mCurrentWidth = 0;
    // Application current height
    private static int mCurrentHeight = 0;

    // Holds dinamically created objects
    private Dictionary<int, GameObject> mObjectList = new Dictionary<int, GameObject>();
    // Holds player names to be displayed during execution
    private Dictionary<int, string> mPlayerNames = new Dictionary<int, string>();

    // GUI objects
    public GUISkin mGUISkin = null;

    // Camera boundaries (in game space) to hold camera inside the field
    private float CAMERA_X_MIN = -4.0f;
    /// <summary>
    /// MoveCamera clamps the camera position into this box after every step, checking each axis
    /// separately. For example, a step that would take x to 11.0 leaves it at 10.5, and the height
    /// never drops below 2.0 or rises above 9.0.
    /// </summary>
    private float CAMERA_X_MAX = 10.5f;
    private float CAMERA_Y_MIN = 2.0f;
    private float CAMERA_Y_MAX = 9.0f;
    private float CAMERA_Z_MIN = -9.0f;
    private float CAMERA_Z_MAX = 9.0f;

    // Camera angle boundaries (in degrees)
    public float mCameraMinimumX = -360.0f;
    /// <summary>
    /// ClampAngle applies these after each rotation step. The ±360 yaw range only stops the value
    /// from growing without end, while the ±90 pitch range keeps the camera from tipping past
    /// straight up or straight down.
    /// </summary>
    public float mCameraMaximumX = 360.0f;
    public float mCameraMinimumY = -90.0f;
    public float mCameraMaximumY = 90.0f;

    /// <summary>
    /// Current yaw in degrees. RotateCamera adds to it and rebuilds the camera rotation from it,
    /// SetCamera and LoadSettings load it from a camera slot, and SaveCameraParameters copies it
    /// back into the slot for mCameraIndex.
    /// </summary>
    public static float mCameraRotationX = 0.0f;
    /// <summary>
    /// Pitch counterpart of mCameraRotationX. Negative values tilt the view downward, so the
    /// presets near -43 look down at the field and camera 8's -90 looks straight down.
    /// </summary>
    public static float mCameraRotationY = 0.0f;

    // Camera field of view
    private float mDefaultFov = 70.0f;
    // Camera field of view max value (in degrees)
    public int mFovMax = 90;
    // Camera field of view min value (in degrees)
    public int mFovMin = 20;

    // Current camera field of view
    private float mCurrentFov = 70.0f;

    #endregion
    
    #region Cameras

    // Camera 0 default rotation horizontally
    private float mCamera0RotationX = 0.0f;
    // Camera 0 default rotation vertically
    private float mCamera0RotationY = -43.00783f;

    // Camera 0 default position
    private Vector3 mCamera0Pos = new Vector3(3.250039f, 5.472670f, -6.233822f);    
    // Camera 0 current rotation horizontally
    private float mCamera0CurrentRotationX = 0.0f;
    // Camera 0 current rotation vertically
    private float mCamera0CurrentRotationY = -43.00783f;
    // Camera 0 current position
    private Vector3 mCamera0CurrentPos = new Vector3(3.250039f, 5.472670f, -6.233822f);
    // Camera 0 current FOV
    private float mCamera0CurrentFov = 60.0f;

    // Camera 1 default rotation horizontally
    private float mCamera1RotationX = 179.6205f;
    // Camera 1 default rotation vertically
    private float mCamera1RotationY = -43.00784f;
    // Camera 1 default position
    private Vector3 mCamera1Pos = new Vector3(3.250039f, 5.472670f, 6.233822f);
    // Camera 1 current rotation horizontally
    private float mCamera1CurrentRotationX = 179.6205f;
    // Camera 1 current rotation vertically
    private float mCamera1CurrentRotationY = -43.00784f;
    // Camera 1 current position
    private Vector3 mCamera1CurrentPos = new Vector3(3.250039f, 5.472670f, 6.233822f);
    // Camera 1 current FOV
    private float mCamera1CurrentFov = 60.0f;

    // Camera 2 default rotation horizontally
    private float mCamera2RotationX = 53.305290f;
    // Camera 2 default rotation vertically
    private float mCamera2RotationY = -42.32022f;
    // Camera 2 default position
    private Vector3 mCamera2Pos = new Vector3(-2.118053f, 4.475519f, -3.236368f);
    // Camera 2 current rotation horizontally
    private float mCamera2CurrentRotationX = 53.305290f;
    // Camera 2 current rotation vertically
    private float mCamera2CurrentRotationY = -42.32022f;
    // Camera 2 current position
    private Vector3 mCamera2CurrentPos = new Vector3(-2.118053f, 4.475519f, -3.236368f);
    // Camera 2 current FOV
    private float mCamera2CurrentFov = 60.0f;

    // Camera 3 default rotation horizontally
    private float mCamera3RotationX = 125.305300f;
    // Camera 3 default rotation vertically
    private float mCamera3RotationY = -42.32023f;
    // Camera 3 default position
    private Vector3 mCamera3Pos = new Vector3(-2.118053f, 4.475519f, 3.236368f);
    // Camera 3 current rotation horizontally
    private float mCamera3CurrentRotationX = 125.305300f;
    // Camera 3 current rotation vertically
    private float mCamera3CurrentRotationY = -42.32023f;
    // Camera 3 current position
    private Vector3 mCamera3CurrentPos = new Vector3(-2.118053f, 4.475519f, 3.236368f);
    // Camera 3 current FOV
    private float mCamera3CurrentFov = 60.0f;

    // Camera 4 default rotation horizontally
    private float mCamera4RotationX = 234.1102f;
    // Camera 4 default rotation vertically
    private float mCamera4RotationY = -41.8043f;
    // Camera 4 default position
    private Vector3 mCamera4Pos = new Vector3(8.677473f, 4.48189f, 3.240491f);
    // Camera 4 current rotation horizontally
    private float mCamera4CurrentRotationX = 234.1102f;
    // Camera 4 current rotation vertically
    private float mCamera4CurrentRotationY = -41.8043f;
    // Camera 4 current position
    private Vector3 mCamera4CurrentPos = new Vector3(8.677473f, 4.48189f, 3.240491f);
    // Camera 4 current FOV
    private float mCamera4CurrentFov = 60.0f;

    // Camera 5 default rotation horizontally
    private float mCamera5RotationX = 308.1102f;
    // Camera 5 default rotation vertically
    private float mCamera5RotationY = -41.8043f;
    // Camera 5 default position
    private Vector3 mCamera5Pos = new Vector3(8.677473f, 4.48189f, -3.240491f);
    // Camera 5 current rotation horizontally
    private float mCamera5CurrentRotationX = 308.1102f;
    // Camera 5 current rotation vertically
    private float mCamera5CurrentRotationY = -41.8043f;
    // Camera 5 current position
    private Vector3 mCamera5CurrentPos = new Vector3(8.677473f, 4.48189f, -3.240491f);
    // Camera 5 current FOV
    private float mCamera5CurrentFov = 60.0f;

    // Camera 6 default rotation horizontally
    private float mCamera6RotationX = 90.00f;
    // Camera 6 default rotation vertically
    private float mCamera6RotationY = -43.00784f;
    // Camera 6 default position
    private Vector3 mCamera6Pos = new Vector3(-3.44f, 5.472670f, 0.0f);
    // Camera 6 current rotation horizontally
    private float mCamera6CurrentRotationX = 90.00f;
    // Camera 6 current rotation vertically
    private float mCamera6CurrentRotationY = -43.00784f;
    // Camera 6 current position
    private Vector3 mCamera6CurrentPos = new Vector3(-3.44f, 5.472670f, 0.0f);
    // Camera 6 current FOV
    private float mCamera6CurrentFov = 60.0f;

    // Camera 7 default rotation horizontally
    private float mCamera7RotationX = 270.00f;
    // Camera 7 default rotation vertically
    private float mCamera7RotationY = -43.00784f;
    // Camera 7 default position
    private Vector3 mCamera7Pos = new Vector3(10.0f, 5.472670f, 0.0f);
    // Camera 7 current rotation horizontally
    private float mCamera7CurrentRotationX = 270.00f;
    // Camera 7 current rotation vertically
    private float mCamera7CurrentRotationY = -43.00784f;
    // Camera 7 current position
    private Vector3 mCamera7CurrentPos = new Vector3(10.0f, 5.472670f, 0.0f);
    // Camera 7 current FOV
    private float mCamera7CurrentFov = 60.0f;

    // Camera 8 default rotation horizontally
    private float mCamera8RotationX = 0.0f;
    // Camera 8 default rotation vertically
    private float mCamera8RotationY = -90.0f;

    // Camera 8 default position
    private Vector3 mCamera8Pos = new Vector3(3.250039f, 8.495272f, -0.5f);
    // Camera 8 current rotation horizontally
    private float mCamera8CurrentRotationX = 0.0f;
    // Camera 8 current rotation vertically
    private float mCamera8CurrentRotationY = -90.0f;
    // Camera 8 current position
    private Vector3 mCamera8CurrentPos = new Vector3(3.250039f, 8.495272f, -0.5f);
    // Camera 8 current FOV
    private float mCamera8CurrentFov = 60.0f;

    #endregion
    
    #region GUI

    /// <summary>
    /// Toggle flags for the nine camera buttons. GUI.Toggle, the "camera" message and LoadSettings
    /// flip them, and UpdateActiveCamera treats any flag that disagrees with mCameraIndex as a
    /// request to switch, then leaves only the chosen camera's flag set.
    /// </summary>
    private bool mCamera0Active = true;
    private bool mCamera1Active = false;
    private bool mCamera2Active = false;
    private bool mCamera3Active = false;
    private bool mCamera4Active = false;
    private bool mCamera5Active = false;
    private bool mCamera6Active = false;
    private bool mCamera7Active = false;
    private bool mCamera8Active = false;
    private bool mCamera9Active = false;

    /// <summary>
    /// Toggle flags for the three object-scale buttons. DrawGui keeps at least one of them on, and
    /// UpdateScale turns a newly set flag into a ScaleObjects call, after which only that flag
    /// stays true.
    /// </summary>
    private bool mSmallScaleActive = true;
    private bool mMediumScaleActive = false;
    private bool mLargeScaleActive = false;

    /// <summary>
    /// Layout table for windows up to 700 pixels wide, selected in Update. Entries are read only
    /// through the GUI_* index constants: even indices hold top offsets in pixels and odd ones hold
    /// left offsets or gaps. DrawGui adds some of them as they are and multiplies others by the
    /// width ratio. All five tables must keep 82 entries in the same order.
    /// </summary>
    private float[] mGUIPositions600 = new float[] { 7.0f,  // 0
                                                    5.0f,   // 1
                                                    53.0f,  // 2
                                                    46.0f,  // 3
                                                    1.0f,   // 4
                                                    46.0f,  // 5
                                                    55.0f,  // 6
                                                    -7.0f,  // 7
                                                    0.0f,   // 8
                                                    -7.0f,  // 9
                                                    0.0f,   // 10
                                                    90.0f,  // 11
                                                    53.0f,  // 12
                                                    90.0f,  // 13
                                                    28.0f,  // 14
                                                    -5.0f,  // 15
                                                    28.0f,  // 16
                                                    90.0f,  // 17
                                                    30.0f,  // 18
                                                    47.0f,  // 19
                                                    24.0f,  // 20
                                                    5.0f,   // 21
                                                    24.0f,  // 22
                                                    44.0f,  // 23
                                                    6.0f,   // 24
                                                    17.0f,  // 25
                                                    50.0f,  // 26
                                                    17.0f,  // 27
                                                    28.0f,  // 28
                                                    22.0f,  // 29
                                                    2.0f,   // 30
                                                    70.0f,  // 31
                                                    38.0f,  // 32
                                                    70.0f,  // 33
                                                    24.0f,  // 34
                                                    5.0f,   // 35
                                                    24.0f,  // 36
                                                    46.0f,  // 37
                                                    6.0f,   // 38
                                                    17.0f,  // 39
                                                    50.0f,  // 40
                                                    18.0f,  // 41
                                                    28.0f,  // 42
                                                    23.0f,  // 43
                                                    20.0f,  // 44
                                                    5.0f,   // 45
                                                    33.0f,  // 46
                                                    35.0f,  // 47
                                                    20.0f,  // 48
                                                    154.0f, // 49
                                                    25.0f,  // 50
                                                    5.0f,   // 51
                                                    16.0f,  // 52
                                                    15.0f,  // 53
                                                    8.0f,   // 54
                                                    40.0f,  // 55
                                                    0.0f,   // 56
                                                    5.0f,   // 57
                                                    5.0f,   // 58
                                                    2.0f,   // 59
                                                    39.0f,  // 60
                                                    2.0f,   // 61
                                                    25.0f,  // 62
                                                    72.0f,  // 63
                                                    16.0f,  // 64
                                                    93.0f,  // 65
                                                    25.0f,  // 66
                                                    109.0f, // 67
                                                    0.0f,   // 68
                                                    5.0f,   // 69
                                                    5.0f,   // 70
                                                    87.0f,  // 71
                                                    39.0f,  // 72
                                                    87.0f,  // 73
                                                    25.0f,  // 74
                                                    18.0f,  // 75
                                                    16.0f,  // 76
                                                    39.0f,  // 77
                                                    16.0f,  // 78
                                                    55.0f,  // 79
                                                    20.0f,  // 80
                                                    30.0f   // 81
                                                   };

    /// <summary>
    /// Layout table for widths from 701 to 900 pixels. It uses the same index layout as
    /// mGUIPositions600 and differs only in a few offsets.
    /// </summary>
    private float[] mGUIPositions700 = new float[] { 7.0f,  // 0
                                                    5.0f,   // 1
                                                    53.0f,  // 2
                                                    46.0f,  // 3
                                                    1.0f,   // 4
                                                    46.0f,  // 5
                                                    55.0f,  // 6
                                                    -7.0f,  // 7
                                                    0.0f,   // 8
                                                    -7.0f,  // 9
                                                    0.0f,   // 10
                                                    90.0f,  // 11
                                                    53.0f,  // 12
                                                    90.0f,  // 13
                                                    28.0f,  // 14
                                                    -5.0f,  // 15
                                                    28.0f,  // 16
                                                    90.0f,  // 17
                                                    30.0f,  // 18
                                                    47.0f,  // 19
                                                    24.0f,  // 20
                                                    5.0f,   // 21
                                                    24.0f,  // 22
                                                    44.0f,  // 23
                                                    6.0f,   // 24
                                                    17.0f,  // 25
                                                    50.0f,  // 26
                                                    17.0f,  // 27
                                                    28.0f,  // 28
                                                    22.0f,  // 29
                                                    2.0f,   // 30
                                                    70.0f,  // 31
                                                    38.0f,  // 32
                                                    70.0f,  // 33
                                                    24.0f,  // 34
                                                    5.0f,   // 35
                                                    24.0f,  // 36
                                                    45.0f,  // 37
                                                    6.0f,   // 38
                                                    17.0f,  // 39
                                                    50.0f,  // 40
                                                    18.0f,  // 41
                                                    28.0f,  // 42
                                                    23.0f,  // 43
                                                    20.0f,  // 44
                                                    5.0f,   // 45
                                                    33.0f,  // 46
                                                    35.0f,  // 47
                                                    20.0f,  // 48
                                                    154.0f, // 49
                                                    25.0f,  // 50
                                                    5.0f,   // 51
                                                    16.0f,  // 52
                                                    15.0f,  // 53
                                                    8.0f,   // 54
                                                    40.0f,  // 55                                
                                                    0.0f,   // 56
                                                    90.0f,  // 57
                                                    5.0f,   // 58
                                                    16.0f,  // 59
                                                    39.0f,  // 60
                                                    16.0f,  // 61
                                                    25.0f,  // 62
                                                    61.0f,  // 63
                                                    16.0f,  // 64
                                                    82.0f,  // 65
                                                    25.0f,  // 66
                                                    98.0f,  // 67
                                                    0.0f,   // 68
                                                    5.0f,   // 69
                                                    5.0f,   // 70
                                                    87.0f,  // 71
                                                    39.0f,  // 72
                                                    87.0f,  // 73
                                                    25.0f,  // 74
                                                    18.0f,  // 75
                                                    16.0f,  // 76
                                                    39.0f,  // 77
                                                    16.0f,  // 78
                                                    55.0f,  // 79
                                                    20.0f,  // 80
                                                    40.0f   // 81
                                                   };

    /// <summary>
    /// Layout table for widths from 901 to 999 pixels, with the same index layout.
    /// </summary>
    private float[] mGUIPositions900 = new float[] { 7.0f,  // 0
                                                    20.0f,  // 1
                                                    53.0f,  // 2
                                                    46.0f,  // 3
                                                    1.0f,   // 4
                                                    46.0f,  // 5
                                                    55.0f,  // 6
                                                    -7.0f,  // 7
                                                    0.0f,   // 8
                                                    -7.0f,  // 9
                                                    0.0f,   // 10
                                                    90.0f,  // 11
                                                    53.0f,  // 12
                                                    90.0f,  // 13
                                                    28.0f,  // 14
                                                    -5.0f,  // 15
                                                    28.0f,  // 16
                                                    90.0f,  // 17
                                                    30.0f,  // 18
                                                    47.0f,  // 19
                                                    24.0f,  // 20
                                                    15.0f,  // 21
                                                    24.0f,  // 22
                                                    44.0f,  // 23
                                                    6.0f,   // 24
                                                    17.0f,  // 25
                                                    50.0f,  // 26
                                                    17.0f,  // 27
                                                    28.0f,  // 28
                                                    22.0f,  // 29
                                                    2.0f,   // 30
                                                    70.0f,  // 31
                                                    38.0f,  // 32
                                                    70.0f,  // 33
                                                    24.0f,  // 34
                                                    15.0f,  // 35
                                                    24.0f,  // 36
                                                    45.0f,  // 37
                                                    6.0f,   // 38
                                                    17.0f,  // 39
                                                    50.0f,  // 40
                                                    18.0f,  // 41
                                                    28.0f,  // 42
                                                    23.0f,  // 43
                                                    20.0f,  // 44
                                                    35.0f,  // 45
                                                    33.0f,  // 46
                                                    35.0f,  // 47
                                                    20.0f,  // 48
                                                    0.0f,   // 49
                                                    25.0f,  // 50
                                                    5.0f,   // 51
                                                    16.0f,  // 52
                                                    15.0f,  // 53
                                                    8.0f,   // 54
                                                    40.0f,  // 55                                
                                                    0.0f,   // 56
                                                    90.0f,  // 57
                                                    5.0f,   // 58
                                                    16.0f,  // 59
                                                    39.0f,  // 60
                                                    16.0f,  // 61
                                                    25.0f,  // 62
                                                    61.0f,  // 63
                                                    16.0f,  // 64
                                                    82.0f,  // 65
                                                    25.0f,  // 66
                                                    98.0f,  // 67
                                                    0.0f,   // 68
                                                    5.0f,   // 69
                                                    5.0f,   // 70
                                                    87.0f,  // 71
                                                    39.0f,  // 72
                                                    87.0f,  // 73
                                                    25.0f,  // 74
                                                    18.0f,  // 75
                                                    16.0f,  // 76
                                                    39.0f,  // 77
                                                    16.0f,  // 78
                                                    55.0f,  // 79
                                                    20.0f,  // 80
                                                    40.0f   // 81
                                                   };

    /// <summary>
    /// Layout table for widths from 1000 to 1199 pixels, with the same index layout.
    /// </summary>
    private float[] mGUIPositions1000 = new float[] { 7.0f,  // 0
                                                    20.0f,  // 1
                                                    53.0f,  // 2
                                                    46.0f,  // 3
                                                    1.0f,   // 4
                                                    46.0f,  // 5
                                                    55.0f,  // 6
                                                    -7.0f,  // 7
                                                    0.0f,   // 8
                                                    -7.0f,  // 9
                                                    0.0f,   // 10
                                                    90.0f,  // 11
                                                    53.0f,  // 12
                                                    90.0f,  // 13
                                                    28.0f,  // 14
                                                    -5.0f,  // 15
                                                    28.0f,  // 16
                                                    90.0f,  // 17
                                                    30.0f,  // 18
                                                    47.0f,  // 19
                                                    24.0f,  // 20
                                                    30.0f,  // 21
                                                    24.0f,  // 22
                                                    44.0f,  // 23
                                                    6.0f,   // 24
                                                    17.0f,  // 25
                                                    50.0f,  // 26
                                                    17.0f,  // 27
                                                    28.0f,  // 28
                                                    22.0f,  // 29
                                                    2.0f,   // 30
                                                    70.0f,  // 31
                                                    38.0f,  // 32
                                                    70.0f,  // 33
                                                    24.0f,  // 34
                                                    20.0f,  // 35
                                                    24.0f,  // 36
                                                    45.0f,  // 37
                                                    6.0f,   // 38
                                                    17.0f,  // 39
                                                    50.0f,  // 40
                                                    18.0f,  // 41
                                                    28.0f,  // 42
                                                    23.0f,  // 43
                                                    20.0f,  // 44
                                                    20.0f,  // 45
                                                    33.0f,  // 46
                                                    35.0f,  // 47
                                                    20.0f,  // 48
                                                    152.0f, // 49
                                                    25.0f,  // 50
                                                    5.0f,   // 51
                                                    16.0f,  // 52
                                                    15.0f,  // 53
                                                    8.0f,   // 54
                                                    40.0f,  // 55                                
                                                    0.0f,   // 56
                                                    90.0f,  // 57
                                                    5.0f,   // 58
                                                    16.0f,  // 59
                                                    39.0f,  // 60
                                                    16.0f,  // 61
                                                    25.0f,  // 62
                                                    61.0f,  // 63
                                                    16.0f,  // 64
                                                    82.0f,  // 65
                                                    25.0f,  // 66
                                                    98.0f,  // 67
                                                    0.0f,   // 68
                                                    5.0f,   // 69
                                                    5.0f,   // 70
                                                    87.0f,  // 71
                                                    39.0f,  // 72
                                                    87.0f,  // 73
                                                    25.0f,  // 74
                                                    18.0f,  // 75
                                                    16.0f,  // 76
                                                    39.0f,  // 77
                                                    16.0f,  // 78
                                                    55.0f,  // 79
                                                    20.0f,  // 80
                                                    10.0f   // 81
                                                   };

    /// <summary>
    /// Layout table for widths of 1200 pixels and more. From 1280 pixels DrawGui replaces the
    /// camera frame's left position with a centered start, and every later frame is measured from
    /// there.
    /// </summary>
    private float[] mGUIPositions1200 = new float[] { 7.0f,  // 0
                                                    45.0f,  // 1
                                                    53.0f,  // 2
                                                    46.0f,  // 3
                                                    1.0f,   // 4
                                                    46.0f,  // 5
                                                    55.0f,  // 6
                                                    -7.0f,  // 7
                                                    0.0f,   // 8
                                                    -7.0f,  // 9
                                                    0.0f,   // 10
                                                    90.0f,  // 11
                                                    53.0f,  // 12
                                                    90.0f,  // 13
                                                    28.0f,  // 14
                                                    -5.0f,  // 15
                                                    28.0f,  // 16
                                                    90.0f,  // 17
                                                    30.0f,  // 18
                                                    47.0f,  // 19
                                                    24.0f,  // 20
                                                    45.0f,  // 21
                                                    24.0f,  // 22
                                                    44.0f,  // 23
                                                    6.0f,   // 24
                                                    17.0f,  // 25
                                                    50.0f,  // 26
                                                    17.0f,  // 27
                                                    28.0f,  // 28
                                                    22.0f,  // 29
                                                    2.0f,   // 30
                                                    70.0f,  // 31
                                                    38.0f,  // 32
                                                    70.0f,  // 33
                                                    24.0f,  // 34
                                                    32.0f,  // 35
                                                    24.0f,  // 36
                                                    45.0f,  // 37
                                                    6.0f,   // 38
                                                    17.0f,  // 39
                                                    50.0f,  // 40
                                                    18.0f,  // 41
                                                    28.0f,  // 42
                                                    23.0f,  // 43
                                                    20.0f,  // 44
                                                    38.0f,  // 45
                                                    33.0f,  // 46
                                                    35.0f,  // 47
                                                    20.0f,  // 48
                                                    152.0f, // 49
                                                    25.0f,  // 50
                                                    22.0f,  // 51
                                                    16.0f,  // 52
                                                    15.0f,  // 53
                                                    8.0f,   // 54
                                                    40.0f,  // 55                                
                                                    0.0f,   // 56
                                                    58.0f,  // 57
                                                    5.0f,   // 58
                                                    16.0f,  // 59
                                                    39.0f,  // 60
                                                    16.0f,  // 61
                                                    25.0f,  // 62
                                                    61.0f,  // 63
                                                    16.0f,  // 64
                                                    82.0f,  // 65
                                                    25.0f,  // 66
                                                    98.0f,  // 67
                                                    0.0f,   // 68
                                                    26.0f,  // 69
                                                    5.0f,   // 70
                                                    87.0f,  // 71
                                                    39.0f,  // 72
                                                    87.0f,  // 73
                                                    25.0f,  // 74
                                                    18.0f,  // 75
                                                    16.0f,  // 76
                                                    39.0f,  // 77
                                                    16.0f,  // 78
                                                    55.0f,  // 79
                                                    20.0f,  // 80
                                                    32.0f   // 81                                              
                                                    };
    
    #endregion
    
    #region Language

    /// <summary>
    /// Brazilian Portuguese tooltips, selected by "lang|1". Each array is indexed by the TXT_*
    /// constants, so all three language arrays must hold the same 40 entries in the same order, or
    /// tooltips shift or an index runs past the end.
    /// </summary>
    private string[] mLabels_ptBr = new string[] {
        "Clique no ícone da câmera desejada para trocar a visão",
        "Trocar para câmera lateral",
        "Trocar para câmera lateral oposta",
        "Trocar para câmera adversário esquerda",
        "Trocar para câmera adversário direita",
        "Trocar para câmera adversário gol",
        "Trocar para câmera casa esquerda",
        "Trocar para câmera casa direita",
        "Trocar para câmera casa gol",
        "Trocar para câmera aérea",
        "Clique e segure o botão do mouse para mover a câmera para a esquerda",
        "Clique e segure o botão do mouse para mover a câmera para a direta",
        "Clique e segure o botão do mouse para mover a câmera para cima",
        "Clique e segure o botão do mouse para mover a câmera para baixo",
        "Clique e segure o botão do mouse para mover a câmera livremente",
        "Clique e segure o botão do mouse para girar a câmera para a esquerda",
        "Clique e segure o botão do mouse para girar a câmera para a direita",
        "Clique e segure o botão do mouse para girar a câmera para cima",
        "Clique e segure o botão do mouse para girar a câmera para baixo",
        "Clique e segure o botão do mouse para girar a câmera livremente",
        "Clique para exibir/esconder os nomes dos jogadores do time da casa",
        "Clique para exibir/esconder o número dos jogadores do time da casa",
        "Clique para inverter o lado dos jogadores do time da casa",
        "Clique para exibir/esconder os jogadores do time da casa",
        "Clique para inverter o lado dos jogadores do time da casa",        
        "Clique para colocar os objetos na escala pequena",
        "Clique para colocar os objetos na escala média",
        "Clique para colocar os objetos na escala grande",
        "Clique para exibir/esconder os nomes dos jogadores do time adversário",
        "Clique para exibir/esconder o número dos jogadores do time adversário",
        "Clique para inverter o lado dos jogadores do time adversário",
        "Clique para exibir/esconder os jogadores do time adversário",
        "Clique para inverter o lado dos jogadores do time adversário",
        "Clique e segure o botão do mouse para aumentar o zoom",
        "Clique e segure o botão do mouse para diminuir o zoom",
        "Clique para exportar a visualização 3D como uma imagem",
        "Clique e segure o botão do mouse para mover a câmera para a frente",
        "Clique e segure o botão do mouse para mover a câmera para trás",
        "Movimente o mouse para mover a câmera",
        "Movimente o mouse para girar a câmera"
    };

    /// <summary>
    /// European Portuguese tooltips, selected by "lang|2", in the same TXT_* order.
    /// </summary>
    private string[] mLabels_ptPt = new string[] {
        "Clique no ícone da câmera desejada para trocar a visão", 
        "Trocar para câmera lateral", 
        "Trocar para câmera lateral oposta", 
        "Trocar para câmera da baliza adversária esquerda", 
        "Trocar para câmera da baliza adversária direita", 
        "Trocar para câmera da baliza adversária", 
        "Trocar para câmera da baliza da casa esquerda", 
        "Trocar para câmera da baliza da casa direita", 
        "Trocar para câmera da baliza da casa", 
        "Trocar para câmera aérea", 
        "Clique e segure o botão do rato para mover a câmera para a esquerda", 
        "Clique e segure o botão do rato para mover a câmera para a direta", 
        "Clique e segure o botão do rato para mover a câmera para cima", 
        "Clique e segure o botão do rato para mover a câmera para baixo", 
        "Clique e segure o botão do rato para mover a câmera livremente", 
        "Clique e segure o botão do rato para girar a câmera para a esquerda", 
        "Clique e segure o botão do rato para girar a câmera para a direita", 
        "Clique e segure o botão do rato para girar a câmera para cima", 
        "Clique e segure o botão do rato para girar a câmera para baixo", 
        "Clique e segure o botão do rato para girar a câmera livremente", 
        "Clique para exibir/esconder os nomes dos jogadores da equipa da casa", 
        "Clique para exibir/esconder o número dos jogadores da equipa da casa", 
        "Clique para inverter o lado dos jogadores da equipa da casa", 
        "Clique para exibir/esconder os jogadores da equipa da casa", 
        "Clique para inverter o lado dos jogadores da equipa da casa", 
        "Clique para colocar os objetos na escala pequena", 
        "Clique para colocar os objetos na escala média", 
        "Clique para colocar os objetos na escala grande", 
        "Clique para exibir/esconder os nomes dos jogadores da equipa adversária", 
        "Clique para exibir/esconder o número dos jogadores da equipa adversária", 
        "Clique para inverter o lado dos jogadores da equipa adversária", 
        "Clique para exibir/esconder os jogadores da equipa adversária", 
        "Clique para inverter o lado dos jogadores da equipa adversária", 
        "Clique e segure o botão do rato para aumentar o zoom", 
        "Clique e segure o botão do rato para diminuir o zoom", 
        "Clique para exportar a visualização 3D como uma imagem", 
        "Clique e segure o botão do rato para mover a câmera para a frente", 
        "Clique e segure o botão do rato para mover a câmera para trás", 
        "Movimente o rato para mover a câmera", 
        "Movimente o rato para girar a câmera" 
    };

    /// <summary>
    /// English tooltips, set in Start and selected again by "lang|0".
    /// </summary>
    private string[] mLabels_enUs = new string[] {
        "Click a camera icon to switch among angles",
        "Switch to side camera",
        "Switch to opposite side camera",
        "Switch to left away team camera",
        "Switch to right away team camera",
        "Switch to back away team camera",
        "Switch to left home team camera",
        "Switch to right home team camera",
        "Switch to back home team camera",
        "Switch to aerial camera",
        "Click and hold to move the camera to the left",
        "Click and hold to move the camera to the right",
        "Click and hold to move the camera up",
        "Click and hold to move the camera down",
        "Click and hold to freely move the camera",
        "Click and hold to rotate the camera to the left",
        "Click and hold to rotate the camera to the right",
        "Click and hold to rotate the camera up",
        "Click and hold to rotate the camera down",
        "Click and hold to freely rotate the camera",
        "Click to show/hide the home team players' name",
        "Click to show/hide the home team players' number",
        "Click to flip the home team players",
        "Click to show/hide the home team players",
        "Click to flip the home team players",
        "Click to switch to small object scale",
        "Click to switch to medium object scale",
        "Click to switch to large object scale",
        "Click to show/hide the away team players' name",
        "Click to show/hide the away team players' number",
        "Click to flip the away team players",
        "Click to show/hide the away team players",
        "Click to flip the away team players",
        "Click and hold to zoom the camera in",
        "Click and hold to zoom the camera out",
        "Click to export 3D-view as image",
        "Click and hold to move the camera forward",
        "Click and hold to move the camera backward",
        "Move the the mouse to move the camera",
        "Move the mouse to rotate the camera"
    };

    /// <summary>
    /// Points at one of the three label arrays. DrawGui reads tooltips from it, and only Start and
    /// the "lang" message replace it.
    /// </summary>
    private string[] mCurrentLabels;

    #endregion

    #region Information

    /// <summary>
    /// UDP port that the receiver binds on the loopback address only, so datagrams must come from
    /// the same machine.
    /// </summary>
    private static int mListenPort = 10666;
    /// <summary>
    /// Port on the loopback address that every "ack" reply is sent to.
    /// </summary>
    private static int mSendPort = 11666;
    /// <summary>
    /// Textures loaded from image files by "texture" and "logo" messages. New home and away players
    /// are created with mHomeTeamTexture and mAwayTeamTexture, which stay null until a texture
    /// message for that team has arrived.
    /// </summary>
    private static Texture2D mHomeTeamTexture = null;
    private static Texture2D mAwayTeamTexture = null;
    private static Texture2D mGKHomeTeamTexture = null;
    private static Texture2D mGKAwayTeamTexture = null;
    private static Texture2D mHomeTeamLogo = null;
    private static Texture2D mAwayTeamLogo = null;

    /// <summary>
    /// Handshake between the two threads for "resolution" messages. ProcessMessage on the main
    /// thread sets the flag once the resize has had its frame, and the receiver thread, which holds
    /// back its ack and stops reading until then, clears it. Only the main thread sets it and only
    /// the receiver clears it.
    /// </summary>
    private static bool mResolutionChanged = false;

    public static float CAMERA_CROSSFADE_TIME = 3.0f;
    /// <summary>
    /// Converts input units into world units per second. MoveCamera multiplies by this and by
    /// Time.deltaTime, so movement speed does not depend on the frame rate.
    /// </summary>
    public static float CAMERA_MOVE_SPEED = 25.0f;
    /// <summary>
    /// Degrees per second for each unit of rotation input. A rotate button passes 0.25, giving 10
    /// degrees per second, which is about 0.17 degrees per frame at 60 frames per second.
    /// </summary>
    public static float CAMERA_ROTATE_SPEED = 40.0f;

    private static bool mUpdateNamePositions = false;    

    // Players names y GUI offset
    public static int PLAYER_NAME_Y_OFFSET = -5;

    // Mouse sensitivity when executing a camera action
    public static float CAMERA_MOVE_SENSITIVITY = 0.15f;

    // Mouse sensitivity when executing a camera action using a simple button
    public static float CAMERA_MOVE_BUTTON_SENSITIVITY = 0.08f;

    // Mouse sensitivity when executing a camera rotation action using a simple button
    public static float CAMERA_ROTATE_BUTTON_SENSITIVITY = 0.25f;

    // Mouse sensitivity when executing a camera rotation action
    public static float CAMERA_ROTATE_SENSITIVITY = 0.8f;

    // Mouse sensitivity when executing a zoom action
    public static float CAMERA_FOV_SENSITIVITY = 1.0f;

    // Mouse sensitivity when executing a zoom action using a simple button
    public static float CAMERA_FOV_BUTTON_SENSITIVITY = 0.25f;

    /// <summary>
    /// Rotation input from the rotate buttons. DrawGui zeroes both values before drawing and sets
    /// one while its button reports a press, and LateUpdate passes them to RotateCamera.
    /// </summary>
    private static float mCameraRotateX = 0.0f;
    private static float mCameraRotateY = 0.0f;
    /// <summary>
    /// Move vector applied by LateUpdate. DrawGui zeroes it each time it draws, so it never carries
    /// input from one frame into the next.
    /// </summary>
    private static Vector3 mCameraMove;
    /// <summary>
    /// Set while the free-move button is pressed and cleared by ProcessKeyEvents when the left
    /// mouse button is released. While this or mCameraIsRotating is set, LateUpdate follows mouse
    /// movement and DrawGui locks the cursor.
    /// </summary>
    public static bool mCameraIsMoving = false;
    public static bool mCameraIsRotating = false;
    private static bool mPlayerOrderInvalid = true;

    /// <summary>
    /// Tooltip anchor captured at the moment the cursor gets locked, since the pointer position
    /// cannot place the tooltip while the cursor is locked.
    /// </summary>
    private static Vector2 mLastTooltipPos = new Vector2(0.0f, 0.0f);

    private static Vector3 mCameraPos = new Vector3(0.0f, 0.0f, 0.0f);

    #endregion

    #region GUI Settings

    // mending on the client resolution, a diferent array of elements position will be used     
    private float[] mCurrentGuiPositions;

    // The size of the "normal" resolution to be used for reference
    private static int GUI_BASE_RES_WIDTH = 1280;

    // Default GUI parameters
    private static int TOOLTIP_Y_OFFSET = -25;
    /// <summary>
    /// These offsets are added to the mouse position, which counts y from the bottom. After DrawGui
    /// converts to GUI coordinates, the tooltip appears 10 pixels to the right of the pointer and
    /// 25 pixels below it.
    /// </summary>
    private static int TOOLTIP_X_OFFSET = 10;
    /// <summary>
    /// Used directly as a pixel offset from the top for the export watermark, not as a table index.
    /// </summary>
    private static int WATERMARK_3D_TOP = 4;
    /// <summary>
    /// Each GUI_* value from here on is an index into mCurrentGuiPositions, with TOP entries at
    /// even indices and LEFT entries at odd ones. Changing one requires the matching entry in all
    /// five tables to move with it.
    /// </summary>
    private static int GUI_CAMERA_FRAME_TOP = 0;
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
    
    // Text ids (labels)
    private static int TXT_CAMERA = 0;
    /// <summary>
    /// TXT_* values index mCurrentLabels, and each one must match the position of its sentence in
    /// all three label arrays.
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

    // Static fields
    private static int mCameraIndex = 0;    
    /// <summary>
    /// mObjectsScale also indexes every *_SCALE and *_HEIGHT array below, so it must stay within 0
    /// to 2. Only ScaleObjects assigns it.
    /// </summary>
    private static int mObjectsScale = 0; // 0 - small, 1 - medium, 2 - large
    /// <summary>
    /// Home flip state: mFlipHomeTeam records whether the home figures are currently mirrored, and
    /// the two arrow flags show which arrow is lit. DrawGui, the "flip" message and LoadSettings
    /// keep exactly one arrow lit: left when mirrored and right when not, which matches these
    /// starting values.
    /// </summary>
    private static bool mFlipHomeTeamLeft = false;
    private static bool mFlipHomeTeamRight = true;
    private static bool mFlipHomeTeam = false;
    private static bool mShowHomeTeamNumbers = true;
    private static bool mShowHomeTeamName = false;
    private static bool mShowHomeTeam = true;
    /// <summary>
    /// Away flip state, with the sides swapped: the right arrow is lit when the away team is
    /// mirrored and the left arrow when it is not, again matching the starting values.
    /// </summary>
    private static bool mFlipAwayTeamLeft = true;
    private static bool mFlipAwayTeamRight = false;
    private static bool mFlipAwayTeam = false;
    private static bool mShowAwayTeamNumbers = true;
    private static bool mShowAwayTeamName = false;
    private static bool mShowAwayTeam = true;
    /// <summary>
    /// Set by the "ui" message. When it is false, OnGUI skips the toolbar but still draws the
    /// player labels.
    /// </summary>
    private static bool mToggleUI = true;
    /// <summary>
    /// Cleared by the export button to hide the toolbar. LateUpdate then starts ExportImage, which
    /// sets it again once the capture is finished.
    /// </summary>
    private static bool mShowGui = true;
    /// <summary>
    /// Keeps LateUpdate from starting a second export coroutine while the first one is still
    /// running.
    /// </summary>
    private static bool mStartedExport = false;
    /// <summary>
    /// Folder the export dialog opens in, set by the "appdir" message.
    /// </summary>
    private static string mDataDirectory = string.Empty;
    /// <summary>
    /// Settings path set by the "load" message. While it is empty, SaveSettings writes nothing.
    /// </summary>
    private static string mSettingsFile = string.Empty;

    // Tags
    private static string HOME_TEAM_TAG = "Jogador|Home";
    /// <summary>
    /// FindGameObjectsWithTag needs these exact strings, while ScaleObjects and UpdateNamePositions
    /// look for the substrings "Jogador", "Goleiro", "Coach", "Home" and "Away". Renaming a tag
    /// must keep both kinds of use working, and Unity only accepts tags that are defined in the
    /// project's tag list.
    /// </summary>
    private static string GK_HOME_TEAM_TAG = "Goleiro|Home";
    private static string AWAY_TEAM_TAG = "Jogador|Away";
    private static string GK_AWAY_TEAM_TAG = "Goleiro|Away";
    private static string COACH_HOME_TAG = "Coach|Home";
    private static string COACH_AWAY_TAG = "Coach|Away";

    // Objects update types    
    private static CameraMovingType mRemoteCameraMoving = CameraMovingType.STOPPED;
    /// <summary>
    /// Remote camera commands persist: each LateUpdate applies the stored direction again until a
    /// message stores STOPPED.
    /// </summary>
    private static CameraRotatingType mRemoteCameraRotating = CameraRotatingType.STOPPED;
    private static CameraZoomingType mRemoteCameraZooming = CameraZoomingType.STOPPED;

    // Movement limits (could be parametrized with internal settings, external file or command-line parameters)
    private static float MAX_INPUT_VALUE = 1.0f;

    // Object scalles and heights. Position 0 - small, 1 - medium, 2 - large
    private static float[] BASK_PLAYER_SCALE = new float[3] { 0.1f, 0.12f, 0.15f };
    /// <summary>
    /// Per-scale size factors, each indexed by mObjectsScale (0 small, 1 medium, 2 large).
    /// ScaleObjects and the "add" handler both read them, so an object added later gets the same
    /// size as the objects already placed. Ladders use one factor for x and y and a separate one
    /// for z.
    /// </summary>
    private static float[] BASK_CONE_SCALE = new float[3] { 0.05f, 0.06f, 0.075f };
    private static float[] BASK_BALL_SCALE = new float[3] { 1.0f, 1.2f, 1.5f };
    private static float[] SOCCER_DISCCONE_SCALE = new float[3] { 0.49f, 0.545f, 0.6540f };
    private static float[] SOCCER_STICK_SCALE = new float[3] { 0.654f, 0.727f, 0.8720f };
    private static float[] SOCCER_FLAGSTICK_SCALE = new float[3] { 0.122f, 0.136f, 0.163f };
    private static float[] SOCCER_LADDER_SCALE_X_Y = new float[3] { 0.681f, 0.757f, 0.909f };
    private static float[] SOCCER_LADDER_SCALE_Z = new float[3] { 0.613f, 0.681f, 0.818f };
    private static float[] SOCCER_RING_SCALE = new float[3] { 0.163f, 0.181f, 0.218f };

    /// <summary>
    /// World-space Y coordinates rather than offsets: objects are placed at exactly this height for
    /// the current scale, and "move" keeps the height it finds.
    /// </summary>
    private static float[] BASK_PLAYER_HEIGHT = new float[3] { 0.07f, 0.07f, 0.07f };
    private static float[] BASK_BALL_HEIGHT = new float[3] { 0.084f, 0.091f, 0.103f };
    private static float[] BASK_CONE_HEIGHT = new float[3] { 0.099f, 0.108f, 0.123f };
    private static float[] SOCCER_DISCCONE_HEIGHT = new float[3] { 0.04367065f, 0.04367065f, 0.04367065f };
    private static float[] SOCCER_STICK_HEIGHT = new float[3] { 0.05019319f, 0.05088371f, 0.06670737f };
    private static float[] SOCCER_FLAGSTICK_HEIGHT = new float[3] { 0.05547547f, 0.05547547f, 0.05547547f };
    private static float[] SOCCER_LADDER_HEIGHT = new float[3] { 0.05279374f, 0.05282849f, 0.05283892f };
    private static float[] SOCCER_RING_HEIGHT = new float[3] { 0.05671942f, 0.05965406f, 0.0002982967f };

    /// <summary>
    /// Binds the dialog entry of the native SaveFileDialog library with the cdecl calling
    /// convention and ANSI strings. It returns a pointer to the chosen file name, which ExportImage
    /// copies with Marshal.PtrToStringAnsi before calling FreeString.
    /// </summary>
    [DllImport("SaveFileDialog", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "ShowMSSaveFileDialog")]
    private static extern IntPtr ShowMSSaveFileDialog(string lpInitialDirectory, string lpFileExtensionFilter, string lpTitle, int filterIndex, bool addExtension, bool overwritePrompt, bool restoreDirectory);

    [DllImport("SaveFileDialog", EntryPoint = "SaveAntiAliasedImage")]
    private static extern void SaveAntiAliasedImage(IntPtr ImageBytes, int ImageSize, string FileName, int width, int height);

    /// <summary>
    /// ExportImage calls this once per export, after the returned file name has been copied into a
    /// managed string.
    /// </summary>
    [DllImport("SaveFileDialog", EntryPoint = "FreeString")]
    private static extern void FreeString();

    [DllImport("SaveFileDialog", EntryPoint = "SaveWindowPos")]
    private static extern void SaveWindowPos();

    [DllImport("SaveFileDialog", EntryPoint = "SetWindowPosition")]
    private static extern void SetWindowPosition();
    
    #endregion
    
    #region C# to Unity Messaging
    /// <summary>
    /// Queue filled by the receiver thread and drained by Update. Both sides lock on the list
    /// itself, and Update clears it under the same lock, so no message is lost or run twice.
    /// </summary>
    private static List<string> mMessage = new List<string>();
    /// <summary>
    /// Both sockets are created on the receiver thread and closed there in its finally block, and
    /// also in OnApplicationQuit.
    /// </summary>
    private static UdpClient mListener = null;
    private static UdpClient mSender = null;
    #endregion
    
    #region Unity Methods
    /// <summary>
    /// Prefabs are loaded before the receiver thread starts, so any "add" message that is queued
    /// already finds its template. Resources.Load returns null for a path it cannot find.
    /// </summary>
    void Start()
    {        
        // Load the prefabs
        mBasqPlayer = (GameObject)Resources.Load("Players/BaskMedium");
        mBasqBall = (GameObject)Resources.Load("Items/BasketBall");

        mBasqCone = (GameObject)Resources.Load("Items/Cone");
        mDiscCone = (GameObject)Resources.Load("Items/ConeDemar");
        
        mStick = (GameObject)Resources.Load("Items/EstacaNormal");
        mFlagStick = (GameObject)Resources.Load("Items/EstacaFlag");
        mLadderV = (GameObject)Resources.Load("Items/EscadaVertical");
        mLadderH = (GameObject)Resources.Load("Items/EscadaHorizontal");
        mRing = (GameObject)Resources.Load("Items/Bambole");

        mCoach1 = (GameObject)Resources.Load("Players/BaskCoach1");
        mCoach2 = (GameObject)Resources.Load("Players/BaskCoach2");
        mCoach3 = (GameObject)Resources.Load("Players/BaskCoach3");

        // Tooltips stay in English until a "lang" message arrives.
        mCurrentLabels = mLabels_enUs;

        // Initialize camera parameters
        mCurrentFov = Camera.mainCamera.fov;

        //Start thread to receive inter-application messages
        mMessageThread = new Thread(new ThreadStart(ReceiveMessages));
        // The loop flag must be true before the thread starts, or ReceiveMessages would skip its
        // loop entirely.
        mReceivingMessages = true;
        mMessageThread.Start();

        // The camera starts with camera 0's default pose. LateUpdate's RotateCamera call builds
        // the transform's rotation from these angles on the first frame.
        mCameraRotationX = mCamera0RotationX;
        mCameraRotationY = mCamera0RotationY;
        mCameraPos = mCamera0Pos;

        // The starting size is recorded so that a "resolution" message repeating it does not call
        // Screen.SetResolution.
        mCurrentWidth = Screen.width;
        mCurrentHeight = Screen.height;
    }
    
    /// <summary>
    /// Queued messages are run from here on the main thread, where Unity objects may be used. The
    /// layout table is picked first so that DrawGui always has one.
    /// </summary>
    private void Update()
    {        
        // The layout table is picked by window width: up to 700 uses the 600 table, 701 to 900 the
        // 700 table, 901 to 999 the 900 table, 1000 to 1199 the 1000 table, and 1200 or more the
        // 1200 table. The ranges do not overlap, so exactly one branch runs; a 950-pixel window
        // gets mGUIPositions900.
        if (Screen.width <= 700)
        {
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

        // Implement the queued operations
        lock (mMessage)
        {  
            // Each message becomes a coroutine. Messages that never yield run to the end inside
            // StartCoroutine, so they take effect in arrival order, while "resolution" pauses for
            // one frame after changing the window size.
            for (int i = 0; i < mMessage.Count; i++)
            {
                StartCoroutine(ProcessMessage(mMessage[i]));
            }

            // The queue is cleared inside the lock, so the receiver cannot add a message between
            // the loop and the clear.
            mMessage.Clear();
        }        
   
        // Detect shortcut keys
        ProcessKeyEvents();
    }
    
    /// <summary>
    /// Camera changes are made here, after Update. Inputs from the toolbar buttons were set during
    /// the previous frame's OnGUI.
    /// </summary>
    private void LateUpdate()
    {
        // Export the current frame as an image
        if (!mShowGui && !mStartedExport)
        {
            // The flag is set before the coroutine starts, so the next frame does not start a
            // second export while mShowGui is still false.
            mStartedExport = true;
            StartCoroutine(ExportImage());
        }

        // While the free-move flag is set, the camera follows the mouse axes.
        if (mCameraIsMoving)
        {
            // Move the camera freely                    
            MoveFreeCamera();
        }

        // Apply camera movement
        MoveCamera(mCameraMove.x, mCameraMove.y, mCameraMove.z);

        // Applies the rotate-button input. It also runs with zeros every frame, which rebuilds the
        // camera rotation from mCameraRotationX and mCameraRotationY even when nothing is pressed.
        RotateCamera(mCameraRotateX, mCameraRotateY);

        if (mCameraIsRotating)
        {
            // Rotate the camera freely
            RotateFreeCamera();            
        }

        // Remote commands run after local input, so both can add up within one frame.
        RemoteMoveCamera();
        RemoteRotateCamera();
        RemoteZoomCamera();
    }    

    // Called on initial GUI setup
    private void OnGUI()
    {              
        // Player labels are drawn before the toolbar, and they are drawn even when the toolbar is
        // turned off.
        UpdateNamePositions();

        if (mToggleUI)
        {
            DrawGui();
        }
    }
    
    /// <summary>
    /// Settings are saved before the sockets close. SaveSettings does nothing if no settings path
    /// was set.
    /// </summary>
    void OnApplicationQuit()
    {   
        //Stop the listening thread
        SaveSettings();        
        if (mMessageThread != null)
        {            
            // ReceiveMessages catches the abort and returns, and its finally block closes the same
            // sockets that are closed here.
            mMessageThread.Abort();
            mListener.Close();
            mSender.Close();
        }
    }
    #endregion
    
    #region Thread Methods
    // Thread method do receive messages
    private void ReceiveMessages()
    {
        // Runs on its own thread: it binds the listener, connects a sender to the send port, and
        // reads datagrams while mReceivingMessages is true. It only queues text and answers with
        // acks; it never touches Unity objects.
        UTF8Encoding lUTF8 = new UTF8Encoding();
        // Receive overwrites this with the sender's address. It starts as Any/0 only so that
        // Receive has an endpoint to fill.
        IPEndPoint lIPEndPoint =  null;
        try
        {
            //Create Listener Socket
            mListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, mListenPort));

            //Create Sender Socket            
            mSender = new UdpClient();

            //IP Address
            lIPEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // Connect sets the default destination, so Send calls without an address go to the
            // loopback address and mSendPort.
            mSender.Connect(IPAddress.Loopback, mSendPort);
        }
        catch (Exception e)
        {
            // If creation fails, a socket may be left null. The receive loop below then fails on
            // its first call, and the thread ends through the general catch.
            Debug.Log("Erro ao criar socket. " + e.Message);
        }

        try
        {                        
            //Process the messages
            while (mReceivingMessages)
            {
                // Blocks until a datagram arrives. The loop flag is checked only between
                // datagrams, so a "stop" takes effect once a later datagram has been received
                // after the main thread has run it.
                byte[] lMessage = mListener.Receive(ref lIPEndPoint);
                string lMessageStr = Encoding.UTF8.GetString(lMessage, 0, lMessage.Length);
                // Empty datagrams are neither queued nor acknowledged.
                if (lMessage.Length > 0)
                {   
                    // Enqueue the message
                    lock (mMessage)
                    {
                        mMessage.Add(lMessageStr);
                    }

                    // The text is split here only to check the command name; the main thread
                    // splits it again when it runs the message.
                    string[] lTokens = lMessageStr.Split('|');

                    // Wait for resolution change to complete
                    if (lTokens[0].Equals("resolution"))
                    {
                        // The main thread may already have handled the queued message and set the
                        // flag, so it is cleared only once the wait has seen it set.
                        
                        while (!mResolutionChanged)
                        {
                            // Polls every 100 ms until the main thread has applied the new size.
                            // Meanwhile no ack goes out and no further datagram is read, so no
                            // later message can be queued before the resize.
                            Thread.Sleep(100);
                        }
                        // The flag is cleared only after the wait has seen it set, so the next
                        // "resolution" waits again.
                        mResolutionChanged = false;
                    }                   

                    // Every queued message is answered with the three ASCII bytes "ack". For
                    // resolution messages, the ack is sent only after the resize.
                    byte[] bytes = lUTF8.GetBytes("ack");
                    mSender.Send(bytes, bytes.Length);
                }
           }            
        }        
        catch (ThreadAbortException)
        {            
            // An abort from OnApplicationQuit ends up here, and the finally block still closes the
            // sockets.
            return;
        }
        catch (Exception e)
        {
            Debug.Log("Erro ao receber mensagens: " + e.Message);         
            return;
        }
        finally
        {
            // Runs on every exit path, including abort and errors, and skips any socket that was
            // never created.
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

    #region Key Events
    /// <summary>
    /// Polled from Update every frame. N and M toggle the home and away name labels, Escape quits,
    /// and releasing the left mouse button ends any free move or free rotate.
    /// </summary>
    private void ProcessKeyEvents()
    {       
        if (Input.GetKeyDown(KeyCode.F))
        {
        }

        // Show or hide home team's name
        if (Input.GetKeyDown(KeyCode.N))
        {            
            ShowHomeTeamName();
        }

        // Show or hide away team's name
        if (Input.GetKeyDown(KeyCode.M))
        {            
            ShowAwayTeamName();
        } 

        // Exit the application
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Calculate mouse sensitivity
        float lSensitivityH = 0.0f;
        float lSensitivityV = 0.0f;        

        // Disable animation on mouse button up
        if (Input.GetMouseButtonUp(0))
        {
            // The free buttons are RepeatButtons that only raise the flags, so a mouse release is
            // what lowers them and unlocks the cursor.
            mCameraIsMoving = false;
            mCameraIsRotating = false;   
            Screen.lockCursor = false;
        }
    }
    #endregion
    
    #region Cameras methods
    /// <summary>
    /// Steps to the next camera index. MoveToCamera handles an index that has no matching camera
    /// object.
    /// </summary>
    private void MoveToNextCamera()
    {
        MoveToCamera(mCameraIndex + 1);
    }

    /// <summary>
    /// Steps back one index; the same fallback applies below zero.
    /// </summary>
    private void MoveToPreviousCamera()
    {
        MoveToCamera(mCameraIndex - 1);
    }

    /// <summary>
    /// Switches from the object "Camera&lt;mCameraIndex&gt;" to "Camera&lt;newCamera&gt;". The
    /// current pose is saved into its slot first, so returning to a camera later restores where the
    /// user left it. Choosing the camera that is already active resets it to its default pose and
    /// default FOV instead.
    /// </summary>
    private void MoveToCamera(int newCamera)
    {   
        // Names are built from the index, so index 3 looks up the object "Camera3".
        string lCurrentCamera = "Camera" + mCameraIndex;
        string lNewCamera = "Camera" + newCamera;
        GameObject lNewCameraGO = GameObject.Find(lNewCamera);

        mPlayerOrderInvalid = true;

        // When no object has that name, the lookup falls back to Camera0, and mCameraIndex is
        // reset to 0 before the switch below.
        if (lNewCameraGO == null)
        {
            // For someone reason, the new camera does not exist, then roll-back to the first one
            mCameraIndex = 0;
            lNewCamera = "Camera" + mCameraIndex;
            lNewCameraGO = GameObject.Find(lNewCamera);
        }
        
        // Both camera objects and their Camera components are needed, since the switch below
        // enables one and disables the other.
        GameObject lCurrentCameraGO = GameObject.Find(lCurrentCamera);
                
        // Hide the scoreboard on top of view 8
        GameObject lScoreboard = GameObject.Find("scoreboard");
                
        Camera lCurrentCameraComp = lCurrentCameraGO.GetComponent<Camera>();
        Camera lNewCameraComp = lNewCameraGO.GetComponent<Camera>();        
        
        // Save current camera parameters
        SaveCameraParameters();

        bool lResetDefault = false;

        // Disable current camera and enable new one
        if (newCamera != mCameraIndex)
        {
            // The new camera is enabled before the old one is disabled, and then the new index is
            // recorded. From here on, SetCamera acts on the new slot.
            lNewCameraComp.enabled = true;
            lCurrentCameraComp.enabled = false;
            mCameraIndex = newCamera;
        }
        else
        {
            // If a new camera is not being selected, reset to the default angle
            lResetDefault = true;
        }

        // Camera 8 hides the object named "scoreboard" and every other camera shows it again. If
        // no scoreboard object exists, nothing happens.
        if (mCameraIndex == 8)
        {
            if (lScoreboard != null)
            {
                lScoreboard.renderer.enabled = false;
            } 
        }
        else
        {
            if (lScoreboard != null)
            {
                lScoreboard.renderer.enabled = true;
            }
        }

        // Set new camera's fov
        lNewCameraComp.fov = mCurrentFov;

        // Position camera in the desired view location
        SetCamera(lResetDefault);
    }

    /// <summary>
    /// Copies the live pose into the slot for mCameraIndex: yaw and pitch from mCameraRotationX/Y,
    /// and position and FOV from the main camera. It must run before mCameraIndex changes, or the
    /// pose would be stored under the new camera. An index outside 0 to 8 saves nothing.
    /// </summary>
    private void SaveCameraParameters()
    {        
        // Save current's camera state (angle, position and FOV)
        switch (mCameraIndex)
        {
            case 0:
                {
                    mCamera0CurrentRotationX = mCameraRotationX;
                    mCamera0CurrentRotationY = mCameraRotationY;
                    mCamera0CurrentPos = Camera.mainCamera.transform.position;
                    mCamera0CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 1:
                {
                    mCamera1CurrentRotationX = mCameraRotationX;
                    mCamera1CurrentRotationY = mCameraRotationY;
                    mCamera1CurrentPos = Camera.mainCamera.transform.position;
                    mCamera1CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 2:
                {
                    mCamera2CurrentRotationX = mCameraRotationX;
                    mCamera2CurrentRotationY = mCameraRotationY;
                    mCamera2CurrentPos = Camera.mainCamera.transform.position;
                    mCamera2CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 3:
                {
                    mCamera3CurrentRotationX = mCameraRotationX;
                    mCamera3CurrentRotationY = mCameraRotationY;
                    mCamera3CurrentPos = Camera.mainCamera.transform.position;
                    mCamera3CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 4:
                {
                    mCamera4CurrentRotationX = mCameraRotationX;
                    mCamera4CurrentRotationY = mCameraRotationY;
                    mCamera4CurrentPos = Camera.mainCamera.transform.position;
                    mCamera4CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 5:
                {
                    mCamera5CurrentRotationX = mCameraRotationX;
                    mCamera5CurrentRotationY = mCameraRotationY;
                    mCamera5CurrentPos = Camera.mainCamera.transform.position;
                    mCamera5CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 6:
                {
                    mCamera6CurrentRotationX = mCameraRotationX;
                    mCamera6CurrentRotationY = mCameraRotationY;
                    mCamera6CurrentPos = Camera.mainCamera.transform.position;
                    mCamera6CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 7:
                {
                    mCamera7CurrentRotationX = mCameraRotationX;
                    mCamera7CurrentRotationY = mCameraRotationY;
                    mCamera7CurrentPos = Camera.mainCamera.transform.position;
                    mCamera7CurrentFov = Camera.mainCamera.fov;
                    break;
                }

            case 8:
                {
                    mCamera8CurrentRotationX = mCameraRotationX;
                    mCamera8CurrentRotationY = mCameraRotationY;
                    mCamera8CurrentPos = Camera.mainCamera.transform.position;
                    mCamera8CurrentFov = Camera.mainCamera.fov;
                    break;
                }
        }        
    }

    /// <summary>
    /// Loads the pose for mCameraIndex. With aResetDefault it uses the slot's default angles and
    /// position plus mDefaultFov; otherwise it uses the saved current angles, position and FOV. It
    /// ends with RotateCamera(0, 0), so the transform follows the newly loaded angles at once.
    /// </summary>
    private void SetCamera(bool aResetDefault)
    {
        // The default FOV is shared by all cameras, so a reset always lands on 70 degrees, while
        // each slot's saved FOV starts at 60.
        if (aResetDefault)
        {
            Camera.mainCamera.fov = mDefaultFov;
            mCurrentFov = mDefaultFov;
        }
        
        switch (mCameraIndex)
        {
            case 0:
                {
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
                }

            case 1:
                {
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
                }

            case 2:
                {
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
                }

            case 3:
                {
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
                }

            case 4:
                {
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
                }

            case 5:
                {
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
                }

            case 6:
                {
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
                }

            case 7:
                {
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
                }

            case 8:
                {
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
        }

        // Calculate only the rotation to apply the current field of view
        RotateCamera(0.0f, 0.0f);
    }
   
    private void CrossFadeCameras(Camera c1, Camera c2)
    {        
    }
    #endregion

    #region Camera movement
    /// <summary>
    /// Turns mouse motion into camera movement while the free-move flag is set. Each axis is
    /// clamped to ±4 and scaled by 0.15, so a mouse delta of 6 becomes 0.6 before MoveCamera
    /// multiplies it by speed and frame time.
    /// </summary>
    private void MoveFreeCamera()
    {
        float lMouseX = 0.0f;
        float lMouseY = 0.0f;

        lMouseX = NormalizeInput(Input.GetAxis("Mouse X")) * CAMERA_MOVE_SENSITIVITY;
        lMouseY = NormalizeInput(Input.GetAxis("Mouse Y")) * CAMERA_MOVE_SENSITIVITY;

        // Mouse X becomes sideways movement and mouse Y becomes forward or backward movement along
        // the ground; the height stays unchanged.
        MoveCamera(lMouseX, lMouseY, 0);
    }

    /// <summary>
    /// Moves the camera by an input given relative to the view: aHorizontal is sideways, aVertical
    /// is forward or backward, and aHeight is up or down. The switch maps the first two onto world
    /// X and Z to suit each preset camera's facing, keyed on the preset index rather than the
    /// current yaw. The step is then scaled by CAMERA_MOVE_SPEED and frame time, and the result is
    /// clamped to the camera box.
    /// </summary>
    private void MoveCamera(float aHorizontal, float aVertical, float aHeight)
    {
        // Default mapping for an index with no case below: sideways runs along X and forward along
        // Z.
        Vector3 lMovement = new Vector3(aHorizontal, aHeight, aVertical);        

        // Rotate movement parameter based on camera position
        switch (mCameraIndex)
        {
            case 0:
                {
                    lMovement = new Vector3(aHorizontal, aHeight, aVertical);
                    break;
                }

            // Camera 1 faces back toward camera 0, about 180 degrees of yaw away, so both ground
            // axes are negated.
            case 1:
                {
                    lMovement = new Vector3(-aHorizontal, aHeight, -aVertical);
                    break;
                }

            // Cameras 2, 3 and 6 share one mapping, in which forward runs along +X and
            // sideways-right along -Z. For camera 6's yaw of 90 degrees, this matches its facing
            // exactly.
            case 2:
                {                    
                    lMovement = new Vector3(aVertical, aHeight, -aHorizontal);
                    break;
                }

            case 3:
                {                    
                    lMovement = new Vector3(aVertical, aHeight, -aHorizontal);
                    break;
                }

            // Cameras 4, 5 and 7 face the other way along X, so forward runs along -X and
            // sideways-right along +Z. This matches camera 7's yaw of 270 degrees exactly.
            case 4:
                {                    
                    lMovement = new Vector3(-aVertical, aHeight, aHorizontal);
                    break;
                }

            case 5:
                {                    
                    lMovement = new Vector3(-aVertical, aHeight, aHorizontal);
                    break;
                }

            case 6:
                {                    
                    lMovement = new Vector3(aVertical, aHeight, -aHorizontal);
                    break;
                }

            case 7:
                {
                    lMovement = new Vector3(-aVertical, aHeight, aHorizontal);
                    break;
                }

            // Camera 8 looks straight down with zero yaw, so it keeps camera 0's mapping.
            case 8:
                {                    
                    lMovement = new Vector3(aHorizontal, aHeight, aVertical);
                    break;
                }
        }        

        // For example, a move button passes 0.08, so at 60 frames per second the step is 0.08 × 25
        // × 0.0167 ≈ 0.033 world units per frame, or about 2 units per second.
        lMovement *= CAMERA_MOVE_SPEED * Time.deltaTime;
        Camera.mainCamera.transform.position += lMovement;

        // The position is clamped to the CAMERA_* box after the step is added, one axis at a time.
        Camera.mainCamera.transform.position = new Vector3(Mathf.Clamp(Camera.mainCamera.transform.position.x, CAMERA_X_MIN, CAMERA_X_MAX), Mathf.Clamp(Camera.mainCamera.transform.position.y, CAMERA_Y_MIN, CAMERA_Y_MAX), Mathf.Clamp(Camera.mainCamera.transform.position.z, CAMERA_Z_MIN, CAMERA_Z_MAX));

        mPlayerOrderInvalid = true;
    }

    /// <summary>
    /// Adds scaled yaw and pitch input to the stored angles, clamps them, and rebuilds the camera's
    /// local rotation from scratch as a yaw about the world up axis followed by a pitch about the
    /// left axis. Building it from scratch leaves no roll behind. Called with zeros, it just
    /// reapplies the stored angles.
    /// </summary>
    private void RotateCamera(float aHorizontal, float aVertical)
    {
        // Rotations based on the euler angle
        mCameraRotationX += aHorizontal * CAMERA_ROTATE_SPEED * Time.deltaTime;        
        mCameraRotationY += aVertical * CAMERA_ROTATE_SPEED * Time.deltaTime;

        // Clamp to the limits
        mCameraRotationX = ClampAngle(mCameraRotationX, mCameraMinimumX, mCameraMaximumX);
        // Pitch is held between -90 and 90, so the view can point straight down or straight up but
        // never past either.
        mCameraRotationY = ClampAngle(mCameraRotationY, mCameraMinimumY, mCameraMaximumY);

        Quaternion lQuatX = Quaternion.AngleAxis(mCameraRotationX, Vector3.up);
        Quaternion lQuatY = Quaternion.AngleAxis(mCameraRotationY, Vector3.left);

        // Yaw is applied first and pitch second, in the yawed frame, so the horizon stays level.
        Camera.mainCamera.transform.localRotation = Quaternion.identity * lQuatX * lQuatY;

        mPlayerOrderInvalid = true;
    }

    /// <summary>
    /// Mouse-driven counterpart of MoveFreeCamera. Each axis is clamped to ±4 and scaled by 0.8, so
    /// a clamped delta gives 3.2 input units, which RotateCamera turns into 128 degrees per second.
    /// </summary>
    private void RotateFreeCamera()
    {
        float lMouseX = 0.0f;
        float lMouseY = 0.0f;

        lMouseX = NormalizeInput(Input.GetAxis("Mouse X")) * CAMERA_ROTATE_SENSITIVITY;
        lMouseY = NormalizeInput(Input.GetAxis("Mouse Y")) * CAMERA_ROTATE_SENSITIVITY;

        RotateCamera(lMouseX, lMouseY);        
    }

    /// <summary>
    /// Subtracts the change from the current FOV and clamps the result to mFovMin..mFovMax, which
    /// is 20 to 90 by default. A positive change narrows the view, so 60 with a change of 0.25
    /// becomes 59.75. mCurrentFov is kept equal to the camera's FOV so that DrawGui's slider shows
    /// it.
    /// </summary>
    private void ZoomCamera(float aFovChange)
    {                       
        Camera.mainCamera.fov = ClampFOV(Camera.mainCamera.fieldOfView - aFovChange * CAMERA_FOV_SENSITIVITY, mFovMin, mFovMax);
        mCurrentFov = Camera.mainCamera.fov;
    }

    /// <summary>
    /// Sets an absolute FOV, clamped to the same bounds, so "zoom_value|120" ends up at 90.
    /// </summary>
    private void ZoomCameraToValue(float aFovChange)
    {
        Camera.mainCamera.fov = ClampFOV(aFovChange, mFovMin, mFovMax);
        mCurrentFov = Camera.mainCamera.fov;
    }

    // Clamps the camera's fov between bounds 
    public static float ClampFOV(float fov, float min, float max)
    {        
        // A plain clamp, which NormalizeInput also uses for values that are not FOVs.
        return Mathf.Clamp(fov, min, max);
    }

    // Clamps the angle between bounds
    static float ClampAngle(float angle, float min, float max)
    {
        // Adds or removes at most one full turn and then clamps, so 370 becomes 10 and -400
        // becomes -40. A value beyond two turns is brought back by only one turn before the clamp
        // stops it at the bound.
        if (angle < -360F)
        {
            angle += 360F;
        }

        if (angle > 360F)
        {
            angle -= 360F;
        }

        return Mathf.Clamp(angle, min, max);
    }

    // Clamps the input between bounds
    static float NormalizeInput(float input)
    {
        // Limits a raw mouse-axis delta to ±4, so a fast flick cannot jump the camera.
        float MIN_VALUE = -4.0f;
        float MAX_VALUE = 4.0f;

        return ClampFOV(input, MIN_VALUE, MAX_VALUE);
    }
        
    /// <summary>
    /// Applies a loaded state. The position is copied, RotateCamera(0, 0) applies whatever yaw and
    /// pitch the caller has already put into mCameraRotationX/Y, and the FOV is clamped to the zoom
    /// bounds.
    /// </summary>
    private void UpdateCamera(CAMERA_STATE cs)
    {
        Camera.mainCamera.transform.position = new Vector3(cs.CameraPos.x, cs.CameraPos.y, cs.CameraPos.z);
        RotateCamera(0, 0);

        mCurrentFov = ClampFOV(cs.CameraFov, mFovMin, mFovMax);
        Camera.mainCamera.fov = mCurrentFov;
    }
    #endregion

    #region Object Manipulation
    /// <summary>
    /// Records the new scale index and resizes every tracked object according to its tag, also
    /// setting its Y to the height for that scale while keeping X and Z. Players, goalkeepers and
    /// coaches all share the player size, and objects whose tags match none of the cases keep their
    /// size. An index outside 0 to 2 throws when the arrays are read.
    /// </summary>
    private void ScaleObjects(int aScale)
    {
        mObjectsScale = aScale;

        // Get objects scales and heights
        float lBaskPlayerScale = BASK_PLAYER_SCALE[mObjectsScale];
        float lBaskConeScale = BASK_CONE_SCALE[mObjectsScale];
        float lBaskBallScale = BASK_BALL_SCALE[mObjectsScale];
        float lDiscConeScale = SOCCER_DISCCONE_SCALE[mObjectsScale];
        float lStickScale = SOCCER_STICK_SCALE[mObjectsScale];
        float lFlagStickScale = SOCCER_FLAGSTICK_SCALE[mObjectsScale];
        float lLadderScaleXY = SOCCER_LADDER_SCALE_X_Y[mObjectsScale];
        float lLadderScaleZ = SOCCER_LADDER_SCALE_Z[mObjectsScale];
        float lRingScale = SOCCER_RING_SCALE[mObjectsScale];

        foreach(GameObject go in mObjectList.Values)
        {            
            // The substring tests match both the home and away tags of players, goalkeepers and
            // coaches.
            if (go.tag.Contains("Jogador") || go.tag.Contains("Goleiro") || go.tag.Contains("Coach")) 
            {
                // Update player scale and height
                go.transform.localScale = new Vector3(lBaskPlayerScale, lBaskPlayerScale, lBaskPlayerScale);
                go.transform.position = new Vector3(go.transform.position.x, BASK_PLAYER_HEIGHT[mObjectsScale], go.transform.position.z);
            }
            else if (go.tag.Equals("Cone")) 
            {
                // Update cone scale and height
                go.transform.localScale = new Vector3(lBaskConeScale, lBaskConeScale, lBaskConeScale);
                go.transform.position = new Vector3(go.transform.position.x, BASK_CONE_HEIGHT[mObjectsScale], go.transform.position.z);
            }
            else
            {
                // The ball is tested on its own, outside the chain below. Its mesh child is reset
                // to unit scale, so only the parent's scale sets its size.
                if (go.tag.Equals("Bola"))
                {
                    // Update ball and mesh scale and height
                    go.transform.localScale = new Vector3(lBaskBallScale, lBaskBallScale, lBaskBallScale);
                    MeshFilter lTempMeshFilter = go.GetComponentInChildren<MeshFilter>();
                    lTempMeshFilter.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    go.transform.position = new Vector3(go.transform.position.x, BASK_BALL_HEIGHT[mObjectsScale], go.transform.position.z);
                }

                // One chain covers the remaining equipment tags; an object whose tag matches none
                // of them is left as it is.
                if (go.tag.Equals("DiscCone"))
                {
                    // Update conde disc scale and height
                    go.transform.localScale = new Vector3(lDiscConeScale, lDiscConeScale, lDiscConeScale);
                    go.transform.position = new Vector3(go.transform.position.x, SOCCER_DISCCONE_HEIGHT[mObjectsScale], go.transform.position.z);
                }
                else if (go.tag.Equals("Stick"))
                {
                    // Update stick scale and height
                    go.transform.localScale = new Vector3(lStickScale, lStickScale, lStickScale);
                    go.transform.position = new Vector3(go.transform.position.x, SOCCER_STICK_HEIGHT[mObjectsScale], go.transform.position.z);
                }
                else if (go.tag.Equals("FlagStick"))
                {
                    // Update flag stick scale and height
                    go.transform.localScale = new Vector3(lFlagStickScale, lFlagStickScale, lFlagStickScale);
                    go.transform.position = new Vector3(go.transform.position.x, SOCCER_FLAGSTICK_HEIGHT[mObjectsScale], go.transform.position.z);
                }
                else if (go.tag.Contains("Ladder"))
                {
                    // Update ladder scale and height
                    go.transform.localScale = new Vector3(lLadderScaleXY, lLadderScaleXY, lLadderScaleZ);
                    // Ladders use one factor for X and Y and another for Z. Any tag containing
                    // "Ladder" matches, which covers both ladder prefabs.
                    go.transform.position = new Vector3(go.transform.position.x, SOCCER_LADDER_HEIGHT[mObjectsScale], go.transform.position.z);
                }
                else if (go.tag.Equals("Ring"))
                {
                    // Update ring scale and height
                    go.transform.localScale = new Vector3(lRingScale, lRingScale, lRingScale);
                    go.transform.position = new Vector3(go.transform.position.x, SOCCER_RING_HEIGHT[mObjectsScale], go.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors every home player, goalkeeper and coach by negating its yaw and zeroing its other
    /// euler angles, so doing it twice restores the original facing. For example, 30 degrees
    /// becomes -30, which Unity reports as 330. Only objects found by exact tag are affected.
    /// </summary>
    private void FlipHomeTeam()
    {
        GameObject[] lHomePlayers = GameObject.FindGameObjectsWithTag(HOME_TEAM_TAG);
                
        for (int i = 0; i < lHomePlayers.Length; i++)
        {
            lHomePlayers[i].transform.eulerAngles = new Vector3(0.0f, -lHomePlayers[i].transform.eulerAngles.y, 0.0f);
        }

        lHomePlayers = GameObject.FindGameObjectsWithTag(GK_HOME_TEAM_TAG);

        for (int i = 0; i < lHomePlayers.Length; i++)
        {
            lHomePlayers[i].transform.eulerAngles = new Vector3(0.0f, -lHomePlayers[i].transform.eulerAngles.y, 0.0f);            
        }

        lHomePlayers = GameObject.FindGameObjectsWithTag(COACH_HOME_TAG);

        for (int i = 0; i < lHomePlayers.Length; i++)
        {
            lHomePlayers[i].transform.eulerAngles = new Vector3(0.0f, -lHomePlayers[i].transform.eulerAngles.y, 0.0f);
        }
    }

    /// <summary>
    /// Applies the same mirror to away players, goalkeepers and coaches. Every coach created by
    /// "add" carries the away coach tag, so coaches turn with the away team.
    /// </summary>
    private void FlipAwayTeam()
    {
        GameObject[] lAwayPlayers = GameObject.FindGameObjectsWithTag(AWAY_TEAM_TAG);

        for (int i = 0; i < lAwayPlayers.Length; i++)
        {
            lAwayPlayers[i].transform.eulerAngles = new Vector3(0.0f, -lAwayPlayers[i].transform.eulerAngles.y, 0.0f);
        }

        lAwayPlayers = GameObject.FindGameObjectsWithTag(GK_AWAY_TEAM_TAG);

        for (int i = 0; i < lAwayPlayers.Length; i++)
        {
            lAwayPlayers[i].transform.eulerAngles = new Vector3(0.0f, -lAwayPlayers[i].transform.eulerAngles.y, 0.0f);
        }

        lAwayPlayers = GameObject.FindGameObjectsWithTag(COACH_AWAY_TAG);

        for (int i = 0; i < lAwayPlayers.Length; i++)
        {
            lAwayPlayers[i].transform.eulerAngles = new Vector3(0.0f, -lAwayPlayers[i].transform.eulerAngles.y, 0.0f);
        }
    }
    
    /// <summary>
    /// Shows or hides a team by enabling or disabling the first Renderer found under each player
    /// and goalkeeper. Team 0 follows mShowHomeTeam, team 1 follows mShowAwayTeam, and any other
    /// value does nothing. Coach tags are not searched.
    /// </summary>
    private void SwitchTeamVisible(int aTeam)
    {
        switch (aTeam)
        {
            case 0:
                {
                    GameObject[] lPlayers = GameObject.FindGameObjectsWithTag(HOME_TEAM_TAG);
                    for (int i = 0; i < lPlayers.Length; i++)
                    {
                        // Only the first renderer in each object's hierarchy is switched.
                        Renderer lRenderer = lPlayers[i].GetComponentInChildren<Renderer>();
                        lRenderer.enabled = mShowHomeTeam;
                    }

                    lPlayers = GameObject.FindGameObjectsWithTag(GK_HOME_TEAM_TAG);
                    for (int i = 0; i < lPlayers.Length; i++)
                    {
                        Renderer lRenderer = lPlayers[i].GetComponentInChildren<Renderer>();
                        lRenderer.enabled = mShowHomeTeam;
                    }

                    break;
                }

            case 1:
                {
                    GameObject[] lPlayers = GameObject.FindGameObjectsWithTag(AWAY_TEAM_TAG);
                    for (int i = 0; i < lPlayers.Length; i++)
                    {
                        Renderer lRenderer = lPlayers[i].GetComponentInChildren<Renderer>();
                        lRenderer.enabled = mShowAwayTeam;
                    }

                    lPlayers = GameObject.FindGameObjectsWithTag(GK_AWAY_TEAM_TAG);
                    for (int i = 0; i < lPlayers.Length; i++)
                    {
                        Renderer lRenderer = lPlayers[i].GetComponentInChildren<Renderer>();
                        lRenderer.enabled = mShowAwayTeam;
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Draws a name or number box over every player and goalkeeper that has an entry in
    /// mPlayerNames. Each stored label is split at its first '-': the part before it is the number
    /// and the part after it is the name, so "10-Silva" is shown as "10", "Silva" or the whole
    /// string depending on the team's toggles. The box style depends on the team and on the
    /// distance to the camera, and its size depends on the text.
    /// </summary>
    private void UpdateNamePositions()
    {        
        List<GameObject> lOrderedList = new List<GameObject>();
        List<string> lNames = new List<string>();
        // Boxes are never narrower than 20 pixels, so a single digit still gets a 20-pixel box.
        float lMinWidth = 20;

        if (mPlayerOrderInvalid)
        {
            mPlayerOrderInvalid = false;
        }
        
        // Iterates over ids so that the same key can be looked up in mPlayerNames.
        foreach(int i in mObjectList.Keys)
        {
            GameObject go = mObjectList[i];

            // Coaches and equipment get no label.
            if (go.tag.Contains("Jogador") || go.tag.Contains("Goleiro"))
            {
                String lNickName;
                GUIStyle lStyle = mGUISkin.box;

                if (mPlayerNames.TryGetValue(i, out lNickName))
                {
                    if (go.tag.Contains("Home"))
                    {
                        // The label is skipped when the team is hidden or when both names and
                        // numbers are off; && binds tighter than ||, so the team-hidden test
                        // stands on its own.
                        if (!mShowHomeTeamName && !mShowHomeTeamNumbers || !mShowHomeTeam)
                        {
                            continue;
                        }

                        if (mShowHomeTeamName || mShowHomeTeamNumbers)
                        {
                            // With numbers off, only the text after the first '-' is kept.
                            if (!mShowHomeTeamNumbers)
                            {
                                lNickName = lNickName.Substring(lNickName.IndexOf('-') + 1);
                            }
                            // With names off, only the text before the first '-' is kept.
                            if (!mShowHomeTeamName)
                            {
                                lNickName = lNickName.Substring(0, lNickName.IndexOf('-'));
                            }
                        }
                    }
                    
                    if (go.tag.Contains("Away"))
                    {
                        if (!mShowAwayTeamName && !mShowAwayTeamNumbers || !mShowAwayTeam)
                        {
                            continue;
                        }

                        if (mShowAwayTeamName || mShowAwayTeamNumbers)
                        {
                            if (!mShowAwayTeamNumbers)
                            {
                                lNickName = lNickName.Substring(lNickName.IndexOf('-') + 1);
                            }
                            if (!mShowAwayTeamName)
                            {
                                lNickName = lNickName.Substring(0, lNickName.IndexOf('-'));
                            }
                        }
                    }

                     // Screen point of the object's pivot, which the box collider's center
                     // replaces below when the object has a collider.
                     Vector3 position = Camera.mainCamera.WorldToScreenPoint(go.transform.position);

                    // The distance from the camera chooses the label size.
                    float lDistanceToCam = Vector3.Distance(Camera.mainCamera.transform.position, go.transform.position);
                    BoxCollider lBoxCollider = go.GetComponent<BoxCollider>();
                    if (lBoxCollider != null)
                    {
                        // The collider center is taken to world space using localScale.x on all
                        // three axes. ScaleObjects and "add" always scale players uniformly, so
                        // that single factor fits.
                        Vector3 lPos = new Vector3(lBoxCollider.transform.position.x + lBoxCollider.center.x * lBoxCollider.transform.localScale.x, lBoxCollider.transform.position.y + lBoxCollider.center.y * lBoxCollider.transform.localScale.x, lBoxCollider.transform.position.z + lBoxCollider.center.z * lBoxCollider.transform.localScale.x);
                        position = Camera.mainCamera.WorldToScreenPoint(lPos);
                    } 

                    // Distance bands: up to 8 units uses the large style (37 for home, 40 for
                    // away), over 8 up to 9 the medium one (38, 41), and over 9 the small one (39,
                    // 42). The "texture" and "tcolor" messages restyle these same indices.
                    if (lDistanceToCam <= 8)
                    {
                        // BIG
                        if (go.tag.Contains("Home"))
                        {                            
                            lStyle = mGUISkin.customStyles[37];
                        }
                        else
                        {
                            lStyle = mGUISkin.customStyles[40];
                        }
                    }

                    if (lDistanceToCam > 8 && lDistanceToCam <= 9)
                    {
                        // MED
                        if (go.tag.Contains("Home"))
                        {
                            lStyle = mGUISkin.customStyles[38];
                        }
                        else
                        {
                            lStyle = mGUISkin.customStyles[41];
                        }
                    }
                    if (lDistanceToCam > 9)
                    {
                        // SMALL
                        if (go.tag.Contains("Home"))
                        {
                            lStyle = mGUISkin.customStyles[39];
                        }
                        else
                        {
                            lStyle = mGUISkin.customStyles[42];
                        }
                    }             

                    // A negative z means the point is behind the camera, and no label is drawn
                    // there.
                    if (position.z >= 0)
                    {
                        Vector2 lSize = lStyle.CalcSize(new GUIContent(lNickName));
                        
                        // The text is pushed down inside the box by its own height minus 6 pixels.
                        // This writes to the shared style each time it runs.
                        lStyle.contentOffset = new Vector2(0.0f, lSize.y - 6.0f);
                        // The box grows to 87/60 of the text width and 43/15 of its height, so
                        // text measuring 30 × 15 pixels gets a 43.5 × 43 box.
                        lSize = new Vector2(lSize.x * 87 / 60, lSize.y * 43 / 15);

                        // Screen y counts from the bottom and GUI y from the top, so the top is
                        // Screen.height - (y + height - 5). The box is centered horizontally over
                        // the anchor and extends 5 pixels below it.
                        GUI.Box(new Rect(position.x - Mathf.Max(lSize.x, lMinWidth) / 2, Screen.height - (position.y + lSize.y + PLAYER_NAME_Y_OFFSET), Mathf.Max(lSize.x, lMinWidth), lSize.y), lNickName, lStyle);
                    }
                }
            }
        }
    }   
    #endregion    
    
    #region GUI Stuff
    /// <summary>
    /// Lays out and handles the toolbar from left to right: cameras, move, rotate, home team,
    /// scales, away team, zoom and export. Each frame's left edge is the previous edge plus table
    /// offsets, style widths and a gap of at least 2 pixels scaled by width/1280. Control results
    /// go straight into state fields, and UpdateActiveCamera and UpdateScale turn toggle changes
    /// into actions. With mShowGui false, only the corner watermark is drawn, and that is what an
    /// export captures.
    /// </summary>
    private void DrawGui()
    {
        // Per-frame inputs start at zero, so a move or rotate value lasts only while its
        // RepeatButton keeps reporting a press.
        mCameraMove = new Vector3(0.0f, 0.0f, 0.0f);        
        mCameraRotateX = 0.0f;
        mCameraRotateY = 0.0f;

        // The full toolbar is drawn only while no export is pending; otherwise the else branch
        // draws just the watermark.
        if (mShowGui)
        {
            // Paint the top bar
            GUI.Label(new Rect(0.0f, 0.0f, Screen.width, mGUISkin.customStyles[0].fixedHeight), string.Empty, mGUISkin.customStyles[0]);

            // Calculate a parameter to be used when scaling
            float lResParam = (float)Screen.width / (float)GUI_BASE_RES_WIDTH;

            // The width ratio against 1280 scales the gaps. At 1024 pixels the ratio is 0.8, so
            // the 1000 table's frame offset of 20 gives 16, and the floor of 8 keeps the frame off
            // the edge in narrow windows.
            float lGuiCameraFrameLeft = Math.Max(8, lResParam * mCurrentGuiPositions[GUI_CAMERA_FRAME_LEFT]);
            
            // At 1280 pixels or more, the bar is centered instead: 1920 gives (1920 - 1280) / 2 =
            // 320, with integer division dropping any half pixel.
            if (Screen.width >= GUI_BASE_RES_WIDTH)
            {
                // Adjust left param in panoramic mode
                lGuiCameraFrameLeft = (Screen.width - GUI_BASE_RES_WIDTH) / 2;
            }

            // Draw and process the buttons on "Cameras" frame
            GUI.Label(new Rect(lGuiCameraFrameLeft, mCurrentGuiPositions[GUI_CAMERA_FRAME_TOP], mGUISkin.customStyles[1].fixedWidth, mGUISkin.customStyles[1].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_CAMERA]), mGUISkin.customStyles[1]);

            // Each camera toggle returns its new state, and UpdateActiveCamera below compares
            // these states with mCameraIndex to detect a click.
            mCamera0Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA0_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA0_BUTTON_TOP], mGUISkin.customStyles[2].fixedWidth, mGUISkin.customStyles[2].fixedHeight), mCamera0Active, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[2]);
            mCamera1Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA1_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA1_BUTTON_TOP], mGUISkin.customStyles[3].fixedWidth, mGUISkin.customStyles[3].fixedHeight), mCamera1Active, new GUIContent(string.Empty, mCurrentLabels[TXT_OPPOSITE_SIDE_CAMERA]), mGUISkin.customStyles[3]);
            mCamera2Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA2_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA2_BUTTON_TOP], mGUISkin.customStyles[4].fixedWidth, mGUISkin.customStyles[4].fixedHeight), mCamera2Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_HOME_CAMERA]), mGUISkin.customStyles[4]);
            mCamera3Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA3_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA3_BUTTON_TOP], mGUISkin.customStyles[5].fixedWidth, mGUISkin.customStyles[5].fixedHeight), mCamera3Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_HOME_CAMERA]), mGUISkin.customStyles[5]);
            mCamera4Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA4_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA4_BUTTON_TOP], mGUISkin.customStyles[6].fixedWidth, mGUISkin.customStyles[6].fixedHeight), mCamera4Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_AWAY_CAMERA]), mGUISkin.customStyles[6]);
            mCamera5Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA5_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA5_BUTTON_TOP], mGUISkin.customStyles[7].fixedWidth, mGUISkin.customStyles[7].fixedHeight), mCamera5Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_AWAY_CAMERA]), mGUISkin.customStyles[7]);
            mCamera6Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA6_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA6_BUTTON_TOP], mGUISkin.customStyles[8].fixedWidth, mGUISkin.customStyles[8].fixedHeight), mCamera6Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_HOME_CAMERA]), mGUISkin.customStyles[8]);
            mCamera7Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA7_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA7_BUTTON_TOP], mGUISkin.customStyles[9].fixedWidth, mGUISkin.customStyles[9].fixedHeight), mCamera7Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_AWAY_CAMERA]), mGUISkin.customStyles[9]);
            mCamera8Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA8_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA8_BUTTON_TOP], mGUISkin.customStyles[10].fixedWidth, mGUISkin.customStyles[10].fixedHeight), mCamera8Active, new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[10]);

            // This frame's camera clicks are handled before the move and rotate buttons act on the
            // camera.
            UpdateActiveCamera();

            // Draw and process on "Move Camera" frame
            float lGuiCameraMoveLeft = lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA4_BUTTON_LEFT] + mGUISkin.customStyles[6].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_MOVE_LEFT_LEFT]);

            // RepeatButton returns true on every GUI pass while it is held, and each such pass
            // moves the camera one scaled step through MoveCamera.
            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft, mCurrentGuiPositions[GUI_CAMERA_MOVE_LEFT_TOP], mGUISkin.customStyles[11].fixedWidth, mGUISkin.customStyles[11].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_LEFT]), mGUISkin.customStyles[11]))
            {
                MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f, 0.0f);
            }

            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_RIGHT_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_RIGHT_TOP], mGUISkin.customStyles[12].fixedWidth, mGUISkin.customStyles[12].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_RIGHT]), mGUISkin.customStyles[12]))
            {
                MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f, 0.0f);
            }

            // The "up" arrow moves the camera forward along the ground through MoveCamera's
            // vertical input; the Y_UP and Y_DOWN buttons below change the height.
            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_UP_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_UP_TOP], mGUISkin.customStyles[13].fixedWidth, mGUISkin.customStyles[13].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_FORWARD]), mGUISkin.customStyles[13]))
            {
                MoveCamera(0.0f, CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f);
            }

            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_DOWN_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_DOWN_TOP], mGUISkin.customStyles[14].fixedWidth, mGUISkin.customStyles[14].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_BACKWARD]), mGUISkin.customStyles[14]))
            {
                MoveCamera(0.0f, -CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f);
            }

            // This only raises the flag. LateUpdate does the mouse-driven moving, and the
            // mouse-release check in ProcessKeyEvents lowers the flag.
            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_FREE_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_FREE_TOP], mGUISkin.customStyles[15].fixedWidth, mGUISkin.customStyles[15].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_FREE]), mGUISkin.customStyles[15]))
            {
                mCameraIsMoving = true;
            }

            // The height buttons pass their value as the third MoveCamera argument.
            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_TOP], mGUISkin.customStyles[43].fixedWidth, mGUISkin.customStyles[43].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_UP]), mGUISkin.customStyles[43]))
            {
                MoveCamera(0.0f, 0.0f, CAMERA_MOVE_BUTTON_SENSITIVITY);
            }

            if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_DOWN_LEFT], mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_DOWN_TOP], mGUISkin.customStyles[44].fixedWidth, mGUISkin.customStyles[44].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_DOWN]), mGUISkin.customStyles[44]))
            {
                MoveCamera(0.0f, 0.0f, -CAMERA_MOVE_BUTTON_SENSITIVITY);
            }
            
            // Draw and process on "Rotate Camera" frame
            float lGuiCameraRotateLeft = lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_LEFT] + mGUISkin.customStyles[43].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_ROTATE_LEFT_LEFT]);
            
            // The rotate buttons only store input, which LateUpdate applies through RotateCamera.
            if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft, mCurrentGuiPositions[GUI_CAMERA_ROTATE_LEFT_TOP], mGUISkin.customStyles[16].fixedWidth, mGUISkin.customStyles[16].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_LEFT]), mGUISkin.customStyles[16]))
            {
                // Rotate the camera left
                mCameraRotateX = -CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }

            if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_TOP], mGUISkin.customStyles[17].fixedWidth, mGUISkin.customStyles[17].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_RIGHT]), mGUISkin.customStyles[17]))
            {
                // Rotate the camera right
                mCameraRotateX = CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }

            if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_UP_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_UP_TOP], mGUISkin.customStyles[18].fixedWidth, mGUISkin.customStyles[18].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_UP]), mGUISkin.customStyles[18]))
            {
                // Rotate the camera up
                mCameraRotateY = CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }
            
            if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_DOWN_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_DOWN_TOP], mGUISkin.customStyles[19].fixedWidth, mGUISkin.customStyles[19].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_DOWN]), mGUISkin.customStyles[19]))
            {
                // Rotate the camera down
                mCameraRotateY = -CAMERA_ROTATE_BUTTON_SENSITIVITY;
            }

            // Free rotate reuses the free-move button style and only raises mCameraIsRotating.
            if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_FREE_LEFT], mCurrentGuiPositions[GUI_CAMERA_ROTATE_FREE_TOP], mGUISkin.customStyles[15].fixedWidth, mGUISkin.customStyles[15].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_FREE]), mGUISkin.customStyles[15]))
            {
                mCameraIsRotating = true;
            }

            // Draw and process on "<Home> Team" frame
            float lGuiTeamLeftFrameLeft = lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT] + mGUISkin.customStyles[17].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_LEFT]);

            // Visibility is recorded before the toggle, so a change can be detected and applied to
            // the renderers.
            bool lShowTeam = mShowHomeTeam;
                        
            // Names and Numbers separated on smaller widths
            if (Screen.width <= 700)
            {
                // Draw the home banner                
                GUI.Box(new Rect(lGuiTeamLeftFrameLeft, 0, mGUISkin.customStyles[35].fixedWidth, mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);

                // In the narrow layout, only the name and number toggles are drawn, to the right
                // of the logo banner. The flip and show-team controls appear only above 700
                // pixels.
                mShowHomeTeamName = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth, mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_TOP], mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NAME]), mGUISkin.customStyles[28]);
                mShowHomeTeamNumbers = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_LEFT] + mGUISkin.customStyles[35].fixedWidth, mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_TOP], mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NUMBER]), mGUISkin.customStyles[29]);
            }

            // Names, numbers and team flipping separated on biggest widths    
            if (Screen.width > 700)
            {
                lGuiTeamLeftFrameLeft = lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT] + mGUISkin.customStyles[17].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_LEFT]);

                // Draw the home banner                                
                GUI.Box(new Rect(lGuiTeamLeftFrameLeft, mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_TOP], mGUISkin.customStyles[27].fixedWidth, mGUISkin.customStyles[27].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[27]);

                // Draw the home banner
                GUI.Box(new Rect(lGuiTeamLeftFrameLeft - mGUISkin.customStyles[35].fixedWidth, 0, mGUISkin.customStyles[35].fixedWidth, mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);
                
                // In the wide layout, the logo banner (style 35) sits just left of the frame
                // (style 27), and the toggles are placed at table offsets inside the frame.
                mShowHomeTeamName = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_TOP], mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NAME]), mGUISkin.customStyles[28]);
                mShowHomeTeamNumbers = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_TOP], mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NUMBER]), mGUISkin.customStyles[29]);
                mFlipHomeTeamLeft = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP], mGUISkin.customStyles[30].fixedWidth, mGUISkin.customStyles[30].fixedHeight), mFlipHomeTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_HT_LEFT]), mGUISkin.customStyles[30]);
                mFlipHomeTeamRight = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP], mGUISkin.customStyles[32].fixedWidth, mGUISkin.customStyles[32].fixedHeight), mFlipHomeTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_HT_RIGHT]), mGUISkin.customStyles[32]);
                // The show-team toggle; a change in its value triggers SwitchTeamVisible(0) below.
                mShowHomeTeam = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_ICON_LEFT], mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_ICON_TOP], mGUISkin.customStyles[31].fixedWidth, mGUISkin.customStyles[31].fixedHeight), mShowHomeTeam, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_PLAYERS]), mGUISkin.customStyles[31]);

                if (lShowTeam != mShowHomeTeam)
                {
                    SwitchTeamVisible(0);
                }

                // If both arrows are lit, the unlit one was just clicked: the one that was lit is
                // turned off, the stored state flips, and the figures are mirrored.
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
                    // If neither arrow is lit, the lit arrow was clicked off; this branch and the
                    // next turn it back on, so clicking the active arrow changes nothing.
                    mFlipHomeTeamLeft = true;
                }
                else
                {
                    mFlipHomeTeamRight = true;
                }
            }

            // Draw and process on "Scales" frame
            float lGuiScaleFrameLeft = lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth + mGUISkin.customStyles[28].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
            // The scales frame follows the banner and name toggle in the narrow layout, and the
            // team frame in wider ones.
            if (Screen.width <= 700)
            {
                lGuiScaleFrameLeft = lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth + mGUISkin.customStyles[28].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
            }

            if (Screen.width > 700)
            {
                lGuiScaleFrameLeft = lGuiTeamLeftFrameLeft + mGUISkin.customStyles[27].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
            }

            // Check which scale is being active
            int lCurrentActiveScale = 0;
            // Records which scale was on before the toggles (1 small, 2 medium, 3 large, 0 none),
            // so a click that turns off the only active one can be undone.
            if (mSmallScaleActive)
            {
                lCurrentActiveScale = 1;
            }

            if (mMediumScaleActive)
            {
                lCurrentActiveScale = 2;
            }

            if (mLargeScaleActive)
            {
                lCurrentActiveScale = 3;
            }

            // Clicking another scale leaves two flags on; UpdateScale at the end of DrawGui
            // resolves that.
            mSmallScaleActive = GUI.Toggle(new Rect(lGuiScaleFrameLeft, mCurrentGuiPositions[GUI_SMALL_SCALE_TOP], mGUISkin.customStyles[24].fixedWidth, mGUISkin.customStyles[24].fixedHeight), mSmallScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_SMALL_SCALE]), mGUISkin.customStyles[24]);
            mMediumScaleActive = GUI.Toggle(new Rect(lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_MEDIUM_SCALE_LEFT], mCurrentGuiPositions[GUI_MEDIUM_SCALE_TOP], mGUISkin.customStyles[25].fixedWidth, mGUISkin.customStyles[25].fixedHeight), mMediumScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_MEDIUM_SCALE]), mGUISkin.customStyles[25]);
            mLargeScaleActive = GUI.Toggle(new Rect(lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT], mCurrentGuiPositions[GUI_LARGE_SCALE_TOP], mGUISkin.customStyles[26].fixedWidth, mGUISkin.customStyles[26].fixedHeight), mLargeScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_LARGE_SCALE]), mGUISkin.customStyles[26]);

            // Enable at least one scale button
            if (!mSmallScaleActive && !mMediumScaleActive && !mLargeScaleActive)
            {
                // If all three are off, the only active button was clicked, so it is switched back
                // on.
                switch (lCurrentActiveScale)
                {
                    case 1:
                        {
                            mSmallScaleActive = true;
                            break;
                        }

                    case 2:
                        {
                            mMediumScaleActive = true;
                            break;
                        }

                    case 3:
                        {
                            mLargeScaleActive = true;
                            break;
                        }
                }
            }           

            // Draw and process on "<Away> Team" frame
            float lGuiTeamRightFrameLeft = lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_LEFT]);

            // Names and Numbers separated on smaller widths
            if (Screen.width <= 700)
            {
                // Away banner drawn with a trick in the left            
                mShowAwayTeamName = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft, mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_TOP], mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NAME]), mGUISkin.customStyles[28]);
                mShowAwayTeamNumbers = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft, mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_TOP], mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NUMBER]), mGUISkin.customStyles[29]);
                // In the narrow layout, the away logo banner is drawn after the toggles, offset by
                // the home name-toggle offset.
                GUI.Box(new Rect(lGuiTeamRightFrameLeft + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT], 0, mGUISkin.customStyles[36].fixedWidth, mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[36]);
            }

            // Names, numbers and team flipping separated on biggest widths
            if (Screen.width > 700)
            {
                lGuiTeamRightFrameLeft = lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_LEFT]);

                // Draw the away banner                                            
                GUI.Box(new Rect(lGuiTeamRightFrameLeft, mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_TOP], mGUISkin.customStyles[33].fixedWidth, mGUISkin.customStyles[33].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[33]);

                // Away banner drawn with a trick in the right
                GUI.Box(new Rect(lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth, 0, mGUISkin.customStyles[36].fixedWidth, mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[36]);
                // In the wide layout, the away frame (style 33) has the away logo banner just to
                // its right, and the toggles sit inside the frame.
                mShowAwayTeamName = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_TOP], mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NAME]), mGUISkin.customStyles[28]);
                mShowAwayTeamNumbers = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_TOP], mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NUMBER]), mGUISkin.customStyles[29]);
                mFlipAwayTeamLeft = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP], mGUISkin.customStyles[30].fixedWidth, mGUISkin.customStyles[30].fixedHeight), mFlipAwayTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_AW_LEFT]), mGUISkin.customStyles[30]);
                mFlipAwayTeamRight = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP], mGUISkin.customStyles[32].fixedWidth, mGUISkin.customStyles[32].fixedHeight), mFlipAwayTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_AW_RIGHT]), mGUISkin.customStyles[32]);
                // Away visibility is recorded before its toggle, so a change can be detected.
                lShowTeam = mShowAwayTeam;
                mShowAwayTeam = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_ICON_LEFT], mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_ICON_TOP], mGUISkin.customStyles[31].fixedWidth, mGUISkin.customStyles[31].fixedHeight), mShowAwayTeam, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_PLAYERS]), mGUISkin.customStyles[31]);

                // Only a change in visibility touches the renderers.
                if (lShowTeam != mShowAwayTeam)
                {
                    SwitchTeamVisible(1);
                }

                // Same arrow logic as the home team, with the sides swapped: the right arrow is
                // lit when the away team is mirrored.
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

            // Draw and process on "Zoom" frame
            float lTempMinLeft = lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_LEFT]);
            // Zoom positions that follow the scales frame. The branch below replaces them when the
            // zoom frame is drawn, and the export icon may use them.
            float lTempZoomInLeft = lTempMinLeft + mGUISkin.customStyles[20].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]);
            
            // The zoom controls appear only at 900 pixels and wider, placed after the away frame
            // and its banner.
            if (Screen.width >= 900)
            {
                // Calculate the width of zoom bar
                lTempMinLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth + mGUISkin.customStyles[36].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_LEFT]);
                lTempZoomInLeft = lTempMinLeft + mGUISkin.customStyles[20].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]);

                // Draw the zoom out button
                if (GUI.RepeatButton(new Rect(lTempMinLeft, mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_TOP], mGUISkin.customStyles[20].fixedWidth, mGUISkin.customStyles[20].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_OUT]), mGUISkin.customStyles[20]))
                {
                    // Zoom out passes a negative change, which ZoomCamera subtracts, so the FOV
                    // grows by 0.25 degrees on each pass while the button is held.
                    ZoomCamera(-CAMERA_FOV_BUTTON_SENSITIVITY);
                }

                // Draw the zoom in button
                if (Screen.width >= 1000)
                {                    
                    // From 1000 pixels, the zoom-in button sits at a table offset from zoom out,
                    // with the slider between them.
                    if (GUI.RepeatButton(new Rect(lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT], mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_TOP], mGUISkin.customStyles[21].fixedWidth, mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_IN]), mGUISkin.customStyles[21]))
                    {
                        ZoomCamera(CAMERA_FOV_BUTTON_SENSITIVITY);
                    }
                }
                else
                {
                    // Between 900 and 999 pixels there is no slider, and zoom in follows zoom out
                    // with an extra scaled gap.
                    if (GUI.RepeatButton(new Rect(lTempZoomInLeft + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]), mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_TOP], mGUISkin.customStyles[21].fixedWidth, mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_IN]), mGUISkin.customStyles[21]))
                    {
                        ZoomCamera(CAMERA_FOV_BUTTON_SENSITIVITY);
                    }
                }

                // Draw the zoom slider
                if (Screen.width >= 1000)
                {
                    // The slider runs from mFovMax on the left to mFovMin on the right, so
                    // dragging it right narrows the view, just like zooming in.
                    mCurrentFov = GUI.HorizontalSlider(new Rect(lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_SLIDER_LEFT], mCurrentGuiPositions[GUI_CAMERA_ZOOM_SLIDER_TOP], mGUISkin.customStyles[22].fixedWidth, mGUISkin.customStyles[22].fixedHeight), mCurrentFov, mFovMax, mFovMin, mGUISkin.horizontalSlider, mGUISkin.horizontalSliderThumb);
                }

                // Within this width range, mCurrentFov is clamped and pushed to the camera on
                // every pass, which keeps slider, button and remote zoom in step.
                Camera.mainCamera.fov = ClampFOV(mCurrentFov, mFovMin, mFovMax);
            }
            
            // Draw and process on "Export" frame        
            float lGuiExportIconLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[36].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            // The export icon's position depends on the width: after the away banner in the narrow
            // and 701 to 900 layouts, after zoom in at 901 to 999, and after the slider layout's
            // zoom in from 1000.
            if (Screen.width <= 700)
            {                
                lGuiExportIconLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[36].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }

            if (Screen.width > 700 && Screen.width <= 900)
            {
                lGuiExportIconLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth + mGUISkin.customStyles[36].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }

            if (Screen.width > 900 && Screen.width < 1000)
            {
                lGuiExportIconLeft = lTempZoomInLeft + mGUISkin.customStyles[21].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }

            if (Screen.width >= 1000)
            {
                lGuiExportIconLeft = lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT] + mGUISkin.customStyles[21].fixedWidth + Math.Max(2.0f, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
            }

            // Clicking export hides the toolbar, and LateUpdate starts the capture.
            if (GUI.Button(new Rect(lGuiExportIconLeft, mCurrentGuiPositions[GUI_EXPORT_ICON_TOP], mGUISkin.customStyles[34].fixedWidth, mGUISkin.customStyles[34].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_EXPORT_IMG]), mGUISkin.customStyles[34]))
            {
                mShowGui = false;
            }

            // Starting a free move or free rotate locks the cursor and stores its last position
            // for the tooltip.
            if (mCameraIsMoving || mCameraIsRotating)
            {
                // Lock the cursor initial position                
                if (!Screen.lockCursor)
                {
                    // The stored point already includes the tooltip offsets.
                    mLastTooltipPos = new Vector2(Input.mousePosition.x + TOOLTIP_X_OFFSET, Input.mousePosition.y + TOOLTIP_Y_OFFSET);
                    Screen.lockCursor = true;
                }                
            }

            // Draw the tooltips at last, so it can be on top of other objects
            if (GUI.tooltip != string.Empty)
            {
                // While the user is dragging, the hovered tooltip is replaced by the matching
                // "move the mouse" hint.
                if (mCameraIsMoving)
                {
                    GUI.tooltip = mCurrentLabels[TXT_MOVE_MOUSE_MOVE_CAMERA];
                }

                if (mCameraIsRotating)
                {
                    GUI.tooltip = mCurrentLabels[TXT_MOVE_MOUSE_ROTATE_CAMERA];
                }

                // Calculate the bouding box and draw the tooltip
                Vector2 lSize = mGUISkin.box.CalcSize(new GUIContent(GUI.tooltip));
                Vector2 lPosition = new Vector2(0.0f, 0.0f);                
                // The tooltip follows the pointer unless the cursor is locked, in which case it
                // stays where the drag began.
                if (!Screen.lockCursor)
                {
                    lPosition = new Vector2(Input.mousePosition.x + TOOLTIP_X_OFFSET, Input.mousePosition.y + TOOLTIP_Y_OFFSET);
                }
                else
                {
                    lPosition = mLastTooltipPos;
                }
                
                // Reposition tooltips when going out of the view
                if (lSize.x + lPosition.x > Screen.width)
                {
                    // The tooltip is shifted left by its overflow: a 120-pixel tooltip at x = 750
                    // in an 800-pixel window moves to 680, so its right edge meets the window
                    // edge.
                    lPosition = new Vector2(lPosition.x - (lSize.x + lPosition.x - Screen.width), lPosition.y);
                }

                // Drawn last so it covers earlier controls; y is converted from mouse coordinates
                // to GUI coordinates.
                GUI.Box(new Rect(lPosition.x, Screen.height - lPosition.y, lSize.x, lSize.y), GUI.tooltip, mGUISkin.box);
            }

            // Applies any scale clicks made in this pass.
            UpdateScale();
        }
        else
        {
            // Paint the top bar
            GUI.Label(new Rect(Screen.width - mGUISkin.customStyles[45].fixedWidth , WATERMARK_3D_TOP, mGUISkin.customStyles[45].fixedWidth, mGUISkin.customStyles[45].fixedHeight), string.Empty, mGUISkin.customStyles[45]);
        }
    }

    // Update active camera based on GUI inputs
    private void UpdateActiveCamera()
    {
        // Any flag that disagrees with mCameraIndex, either on for another camera or off for the
        // current one, triggers a switch: all flags are cleared, MoveToCamera runs, and the chosen
        // flag is set again. Turning the current camera's flag off therefore re-selects the same
        // camera, which MoveToCamera treats as a reset to its default pose. The checks run from 0
        // to 8, so if two new flags are on, the lower index wins.
        if ((mCamera0Active && mCameraIndex != 0 || !mCamera0Active && mCameraIndex == 0))
        {
            ResetCamerasState();
            MoveToCamera(0);
            mCamera0Active = true;
        }

        if ((mCamera1Active && mCameraIndex != 1 || !mCamera1Active && mCameraIndex == 1))
        {
            ResetCamerasState();
            MoveToCamera(1);
            mCamera1Active = true;
        }

        if ((mCamera2Active && mCameraIndex != 2 || !mCamera2Active && mCameraIndex == 2))
        {
            ResetCamerasState();
            MoveToCamera(2);
            mCamera2Active = true;
        }

        if ((mCamera3Active && mCameraIndex != 3 || !mCamera3Active && mCameraIndex == 3))
        {
            ResetCamerasState();
            MoveToCamera(3);
            mCamera3Active = true;
        }

        if ((mCamera4Active && mCameraIndex != 4 || !mCamera4Active && mCameraIndex == 4))
        {
            ResetCamerasState();
            MoveToCamera(4);
            mCamera4Active = true;
        }

        if ((mCamera5Active && mCameraIndex != 5 || !mCamera5Active && mCameraIndex == 5))
        {
            ResetCamerasState();
            MoveToCamera(5);
            mCamera5Active = true;
        }

        if ((mCamera6Active && mCameraIndex != 6 || !mCamera6Active && mCameraIndex == 6))
        {
            ResetCamerasState();
            MoveToCamera(6);
            mCamera6Active = true;
        }

        if ((mCamera7Active && mCameraIndex != 7 || !mCamera7Active && mCameraIndex == 7))
        {
            ResetCamerasState();
            MoveToCamera(7);
            mCamera7Active = true;
        }

        if ((mCamera8Active && mCameraIndex != 8 || !mCamera8Active && mCameraIndex == 8))
        {
            ResetCamerasState();
            MoveToCamera(8);
            mCamera8Active = true;
        }
    }

    // Update object scale based on GUI inputs
    private void UpdateScale()
    {        
        // Any flag that is on for a scale other than mObjectsScale triggers ScaleObjects with that
        // scale, after which only its flag stays set. For example, with small active (scale 0), a
        // medium click leaves small and medium on; the small check passes over it, and the medium
        // check rescales to 1 and clears small.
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

    // Reset the state of all cameras
    private void ResetCamerasState()
    {
        // All flags are cleared before the caller sets the chosen one again.
        mCamera0Active = mCamera1Active = mCamera2Active = mCamera3Active = mCamera4Active = mCamera5Active = mCamera6Active = mCamera7Active = mCamera8Active = false;
    }

    // Reset the state of all scales
    private void ResetScale()
    {
        // All scale flags are cleared before the caller sets the chosen one again.
        mSmallScaleActive = mMediumScaleActive = mLargeScaleActive = false;
    }
    #endregion

    #region Screenshot
    /// <summary>
    /// Started by LateUpdate once the toolbar is hidden. It asks the native dialog for a file name,
    /// and if one is given it renders a frame at the highest quality level, reads the screen into a
    /// texture, restores the quality level and writes the PNG. FreeString is called and the toolbar
    /// comes back at the end in every case.
    /// </summary>
    private IEnumerator ExportImage()
    {
        // Open a save file dialog to allow the user to choose where to save the PNG file
        string lInitialDirectory = mDataDirectory;
        string lFilter = "Image file (*.png)|*.png";
        string lTitle = "Save 3D Image as";
        // Passed through to the native dialog together with the filter string.
        int lFilterIndex = 2;
        bool lAddExtension = true;
        bool lOverwritePrompt = true;
        bool lRestoreDirectory = true;
        string lFilename = string.Empty;

        // Open the native shared library SaveFileDialog.dll
        IntPtr lFilenamePtr;
        // The native call returns a pointer to an ANSI file name, which is copied into a managed
        // string right away.
        lFilenamePtr = ShowMSSaveFileDialog(lInitialDirectory, lFilter, lTitle, lFilterIndex, lAddExtension, lOverwritePrompt, lRestoreDirectory);
        lFilename = Marshal.PtrToStringAnsi(lFilenamePtr);

        // An empty name skips the capture, but FreeString and the GUI restore below still run.
        if (lFilename != string.Empty)
        {
            // Quality is raised for the capture and restored right after ReadPixels; the yield
            // gives the new level one frame to take effect.
            QualityLevel lCurrentLevel = QualitySettings.currentLevel;
            QualitySettings.currentLevel = QualityLevel.Fantastic;
            yield return 0;

            // An RGB24 texture the size of the window, with no mipmaps.
            Texture2D lScreenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            
            Camera.mainCamera.Render();
            // ReadPixels must run after rendering has finished for the frame, which
            // WaitForEndOfFrame guarantees.
            yield return new WaitForEndOfFrame();
            // Copies the whole screen into the texture, starting at pixel 0,0.
            lScreenShot.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
            
            QualitySettings.currentLevel = lCurrentLevel;
            
            // The PNG bytes are produced after the quality level has been restored; the pixels
            // were already read.
            byte[] lImageBytes = lScreenShot.EncodeToPNG();

            try
            {
                // Write failures are logged, and the coroutine still finishes and restores the
                // GUI.
                File.WriteAllBytes(lFilename, lImageBytes);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

            // Release memory
            Destroy(lScreenShot);            
        }

        // Release memory
        FreeString();

        // Reenable GUI
        mShowGui = true;
        // Clearing this, along with mShowGui just above, allows the next export to start.
        mStartedExport = false;
    }
    #endregion

    #region Object Methods
    /// <summary>
    /// Runs one received message on the main thread. Fields are separated by '|' and the first one
    /// names the command. Decimal positions are parsed with the invariant culture, so a point
    /// rather than a comma is expected. Unknown commands do nothing, and a parse error throws
    /// inside this coroutine and ends only this message.
    /// </summary>
    IEnumerator ProcessMessage(string aMessage)
    {
        // Usually to line starts with an ID, so try to identify it
        string[] lTokens = aMessage.Split('|');

        switch (lTokens[0])
        {            
            // "resolution|width|height" resizes the window in windowed mode, but only when the
            // size differs from the last one set.
            case "resolution":
                {
                    int lWidth = int.Parse(lTokens[1]);
                    int lHeight = int.Parse(lTokens[2]);

                    if (mCurrentWidth != lWidth || mCurrentHeight != lHeight)
                    {
                        mCurrentWidth = lWidth;
                        mCurrentHeight = lHeight;
                        // The new size is recorded first, so a repeat of the same message does not
                        // resize again.
                        Screen.SetResolution(lWidth, lHeight, false);

                        // Force painting for the next frame with a new resolution
                        yield return 0;
                    }

                    // Set after the frame wait, or at once for an unchanged size, so the receiver
                    // thread can send its ack and go on reading.
                    mResolutionChanged = true;

                    break;
                }

            // "texture|path|n" loads an image file and assigns it by n: 0 and 1 become the home
            // and away player textures and are applied to the matching players already in the
            // scene, 2 and 3 are stored as goalkeeper textures, and 4 and 5 become the backgrounds
            // of the home and away label styles. A missing file is ignored.
            case "texture":
                {
                    String lTextureFile = lTokens[1];
                    int lTeamNumber = int.Parse(lTokens[2]);

                    // Set the new texture (team)
                    Texture2D lNewTexture = null;
                    string lObjectsUpdateTag = null;
                    if (File.Exists(lTextureFile))
                    {
                        // LoadImage resizes the texture to the image's own dimensions, so the 4 ×
                        // 4 size given here does not last. Mipmaps are enabled so trilinear
                        // filtering has levels to blend.
                        lNewTexture = new Texture2D(4, 4, TextureFormat.ARGB32, true);
                        System.IO.FileStream fs = new System.IO.FileStream(lTextureFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        byte[] imageData = new byte[fs.Length];
                        fs.Read(imageData, 0, (int)fs.Length);                        
                        fs.Close();
                        // The file is read fully into memory before decoding, and the stream is
                        // closed first.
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
                        }
                        if (lTeamNumber == 3)
                        {
                            mGKAwayTeamTexture = lNewTexture;
                        }
                        // Values 4 and 5 restyle the three label sizes of a team at once.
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

                        // Update objects to use the new texture
                        if (lObjectsUpdateTag != null)
                        {
                            // Objects with the exact team tag get the new texture on the material
                            // of their first renderer.
                            GameObject[] lUpdateGameObjects = GameObject.FindGameObjectsWithTag(lObjectsUpdateTag);
                            for (int i = 0; i < lUpdateGameObjects.Length; i++)
                            {
                                Renderer lTempRenderer = lUpdateGameObjects[i].GetComponentInChildren<Renderer>();
                                if (lTempRenderer != null)
                                {
                                    lTempRenderer.material.mainTexture = lNewTexture;
                                }
                            }
                        }
                    }
                    
                    break;
                }

            // "add" fields: 1 id, 2 type, 3 x, 5 z, 6 yaw, 7 team, 8 label or colour; field 4 is
            // not read. An id that is already tracked is ignored. The type picks the prefab, Y
            // comes from the height table for the current scale, and the new object is stored
            // under its id for later move and remove messages.
            case "add":
                {
                    GameObject lTempObject = null;

                    if (!mObjectList.ContainsKey(int.Parse(lTokens[1])))
                    {                        
                        // Add a player, ball, cone disc or stick
                        ItemType itemType = (ItemType)Int32.Parse(lTokens[2]);

                        switch (itemType)
                        {
                            case ItemType.BASK_PLAYER:
                                {
                                    int lPlayerTeam = -1;
                                    // Team 0 is home and 1 is away. A player sent without field 7,
                                    // or with another value, keeps the prefab's tag, texture and
                                    // visibility.
                                    if (lTokens.Length >= 8)
                                    {
                                        lPlayerTeam = Int32.Parse(lTokens[7]);
                                    }

                                    bool lFlipTeam = false;
                                    lTempObject = (GameObject)Instantiate(mBasqPlayer);
                                    {
                                        Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();
                                        if (lTempRenderer != null)
                                        {
                                            // New players take the team's current texture, tag,
                                            // visibility and flip state, so they match teammates
                                            // already on the field.
                                            if (lPlayerTeam == 0)
                                            {
                                                lTempRenderer.material.mainTexture = mHomeTeamTexture;
                                                lTempObject.tag = HOME_TEAM_TAG;
                                                lFlipTeam = mFlipHomeTeam;
                                                lTempRenderer.enabled = mShowHomeTeam;
                                            }
                                            if (lPlayerTeam == 1)
                                            {
                                                lTempRenderer.material.mainTexture = mAwayTeamTexture;
                                                lTempObject.tag = AWAY_TEAM_TAG;
                                                lFlipTeam = mFlipAwayTeam;
                                                lTempRenderer.enabled = mShowAwayTeam;
                                            }
                                        }

                                        lTempObject.transform.localScale = new Vector3(BASK_PLAYER_SCALE[mObjectsScale], BASK_PLAYER_SCALE[mObjectsScale], BASK_PLAYER_SCALE[mObjectsScale]);

                                        lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), BASK_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));

                                        // The label is stored under the same id, and
                                        // UpdateNamePositions later splits it at its first '-'.
                                        if (lTokens.Length >= 9)
                                        {
                                            mPlayerNames.Add(Int32.Parse(lTokens[1]), lTokens[8]);
                                        }

                                        // Yaw comes from field 6 and is negated when the team is
                                        // currently mirrored, matching what FlipHomeTeam or
                                        // FlipAwayTeam did to players already placed.
                                        lTempObject.transform.eulerAngles = new Vector3(0.0f, !lFlipTeam ? float.Parse(lTokens[6], CultureInfo.InvariantCulture) : -float.Parse(lTokens[6], CultureInfo.InvariantCulture), 0.0f);
                                    }

                                    mPlayerOrderInvalid = true;

                                    break;
                                }

                            // Balls and cones only need size and position; their Y comes from the
                            // height tables.
                            case ItemType.BASK_BALL:
                                {
                                    lTempObject = (GameObject)Instantiate(mBasqBall);                                    
                                    lTempObject.transform.localScale = new Vector3(BASK_BALL_SCALE[mObjectsScale], BASK_BALL_SCALE[mObjectsScale], BASK_BALL_SCALE[mObjectsScale]);
                                    lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), BASK_BALL_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    
                                    break;
                                }

                            case ItemType.BASK_CONE:
                                {
                                    lTempObject = (GameObject)Instantiate(mBasqCone);                                    
                                    lTempObject.transform.localScale = new Vector3(BASK_CONE_SCALE[mObjectsScale], BASK_CONE_SCALE[mObjectsScale], BASK_CONE_SCALE[mObjectsScale]);
                                    Vector3 lConePos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), BASK_CONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));                                    
                                    lTempObject.transform.position = lConePos;

                                    break;
                                }

                            case ItemType.SOCCER_DISCCONE:
                                {
                                    float lColorR = 0;
                                    float lColorG = 0;
                                    float lColorB = 0;

                                    // The colour in field 8 is three integers from 0 to 255
                                    // separated by spaces, so "255 128 0" gives (1, 0.502, 0).
                                    // Without it, the cone is black.
                                    if (lTokens.Length > 8 && lTokens[8] != null)
                                    {
                                        // Set the color (if being specified)
                                        string[] lColorString = lTokens[8].Split(' ');
                                        lColorR = Int32.Parse(lColorString[0]) / 255.0f;
                                        lColorG = Int32.Parse(lColorString[1]) / 255.0f;
                                        lColorB = Int32.Parse(lColorString[2]) / 255.0f;
                                    }

                                    lTempObject = (GameObject)Instantiate(mDiscCone);
                                    lTempObject.transform.localScale = new Vector3(SOCCER_DISCCONE_SCALE[mObjectsScale], SOCCER_DISCCONE_SCALE[mObjectsScale], SOCCER_DISCCONE_SCALE[mObjectsScale]);

                                    // Move the object to the dropped position
                                    Vector3 lDiscConePos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_DISCCONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    lTempObject.transform.position = lDiscConePos;

                                    Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();                                    
                                    // Accessing material on the renderer gives this object its own
                                    // material copy, so each cone keeps its own colour.
                                    lTempRenderer.material.color = new Color(lColorR, lColorG, lColorB);
                                    break;
                                }

                            case ItemType.SOCCER_STICK:
                                {
                                    lTempObject = (GameObject)Instantiate(mStick);
                                    lTempObject.transform.localScale = new Vector3(SOCCER_STICK_SCALE[mObjectsScale], SOCCER_STICK_SCALE[mObjectsScale], SOCCER_STICK_SCALE[mObjectsScale]);

                                    // Move the object to the dropped position
                                    Vector3 lStickPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_STICK_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    lTempObject.transform.position = lStickPos;

                                    break;
                                }

                            case ItemType.SOCCER_FLAGSTICK:
                                {
                                    lTempObject = (GameObject)Instantiate(mFlagStick);
                                    lTempObject.transform.localScale = new Vector3(SOCCER_FLAGSTICK_SCALE[mObjectsScale], SOCCER_FLAGSTICK_SCALE[mObjectsScale], SOCCER_FLAGSTICK_SCALE[mObjectsScale]);

                                    // Move the object to the dropped position
                                    Vector3 lFlagStickPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_FLAGSTICK_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    lTempObject.transform.position = lFlagStickPos;

                                    break;
                                }

                            // Both ladder types use the same size and height tables and differ
                            // only in prefab.
                            case ItemType.SOCCER_LADDERH:
                                {
                                    lTempObject = (GameObject)Instantiate(mLadderH);
                                    lTempObject.transform.localScale = new Vector3(SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_Z[mObjectsScale]);

                                    // Move the object to the dropped position
                                    Vector3 lLadderPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_LADDER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    lTempObject.transform.position = lLadderPos;

                                    break;
                                }

                            case ItemType.SOCCER_LADDERV:
                                {
                                    lTempObject = (GameObject)Instantiate(mLadderV);                                    
                                    lTempObject.transform.localScale = new Vector3(SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_X_Y[mObjectsScale], SOCCER_LADDER_SCALE_Z[mObjectsScale]);

                                    // Move the object to the dropped position                                    
                                    Vector3 lLadderPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_LADDER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    lTempObject.transform.position = lLadderPos;

                                    break;
                                }

                            case ItemType.SOCCER_RING:
                                {
                                    float lColorR = 0;
                                    float lColorG = 0;
                                    float lColorB = 0;

                                    // Rings take an optional colour in the same "R G B" form as
                                    // disc cones.
                                    if (lTokens.Length > 8 && lTokens[8] != null)
                                    {
                                        // Set the color (if being specified)
                                        string[] lColorString = lTokens[8].Split(' ');
                                        lColorR = Int32.Parse(lColorString[0]) / 255.0f;
                                        lColorG = Int32.Parse(lColorString[1]) / 255.0f;
                                        lColorB = Int32.Parse(lColorString[2]) / 255.0f;
                                    }
                                    
                                    lTempObject = (GameObject)Instantiate(mRing);
                                    lTempObject.transform.localScale = new Vector3(SOCCER_RING_SCALE[mObjectsScale], SOCCER_RING_SCALE[mObjectsScale], SOCCER_RING_SCALE[mObjectsScale]);

                                    // Move the object to the dropped position
                                    Vector3 lRingPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_RING_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
                                    lTempObject.transform.position = lRingPos;

                                    Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();
                                    lTempRenderer.material.color = new Color(lColorR, lColorG, lColorB);
                                    break;
                                }

                            // All three coach kinds share the player size, height and facing
                            // rules.
                            case ItemType.SOCCER_COACH_BLACK:
                            case ItemType.SOCCER_COACH_BROWN:
                            case ItemType.SOCCER_COACH_YELLOW:
                                {
                                    bool lFlipTeam = false;

                                    switch (itemType)
                                    {
                                        case ItemType.SOCCER_COACH_BLACK:
                                            {
                                                lTempObject = (GameObject)Instantiate(mCoach1);
                                                // Every coach is tagged as away and therefore
                                                // follows the away flip state.
                                                lTempObject.tag = COACH_AWAY_TAG;
                                                break;
                                            }

                                        case ItemType.SOCCER_COACH_BROWN:
                                            {
                                                lTempObject = (GameObject)Instantiate(mCoach2);                                                
                                                lTempObject.tag = COACH_AWAY_TAG;
                                                break;
                                            }

                                        case ItemType.SOCCER_COACH_YELLOW:
                                            {
                                                lTempObject = (GameObject)Instantiate(mCoach3);                                                
                                                lTempObject.tag = COACH_AWAY_TAG;
                                                break;
                                            }
                                    }

                                    lFlipTeam = mFlipAwayTeam;
                                    
                                    lTempObject.transform.localScale = new Vector3(BASK_PLAYER_SCALE[mObjectsScale], BASK_PLAYER_SCALE[mObjectsScale], BASK_PLAYER_SCALE[mObjectsScale]);
                                    lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), BASK_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));

                                    lTempObject.transform.eulerAngles = new Vector3(0.0f, !lFlipTeam ? float.Parse(lTokens[6], CultureInfo.InvariantCulture) : -float.Parse(lTokens[6], CultureInfo.InvariantCulture), 0.0f);                                    

                                    break;
                                }
                        }

                        // Types without a case leave the object null, so nothing is stored.
                        if (lTempObject != null)
                        {
                            // Add the dragged object
                            mObjectList.Add(Int32.Parse(lTokens[1]), lTempObject);
                        }
                    }

                    break;
                }

            // "remove|id" destroys the tracked object and forgets its label; an unknown id does
            // nothing.
            case "remove":
                {
                    if (mObjectList.ContainsKey(Int32.Parse(lTokens[1])))
                    {
                        GameObject go = mObjectList[Int32.Parse(lTokens[1])];
                        mObjectList.Remove(Int32.Parse(lTokens[1]));
                        if (mPlayerNames.ContainsKey(Int32.Parse(lTokens[1])))
                        {
                            mPlayerNames.Remove(Int32.Parse(lTokens[1]));
                        }                        
                        Destroy(go);
                    }

                    break;
                }

            // "move" fields 2 and 4 give the new X and Z. Field 3 is not read and the current
            // height is kept, so the height set for the scale stays intact. An unknown id is
            // ignored.
            case "move":
                {
                    GameObject tempObject = null;

                    if (mObjectList.ContainsKey(Int32.Parse(lTokens[1])))
                    {
                        tempObject = mObjectList[Int32.Parse(lTokens[1])];
                        tempObject.transform.position = new Vector3(float.Parse(lTokens[2], CultureInfo.InvariantCulture), tempObject.transform.position.y, float.Parse(lTokens[4], CultureInfo.InvariantCulture));
                    }

                    mPlayerOrderInvalid = true;

                    break;
                }

            case "quality":
                {
                    // "quality|n" casts n straight to QualityLevel.
                    QualitySettings.currentLevel = (QualityLevel)Int32.Parse(lTokens[1]);

                    break;
                }

            // "lang|n" picks the label array; see the LANGUAGE_* constants.
            case "lang":
                {
                    switch (Int32.Parse(lTokens[1]))
                    {
                        case LANGUAGE_ENUS:
                            {
                                mCurrentLabels = mLabels_enUs;
                                break;
                            }

                        case LANGUAGE_PTBR:
                            {
                                mCurrentLabels = mLabels_ptBr;
                                break;
                            }

                        case LANGUAGE_PTPT:
                            {
                                mCurrentLabels = mLabels_ptPt;
                                break;
                            }
                    }

                    break;
                }

            case "stop":
                {
                    // The receive loop ends at its next check, which happens only after another
                    // datagram arrives.
                    mReceivingMessages = false;
                    break;
                }

            case "appdir":
                {
                    // Folder the export dialog opens in.
                    mDataDirectory = lTokens[1];
                    break;
                }

            // "logo|path|team" loads an image as the home (0) or away (1) banner background.
            // Missing files and other team numbers are ignored.
            case "logo":
                {
                    // File path and team number, first position is 0
                    String lLogoFile = lTokens[1];
                    int lTeamNumber = int.Parse(lTokens[2]);

                    // Set the new texture (team)
                    Texture2D lNewTexture = null;
                    if (File.Exists(lLogoFile))
                    {
                        // No mipmaps are requested here, unlike player textures.
                        lNewTexture = new Texture2D(4, 4);
                        System.IO.FileStream fs = new System.IO.FileStream(lLogoFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        byte[] imageData = new byte[fs.Length];
                        fs.Read(imageData, 0, (int)fs.Length);
                        fs.Close();
                        lNewTexture.LoadImage(imageData);
                        
                        if (lTeamNumber == 0)
                        {
                            mHomeTeamLogo = lNewTexture;
                            mGUISkin.customStyles[35].normal.background = mHomeTeamLogo;
                        }

                        if (lTeamNumber == 1)
                        {
                            mAwayTeamLogo = lNewTexture;
                            mGUISkin.customStyles[36].normal.background = mAwayTeamLogo;
                        }
                    }
                    
                    break;
                }

            case "tcolor":
                {
                    // Home (0) or away (1) team    
                    int lTextId = int.Parse(lTokens[1]);
                    // "tcolor|team|r|g|b" takes components from 0 to 255, so
                    // "tcolor|0|255|255|255" makes the home labels white.
                    Color lStyleBackColor = new Color(int.Parse(lTokens[2]) / 255.0f, int.Parse(lTokens[3]) / 255.0f, int.Parse(lTokens[4]) / 255.0f);
                    // Team 0 sets the text and font material colour of styles 37 to 39, team 1
                    // those of styles 40 to 42, and other values change nothing.
                    switch (lTextId)
                    {
                        case 0:
                            {
                                mGUISkin.customStyles[37].normal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[37].onNormal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[37].font.material.color = lStyleBackColor;
                                mGUISkin.customStyles[38].normal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[38].onNormal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[38].font.material.color = lStyleBackColor;
                                mGUISkin.customStyles[39].normal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[39].onNormal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[39].font.material.color = lStyleBackColor;
                                break;
                            }

                        case 1:
                            {
                                mGUISkin.customStyles[40].normal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[40].onNormal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[40].font.material.color = lStyleBackColor;
                                mGUISkin.customStyles[41].normal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[41].onNormal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[41].font.material.color = lStyleBackColor;
                                mGUISkin.customStyles[42].normal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[42].onNormal.textColor = lStyleBackColor;
                                mGUISkin.customStyles[42].font.material.color = lStyleBackColor;
                                break;
                            }
                    }

                    break;
                }

            case "name":
                {
                    // Home (0) or away (1) team    
                    int lTeamId = int.Parse(lTokens[1]);
                    switch (lTeamId)
                    {
                        case 0:
                            {
                                // bool.Parse accepts "True" or "False" in any letter case.
                                // UpdateNamePositions picks up the change on the next GUI pass.
                                mShowHomeTeamName = bool.Parse(lTokens[2]);
                                break;
                            }

                        case 1:
                            {
                                mShowAwayTeamName = bool.Parse(lTokens[2]);
                                break;
                            }
                    }

                    break;
                }

            case "number":
                {
                    // Home (0) or away (1) team 
                    int lTeamId = int.Parse(lTokens[1]);
                    switch (lTeamId)
                    {
                        case 0:
                            {
                                // Same format as "name", for number display.
                                mShowHomeTeamNumbers = bool.Parse(lTokens[2]);
                                break;
                            }

                        case 1:
                            {
                                mShowAwayTeamNumbers = bool.Parse(lTokens[2]);
                                break;
                            }
                    }

                    break;
                }

            case "show_team":
                {
                    // Home (0) or away (1) team 
                    int lTeamId = int.Parse(lTokens[1]);
                    switch (lTeamId)
                    {
                        case 0:
                            {
                                mShowHomeTeam = bool.Parse(lTokens[2]);
                                // Unlike the name and number flags, visibility is applied to the
                                // renderers right away.
                                SwitchTeamVisible(0);
                                break;
                            }

                        case 1:
                            {
                                mShowAwayTeam = bool.Parse(lTokens[2]);
                                SwitchTeamVisible(1);
                                break;
                            }
                    }
                                        
                    break;
                }

            case "camera":
                {
                    int lCameraId = int.Parse(lTokens[1]);
                    switch (lCameraId)
                    {
                        case 0:
                            {
                                // Flipping the flag makes UpdateActiveCamera treat it like a
                                // click: a different camera is switched to, and the current one is
                                // reset to its default pose.
                                mCamera0Active = !mCamera0Active;
                                break;
                            }

                        case 1:
                            {
                                mCamera1Active = !mCamera1Active;
                                break;
                            }

                        case 2:
                            {
                                mCamera2Active = !mCamera2Active;
                                break;
                            }

                        case 3:
                            {
                                mCamera3Active = !mCamera3Active;
                                break;
                            }

                        case 4:
                            {
                                mCamera4Active = !mCamera4Active;
                                break;
                            }

                        case 5:
                            {
                                mCamera5Active = !mCamera5Active;
                                break;
                            }

                        case 6:
                            {
                                mCamera6Active = !mCamera6Active;
                                break;
                            }

                        case 7:
                            {
                                mCamera7Active = !mCamera7Active;
                                break;
                            }

                        case 8:
                            {
                                mCamera8Active = !mCamera8Active;
                                break;
                            }
                    }

                    // The switch happens here instead of waiting for the next GUI pass.
                    UpdateActiveCamera();
                    break;
                }

            case "move_camera":
                {
                    CameraMovingType lCameraMovingType = (CameraMovingType)int.Parse(lTokens[1]);
                    // The direction is stored, and LateUpdate keeps applying it until
                    // "move_camera|0" arrives.
                    mRemoteCameraMoving = lCameraMovingType;
                    break;
                }

            case "rotate_camera":
                {
                    CameraRotatingType lCameraRotatingType = (CameraRotatingType)int.Parse(lTokens[1]);
                    // The direction is stored, and LateUpdate keeps applying it until
                    // "rotate_camera|0" arrives.
                    mRemoteCameraRotating = lCameraRotatingType;
                    break;
                }

            case "zoom":
                {
                    CameraZoomingType lCameraZoomingType = (CameraZoomingType)int.Parse(lTokens[1]);
                    // The direction is stored, and LateUpdate keeps applying it until "zoom|0"
                    // arrives.
                    mRemoteCameraZooming = lCameraZoomingType;
                    break;
                }

            case "zoom_value":
                {
                    // The field is parsed as an integer FOV in degrees, and ZoomCameraToValue
                    // clamps it.
                    ZoomCameraToValue(Int32.Parse(lTokens[1]));                    
                    break;
                }
            
            case "scale":
                {
                    // "scale|n" sets the flag for n and runs UpdateScale right away; values other
                    // than 0 to 2 change nothing.
                    int lObjectsScale = int.Parse(lTokens[1]);
                    switch (lObjectsScale)
                    {
                        case 0:
                            {
                                mSmallScaleActive = true;
                                break;
                            }

                        case 1:
                            {
                                mMediumScaleActive = true;
                                break;
                            }

                        case 2:
                            {
                                mLargeScaleActive = true;
                                break;
                            }
                    }

                    UpdateScale();
                    break;
                }

            case "flip":
                {
                    // "flip|team|side": for home, side 0 means mirrored and 1 means not mirrored;
                    // for away, side 0 means not mirrored and 1 means mirrored. Each branch acts,
                    // and mirrors the figures, only when the state actually changes, so repeating
                    // a message does nothing.
                    int lTeamId = Int32.Parse(lTokens[1]);
                    int lSide = Int32.Parse(lTokens[2]);
                    if (lTeamId == 0)
                    {
                        if (lSide == 0)
                        {
                            if (!mFlipHomeTeam)
                            {
                                mFlipHomeTeam = true;
                                mFlipHomeTeamRight = false;
                                mFlipHomeTeamLeft = true;
                                FlipHomeTeam();
                            }
                        }
                        if (lSide == 1)
                        {
                            if (mFlipHomeTeam)
                            {
                                mFlipHomeTeam = false;
                                mFlipHomeTeamRight = true;
                                mFlipHomeTeamLeft = false;
                                FlipHomeTeam();
                            }
                        }
                    }
                    if (lTeamId == 1)
                    {
                        if (lSide == 0)
                        {
                            if (mFlipAwayTeam)
                            {
                                mFlipAwayTeam = false;
                                mFlipAwayTeamRight = false;
                                mFlipAwayTeamLeft = true;
                                FlipAwayTeam();
                            }
                        }

                        if (lSide == 1)
                        {
                            if (!mFlipAwayTeam)
                            {
                                mFlipAwayTeam = true;
                                mFlipAwayTeamRight = true;
                                mFlipAwayTeamLeft = false;
                                FlipAwayTeam();
                            }
                        }
                    }
                    
                    break;
                }

            case "load":
                {
                    // The path is stored, and SaveSettings also writes to it on quit; the file is
                    // applied right away.
                    mSettingsFile = lTokens[1];
                    LoadSettings();
                    break;
                }

            case "ui":
                {
                    // Turns the whole toolbar on or off; player labels are not affected.
                    mToggleUI = bool.Parse(lTokens[1]);
                    break;
                }
        }
    }
    
    #endregion

    #region Shortcut Keys Methods   
    /// <summary>
    /// Toggled by the N key.
    /// </summary>
    private void ShowHomeTeamName()
    {
        mShowHomeTeamName = !mShowHomeTeamName;
    }

    /// <summary>
    /// Toggled by the M key.
    /// </summary>
    private void ShowAwayTeamName()
    {
        mShowAwayTeamName = !mShowAwayTeamName;
    }
    #endregion

    #region Remote Camera Manipulation
    /// <summary>
    /// Applies the stored remote move with the same step as the toolbar buttons. UP and DOWN use
    /// the forward input, and YUP and YDOWN use the height input.
    /// </summary>
    private void RemoteMoveCamera()
    {
        if (mRemoteCameraMoving == CameraMovingType.LEFT)
        {
            MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f, 0.0f);
        }

        if (mRemoteCameraMoving == CameraMovingType.RIGHT)
        {
            MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f, 0.0f);
        }

        if (mRemoteCameraMoving == CameraMovingType.UP)
        {
            MoveCamera(0.0f, CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f);
        }

        if (mRemoteCameraMoving == CameraMovingType.DOWN)
        {
            MoveCamera(0.0f, -CAMERA_MOVE_BUTTON_SENSITIVITY, 0.0f);
        }

        if (mRemoteCameraMoving == CameraMovingType.YUP)
        {
            MoveCamera(0.0f, 0.0f, CAMERA_MOVE_BUTTON_SENSITIVITY);
        }

        if (mRemoteCameraMoving == CameraMovingType.YDOWN)
        {
            MoveCamera(0.0f, 0.0f, -CAMERA_MOVE_BUTTON_SENSITIVITY);
        }
    }

    /// <summary>
    /// Applies the stored remote rotation through RotateCamera with the button step.
    /// </summary>
    private void RemoteRotateCamera()
    {
        if (mRemoteCameraRotating == CameraRotatingType.LEFT)
        {
            // Rotate the camera left
            RotateCamera(-CAMERA_ROTATE_BUTTON_SENSITIVITY, 0.0f);
        }

        if (mRemoteCameraRotating == CameraRotatingType.RIGHT)
        {
            // Rotate the camera right
            RotateCamera(CAMERA_ROTATE_BUTTON_SENSITIVITY, 0.0f);
        }

        if (mRemoteCameraRotating == CameraRotatingType.UP)
        {
            // Rotate the camera up
            RotateCamera(0.0f, CAMERA_ROTATE_BUTTON_SENSITIVITY);
        }

        if (mRemoteCameraRotating == CameraRotatingType.DOWN)
        {
            // Rotate the camera down
            RotateCamera(0.0f, -CAMERA_ROTATE_BUTTON_SENSITIVITY);
        }
    }

    /// <summary>
    /// Applies the stored remote zoom with the button step of 0.25 degrees per frame.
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

    #region Save and Load Settings
    /// <summary>
    /// Writes 64 lines to mSettingsFile: the active camera index, six lines for each of the nine
    /// cameras (x, y, z, yaw, pitch, FOV), four home-team flags, the scale index, then four
    /// away-team flags. LoadSettings reads them in exactly this order, so both must change
    /// together. Errors are logged, and the writer is closed in finally.
    /// </summary>
    public void SaveSettings()
    {
        StreamWriter lWriter = null;

        // Save the current camera angle
        SaveCameraParameters();        

        // The active camera's live pose was copied into its slot just above, so the file holds
        // that pose rather than the one from the last switch.
        try
        {
            // Erase previous file
            if (mSettingsFile != string.Empty)
            {
                // The old file is deleted before the StreamWriter creates a new one.
                if (File.Exists(mSettingsFile))
                {
                    File.Delete(mSettingsFile);
                }

                lWriter = new StreamWriter(mSettingsFile);

                // Save current camera configuration               
                lWriter.WriteLine(mCameraIndex);

                // Save camera position and angles
                SaveAllCameraStates(lWriter);

                // Save home team information
                SaveTeamInformation(lWriter, true);

                // Save dropped items scale
                lWriter.WriteLine(mObjectsScale);
                
                // Save away team information
                SaveTeamInformation(lWriter, false);
            }
        }
        catch (Exception e)
        {
            // A failure leaves whatever lines were already written.
            Debug.Log(e.Message);            
        }
        finally
        {
            if (lWriter != null)
            {
                lWriter.Close();
            }
        }
    }

    /// <summary>
    /// Reads the file written by SaveSettings line by line and applies it. It selects the saved
    /// camera, fills every camera slot and applies the one whose flag is on, then restores team
    /// display, flip state and scale. A missing file does nothing; a bad line throws, is logged,
    /// and leaves everything read before it applied.
    /// </summary>
    public void LoadSettings()
    {
        StreamReader lReader = null;
        
        try
        {            
            // Load the file
            if (File.Exists(mSettingsFile))
            {
                lReader = new StreamReader(mSettingsFile);

                // Load the camera configuration                
                int lSelectedCamera = int.Parse(lReader.ReadLine());
                // Flipping the saved camera's flag makes UpdateActiveCamera switch to it. If that
                // camera is already active, the flag turns off and the camera is reset to its
                // default, and the saved pose read below then replaces the default.
                switch (lSelectedCamera)
                {
                    case 0:
                        {
                            mCamera0Active = !mCamera0Active;
                            break;
                        }

                    case 1:
                        {
                            mCamera1Active = !mCamera1Active;
                            break;
                        }

                    case 2:
                        {
                            mCamera2Active = !mCamera2Active;
                            break;
                        }

                    case 3:
                        {
                            mCamera3Active = !mCamera3Active;
                            break;
                        }

                    case 4:
                        {
                            mCamera4Active = !mCamera4Active;
                            break;
                        }

                    case 5:
                        {
                            mCamera5Active = !mCamera5Active;
                            break;
                        }

                    case 6:
                        {
                            mCamera6Active = !mCamera6Active;
                            break;
                        }

                    case 7:
                        {
                            mCamera7Active = !mCamera7Active;
                            break;
                        }

                    case 8:
                        {
                            mCamera8Active = !mCamera8Active;
                            break;
                        }
                }

                UpdateActiveCamera();
                
                // Load camera angles                
                CAMERA_STATE lCameraState = ReadCameraState(lReader);
                // Each slot is overwritten from the file, and the active camera also has its pose
                // applied through UpdateCamera after its angles are set.
                mCamera0CurrentPos = lCameraState.CameraPos;
                mCamera0CurrentRotationX = lCameraState.CameraEulerAngles.x;
                mCamera0CurrentRotationY = lCameraState.CameraEulerAngles.y;
                mCamera0CurrentFov = lCameraState.CameraFov;
                if (mCamera0Active)
                {
                    mCameraRotationX = mCamera0CurrentRotationX;
                    mCameraRotationY = mCamera0CurrentRotationY;
                    UpdateCamera(lCameraState);
                }

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                lCameraState = ReadCameraState(lReader);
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

                // Load home team information
                mShowHomeTeamName = bool.Parse(lReader.ReadLine());                
                // Home display flags come in the same order SaveTeamInformation writes them.
                mShowHomeTeamNumbers = bool.Parse(lReader.ReadLine());
                mShowHomeTeam = bool.Parse(lReader.ReadLine());

                // Visibility is applied to the renderers right away.
                SwitchTeamVisible(0);

                // A false flip value only sets the flags; a true value sets them and mirrors the
                // figures present now.
                bool lFlip = bool.Parse(lReader.ReadLine());
                if (!lFlip)
                {
                    mFlipHomeTeam = false;
                    mFlipHomeTeamRight = true;
                    mFlipHomeTeamLeft = false;
                }

                if (lFlip)
                {
                    mFlipHomeTeam = true;
                    mFlipHomeTeamRight = false;
                    mFlipHomeTeamLeft = true;
                    FlipHomeTeam();
                }

                // Load dropped items scale
                int lScale = Int32.Parse(lReader.ReadLine());
                // The scale flag is set and UpdateScale applied, the same way the "scale" message
                // does it.
                switch (lScale)
                {
                    case 0:
                        {
                            mSmallScaleActive = true;
                            break;
                        }

                    case 1:
                        {
                            mMediumScaleActive = true;
                            break;
                        }

                    case 2:
                        {
                            mLargeScaleActive = true;
                            break;
                        }
                }

                UpdateScale();

                // Load away team information
                mShowAwayTeamName = bool.Parse(lReader.ReadLine());                
                mShowAwayTeamNumbers = bool.Parse(lReader.ReadLine());
                mShowAwayTeam = bool.Parse(lReader.ReadLine());

                // The away team's visibility is applied the same way as the home team's.
                SwitchTeamVisible(1);

                // Away flip uses the swapped arrow convention: right is lit when mirrored.
                lFlip = bool.Parse(lReader.ReadLine());
                if (!lFlip)
                {
                    mFlipAwayTeam = false;
                    mFlipAwayTeamRight = false;
                    mFlipAwayTeamLeft = true;
                }

                if (lFlip)
                {
                    mFlipAwayTeam = true;
                    mFlipAwayTeamRight = true;
                    mFlipAwayTeamLeft = false;
                    FlipAwayTeam();
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
        finally
        {
            if (lReader != null)
            {
                lReader.Close();
            }
        }
    }

    /// <summary>
    /// Reads six lines in the order SaveAllCameraStates writes them: x, y, z, yaw, pitch, FOV. Each
    /// is parsed with the invariant culture, so a file reads the same under any system locale.
    /// </summary>
    public CAMERA_STATE ReadCameraState(StreamReader fs)
    {
        CAMERA_STATE cameraState = new CAMERA_STATE();
        // Reads the three position lines.
        cameraState.CameraPos = new Vector3(Single.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat), Single.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
                                            Single.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat));
        // Reads the yaw and pitch lines; z is fixed at 0.
        cameraState.CameraEulerAngles = new Vector3(Single.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat), Single.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat), 0.0f);
        // Reads the FOV line.
        cameraState.CameraFov = Single.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat);
        return cameraState;
    }

    /// <summary>
    /// Writes each camera's current slot as six invariant-culture lines, starting with camera 0.
    /// ReadCameraState reads them back in the same order.
    /// </summary>
    public void SaveAllCameraStates(StreamWriter fs)
    {
        // View 0
        fs.WriteLine(mCamera0CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        // Every line is written with the invariant culture so that the decimal point survives the
        // round trip.
        fs.WriteLine(mCamera0CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera0CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 1
        fs.WriteLine(mCamera1CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera1CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 2
        fs.WriteLine(mCamera2CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera2CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 3
        fs.WriteLine(mCamera3CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera3CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 4
        fs.WriteLine(mCamera4CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera4CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 5
        fs.WriteLine(mCamera5CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera5CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 6
        fs.WriteLine(mCamera6CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera6CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));

        // View 7
        fs.WriteLine(mCamera7CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera7CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
        
        // View 8
        fs.WriteLine(mCamera8CurrentPos.x.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentPos.y.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentPos.z.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentRotationX.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentRotationY.ToString(CultureInfo.InvariantCulture.NumberFormat));
        fs.WriteLine(mCamera8CurrentFov.ToString(CultureInfo.InvariantCulture.NumberFormat));
    }

    /// <summary>
    /// Writes four booleans as "True" or "False": name display, number display, visibility and
    /// mirrored state. LoadSettings reads them back with bool.Parse in this same order.
    /// </summary>
    public void SaveTeamInformation(StreamWriter fs, bool homeTeam)
    {
        // The home block comes before the scale line and the away block after it, so callers must
        // keep that order.
        if (homeTeam)
        {
            // Home team parameters            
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
    #endregion
}
