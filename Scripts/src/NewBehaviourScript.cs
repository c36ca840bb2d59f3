using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System;
using System.IO;
using System.Globalization;
using System.Diagnostics;

public class NewBehaviourScript : MonoBehaviour {

	/// <summary>
	/// Values compared with the second token of a "lang" command to pick which label array
	/// mCurrentLabels points to.
	/// </summary>
	private const int LANGUAGE_ENUS = 0;
	private const int LANGUAGE_PTBR = 1;

	private const int HQ_WIDTH = 4096;
	// ------------------------------------------
	private Dictionary<int, GameObject> mObjectList = new Dictionary<int, GameObject>();

	/// <summary>
	/// Prefabs loaded once by static initializers from a Resources folder; each "add" command
	/// instantiates a copy of one of them.
	/// </summary>
	private static GameObject mSoccerGk = (GameObject)Resources.Load("Players/GoleiroMedium");
	private static GameObject mSoccerPlayer = (GameObject)Resources.Load("Players/JogadorMedium");
	private static GameObject mSoccerBall = (GameObject)Resources.Load("Items/SoccerBall");
	private static GameObject mSoccerCone = (GameObject)Resources.Load("Items/Cone");

	/// <summary>
	/// The thread binds its listener to loopback on mListenPort and sends every "ack" to loopback
	/// on mSendPort.
	/// </summary>
	private static int mListenPort = 10666;
	private static int mSendPort = 11666;

	/// <summary>
	/// mMessage is both the queue and the lock object shared by the receive thread and Update, so
	/// every access must hold lock(mMessage).
	/// </summary>
	private static Thread mMessageThread = null;
	private static List<string> mMessage = new List<string>();
	/// <summary>
	/// Loop condition of the receive thread; a "stop" command clears it, but the thread only sees
	/// the change after its blocking Receive returns with the next datagram.
	/// </summary>
	private static bool mReceivingMessages = false;

	/// <summary>
	/// Both sockets are created and closed by the receive thread itself, in ReceiveMessages.
	/// </summary>
	private static UdpClient mListener = null;
	private static UdpClient mSender = null;

	/// <summary>
	/// UpdateNamePositions assigns one of these to the label style by distance from the camera: up
	/// to 100 units near, up to 200 medium, beyond that far.
	/// </summary>
	public static Font mNearFont = (Font) Resources.Load("Fonts/FUTURABC_NEAR");
	public static Font mMediumFont = (Font) Resources.Load("Fonts/FUTURABC_MEDIUM");
	public static Font mFarFont = (Font) Resources.Load("Fonts/FUTURABC_FAR");

	/// <summary>
	/// Limits passed to ClampAngle in RotateCamera; X is the yaw about the world up axis, Y the
	/// pitch about the left axis, where a negative pitch tilts the view downward.
	/// </summary>
	public float mCameraMinimumX = -360f;
	public float mCameraMaximumX = 360f;
	public float mCameraMinimumY = -90f;
	public float mCameraMaximumY = 90f;
	/// <summary>
	/// The yaw and pitch that RotateCamera accumulates into and rebuilds the camera rotation from,
	/// so a preset's angles must be written here before RotateCamera(0, 0) applies them.
	/// </summary>
	public static float mCameraRotationX = 0f;
	public static float mCameraRotationY = 0f;

	/// <summary>
	/// mDefaultFov is restored when a preset is reset; mFovMin and mFovMax bound every zoom;
	/// mCurrentFov mirrors the main camera's field of view and is also the zoom slider's value.
	/// </summary>
	private float mDefaultFov = 60f;
	public int mFovMax = 90;
	public int mFovMin = 20;
	private float mCurrentFov = 70f;

	/// <summary>
	/// Each preset has default fields (RotationX, RotationY, Pos) that never change and Current
	/// fields holding the pose and field of view the view had when it was last left;
	/// SaveCameraParameters writes the Current fields and SetCamera reads one set or the other.
	/// </summary>
	private float mCamera0RotationX = 0f;
	private float mCamera0RotationY = -30f;
	private Vector3 mCamera0Pos = new Vector3(0f, 85f, -150f);
	private float mCamera0CurrentRotationX = 0f;
	private float mCamera0CurrentRotationY = -30f;
	private Vector3 mCamera0CurrentPos = new Vector3(0f, 85f, -150f);
	private float mCamera0CurrentFov = 60f;

	/// <summary>
	/// Preset 1 mirrors preset 0 across the halfway line: same height, z negated and yaw 180 so it
	/// looks back toward the centre.
	/// </summary>
	private float mCamera1RotationX = 180f;
	private float mCamera1RotationY = -30f;
	private Vector3 mCamera1Pos = new Vector3(0f, 85f, 150f);
	private float mCamera1CurrentRotationX = 180f;
	private float mCamera1CurrentRotationY = -30f;
	private Vector3 mCamera1CurrentPos = new Vector3(0f, 85f, 150f);
	private float mCamera1CurrentFov = 60f;

	/// <summary>
	/// Presets 2 to 5 sit at the four corners at height 80 with a steeper 40 degree downward pitch,
	/// each yawed toward the centre.
	/// </summary>
	private float mCamera2RotationX = 40f;
	private float mCamera2RotationY = -40f;
	private Vector3 mCamera2Pos = new Vector3(-120f, 80f, -110f);
	private float mCamera2CurrentRotationX = 40f;
	private float mCamera2CurrentRotationY = -40f;
	private Vector3 mCamera2CurrentPos = new Vector3(-120f, 80f, -110f);
	private float mCamera2CurrentFov = 60f;

	private float mCamera3RotationX = 140f;
	private float mCamera3RotationY = -40f;
	private Vector3 mCamera3Pos = new Vector3(-120f, 80f, 110f);
	private float mCamera3CurrentRotationX = 140f;
	private float mCamera3CurrentRotationY = -40f;
	private Vector3 mCamera3CurrentPos = new Vector3(-120f, 80f, 110f);
	private float mCamera3CurrentFov = 60f;

	private float mCamera4RotationX = 220f;
	private float mCamera4RotationY = -40f;
	private Vector3 mCamera4Pos = new Vector3(120f, 80f, 110f);
	private float mCamera4CurrentRotationX = 220f;
	private float mCamera4CurrentRotationY = -40f;
	private Vector3 mCamera4CurrentPos = new Vector3(120f, 80f, 110f);
	private float mCamera4CurrentFov = 60f;

	private float mCamera5RotationX = 320f;
	private float mCamera5RotationY = -40f;
	private Vector3 mCamera5Pos = new Vector3(120f, 80f, -110f);
	private float mCamera5CurrentRotationX = 320f;
	private float mCamera5CurrentRotationY = -40f;
	private Vector3 mCamera5CurrentPos = new Vector3(120f, 80f, -110f);
	private float mCamera5CurrentFov = 60f;

	/// <summary>
	/// Presets 6 and 7 sit on the x axis at each end; yaw 90 faces +x and yaw 270 faces -x, so both
	/// look along the field.
	/// </summary>
	private float mCamera6RotationX = 90f;
	private float mCamera6RotationY = -35f;
	private Vector3 mCamera6Pos = new Vector3(-160f, 90f, 0f);
	private float mCamera6CurrentRotationX = 90f;
	private float mCamera6CurrentRotationY = -35f;
	private Vector3 mCamera6CurrentPos = new Vector3(-160f, 90f, 0f);
	private float mCamera6CurrentFov = 60f;

	private float mCamera7RotationX = 270f;
	private float mCamera7RotationY = -35f;
	private Vector3 mCamera7Pos = new Vector3(160f, 90f, 0f);
	private float mCamera7CurrentRotationX = 270f;
	private float mCamera7CurrentRotationY = -35f;
	private Vector3 mCamera7CurrentPos = new Vector3(160f, 90f, 0f);
	private float mCamera7CurrentFov = 60f;

	/// <summary>
	/// Preset 8 is overhead at height 160 with pitch -90, looking straight down with +z toward the
	/// top of the screen.
	/// </summary>
	private float mCamera8RotationX = 0f;
	private float mCamera8RotationY = -90f;
	private Vector3 mCamera8Pos = new Vector3(0f, 160f, 0f);
	private float mCamera8CurrentRotationX = 0f;
	private float mCamera8CurrentRotationY = -90f;
	private Vector3 mCamera8CurrentPos = new Vector3(0f, 160f, 0f);
	private float mCamera8CurrentFov = 60f;

	public static float CAMERA_CROSSFADE_TIME = 3f;
	/// <summary>
	/// Multipliers applied inside MoveCamera and RotateCamera to every move vector and angle
	/// change, on top of the sensitivity of the input that produced it.
	/// </summary>
	public static float CAMERA_MOVE_SPEED = 3f;
	public static float CAMERA_ROTATE_SPEED = 2f;
	
	/// <summary>
	/// Toggle states of the nine camera buttons; UpdateActiveCamera forces them back so only the
	/// button of mCameraIndex stays on.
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
	/// Toggle states of the three piece scale buttons, matching indices 0, 1 and 2 of the scale
	/// tables; UpdateScale clears the others when a new one is chosen.
	/// </summary>
	private bool mSmallScaleActive = true;
	private bool mMediumScaleActive = false;
	private bool mLargeScaleActive = false;

	/// <summary>
	/// Indexed by the TXT_ constants below, so both language arrays must keep the same order and
	/// ten entries.
	/// </summary>
	private string[] mLabels_enUs = {
		"Click a camera icon to switch among angles",
		"Switch to side camera",
		"Switch to opposite side camera",
		"Switch to left away team camera",
		"Switch to right away team camera",
		"Switch to back away team camera",
		"Switch to left home team camera",
		"Switch to right home team camera",
		"Switch to back home team camera",
		"Switch to aerial camera"
	};

	private string[] mLabels_ptBr = {
		"Clique no ícone da câmera desejada para trocar a visão",
		"Trocar para câmera lateral",
		"Trocar para câmera lateral oposta",
		"Trocar para câmera adversário esquerda",
		"Trocar para câmera adversário direita",
		"Trocar para câmera adversário gol",
		"Trocar para câmera casa esquerda",
		"Trocar para câmera casa direita",
		"Trocar para câmera casa gol",
		"Trocar para câmera aérea"
	};

	/// <summary>
	/// Starts as the English array in Start and is switched by the "lang" command; DrawGui reads
	/// tooltips from it.
	/// </summary>
	private string[] mCurrentLabels;

	private static bool mUpdateNamePositions = false;
	/// <summary>
	/// Label text per piece id, filled by "add" commands that carry a ninth token. The text is
	/// split at its first '-': the part before it is shown when only numbers are on, the part after
	/// it when only names are on, and the whole text when both are on, so the text is expected to
	/// contain a '-'.
	/// </summary>
	private Dictionary<int, string> mPlayerNames = new Dictionary<int, string>();
	/// <summary>
	/// Added to the label's vertical placement in UpdateNamePositions; with -7 the bottom of the
	/// box sits 7 pixels below the piece's projected position.
	/// </summary>
	public static int PLAYER_NAME_Y_OFFSET = -7;
	// -------------------------------------------

	public static float CAMERA_MOVE_SENSITIVITY = 0.5f;
	/// <summary>
	/// Per-call step passed while a move, rotate or zoom RepeatButton is held; e.g. the move-right
	/// button moves 0.25 × CAMERA_MOVE_SPEED 3 = 0.75 units each time it reports as held.
	/// </summary>
	public static float CAMERA_MOVE_BUTTON_SENSITIVITY = 0.25f;
	public static float CAMERA_ROTATE_BUTTON_SENSITIVITY = 0.25f;
	public static float CAMERA_ROTATE_SENSITIVITY = 0.5f;
	/// <summary>
	/// ZoomCamera multiplies every field-of-view change by this before subtracting it.
	/// </summary>
	public static float CAMERA_FOV_SENSITIVITY = 1f;
	public static float CAMERA_FOV_BUTTON_SENSITIVITY = 0.25f;
	/// <summary>
	/// Set when the free move or free rotate button is pressed and cleared on left mouse button
	/// release in ProcessKeyEvents; while set, each DrawGui call feeds the mouse axes into the
	/// camera.
	/// </summary>
	public static bool mCameraIsMoving = false;
	public static bool mCameraIsRotating = false;

	/// <summary>
	/// Assigned in the Inspector. Its customStyles are addressed by fixed index: 0 top bar, 1
	/// camera frame, 2 to 10 camera buttons, 11 to 15 move buttons, 16 to 19 rotate buttons, 20 to
	/// 22 zoom, 24 to 26 scale, 27 to 33 team panels, 34 export, 35 and 36 team logos, 37 to 40
	/// name label styles, so the skin needs at least 41 custom styles.
	/// </summary>
	public GUISkin mGUISkin;
	/// <summary>
	/// Handshake between the main thread and the receive thread: ProcessMessage sets it one frame
	/// after changing resolution, and the thread, which polls it, clears it before sending its ack.
	/// </summary>
	private static bool mResolutionChanged = false;
	/// <summary>
	/// Set whenever the camera or a piece changes, and cleared at the start of UpdateNamePositions.
	/// </summary>
	private static bool mPlayerOrderInvalid = true;
	/// <summary>
	/// Last camera position after a move, refreshed in MoveCamera.
	/// </summary>
	private static Vector3 mCameraPos = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// The integer in the third token of an "add" command is cast to this; 1 to 4 create a piece,
	/// and any other value creates nothing.
	/// </summary>
	public enum ItemType {UNKNOW = 0, SOCCER_PLAYER, SOCCER_GK, SOCCER_BALL, SOCCER_CONE};

	/// <summary>
	/// Layout constants: the float *_LEFT values are fractions of Screen.width that anchor each
	/// toolbar group, and the integer values are pixel offsets from that anchor or pixel tops. For
	/// example, on a 1280 pixel wide screen the camera frame starts at 0.02421875 × 1280 = 31
	/// pixels.
	/// </summary>
	private static int GUI_CAMERA_FRAME_TOP = 7;
	private static float GUI_CAMERA_FRAME_LEFT = 0.02421875f;
	private static int GUI_CAMERA0_BUTTON_TOP = 53;
	private static int GUI_CAMERA0_BUTTON_LEFT = 46;
	private static int GUI_CAMERA1_BUTTON_TOP = 1;
	private static int GUI_CAMERA1_BUTTON_LEFT = 46;
	private static int GUI_CAMERA2_BUTTON_TOP = 55;
	private static int GUI_CAMERA2_BUTTON_LEFT = -7;
	private static int GUI_CAMERA3_BUTTON_TOP = 0;
	private static int GUI_CAMERA3_BUTTON_LEFT = -7;
	private static int GUI_CAMERA4_BUTTON_TOP = 0;
	private static int GUI_CAMERA4_BUTTON_LEFT = 90;
	private static int GUI_CAMERA5_BUTTON_TOP = 53;
	private static int GUI_CAMERA5_BUTTON_LEFT = 90;
	private static int GUI_CAMERA6_BUTTON_TOP = 28;
	private static int GUI_CAMERA6_BUTTON_LEFT = -5;
	private static int GUI_CAMERA7_BUTTON_TOP = 28;
	private static int GUI_CAMERA7_BUTTON_LEFT = 90;
	private static int GUI_CAMERA8_BUTTON_TOP = 30;
	private static int GUI_CAMERA8_BUTTON_LEFT = 47;

	/// <summary>
	/// Move button group; with a 1280 pixel screen its anchor is 0.14609376 × 1280 = 187 pixels.
	/// </summary>
	private static int GUI_CAMERA_MOVE_LEFT_TOP = 24;
	private static float GUI_CAMERA_MOVE_LEFT_LEFT = 0.14609376f;
	private static int GUI_CAMERA_MOVE_RIGHT_TOP = 24;
	private static int GUI_CAMERA_MOVE_RIGHT_LEFT = 44;
	private static int GUI_CAMERA_MOVE_UP_TOP = 6;
	private static int GUI_CAMERA_MOVE_UP_LEFT = 17;
	private static int GUI_CAMERA_MOVE_DOWN_TOP = 50;
	private static int GUI_CAMERA_MOVE_DOWN_LEFT = 17;
	private static int GUI_CAMERA_MOVE_FREE_TOP = 28;
	private static int GUI_CAMERA_MOVE_FREE_LEFT = 22;

	/// <summary>
	/// Rotate button group; with a 1280 pixel screen its anchor is 0.21796875 × 1280 = 279 pixels.
	/// </summary>
	private static int GUI_CAMERA_ROTATE_LEFT_TOP = 31;
	private static float GUI_CAMERA_ROTATE_LEFT_LEFT = 0.21796875f;
	private static int GUI_CAMERA_ROTATE_RIGHT_TOP = 30;
	private static int GUI_CAMERA_ROTATE_RIGHT_LEFT = 49;
	private static int GUI_CAMERA_ROTATE_UP_TOP = 5;
	private static int GUI_CAMERA_ROTATE_UP_LEFT = 26;
	private static int GUI_CAMERA_ROTATE_DOWN_TOP = 54;
	private static int GUI_CAMERA_ROTATE_DOWN_LEFT = 25;
	private static int GUI_CAMERA_ROTATE_FREE_TOP = 28;
	private static int GUI_CAMERA_ROTATE_FREE_LEFT = 23;
	
	/// <summary>
	/// Zoom group: the zoom out button sits at the anchor, the slider and zoom in button at pixel
	/// offsets from it.
	/// </summary>
	private static int GUI_CAMERA_ZOOM_OUT_TOP = 20;
	private static float GUI_CAMERA_ZOOM_OUT_LEFT = 0.77f;
	private static int GUI_CAMERA_ZOOM_SLIDER_TOP = 33;
	private static int GUI_CAMERA_ZOOM_SLIDER_LEFT = 35;
	private static int GUI_CAMERA_ZOOM_IN_TOP = 20;
	private static int GUI_CAMERA_ZOOM_IN_LEFT = 154;

	/// <summary>
	/// Scale toggle group anchored at 49 percent of the screen width.
	/// </summary>
	private static int GUI_SMALL_SCALE_TOP = 25;
	private static float GUI_SMALL_SCALE_LEFT = 0.49f;
	private static int GUI_MEDIUM_SCALE_TOP = 16;
	private static int GUI_MEDIUM_SCALE_LEFT = 25;
	private static int GUI_LARGE_SCALE_TOP = 8;
	private static int GUI_LARGE_SCALE_LEFT = 59;


	/// <summary>
	/// Home team panel: name and number toggles plus the two flip arrows around the flip icon, all
	/// offset from a frame anchored at about 35 percent of the width.
	/// </summary>
	private static int GUI_TEAM_LEFT_FRAME_TOP = 0;
	private static float GUI_TEAM_LEFT_FRAME_LEFT = 0.35234374f;
	private static int GUI_TEAM_LEFT_NAME_TOP = 5;
	private static int GUI_TEAM_LEFT_NAME_LEFT = 16;
	private static int GUI_TEAM_LEFT_NUMBER_TOP = 39;
	private static int GUI_TEAM_LEFT_NUMBER_LEFT = 16;
	private static int GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP = 25;
	private static int GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT = 61;
	private static int GUI_TEAM_LEFT_FLIP_ICON_TOP = 16;
	private static int GUI_TEAM_LEFT_FLIP_ICON_LEFT = 82;
	private static int GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP = 25;
	private static int GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT = 89;

	/// <summary>
	/// Away team panel, laid out like the home one from an anchor at 57 percent of the width.
	/// </summary>
	private static int GUI_TEAM_RIGHT_FRAME_TOP = 0;
	private static float GUI_TEAM_RIGHT_FRAME_LEFT = 0.57f;
	private static int GUI_TEAM_RIGHT_NAME_TOP = 5;
	private static int GUI_TEAM_RIGHT_NAME_LEFT = 87;
	private static int GUI_TEAM_RIGHT_NUMBER_TOP = 39;
	private static int GUI_TEAM_RIGHT_NUMBER_LEFT = 87;
	private static int GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP = 25;
	private static int GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT = 18;
	private static int GUI_TEAM_RIGHT_FLIP_ICON_TOP = 16;
	private static int GUI_TEAM_RIGHT_FLIP_ICON_LEFT = 39;
	private static int GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_TOP = 16;
	private static int GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT = 45;

	/// <summary>
	/// Export button anchored at 96 percent of the screen width.
	/// </summary>
	private static int GUI_EXPORT_ICON_TOP = 20;
	private static float GUI_EXPORT_ICON_LEFT = 0.96f;

	/// <summary>
	/// Indices into mCurrentLabels; their order must match both label arrays.
	/// </summary>
	private static int TXT_CAMERA = 0;
	private static int TXT_SIDE_CAMERA = 1;
	private static int TXT_OPPOSITE_SIDE_CAMERA = 2;
	private static int TXT_LEFT_AWAY_CAMERA = 3;
	private static int TXT_RIGHT_AWAY_CAMERA = 4;
	private static int TXT_BACK_AWAY_CAMERA = 5;
	private static int TXT_LEFT_HOME_CAMERA = 6;
	private static int TXT_RIGHT_HOME_CAMERA = 7;
	private static int TXT_BACK_HOME_CAMERA = 8;
	private static int TXT_AERIAL_CAMERA = 9;

	//////////////////////////////////////////////////////////////////////////////////////////////
	private static int mCameraIndex = 0;
	/// <summary>
	/// Current scale index, always 0, 1 or 2, used to index every SCALE and HEIGHT table when
	/// pieces are created or rescaled.
	/// </summary>
	private static int mObjectsScale = 0;
	
	/// <summary>
	/// Each team has two arrow toggles and a mirrored state; DrawGui keeps exactly one arrow on.
	/// For home, right is on while unmirrored and left while mirrored; away starts the other way
	/// round.
	/// </summary>
	private static bool mFlipHomeTeamLeft = false;
	private static bool mFlipHomeTeamRight = true;
	private static bool mFlipHomeTeam = false;
	private static bool mShowHomeTeamNumbers = false;
	private static bool mShowHomeTeamName = false;

	private static bool mFlipAwayTeamLeft = true;
	private static bool mFlipAwayTeamRight = false;
	private static bool mFlipAwayTeam = false;
	private static bool mShowAwayTeamNumbers = false;
	private static bool mShowAwayTeamName = false;	
	
	/// <summary>
	/// Clearing mShowGui hides the toolbar and makes LateUpdate start ExportImage; mStartedExport
	/// keeps it from being started again until ExportImage finishes.
	/// </summary>
	private static bool mShowGui = true;
	private static bool mStartedExport = false;

	/// <summary>
	/// Tags given to player and goalkeeper pieces by "add". Other code matches their parts by
	/// substring: "Home" and "Away" in UpdateNamePositions, "Jogador" and "Goleiro" in
	/// ScaleObjects.
	/// </summary>
	private static string HOME_TEAM_TAG = "Jogador|Home";
	private static string GK_HOME_TEAM_TAG = "Goleiro|Home";
	private static string AWAY_TEAM_TAG = "Jogador|Away";
	private static string GK_AWAY_TEAM_TAG = "Goleiro|Away";
	
	/// <summary>
	/// Indexed by mObjectsScale. The HEIGHT tables hold the y position that keeps a piece standing
	/// on the pitch at that scale, e.g. at medium scale a player is scaled by 1 and placed at y
	/// 4.68.
	/// </summary>
	private static float[] SOCCER_PLAYER_SCALE = {0.9f, 1f, 1.2f};
	private static float[] SOCCER_CONE_SCALE = {0.72f, 0.8f, 0.96f};
	private static float[] SOCCER_BALL_SCALE = {0.4f, 0.44f, 0.53f};
	
	private static float[] SOCCER_PLAYER_HEIGHT = {4.265f, 4.68f, 5.51f};
	private static float[] SOCCER_BALL_HEIGHT = {0.88f, 0.92f, 1.01f};
	private static float[] SOCCER_CONE_HEIGHT = {0.45f, 0.45f, 0.45f};
	
	/// <summary>
	/// Latest team textures; kept so that pieces added later by "add" get the texture already sent
	/// for their team.
	/// </summary>
	private static Texture2D mHomeTeamTexture = null;
	private static Texture2D mAwayTeamTexture = null;	
	private static Texture2D mGKHomeTeamTexture = null;
	private static Texture2D mGKAwayTeamTexture = null;
	private static Texture2D mHomeTeamLogo = null;
	private static Texture2D mAwayTeamLogo = null;
	
	/// <summary>
	/// Set by the "appdir" command and used as the save dialog's initial directory.
	/// </summary>
	private static string mDataDirectory = string.Empty;
	//////////////////////////////////////////////////////////////////////////////////////////////

	// Provides an interface to a save-file dialog
	// Arguments:
	// lpInitialDirectory - name of init directory or NULL
	// lpFileExtensionFilter - standard wildcarded list of extensions, e.g. "*.txt;*.log;*.dat"
	// lpTitle - text to put in the save-file dialog title bar
	// filterIndex - file type to show initially
	// addExtension - append extension to filename if the user fails to type one
	// overwritePrompt - prompt the user if saving would overwrite an existing file
	// restoreDirectory - restore the current directory to its original value if the user changed the directory while searching for files
	// Return: (IntPtr -> Pointer to a memory block) contains a path or a NULL string
	[DllImport("SaveFileDialog", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "ShowMSSaveFileDialog")]
	private static extern IntPtr ShowMSSaveFileDialog([MarshalAs(UnmanagedType.LPStr)]string lpInitialDirectory, [MarshalAs(UnmanagedType.LPStr)]string lpFileExtensionFilter, [MarshalAs(UnmanagedType.LPStr)]string lpTitle, int filterIndex, bool addExtension, bool overwritePrompt, bool restoreDirectory);

	[DllImport("SaveFileDialog", EntryPoint = "SaveAntiAliasedImage")]
	private static extern void SaveAntiAliasedImage(IntPtr ImageBytes, int ImageSize, [MarshalAs(UnmanagedType.LPStr)]string FileName, int width, int height);
	
	/// <summary>
	/// ExportImage calls it only after the dialog's returned pointer has been copied into a managed
	/// string.
	/// </summary>
	[DllImport("SaveFileDialog", EntryPoint = "FreeString")]
	private static extern void FreeString();

	/// <summary>
	/// Runs once before the first Update: English labels, the camera's current field of view, the
	/// receive thread, and preset 0's angles; the camera transform itself is not changed here.
	/// </summary>
	private void Start () {
		mCurrentLabels = mLabels_enUs;

		mCurrentFov = Camera.mainCamera.fov;

		// The loop flag is set before the thread starts so the thread's first loop check passes.
		mMessageThread = new Thread(ReceiveMessages);
		mReceivingMessages = true;
		mMessageThread.Start();

		mCameraRotationX = mCamera0RotationX;
		mCameraRotationY = mCamera0RotationY;
		mCameraPos = mCamera0Pos;
	}

	/// <summary>
	/// Runs each command in the order received. StartCoroutine runs a coroutine up to its first
	/// yield, and only "resolution" yields, so every other command is fully applied inside the
	/// loop. Clearing inside the same lock means a datagram queued meanwhile by the thread cannot
	/// be lost.
	/// </summary>
	private void Update () {
		lock(mMessage) {
			for(int i = 0; i < mMessage.Count; i++) {
				StartCoroutine(ProcessMessage(mMessage[i]));
			}
			mMessage.Clear();
		}

		ProcessKeyEvents();
	}

	/// <summary>
	/// Runs after Update, so it notices a hidden toolbar once the export button has been pressed;
	/// the flag keeps the coroutine from starting again each frame.
	/// </summary>
	private void LateUpdate() {
		if(!mShowGui && !mStartedExport) {
			mStartedExport = true;
			StartCoroutine(ExportImage());
		}
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event, so the button and toggle
	/// handling in DrawGui, and the labels drawn here, run once per event.
	/// </summary>
	private void OnGUI() {
		DrawGui();

		UpdateNamePositions();
	}

	/// <summary>
	/// Aborting raises ThreadAbortException in the receive thread, whose finally block closes both
	/// sockets; without it the thread would stay blocked in Receive.
	/// </summary>
	private void OnApplicationQuit() {
		UnityEngine.Debug.Log("closing app");
		if(mMessageThread != null) {
			mMessageThread.Abort();
		}
	}

	/// <summary>
	/// Loop of the receive thread: wait for a datagram, decode it as UTF-8, queue non-empty text
	/// for Update, then answer "ack". If the sockets cannot be created the error is logged, the
	/// first Receive then throws, and the general catch ends the thread.
	/// </summary>
	private void ReceiveMessages() {
		UTF8Encoding lEncoder = new UTF8Encoding();
		IPEndPoint remoteEP = null;

		try {
			mListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, mListenPort));
			mSender = new UdpClient();

			// Receive overwrites this endpoint with the sender's address; it is not used
			// afterwards.
			remoteEP = new IPEndPoint(IPAddress.Any, 0);
			mSender.Connect(IPAddress.Loopback, mSendPort);
		} catch(System.Exception e) {
			UnityEngine.Debug.Log("Erro ao criar socket. " + e.Message);
		}
		
		// The thread reads the command word only to decide whether to hold back its ack.
		try {
			while(mReceivingMessages) {
				Byte[] receivedBytes = mListener.Receive(ref remoteEP);
				string lReceivedString = System.Text.Encoding.UTF8.GetString(receivedBytes, 0, receivedBytes.Length);
				if(receivedBytes.Length > 0) {
					lock(mMessage) {
						mMessage.Add(lReceivedString);
					}

					string[] lTokens = lReceivedString.Split('|');
					// Polls every 100 ms until ProcessMessage has applied the resolution and
					// waited a frame, so the sender only gets "ack" once the new size is in
					// effect.
					if(lTokens[0].Equals("resolution")) {
						while(!mResolutionChanged) {
							Thread.Sleep(100);
						}
						mResolutionChanged = false;
					}

					// Every non-empty datagram gets exactly one "ack", sent after it has been
					// queued.
					Byte[] sendBytes = lEncoder.GetBytes("ack");
					mSender.Send(sendBytes, sendBytes.Length);
				}
			}
		} catch(ThreadAbortException) {
		} catch(System.Exception e) {
			UnityEngine.Debug.Log("Erro ao receber mensagens: " + e.Message);
		} finally {
			UnityEngine.Debug.Log("Killing thread");
			if(mListener != null) {
				mListener.Close();
			}
			if(mSender != null) {
				mSender.Close();
			}
		}
	}

	/// <summary>
	/// N and M toggle the home and away name labels, Escape quits, and releasing the left mouse
	/// button ends any free move or free rotate started from the toolbar.
	/// </summary>
	private void ProcessKeyEvents() {
		if(Input.GetKeyDown(KeyCode.F)) {

		}

		if(Input.GetKeyDown(KeyCode.N)) {
			ShowHomeTeamName();
		}

		if(Input.GetKeyDown(KeyCode.M)) {
			ShowAwayTeamName();
		}

		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}

		float lHorizontal = 0f;
		float lVertical = 0f;
		
		if (Input.GetMouseButtonUp(0)) {
			mCameraIsMoving = false;
			mCameraIsRotating = false;
		}
	}

	private void MoveToNextCamera() {
		MoveToCamera(mCameraIndex + 1);
	}

	private void MoveToPreviousCamera() {
		MoveToCamera(mCameraIndex - 1);
	}

	/// <summary>
	/// Cameras are found by GameObject name "Camera" plus the index, and a lookup that fails falls
	/// back to Camera0. Switching enables the new Camera component and disables the old one; asking
	/// for the index already active counts as a reset to that preset's defaults.
	/// </summary>
	private void MoveToCamera(int newCamera) {
		string lCurrentCameraName = "Camera" + mCameraIndex;
		string lNewCamerName = "Camera" + newCamera;
		GameObject lNewCamera = GameObject.Find(lNewCamerName);

		mPlayerOrderInvalid = true;

		if(lNewCamera == null) {
			mCameraIndex = 0;
			lNewCamerName = "Camera" + mCameraIndex;
			lNewCamera = GameObject.Find(lNewCamerName);
		}

		GameObject lCurrentCamera = GameObject.Find(lCurrentCameraName);

		Camera lCameraCurrent = lCurrentCamera.GetComponent<Camera>();
		Camera lCameraNew = lNewCamera.GetComponent<Camera>();
		
		// Must run before the enable and disable swap and before mCameraIndex changes, so the
		// outgoing view is stored in its own preset's Current fields.
		SaveCameraParameters();

		bool lIsReset = false;

		if(newCamera != mCameraIndex) {
			lCameraNew.enabled = true;
			lCameraCurrent.enabled = false;
			mCameraIndex = newCamera;
		} else {
			lIsReset = true;
		}

		// The new camera first inherits the current field of view; SetCamera then overrides it
		// with the preset's stored or default value.
		lCameraNew.fov = mCurrentFov;
		
		SetCamera(lIsReset);
	}

	/// <summary>
	/// Copies the live yaw, pitch, position and field of view into the Current fields of the preset
	/// at mCameraIndex; any index outside 0 to 8 stores nothing.
	/// </summary>
	private void SaveCameraParameters () {
		switch (mCameraIndex) {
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
	/// With aResetDefault the field of view returns to mDefaultFov (60) and the preset's default
	/// pose is used; otherwise the pose and field of view saved when the preset was last left are
	/// restored. RotateCamera(0, 0) at the end applies the restored angles to the transform, with
	/// clamping.
	/// </summary>
	private void SetCamera (bool aResetDefault) {
		if (aResetDefault) {
			Camera.mainCamera.fov = mDefaultFov;
			mCurrentFov = mDefaultFov;
		}

		switch (mCameraIndex) {
			case 0:
				if (aResetDefault) {
					mCameraRotationX = mCamera0RotationX;
					mCameraRotationY = mCamera0RotationY;
					Camera.mainCamera.transform.position = mCamera0Pos;
				}
				else {
					mCameraRotationX = mCamera0CurrentRotationX;
					mCameraRotationY = mCamera0CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera0CurrentPos;
					Camera.mainCamera.fov = mCamera0CurrentFov;
					mCurrentFov = mCamera0CurrentFov;
				}
				break;

			case 1:
				if (aResetDefault) {
					mCameraRotationX = mCamera1RotationX;
					mCameraRotationY = mCamera1RotationY;
					Camera.mainCamera.transform.position = mCamera1Pos;
				}
				else {
					mCameraRotationX = mCamera1CurrentRotationX;
					mCameraRotationY = mCamera1CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera1CurrentPos;
					Camera.mainCamera.fov = mCamera1CurrentFov;
					mCurrentFov = mCamera1CurrentFov;
				}
				break;

			case 2:
				if (aResetDefault) {
					mCameraRotationX = mCamera2RotationX;
					mCameraRotationY = mCamera2RotationY;
					Camera.mainCamera.transform.position = mCamera2Pos;
				}
				else {
					mCameraRotationX = mCamera2CurrentRotationX;
					mCameraRotationY = mCamera2CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera2CurrentPos;
					Camera.mainCamera.fov = mCamera2CurrentFov;
					mCurrentFov = mCamera2CurrentFov;
				}
				break;

			case 3:
				if (aResetDefault) {
					mCameraRotationX = mCamera3RotationX;
					mCameraRotationY = mCamera3RotationY;
					Camera.mainCamera.transform.position = mCamera3Pos;
				}
				else {
					mCameraRotationX = mCamera3CurrentRotationX;
					mCameraRotationY = mCamera3CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera3CurrentPos;
					Camera.mainCamera.fov = mCamera3CurrentFov;
					mCurrentFov = mCamera3CurrentFov;
				}
				break;

			case 4:
				if (aResetDefault) {
					mCameraRotationX = mCamera4RotationX;
					mCameraRotationY = mCamera4RotationY;
					Camera.mainCamera.transform.position = mCamera4Pos;
				}
				else {
					mCameraRotationX = mCamera4CurrentRotationX;
					mCameraRotationY = mCamera4CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera4CurrentPos;
					Camera.mainCamera.fov = mCamera4CurrentFov;
					mCurrentFov = mCamera4CurrentFov;
				}
				break;

			case 5:
				if (aResetDefault) {
					mCameraRotationX = mCamera5RotationX;
					mCameraRotationY = mCamera5RotationY;
					Camera.mainCamera.transform.position = mCamera5Pos;
				}
				else {
					mCameraRotationX = mCamera5CurrentRotationX;
					mCameraRotationY = mCamera5CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera5CurrentPos;
					Camera.mainCamera.fov = mCamera5CurrentFov;
					mCurrentFov = mCamera5CurrentFov;
				}
				break;

			case 6:
				if (aResetDefault) {
					mCameraRotationX = mCamera6RotationX;
					mCameraRotationY = mCamera6RotationY;
					Camera.mainCamera.transform.position = mCamera6Pos;
				}
				else {
					mCameraRotationX = mCamera6CurrentRotationX;
					mCameraRotationY = mCamera6CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera6CurrentPos;
					Camera.mainCamera.fov = mCamera6CurrentFov;
					mCurrentFov = mCamera6CurrentFov;
				}
				break;

			case 7:
				if (aResetDefault) {
					mCameraRotationX = mCamera7RotationX;
					mCameraRotationY = mCamera7RotationY;
					Camera.mainCamera.transform.position = mCamera7Pos;
				}
				else {
					mCameraRotationX = mCamera7CurrentRotationX;
					mCameraRotationY = mCamera7CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera7CurrentPos;
					Camera.mainCamera.fov = mCamera7CurrentFov;
					mCurrentFov = mCamera7CurrentFov;
				}
				break;

			case 8:
				if (aResetDefault) {
					mCameraRotationX = mCamera8RotationX;
					mCameraRotationY = mCamera8RotationY;
					Camera.mainCamera.transform.position = mCamera8Pos;
				}
				else {
					mCameraRotationX = mCamera8CurrentRotationX;
					mCameraRotationY = mCamera8CurrentRotationY;
					Camera.mainCamera.transform.position = mCamera8CurrentPos;
					Camera.mainCamera.fov = mCamera8CurrentFov;
					mCurrentFov = mCamera8CurrentFov;
				}
				break;
		}
		
		// Only mCameraRotationX and Y were changed above, so this call is what turns the camera.
		RotateCamera(0f, 0f);
	}

	private void CrossFadeCameras(Camera c1, Camera c2) {

	}

	/// <summary>
	/// Mouse axis movement times 0.5, then times CAMERA_MOVE_SPEED 3 inside MoveCamera, moves the
	/// camera 1.5 units per unit of axis movement.
	/// </summary>
	private void MoveFreeCamera() {
		float lMouseX = 0f;
		float lMouseY = 0f;
		
		lMouseX = Input.GetAxis("Mouse X") * CAMERA_MOVE_SENSITIVITY;;
		lMouseY = Input.GetAxis("Mouse Y") * CAMERA_MOVE_SENSITIVITY;
		
		MoveCamera(lMouseX, lMouseY);
	}

	/// <summary>
	/// Maps screen-relative horizontal and vertical input to world axes by preset. Presets 0, 1, 6
	/// and 7 map it onto their view's right direction: preset 0 faces +z so right is +x, preset 1
	/// faces -z so x is negated, preset 6 faces +x so right is -z, preset 7 faces -x so right is
	/// +z. Preset 8 looks down, so vertical input moves along z. Corner presets 2 to 5 share the
	/// axis-aligned mappings of 0 and 1.
	/// </summary>
	private void MoveCamera (float aHorizontal, float aVertical) {
		Vector3 lMove = new Vector3(0, 0, 0);
		if(mCameraIndex == 8) {
			lMove = new Vector3(aHorizontal, 0, aVertical);
		}
		if(mCameraIndex == 1 || mCameraIndex == 3 || mCameraIndex == 4) {
			lMove = new Vector3(-aHorizontal, aVertical, 0);
		}
		if(mCameraIndex == 0 || mCameraIndex == 2 || mCameraIndex == 5) {
			lMove = new Vector3(aHorizontal, aVertical, 0);
		}
		if(mCameraIndex == 6) {
			lMove = new Vector3(0, aVertical, -aHorizontal);
		}
		if(mCameraIndex == 7) {
			lMove = new Vector3(0, aVertical, aHorizontal);
		}

		lMove = lMove * CAMERA_MOVE_SPEED;

		// The main camera needs a CharacterController; moving through it means the camera's
		// collider can be stopped by colliders in the scene.
		CharacterController lController = Camera.mainCamera.GetComponent<CharacterController>();
		lController.Move(lMove);
		
		mCameraPos = Camera.mainCamera.transform.position;
		
		mPlayerOrderInvalid = true;
	}

	/// <summary>
	/// Adds the scaled change to the stored yaw and pitch, clamps them, and rebuilds the rotation
	/// as yaw about up followed by pitch about left. For example, a pitch of -30 and a rotate-up
	/// press of 0.25 × 2 give -29.5.
	/// </summary>
	private void RotateCamera (float aHorizontal, float aVertical) {
		mCameraRotationX += aHorizontal * CAMERA_ROTATE_SPEED;
		mCameraRotationY += aVertical * CAMERA_ROTATE_SPEED;

		mCameraRotationX = ClampAngle(mCameraRotationX, mCameraMinimumX, mCameraMaximumX);
		mCameraRotationY = ClampAngle(mCameraRotationY, mCameraMinimumY, mCameraMaximumY);

		Quaternion lRotateX = Quaternion.AngleAxis(mCameraRotationX, Vector3.up);
		Quaternion lRotateY = Quaternion.AngleAxis(mCameraRotationY, Vector3.left);

		Camera.mainCamera.transform.localRotation = Quaternion.identity * lRotateX * lRotateY;
		
		mPlayerOrderInvalid = true;
	}
	
	private void RotateFreeCamera() {
		float lMouseX = 0f;
		float lMouseY = 0f;
		
		lMouseX = Input.GetAxis("Mouse X") * CAMERA_ROTATE_SENSITIVITY;;
		lMouseY = Input.GetAxis("Mouse Y") * CAMERA_ROTATE_SENSITIVITY;
		
		RotateCamera(lMouseX, lMouseY);		
	}

	/// <summary>
	/// A positive change lowers the field of view, zooming in; e.g. the zoom in button takes 60 to
	/// 59.75 per call, and the result always stays within 20 to 90. fov and fieldOfView name the
	/// same Camera property.
	/// </summary>
	private void ZoomCamera (float aFovChange) {
		Camera.mainCamera.fov = ClampFOV(Camera.mainCamera.fieldOfView - (aFovChange * CAMERA_FOV_SENSITIVITY), mFovMin, mFovMax);
		mCurrentFov = Camera.mainCamera.fov;
	}

	public static float ClampFOV (float fov, float min, float max) {
		return Mathf.Clamp(fov, min, max);
	}

	/// <summary>
	/// Wraps by a single turn when the angle is beyond ±360 and then clamps, e.g. 370 becomes 10
	/// and a pitch of 95 becomes 90 with the ±90 limits.
	/// </summary>
	private static float ClampAngle (float angle, float min, float max) {
		if (angle < -360f)
			angle += 360f;

		if (angle > 360f)
			angle -= 360f;

		return Mathf.Clamp(angle, min, max);
	}

	/// <summary>
	/// aScale must be 0, 1 or 2. Every tracked piece is rescaled and its height reset from the
	/// tables, with the piece kind found by substring in its tag. Cones and balls keep the tag of
	/// their prefab, since "add" only sets tags on players and goalkeepers. The ball's child mesh
	/// is reset to unit scale so that only the parent's scale applies.
	/// </summary>
	private void ScaleObjects(int aScale) {
		mObjectsScale = aScale;
		float lScaleAux = SOCCER_PLAYER_SCALE[mObjectsScale];
		float lScaleCone = SOCCER_CONE_SCALE[mObjectsScale];
		float lScaleBall = SOCCER_BALL_SCALE[mObjectsScale];
		
		foreach(GameObject lObject in mObjectList.Values) {
			if(lObject.tag.Contains("Jogador") || lObject.tag.Contains("Goleiro")) {
				lObject.transform.localScale = new Vector3(lScaleAux, lScaleAux, lScaleAux);
				lObject.transform.position = new Vector3(lObject.transform.position.x, SOCCER_PLAYER_HEIGHT[mObjectsScale], lObject.transform.position.z);
			} else if(lObject.tag.Contains("Cone")) {
				lObject.transform.localScale = new Vector3(lScaleCone, lScaleCone, lScaleCone);
				lObject.transform.position = new Vector3(lObject.transform.position.x, SOCCER_CONE_HEIGHT[mObjectsScale], lObject.transform.position.z);
			} else if(lObject.tag.Contains("Bola")) {
				lObject.transform.localScale = new Vector3(lScaleBall, lScaleBall, lScaleBall);
				MeshFilter lTemp = lObject.GetComponentInChildren<MeshFilter>();
				lTemp.transform.localScale = new Vector3(1,1,1);
				lObject.transform.position = new Vector3(lObject.transform.position.x, SOCCER_BALL_HEIGHT[mObjectsScale], lObject.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Negates the yaw of every home player and goalkeeper and zeroes the other two angles,
	/// mirroring each heading across the z axis; e.g. 30 degrees becomes -30, and doing it again
	/// restores 30.
	/// </summary>
	private void FlipHomeTeam() {
		GameObject[] lPlayers = GameObject.FindGameObjectsWithTag("Jogador|Home");
		for (int i = 0; i < lPlayers.Length; i++) {
			lPlayers[i].transform.eulerAngles = new Vector3(0, -lPlayers[i].transform.eulerAngles.y, 0);
		}

		lPlayers = GameObject.FindGameObjectsWithTag("Goleiro|Home");
		for (int i = 0; i < lPlayers.Length; i++) {
			lPlayers[i].transform.eulerAngles = new Vector3(0, -lPlayers[i].transform.eulerAngles.y, 0);
		}
	}
	
	/// <summary>
	/// Same mirroring for every away player and goalkeeper.
	/// </summary>
	private void FlipAwayTeam() {
		GameObject[] lPlayers = GameObject.FindGameObjectsWithTag("Jogador|Away");
		for (int i = 0; i < lPlayers.Length; i++) {
			lPlayers[i].transform.eulerAngles = new Vector3(0, -lPlayers[i].transform.eulerAngles.y, 0);
		}

		lPlayers = GameObject.FindGameObjectsWithTag("Goleiro|Away");
		for (int i = 0; i < lPlayers.Length; i++) {
			lPlayers[i].transform.eulerAngles = new Vector3(0, -lPlayers[i].transform.eulerAngles.y, 0);	
		}
	}
	
	/// <summary>
	/// Same flag as the toolbar's home name toggle, so the key and the toggle stay in step.
	/// </summary>
	private void ShowHomeTeamName () {
		mShowHomeTeamName = !mShowHomeTeamName;
	}
	
	private void ShowAwayTeamName () {
		mShowAwayTeamName = !mShowAwayTeamName;
	}

	/// <summary>
	/// For every tracked player or goalkeeper that has label text, chooses the text and style from
	/// its team's name and number flags, picks a font by distance from the camera, and draws a box
	/// centred above its screen position when it lies in front of the camera. A piece whose tag
	/// contains neither "Home" nor "Away" skips both flag checks and shows its whole text in the
	/// skin's box style.
	/// </summary>
	private void UpdateNamePositions () {
		List<GameObject> lPlayersToShow = new List<GameObject>();
		List<string> lPlayersToShowId = new List<string>();

		if(mPlayerOrderInvalid) {
			mPlayerOrderInvalid = false;
		}

		foreach(int lKey in mObjectList.Keys) {
			GameObject lCurrentPlayer = mObjectList[lKey];
			if(lCurrentPlayer.tag.Contains("Jogador") || lCurrentPlayer.tag.Contains("Goleiro")) {
				string lPlayerName;
				GUIStyle lPlayerStyle = mGUISkin.box;

				if(mPlayerNames.TryGetValue(lKey, out lPlayerName)) {
					if(lCurrentPlayer.tag.Contains("Home")) {
						if(!mShowHomeTeamName && !mShowHomeTeamNumbers) {
							continue;
						} else if(mShowHomeTeamName || mShowHomeTeamNumbers) {
							if(!mShowHomeTeamNumbers) {
								lPlayerName = lPlayerName.Substring(lPlayerName.IndexOf('-') + 1);
								// Home labels use custom style 37 when names are shown and 38 for
								// numbers alone; away labels use 39 and 40 the same way.
								lPlayerStyle = mGUISkin.customStyles[37];
							}

							if(!mShowHomeTeamName) {
								lPlayerName = lPlayerName.Substring(0, lPlayerName.IndexOf('-'));
								lPlayerStyle = mGUISkin.customStyles[38];
							}

							if(mShowHomeTeamName && mShowHomeTeamNumbers) {
								lPlayerStyle = mGUISkin.customStyles[37];
							}
						}
					}

					if(lCurrentPlayer.tag.Contains("Away")) {
						if(!mShowAwayTeamName && !mShowAwayTeamNumbers) {
							continue;
						} else if(mShowAwayTeamName || mShowAwayTeamNumbers) {
							if(!mShowAwayTeamNumbers) {
								lPlayerName = lPlayerName.Substring(lPlayerName.IndexOf('-') + 1);
								lPlayerStyle = mGUISkin.customStyles[39];
							}

							if(!mShowAwayTeamName) {
								lPlayerName = lPlayerName.Substring(0, lPlayerName.IndexOf('-'));
								lPlayerStyle = mGUISkin.customStyles[40];
							}

							if(mShowAwayTeamName && mShowAwayTeamNumbers) {
								lPlayerStyle = mGUISkin.customStyles[39];
							}
						}
					}

					// WorldToScreenPoint gives z below zero for points behind the camera, which
					// the check below skips.
					Vector3 lPlayerPos = Camera.mainCamera.WorldToScreenPoint(lCurrentPlayer.transform.position);
					float lDistance = Vector3.Distance(Camera.mainCamera.transform.position, lCurrentPlayer.transform.position);
					if(lDistance <= 100f) {
						// The style is a shared skin object, so the font and content offset set
						// here stay in mGUISkin for later draws.
						lPlayerStyle.font = mNearFont;
					}

					if(lDistance > 100f && lDistance <= 200f) {
						lPlayerStyle.font = mMediumFont;
					}

					if(lDistance > 200f) {
						lPlayerStyle.font = mFarFont;
					}

					if(lPlayerPos.z >= 0) {
						Vector2 lPlayerNameSize = lPlayerStyle.CalcSize(new GUIContent(lPlayerName));
						// Pushes the text down by its own height minus 4 pixels inside the
						// enlarged box.
						lPlayerStyle.contentOffset = new Vector2(0, lPlayerNameSize.y - 4);
						// Enlarges the box relative to the text, e.g. text measuring 60 by 15
						// gives a box of 87 by 43.
						lPlayerNameSize = new Vector2(lPlayerNameSize.x * 87 / 60, lPlayerNameSize.y * 43 / 15);
						UnityEngine.Debug.Log(lPlayerNameSize.x + " " + lPlayerNameSize.y);
						// Screen points have their origin at the bottom left and GUI rectangles at
						// the top left, hence the subtraction from Screen.height.
						GUI.Box(new Rect(lPlayerPos.x - lPlayerNameSize.x / 2, Screen.height - (lPlayerPos.y + lPlayerNameSize.y + PLAYER_NAME_Y_OFFSET), lPlayerNameSize.x, lPlayerNameSize.y), lPlayerName, lPlayerStyle);
					}
				}
			}
		}
	}

	/// <summary>
	/// The first '|'-separated token selects the command and unknown commands are ignored. A
	/// malformed integer or float throws and ends only that command's coroutine. Floats are parsed
	/// with the invariant culture, so '.' is the decimal separator whatever the system locale.
	/// </summary>
	private IEnumerator ProcessMessage(string aMessage) {
		string[] lTokens = aMessage.Split('|');
		UnityEngine.Debug.Log("message received " + aMessage);

		switch(lTokens[0]) {
			case "resolution":
				// Tokens 1 and 2 are width and height, applied as windowed. The coroutine waits
				// one frame before releasing the receive thread so the new resolution is in effect
				// when the ack goes out.
				Screen.SetResolution(int.Parse(lTokens[1]), int.Parse(lTokens[2]), false);

				yield return 0;
				
				mResolutionChanged = true;
				break;
			case "texture":
				// Token 1 is an image path and token 2 a target: 0 to 3 are the home, away, home
				// goalkeeper and away goalkeeper textures, 4 to 7 the backgrounds of label styles
				// 37, 39, 38 and 40. A path that does not exist is ignored.
				int lTeamNumber = int.Parse(lTokens[2]);
				{
					Texture2D lNewTexture = null;
					string lObjectsUpdateTag = string.Empty;
					
					if(System.IO.File.Exists(lTokens[1])) {
						// Created with mipmaps at a placeholder size; LoadImage replaces the size
						// with the image's own, and the anisotropic trilinear filtering relies on
						// those mipmaps.
						lNewTexture = new Texture2D(4, 4, TextureFormat.ARGB32, true);
						FileStream fs = new System.IO.FileStream(lTokens[1], FileMode.Open, FileAccess.Read);
						byte[] imageData = new byte[fs.Length];
						fs.Read(imageData, 0, (int) fs.Length);
						fs.Close();
						lNewTexture.LoadImage(imageData);
						lNewTexture.anisoLevel = 9;
						lNewTexture.filterMode = FilterMode.Trilinear;

						if (lTeamNumber == 0) {
							mHomeTeamTexture = lNewTexture;
							lObjectsUpdateTag = HOME_TEAM_TAG;
						}
						
						if (lTeamNumber == 1) {
							mAwayTeamTexture = lNewTexture;
							lObjectsUpdateTag = AWAY_TEAM_TAG;
						}
						
						if (lTeamNumber == 2) {
							mGKHomeTeamTexture = lNewTexture;
							lObjectsUpdateTag = GK_HOME_TEAM_TAG;
						}
						
						if (lTeamNumber == 3) {
							mGKAwayTeamTexture = lNewTexture;
							lObjectsUpdateTag = GK_AWAY_TEAM_TAG;
						}
						
						if (lTeamNumber == 4) {
							mGUISkin.customStyles[37].normal.background = lNewTexture;
						}
						
						if (lTeamNumber == 5) {
							mGUISkin.customStyles[39].normal.background = lNewTexture;
						}
						
						if (lTeamNumber == 6) {
							mGUISkin.customStyles[38].normal.background = lNewTexture;
						}
						
						if (lTeamNumber == 7) {
							mGUISkin.customStyles[40].normal.background = lNewTexture;
						}

						// Only targets 0 to 3 set a tag, so only they retexture existing pieces,
						// through the first Renderer found under each.
						if (!string.IsNullOrEmpty(lObjectsUpdateTag)) {
							GameObject[] lUpdateGameObjects = GameObject.FindGameObjectsWithTag(lObjectsUpdateTag);
							for(int i = 0; i < lUpdateGameObjects.Length; i++) {
								Renderer lTempRenderer = lUpdateGameObjects[i].GetComponentInChildren<Renderer>();
								if(lTempRenderer != null) {
									lTempRenderer.material.mainTexture = lNewTexture;
								}
							}
						}
					}
				}
			break;
			case "add":
				GameObject lTempObject = null;
				// Format add|id|type|x|y|z|angle|team|text, with team and text optional. An id
				// that is already present is ignored, the y token is not used because the height
				// comes from the current scale, and a missing team leaves it at -1 so the piece
				// gets no team tag or texture.
				if(!mObjectList.ContainsKey(int.Parse(lTokens[1]))) {
					ItemType itemType = (ItemType) (int.Parse(lTokens[2]));
					switch(itemType) {
						case ItemType.SOCCER_PLAYER:
						case ItemType.SOCCER_GK:
							int lPlayerTeam = -1;
							bool lFlipTeam = false;
							if(lTokens.Length >= 8) {
								lPlayerTeam = int.Parse(lTokens[7]);
							}
							
							if(itemType == ItemType.SOCCER_GK) {
								lTempObject = (GameObject) Instantiate(mSoccerGk);
								Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();
								if(lTempRenderer != null) {
									if(lPlayerTeam == 0) {
										lTempRenderer.material.mainTexture = mGKHomeTeamTexture;
										lTempObject.tag = GK_HOME_TEAM_TAG;
										// A piece is created with the sent angle negated while
										// its team is flipped, so it matches its team's current
										// mirrored state.
										lFlipTeam = mFlipHomeTeam;
									}
									if(lPlayerTeam == 1) {
										lTempRenderer.material.mainTexture = mGKAwayTeamTexture;
										lTempObject.tag = GK_AWAY_TEAM_TAG;
										lFlipTeam = mFlipAwayTeam;
									}
								}
							} else {
								lTempObject = (GameObject) Instantiate(mSoccerPlayer);
								Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();
								if(lTempRenderer != null) {
									if(lPlayerTeam == 0) {
										lTempRenderer.material.mainTexture = mHomeTeamTexture;
										lTempObject.tag = HOME_TEAM_TAG;
										lFlipTeam = mFlipHomeTeam;
									}
									if(lPlayerTeam == 1) {
										lTempRenderer.material.mainTexture = mAwayTeamTexture;
										lTempObject.tag = AWAY_TEAM_TAG;
										lFlipTeam = mFlipAwayTeam;
									}
								}
							}
							// Uses the current scale so new pieces match ones already rescaled by
							// ScaleObjects.
							lTempObject.transform.localScale = new Vector3(SOCCER_PLAYER_SCALE[mObjectsScale], SOCCER_PLAYER_SCALE[mObjectsScale], SOCCER_PLAYER_SCALE[mObjectsScale]);
							lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							if (lTokens.Length >= 9) {
								// Only pieces sent with a ninth token get a label entry; pieces
								// without one never get a name box.
								mPlayerNames.Add(int.Parse(lTokens[1]), lTokens[8]);	
							}
							lTempObject.transform.eulerAngles = new Vector3(0, !lFlipTeam ? float.Parse(lTokens[6], CultureInfo.InvariantCulture) : -float.Parse(lTokens[6], CultureInfo.InvariantCulture), 0);
							
							mPlayerOrderInvalid = true;
						break;
						case ItemType.SOCCER_BALL:
							lTempObject = (GameObject) Instantiate(mSoccerBall);
							lTempObject.transform.localScale = new Vector3(SOCCER_BALL_SCALE[mObjectsScale], SOCCER_BALL_SCALE[mObjectsScale], SOCCER_BALL_SCALE[mObjectsScale]);
							lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_BALL_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
						break;
						case ItemType.SOCCER_CONE:
							lTempObject = (GameObject) Instantiate(mSoccerCone);
							lTempObject.transform.localScale = new Vector3(SOCCER_CONE_SCALE[mObjectsScale], SOCCER_CONE_SCALE[mObjectsScale], SOCCER_CONE_SCALE[mObjectsScale]);
							lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_CONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							// Fixed orientation applied to every cone.
							lTempObject.transform.eulerAngles = new Vector3(270, 180, 0);
						break;
					}
					// Stays null when the type matched no case, and then nothing is tracked.
					if(lTempObject != null) {
						mObjectList.Add(int.Parse(lTokens[1]), lTempObject);
					}
				}
			break;
			case "remove":
				// Format remove|id. The object is dropped from both dictionaries before it is
				// destroyed; an unknown id is ignored.
				if (mObjectList.ContainsKey(int.Parse(lTokens[1]))) {
					GameObject go = mObjectList[int.Parse(lTokens[1])];
					mObjectList.Remove(int.Parse(lTokens[1]));

					if (mPlayerNames.ContainsKey(int.Parse(lTokens[1]))) {
						mPlayerNames.Remove(int.Parse(lTokens[1]));
					}
					Destroy(go);
				}
			break;
			case "move":
				GameObject tempObject = null;
				if(mObjectList.ContainsKey(int.Parse(lTokens[1]))) {
					tempObject = mObjectList[int.Parse(lTokens[1])];
					// Format move|id|x|y|z; the y token is ignored and the piece keeps its
					// scale-based height. An unknown id changes nothing.
					tempObject.transform.position = new Vector3(float.Parse(lTokens[2], CultureInfo.InvariantCulture), tempObject.transform.position.y, float.Parse(lTokens[4], CultureInfo.InvariantCulture));
				}
				mPlayerOrderInvalid = true;
			break;
			case "quality":
				// Token 1 is cast directly to the QualityLevel enumeration.
				QualitySettings.currentLevel = (QualityLevel) (int.Parse(lTokens[1]));
			break;
			case "lang":
				// Only 0 and 1 switch the labels; any other value leaves them unchanged.
				switch(int.Parse(lTokens[1])) {
					case LANGUAGE_ENUS:
						mCurrentLabels = mLabels_enUs;
					break;
					case LANGUAGE_PTBR:
						mCurrentLabels = mLabels_ptBr;
					break;
				}
			break;
			case "stop":
				// The receive thread exits only after the next datagram arrives, which still gets
				// queued and acknowledged.
				mReceivingMessages = false;
			break;
			case "appdir":
				mDataDirectory = lTokens[1];
			break;
			case "logo":
				// Format logo|path|team: team 0 becomes the background of style 35, team 1 of
				// style 36, the logo boxes drawn next to each team panel.
				int lTeam = int.Parse(lTokens[2]);
				{
					Texture2D lNewTexture = null;
					
					if(System.IO.File.Exists(lTokens[1])) {
						lNewTexture = new Texture2D(4, 4);
						FileStream fs = new System.IO.FileStream(lTokens[1], FileMode.Open, FileAccess.Read);
						byte[] imageData = new byte[fs.Length];
						fs.Read(imageData, 0, (int) fs.Length);
						fs.Close();
						lNewTexture.LoadImage(imageData);

						if (lTeam == 0) {
							mHomeTeamLogo = lNewTexture;
							mGUISkin.customStyles[35].normal.background = mHomeTeamLogo;
						}
						
						if (lTeam == 1) {
							mAwayTeamLogo = lNewTexture;
							mGUISkin.customStyles[36].normal.background = mAwayTeamLogo;
						}
					}
				}
			break;
			case "tcolor":
				int lTextId = int.Parse(lTokens[1]);
				
				// Channels are 0 to 255 integers scaled to 0 to 1, e.g. 255 becomes 1.0 and 128
				// about 0.502; id 0 colours the home label styles 37 and 38, id 1 the away styles
				// 39 and 40.
				Color lTxtColor = new Color(int.Parse(lTokens[2]) / 255f, int.Parse(lTokens[3]) / 255f, int.Parse(lTokens[4]) / 255f);
				switch(lTextId) {
					case 0:
						mGUISkin.customStyles[37].normal.textColor = lTxtColor;
						mGUISkin.customStyles[38].normal.textColor = lTxtColor;
					break;
					case 1:
						mGUISkin.customStyles[39].normal.textColor = lTxtColor;
						mGUISkin.customStyles[40].normal.textColor = lTxtColor;
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Draws the toolbar only while mShowGui is set. Each control returns its new state, and the
	/// reconcile steps (UpdateActiveCamera, the flip blocks, UpdateScale) then correct the toggles
	/// so exactly one camera, one flip arrow per team and one chosen scale remain selected.
	/// </summary>
	private void DrawGui () {
		if (mShowGui) {
			GUI.Label(new Rect(0, 0, Screen.width, mGUISkin.customStyles[0].fixedHeight), string.Empty, mGUISkin.customStyles[0]);
			
			float lGuiCameraFrameLeft = Screen.width * GUI_CAMERA_FRAME_LEFT;
			
			// The camera frame has no text; its GUIContent only carries a tooltip, which
			// GUI.tooltip returns while the pointer is over it.
			GUI.Label(new Rect(lGuiCameraFrameLeft, GUI_CAMERA_FRAME_TOP, mGUISkin.customStyles[1].fixedWidth, mGUISkin.customStyles[1].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_CAMERA]), mGUISkin.customStyles[1]);
			
			mCamera0Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA0_BUTTON_LEFT, GUI_CAMERA0_BUTTON_TOP, mGUISkin.customStyles[2].fixedWidth, mGUISkin.customStyles[2].fixedHeight), mCamera0Active, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[2]);
			mCamera1Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA1_BUTTON_LEFT, GUI_CAMERA1_BUTTON_TOP, mGUISkin.customStyles[3].fixedWidth, mGUISkin.customStyles[3].fixedHeight), mCamera1Active, new GUIContent(string.Empty, mCurrentLabels[TXT_OPPOSITE_SIDE_CAMERA]), mGUISkin.customStyles[3]);
			mCamera2Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA2_BUTTON_LEFT, GUI_CAMERA2_BUTTON_TOP, mGUISkin.customStyles[4].fixedWidth, mGUISkin.customStyles[4].fixedHeight), mCamera2Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_HOME_CAMERA]), mGUISkin.customStyles[4]);
			mCamera3Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA3_BUTTON_LEFT, GUI_CAMERA3_BUTTON_TOP, mGUISkin.customStyles[5].fixedWidth, mGUISkin.customStyles[5].fixedHeight), mCamera3Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_HOME_CAMERA]), mGUISkin.customStyles[5]);
			mCamera4Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA4_BUTTON_LEFT, GUI_CAMERA4_BUTTON_TOP, mGUISkin.customStyles[6].fixedWidth, mGUISkin.customStyles[6].fixedHeight), mCamera4Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_AWAY_CAMERA]), mGUISkin.customStyles[6]);
			mCamera5Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA5_BUTTON_LEFT, GUI_CAMERA5_BUTTON_TOP, mGUISkin.customStyles[7].fixedWidth, mGUISkin.customStyles[7].fixedHeight), mCamera5Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_AWAY_CAMERA]), mGUISkin.customStyles[7]);
			mCamera6Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA6_BUTTON_LEFT, GUI_CAMERA6_BUTTON_TOP, mGUISkin.customStyles[8].fixedWidth, mGUISkin.customStyles[8].fixedHeight), mCamera6Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_HOME_CAMERA]), mGUISkin.customStyles[8]);
			mCamera7Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA7_BUTTON_LEFT, GUI_CAMERA7_BUTTON_TOP, mGUISkin.customStyles[9].fixedWidth, mGUISkin.customStyles[9].fixedHeight), mCamera7Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_AWAY_CAMERA]), mGUISkin.customStyles[9]);
			mCamera8Active = GUI.Toggle(new Rect(lGuiCameraFrameLeft + GUI_CAMERA8_BUTTON_LEFT, GUI_CAMERA8_BUTTON_TOP, mGUISkin.customStyles[10].fixedWidth, mGUISkin.customStyles[10].fixedHeight), mCamera8Active, new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[10]);

			// Runs right after the camera toggles so any click is turned into a camera switch
			// within the same OnGUI call.
			UpdateActiveCamera();
			
			float lGuiCameraMoveFrameLeft = Screen.width * GUI_CAMERA_MOVE_LEFT_LEFT;
			
			// RepeatButton reports true on each OnGUI call while held, so the camera keeps moving
			// for as long as the button is pressed.
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveFrameLeft, GUI_CAMERA_MOVE_LEFT_TOP, mGUISkin.customStyles[11].fixedWidth, mGUISkin.customStyles[11].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[11])) {
				MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0f);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveFrameLeft + GUI_CAMERA_MOVE_RIGHT_LEFT, GUI_CAMERA_MOVE_RIGHT_TOP, mGUISkin.customStyles[12].fixedWidth, mGUISkin.customStyles[12].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[12])) {
				MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0f);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveFrameLeft + GUI_CAMERA_MOVE_UP_LEFT, GUI_CAMERA_MOVE_UP_TOP, mGUISkin.customStyles[13].fixedWidth, mGUISkin.customStyles[13].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[13])) {
				MoveCamera(0f, CAMERA_MOVE_BUTTON_SENSITIVITY);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveFrameLeft + GUI_CAMERA_MOVE_DOWN_LEFT, GUI_CAMERA_MOVE_DOWN_TOP, mGUISkin.customStyles[14].fixedWidth, mGUISkin.customStyles[14].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[14])) {
				MoveCamera(0f, -CAMERA_MOVE_BUTTON_SENSITIVITY);
			}
			
			// This only latches the flag; mouse movement then drives the camera on later calls
			// until the left button is released.
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveFrameLeft + GUI_CAMERA_MOVE_FREE_LEFT, GUI_CAMERA_MOVE_FREE_TOP, mGUISkin.customStyles[15].fixedWidth, mGUISkin.customStyles[15].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[15])) {
				mCameraIsMoving = true;
			}
			
			if (mCameraIsMoving) {
				MoveFreeCamera();
			}
			
			float lGuiCameraRotateFrameLeft = Screen.width * GUI_CAMERA_ROTATE_LEFT_LEFT;
			
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateFrameLeft, GUI_CAMERA_ROTATE_LEFT_TOP, mGUISkin.customStyles[16].fixedWidth, mGUISkin.customStyles[16].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[16])) {
				RotateCamera(-CAMERA_ROTATE_BUTTON_SENSITIVITY, 0f);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateFrameLeft + GUI_CAMERA_ROTATE_RIGHT_LEFT, GUI_CAMERA_ROTATE_RIGHT_TOP, mGUISkin.customStyles[17].fixedWidth, mGUISkin.customStyles[17].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[17])) {
				RotateCamera(CAMERA_ROTATE_BUTTON_SENSITIVITY, 0f);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateFrameLeft + GUI_CAMERA_ROTATE_UP_LEFT, GUI_CAMERA_ROTATE_UP_TOP, mGUISkin.customStyles[18].fixedWidth, mGUISkin.customStyles[18].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[18])) {
				RotateCamera(0f, CAMERA_ROTATE_BUTTON_SENSITIVITY);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateFrameLeft + GUI_CAMERA_ROTATE_DOWN_LEFT, GUI_CAMERA_ROTATE_DOWN_TOP, mGUISkin.customStyles[19].fixedWidth, mGUISkin.customStyles[19].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[19])) {
				RotateCamera(0f, -CAMERA_ROTATE_BUTTON_SENSITIVITY);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateFrameLeft + GUI_CAMERA_ROTATE_FREE_LEFT, GUI_CAMERA_ROTATE_FREE_TOP, mGUISkin.customStyles[15].fixedWidth, mGUISkin.customStyles[15].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[15])) {
				mCameraIsRotating = true;
			}
			
			if (mCameraIsRotating) {
				RotateFreeCamera();
			}
			
			float lGuiCameraZoomFrameLeft = Screen.width * GUI_CAMERA_ZOOM_OUT_LEFT;
			
			if (GUI.RepeatButton(new Rect(lGuiCameraZoomFrameLeft, GUI_CAMERA_ZOOM_OUT_TOP, mGUISkin.customStyles[20].fixedWidth, mGUISkin.customStyles[20].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[20])) {
				ZoomCamera(-CAMERA_FOV_BUTTON_SENSITIVITY);
			}
			
			if (GUI.RepeatButton(new Rect(lGuiCameraZoomFrameLeft + GUI_CAMERA_ZOOM_IN_LEFT, GUI_CAMERA_ZOOM_IN_TOP, mGUISkin.customStyles[21].fixedWidth, mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[21])) {
				ZoomCamera(CAMERA_FOV_BUTTON_SENSITIVITY);
			}
			
			// The slider's left end is mFovMax and its right end mFovMin, so dragging right
			// narrows the view and zooms in. It writes mCurrentFov on every call, and zoom button
			// changes reach it through mCurrentFov.
			mCurrentFov = GUI.HorizontalSlider(new Rect(lGuiCameraZoomFrameLeft + GUI_CAMERA_ZOOM_SLIDER_LEFT, GUI_CAMERA_ZOOM_SLIDER_TOP, mGUISkin.customStyles[22].fixedWidth, mGUISkin.customStyles[22].fixedHeight), mCurrentFov, (float) mFovMax, (float) mFovMin, mGUISkin.horizontalSlider, mGUISkin.horizontalSliderThumb);
			Camera.mainCamera.fov = ClampFOV(mCurrentFov, mFovMin, mFovMax);
			
			float lGuiScaleFrameLeft = Screen.width * GUI_SMALL_SCALE_LEFT;
		
			mSmallScaleActive = GUI.Toggle(new Rect(lGuiScaleFrameLeft + GUI_SMALL_SCALE_LEFT, GUI_SMALL_SCALE_TOP, mGUISkin.customStyles[24].fixedWidth, mGUISkin.customStyles[24].fixedHeight), mSmallScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[24]);
			mMediumScaleActive = GUI.Toggle(new Rect(lGuiScaleFrameLeft + GUI_MEDIUM_SCALE_LEFT, GUI_MEDIUM_SCALE_TOP, mGUISkin.customStyles[25].fixedWidth, mGUISkin.customStyles[25].fixedHeight), mMediumScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_OPPOSITE_SIDE_CAMERA]), mGUISkin.customStyles[25]);
			mLargeScaleActive = GUI.Toggle(new Rect(lGuiScaleFrameLeft + GUI_LARGE_SCALE_LEFT, GUI_LARGE_SCALE_TOP, mGUISkin.customStyles[26].fixedWidth, mGUISkin.customStyles[26].fixedHeight), mLargeScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_HOME_CAMERA]), mGUISkin.customStyles[26]);
				
			float lGuiTeamLeftFrameLeft = Screen.width * GUI_TEAM_LEFT_FRAME_LEFT;
			
			GUI.Box(new Rect(lGuiTeamLeftFrameLeft, GUI_TEAM_LEFT_FRAME_TOP, mGUISkin.customStyles[27].fixedWidth, mGUISkin.customStyles[27].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[27]);
			// The home logo is drawn right-aligned against the left edge of the home frame; the
			// away logo below is drawn just past the right edge of its frame.
			GUI.Box(new Rect(lGuiTeamLeftFrameLeft - mGUISkin.customStyles[35].fixedWidth, 0, mGUISkin.customStyles[35].fixedWidth, mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);
			mShowHomeTeamName = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + GUI_TEAM_LEFT_NAME_LEFT, GUI_TEAM_LEFT_NAME_TOP, mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[28]);
			mShowHomeTeamNumbers = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + GUI_TEAM_LEFT_NUMBER_LEFT, GUI_TEAM_LEFT_NUMBER_TOP, mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[29]);

			mFlipHomeTeamLeft = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT, GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP, mGUISkin.customStyles[30].fixedWidth,  mGUISkin.customStyles[30].fixedHeight), mFlipHomeTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[30]);
			GUI.Box(new Rect(lGuiTeamLeftFrameLeft + GUI_TEAM_LEFT_FLIP_ICON_LEFT, GUI_TEAM_LEFT_FLIP_ICON_TOP, mGUISkin.customStyles[31].fixedWidth,  mGUISkin.customStyles[31].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[31]);
			mFlipHomeTeamRight = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT, GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP, mGUISkin.customStyles[32].fixedWidth,  mGUISkin.customStyles[32].fixedHeight), mFlipHomeTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[32]);

			// Clicking the arrow that is off turns both on: the team's mirrored state flips, the
			// previously lit arrow goes off and the pieces are mirrored. For example, with home
			// unmirrored (right on), clicking left mirrors it and leaves only left on. Clicking
			// the lit arrow turns it off, and the else branch turns it straight back on.
			if (mFlipHomeTeamLeft && mFlipHomeTeamRight) {
				if (mFlipHomeTeam) {
					mFlipHomeTeamLeft = false;
				} else {
					mFlipHomeTeamRight = false;
				}
				mFlipHomeTeam = !mFlipHomeTeam;
				FlipHomeTeam();
			} else {
				if (mFlipHomeTeam) {
					mFlipHomeTeamLeft = true;
				} else {
					mFlipHomeTeamRight = true;
				}
			}
		
			float lGuiTeamRightFrameLeft = Screen.width * GUI_TEAM_RIGHT_FRAME_LEFT;

			GUI.Box(new Rect(lGuiTeamRightFrameLeft, GUI_TEAM_RIGHT_FRAME_TOP, mGUISkin.customStyles[33].fixedWidth, mGUISkin.customStyles[33].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[33]);
			GUI.Box(new Rect(lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth, 0, mGUISkin.customStyles[36].fixedWidth, mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[36]);
			mShowAwayTeamName = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + GUI_TEAM_RIGHT_NAME_LEFT, GUI_TEAM_RIGHT_NAME_TOP, mGUISkin.customStyles[28].fixedWidth, mGUISkin.customStyles[28].fixedHeight), mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[28]);
			mShowAwayTeamNumbers = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + GUI_TEAM_RIGHT_NUMBER_LEFT, GUI_TEAM_RIGHT_NUMBER_TOP, mGUISkin.customStyles[29].fixedWidth, mGUISkin.customStyles[29].fixedHeight), mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[29]);

			mFlipAwayTeamLeft = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT, GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP, mGUISkin.customStyles[30].fixedWidth,  mGUISkin.customStyles[30].fixedHeight), mFlipAwayTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[30]);
			GUI.Box(new Rect(lGuiTeamRightFrameLeft + GUI_TEAM_RIGHT_FLIP_ICON_LEFT, GUI_TEAM_RIGHT_FLIP_ICON_TOP, mGUISkin.customStyles[31].fixedWidth,  mGUISkin.customStyles[31].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[31]);
			mFlipAwayTeamRight = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT, GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP, mGUISkin.customStyles[32].fixedWidth,  mGUISkin.customStyles[32].fixedHeight), mFlipAwayTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[32]);

			// Same rule as the home team but with the arrows reversed: left is lit while the away
			// team is unmirrored.
			if (mFlipAwayTeamLeft && mFlipAwayTeamRight) {
				if (mFlipAwayTeam) {
					mFlipAwayTeamRight = false;
				} else {
					mFlipAwayTeamLeft = false;
				}
				mFlipAwayTeam = !mFlipAwayTeam;
				FlipAwayTeam();
			} else {
				if (mFlipAwayTeam) {
					mFlipAwayTeamRight = true;
				} else {
					mFlipAwayTeamLeft = true;
				}
			}
			
			// Hiding the toolbar here means the export in LateUpdate captures a frame without it.
			if (GUI.Button(new Rect((Screen.width * GUI_EXPORT_ICON_LEFT), GUI_EXPORT_ICON_TOP, mGUISkin.customStyles[34].fixedWidth, mGUISkin.customStyles[34].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[34])) {
				mShowGui = false;
			}
			
			Vector2 lTooltipSize = mGUISkin.box.CalcSize(new GUIContent(GUI.tooltip));
			if (GUI.tooltip != string.Empty) {
				// Input.mousePosition is measured from the bottom of the screen, so y is flipped
				// to GUI coordinates and the box is placed 3 pixels below and right of the
				// pointer.
				GUI.Box(new Rect(Input.mousePosition.x + 3, Screen.height - Input.mousePosition.y + 3, lTooltipSize.x, lTooltipSize.y), GUI.tooltip, mGUISkin.box);
			}

			UpdateScale();
		}
	}

	/// <summary>
	/// A switch happens when a camera's toggle differs from whether it is current. Clicking another
	/// camera turns its toggle on, so all toggles are cleared, the view moves there and only that
	/// toggle is set again. Clicking the current camera turns its toggle off, which moves to the
	/// same index and so resets that preset to its defaults. After a switch the later checks find
	/// nothing to do.
	/// </summary>
	private void UpdateActiveCamera () {
		if ((mCamera0Active && mCameraIndex != 0) || (!mCamera0Active && mCameraIndex == 0)) {
			ResetCamerasState();
			MoveToCamera(0);
			mCamera0Active = true;
		}
		
		if ((mCamera1Active && mCameraIndex != 1) || (!mCamera1Active && mCameraIndex == 1)) {
			ResetCamerasState();
			MoveToCamera(1);
			mCamera1Active = true;
		}
		
		if ((mCamera2Active && mCameraIndex != 2) || (!mCamera2Active && mCameraIndex == 2)) {
			ResetCamerasState();
			MoveToCamera(2);
			mCamera2Active = true;
		}
		
		if ((mCamera3Active && mCameraIndex != 3) || (!mCamera3Active && mCameraIndex == 3)) {
			ResetCamerasState();
			MoveToCamera(3);
			mCamera3Active = true;
		}
		
		if ((mCamera4Active && mCameraIndex != 4) || (!mCamera4Active && mCameraIndex == 4)) {
			ResetCamerasState();
			MoveToCamera(4);
			mCamera4Active = true;
		}
		
		if ((mCamera5Active && mCameraIndex != 5) || (!mCamera5Active && mCameraIndex == 5)) {
			ResetCamerasState();
			MoveToCamera(5);
			mCamera5Active = true;
		}
		
		if ((mCamera6Active && mCameraIndex != 6) || (!mCamera6Active && mCameraIndex == 6)) {
			ResetCamerasState();
			MoveToCamera(6);
			mCamera6Active = true;
		}
		
		if ((mCamera7Active && mCameraIndex != 7) || (!mCamera7Active && mCameraIndex == 7)) {
			ResetCamerasState();
			MoveToCamera(7);
			mCamera7Active = true;
		}
		
		if ((mCamera8Active && mCameraIndex != 8) || (!mCamera8Active && mCameraIndex == 8)) {
			ResetCamerasState();
			MoveToCamera(8);
			mCamera8Active = true;
		}
	}
	
	/// <summary>
	/// When a newly set toggle names a scale other than mObjectsScale, every scale toggle is
	/// cleared, pieces are rescaled, and only the chosen toggle is set again.
	/// </summary>
	private void UpdateScale() {
		if (mSmallScaleActive && mObjectsScale != 0) {
			ResetScale();
			ScaleObjects (0);
			mSmallScaleActive = true;
		}
		
		if (mMediumScaleActive && mObjectsScale != 1) {
			ResetScale();
			ScaleObjects (1);
			mMediumScaleActive = true;
		}
		
		if (mLargeScaleActive && mObjectsScale != 2) {
			ResetScale();
			ScaleObjects (2);
			mLargeScaleActive = true;
		}
	}

	private void ResetCamerasState() {
		mCamera0Active = mCamera1Active = mCamera2Active = mCamera3Active = mCamera4Active = mCamera5Active = mCamera6Active = mCamera7Active = mCamera8Active = false; 
	}
	
	private void ResetScale() {
		mSmallScaleActive = mMediumScaleActive = mLargeScaleActive = false;
	}

	/// <summary>
	/// An empty path from the save dialog skips the capture. Otherwise the quality level is raised
	/// to Fantastic, one frame passes so the change takes effect, the camera renders, and once the
	/// frame has ended the screen is read into a texture. The original quality is then restored,
	/// the PNG is written and the texture destroyed. The toolbar and export flags are restored
	/// whatever path was returned.
	/// </summary>
	private IEnumerator ExportImage() {
		string lInitialDirectory = mDataDirectory;
		string lFilter = "Image file (*.png)|*.png";
		string lTitle = "Save 3D Image as";
		int lFilterIndex = 2;
		bool lAddExtension = true;
		bool lOverwritePrompt = true;
		bool lRestoreDirectory = true;
		
		String lFilename = Marshal.PtrToStringAnsi(ShowMSSaveFileDialog(lInitialDirectory, lFilter, lTitle, lFilterIndex, lAddExtension, lOverwritePrompt, lRestoreDirectory));

		if (lFilename != string.Empty) {
			QualityLevel lCurrentLevel = QualitySettings.currentLevel;
			QualitySettings.currentLevel = QualityLevel.Fantastic;

			yield return 0;

			// Sized to the current screen with no alpha channel and no mipmaps, matching the PNG
			// that is written.
			Texture2D lScreenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);		
			Camera.mainCamera.Render();
			// ReadPixels reads the active render target, which holds the finished frame only at
			// end of frame.
			yield return new WaitForEndOfFrame();
			
			lScreenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			
			QualitySettings.currentLevel = lCurrentLevel;
			
			byte[] lBytes = lScreenShot.EncodeToPNG();
			System.IO.File.WriteAllBytes(lFilename, lBytes);
			
			Destroy(lScreenShot);
		}
		
		FreeString();
		mShowGui = true;
		mStartedExport = false;
	}
}
