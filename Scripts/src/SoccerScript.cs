/*
 * Shows a pitch whose players, goalkeepers, coaches and training items are driven by
 * pipe-separated text commands that another local process sends over UDP, with on-screen controls
 * to steer the view. A background thread receives datagrams on loopback, queues them under a lock
 * and replies "ack". Update drains the queue on the main thread into ProcessMessage, which
 * creates, moves, retextures and removes objects and sets camera, team and scale options. Nine
 * cameras named "Camera0" to "Camera8" each keep a saved pose that is swapped in and out when the
 * view switches. OnGUI draws a width-dependent toolbar and player labels, LateUpdate applies
 * camera motion, and settings persist to a line-based file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

public class SoccerScript : MonoBehaviour
{

	/// <summary>
	/// Holds one camera's pose as ReadCameraState reads it back: the world position, yaw in x and
	/// pitch in y of CameraEulerAngles (z is always 0), and the field of view in degrees.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CAMERA_STATE
	{
		public Vector3 CameraPos;
		public Vector3 CameraEulerAngles;
		public float CameraFov;
	}

	/// <summary>
	/// Values of the "lang" command's second token. Each one selects one of the three label arrays,
	/// and any other number leaves the current labels in place.
	/// </summary>
	private const int LANGUAGE_ENUS = 0;
	private const int LANGUAGE_PTBR = 1;
	private const int LANGUAGE_PTPT = 2;
	private const int HQ_WIDTH = 4096;

	/// <summary>
	/// The "add" command casts its third token to this enum, so the declared order is the wire
	/// format: 0 is UNKNOW, 1 a player, 2 a goalkeeper, and so on up to 13 for the yellow coach.
	/// UNKNOW and numbers with no matching case create nothing and register no id.
	/// </summary>
	public enum ItemType
	{
		UNKNOW,
		SOCCER_PLAYER,
		SOCCER_GK,
		SOCCER_BALL,
		SOCCER_CONE,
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

	/// <summary>
	/// Cast from the "move_camera" token, 0 for STOPPED up to 6 for YDOWN. The value stays in
	/// mRemoteCameraMoving and RemoteMoveCamera applies it every frame until a later command sets
	/// STOPPED. LEFT/RIGHT/UP/DOWN move in the view plane, and YUP/YDOWN change height.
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
	/// Cast from the "rotate_camera" token, 0 to 4. It is held in mRemoteCameraRotating and
	/// RemoteRotateCamera applies it every frame until a STOPPED command arrives.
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
	/// Cast from the "zoom" token, 0 to 2. RemoteZoomCamera keeps changing the field of view each
	/// frame while the value is not STOPPED.
	/// </summary>
	public enum CameraZoomingType
	{
		STOPPED,
		ZOOM_OUT,
		ZOOM_IN
	}

	#region Import Methods

	/// <summary>
	/// Native dialog used by ExportImage. Its return value is read with Marshal.PtrToStringAnsi as
	/// the chosen path, and an empty string is treated as a cancel.
	/// </summary>
	[DllImport("SaveFileDialog", EntryPoint = "ShowMSSaveFileDialog", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
	private static extern IntPtr ShowMSSaveFileDialog(string lpInitialDirectory, string lpFileExtensionFilter, string lpTitle, int filterIndex, bool addExtension, bool overwritePrompt, bool restoreDirectory);

	[DllImport ("SaveFileDialog")]
	private static extern void SaveAntiAliasedImage(IntPtr ImageBytes, int ImageSize, string FileName, int width, int height);

	/// <summary>
	/// Called at the end of ExportImage on both the saved path and the cancelled path, after the
	/// dialog's returned string has been read.
	/// </summary>
	[DllImport("SaveFileDialog")]
	private static extern void FreeString();

	[DllImport("SaveFileDialog")]
	private static extern void SaveWindowPos();

	[DllImport("SaveFileDialog")]
	private static extern void SetWindowPosition();

	#endregion
	
	#region Private members

	/// <summary>
	/// Prefab templates loaded once in Start from Resources. The "add" command clones them with
	/// Instantiate, so these originals are never placed in the scene themselves.
	/// </summary>
	private static GameObject mSoccerGk;
	private static GameObject mSoccerPlayer;
	private static GameObject mSoccerBall;
	private static GameObject mSoccerCone;
	private static GameObject mDiscCone;
	private static GameObject mStick;
	private static GameObject mFlagStick;
	private static GameObject mLadderV;
	private static GameObject mLadderH;
	private static GameObject mRing;
	private static GameObject mCoach1;
	private static GameObject mCoach2;
	private static GameObject mCoach3;
	/// <summary>
	/// Maps the id from an "add" command to its spawned object. Ids are unique keys: a second "add"
	/// with a known id is ignored, and "move" or "remove" with an unknown id do nothing.
	/// ScaleObjects and UpdateNamePositions walk all the values, and only the main thread touches
	/// this map.
	/// </summary>
	private Dictionary<int, GameObject> mObjectList = new Dictionary<int, GameObject>();
	/// <summary>
	/// Label text per player id, filled from the ninth token of an "add". UpdateNamePositions shows
	/// the part before the first '-' as the number and the part after it as the name, so text
	/// shaped like "9-Name" is expected.
	/// </summary>
	private Dictionary<int, string> mPlayerNames = new Dictionary<int, string>();
	/// <summary>
	/// Runs ReceiveMessages and is aborted in OnApplicationQuit.
	/// </summary>
	private static Thread mMessageThread;
	/// <summary>
	/// Loop condition of ReceiveMessages. A "stop" command clears it on the main thread, but the
	/// receive thread only sees the change after its blocking Receive returns with the next
	/// datagram.
	/// </summary>
	private static bool mReceivingMessages;
	/// <summary>
	/// Loopback port the listener binds to for incoming commands. Replies go to mSendPort, also on
	/// loopback.
	/// </summary>
	private static int mListenPort = 10666;
	private static int mSendPort = 11666;
	/// <summary>
	/// Assigned in the inspector. SetDemoBoards puts it on the field's board meshes.
	/// </summary>
	public Texture mDemoTexture;

	#endregion
	
	#region Private object bounds
	
	/// <summary>
	/// World-space box that the main camera's position is clamped to after every MoveCamera call.
	/// The Y range of 10 to 190 keeps the view above the pitch.
	/// </summary>
	private float CAMERA_X_MIN = -180;
	private float CAMERA_X_MAX = 180;
	private float CAMERA_Y_MIN = 10;
	private float CAMERA_Y_MAX = 190;
	private float CAMERA_Z_MIN = -180;
	private float CAMERA_Z_MAX = 180;
	
	#endregion
	
	#region Camera
	
	/// <summary>
	/// Rotation limits in degrees, passed to ClampAngle. Yaw may run a full turn either way, and
	/// pitch is kept between straight down (-90) and straight up (90).
	/// </summary>
	public float mCameraMinimumX = -360f;
	public float mCameraMaximumX = 360f;
	public float mCameraMinimumY = -90f;
	public float mCameraMaximumY = 90f;
	/// <summary>
	/// Field of view restored when the active camera is reset to its preset.
	/// </summary>
	private float mDefaultFov = 70;
	/// <summary>
	/// Bounds every write of the field of view, whether from buttons, the slider, remote zoom,
	/// "zoom_value" or loaded settings. 20 is the tightest zoom and 90 the widest.
	/// </summary>
	public int mFovMax = 90;
	public int mFovMin = 20;
	/// <summary>
	/// Shared field-of-view value. The slider edits it, and DrawGui writes it to the camera on
	/// every GUI pass at widths of 900 and up. ZoomCamera, SetCamera and UpdateCamera keep it in
	/// step with the camera.
	/// </summary>
	private float mCurrentFov = 70;
	/// <summary>
	/// Accumulated yaw (X) and pitch (Y) in degrees. RotateCamera rebuilds the camera rotation from
	/// these on each call rather than reading the transform, so any code that restores a pose must
	/// set these two fields first.
	/// </summary>
	public static float mCameraRotationX;
	public static float mCameraRotationY;

	/// <summary>
	/// Each camera has the same group of fields. RotationX, RotationY and Pos are the fixed preset
	/// that a reset restores. The Current fields hold the pose last saved by SaveCameraParameters,
	/// which SetCamera restores when the view switches back. Active mirrors that camera's toolbar
	/// toggle. Camera 0 looks along +Z from the -Z side and starts active. Negative pitch values
	/// look down.
	/// </summary>
	private float mCamera0RotationX;
	private float mCamera0RotationY = -30;
	private Vector3 mCamera0Pos = new Vector3(0, 85, -150);
	private float mCamera0CurrentRotationX;
	private float mCamera0CurrentRotationY = -30;
	private Vector3 mCamera0CurrentPos = new Vector3(0, 85, -150);
	private float mCamera0CurrentFov = 60;
	private bool mCamera0Active = true;

	/// <summary>
	/// Opposite side view: yaw 180 with the position mirrored in Z, which is why MoveCamera negates
	/// both input axes for this camera.
	/// </summary>
	private float mCamera1RotationX = 180;
	private float mCamera1RotationY = -30;
	private Vector3 mCamera1Pos = new Vector3(0, 85, 150);
	private float mCamera1CurrentRotationX = 180;
	private float mCamera1CurrentRotationY = -30;
	private Vector3 mCamera1CurrentPos = new Vector3(0, 85, 150);
	private float mCamera1CurrentFov = 60;
	private bool mCamera1Active = false;

	/// <summary>
	/// Cameras 2 to 5 sit near the four corners at a pitch of -40. Each is yawed toward the centre,
	/// at 40, 140, 220 and 320 degrees.
	/// </summary>
	private float mCamera2RotationX = 40;
	private float mCamera2RotationY = -40;
	private Vector3 mCamera2Pos = new Vector3(-120, 80, -110);
	private float mCamera2CurrentRotationX = 40;
	private float mCamera2CurrentRotationY = -40;
	private Vector3 mCamera2CurrentPos = new Vector3(-120, 80, -110);
	private float mCamera2CurrentFov = 60;
	private bool mCamera2Active = false;

	private float mCamera3RotationX = 140;
	private float mCamera3RotationY = -40;
	private Vector3 mCamera3Pos = new Vector3(-120, 80, 110);
	private float mCamera3CurrentRotationX = 140;
	private float mCamera3CurrentRotationY = -40;
	private Vector3 mCamera3CurrentPos = new Vector3(-120, 80, 110);
	private float mCamera3CurrentFov = 60;
	private bool mCamera3Active = false;

	private float mCamera4RotationX = 220;
	private float mCamera4RotationY = -40;
	private Vector3 mCamera4Pos = new Vector3(120, 80, 110);
	private float mCamera4CurrentRotationX = 220;
	private float mCamera4CurrentRotationY = -30;
	private Vector3 mCamera4CurrentPos = new Vector3(120, 80, 110);
	private float mCamera4CurrentFov = 60;
	private bool mCamera4Active = false;

	private float mCamera5RotationX = 320;
	private float mCamera5RotationY = -40;
	private Vector3 mCamera5Pos = new Vector3(120, 80, -110);
	private float mCamera5CurrentRotationX = 320;
	private float mCamera5CurrentRotationY = -40;
	private Vector3 mCamera5CurrentPos = new Vector3(120, 80, -110);
	private float mCamera5CurrentFov = 60;
	private bool mCamera5Active = false;

	/// <summary>
	/// Cameras 6 and 7 look along the X axis from either end, at yaw 90 and 270.
	/// </summary>
	private float mCamera6RotationX = 90;
	private float mCamera6RotationY = -35;
	private Vector3 mCamera6Pos = new Vector3(-160, 90, 0);
	private float mCamera6CurrentRotationX = 90;
	private float mCamera6CurrentRotationY = -35;
	private Vector3 mCamera6CurrentPos = new Vector3(-160, 90, 0);
	private float mCamera6CurrentFov = 60;
	private bool mCamera6Active = false;

	private float mCamera7RotationX = 270;
	private float mCamera7RotationY = -35;
	private Vector3 mCamera7Pos = new Vector3(160, 90, 0);
	private float mCamera7CurrentRotationX = 270;
	private float mCamera7CurrentRotationY = -35;
	private Vector3 mCamera7CurrentPos = new Vector3(160, 90, 0);
	private float mCamera7CurrentFov = 60;
	private bool mCamera7Active = false;

	/// <summary>
	/// Top-down view: a pitch of -90 points straight down from height 160 above the centre.
	/// </summary>
	private float mCamera8RotationX;
	private float mCamera8RotationY = -90;
	private Vector3 mCamera8Pos = new Vector3(0, 160, 0);
	private float mCamera8CurrentRotationX;
	private float mCamera8CurrentRotationY = -90;
	private Vector3 mCamera8CurrentPos = new Vector3(0, 160, 0);
	private float mCamera8CurrentFov = 60;
	private bool mCamera8Active = false;

	private bool mCamera9Active = false;
	
	#endregion
	
	#region Aspect ratios
	
	/// <summary>
	/// Layout table for widths up to 700. The values come in (top, left) pairs read through the
	/// GUI_* index constants, and those constants, not the inline group labels, decide which slot a
	/// control uses. There are 82 entries, index 0 to 81, so GUI_EXPORT_ICON_LEFT (81) is the last.
	/// Tops are pixels as written. Some lefts are gaps that DrawGui scales by Screen.width / 1280
	/// and holds to at least 2 pixels.
	/// </summary>
	private float[] mGUIPositions600 = {
	//	camera fram			camera0		camera1		camera2		camera3		camera4		camera5
		7, 5, 				53, 46,		1, 46,		55, -7,		0, -7,		0, 90,		53, 90,
	//camera6		camera7		camera8			camera move left	camera move right
		28, -5,		28, 90,		30, 47,			24, 5,		24, 44,		6, 17,		50, 17,
	//camera move down	camera move in		camera move out		camera move free
		28, 22,		2, 70,		38, 70,			24, 5,		24, 46,		6, 17,		50, 18,
	//camera rotate left camera rotate right	camera rotate up	camera rotate down
		28, 23,		20, 5,		33, 35,			20, 154,	25, 5,		16, 15,		8, 40,
	//camera rotate free camera zoom out		camera zoom slider	camera zoom in
		0, 5,		5, 2,			39, 2,			25, 72,		16, 93,		25, 109,
	//title		small scale button	medium scale button	large scale button
		0, 5,		5, 87,				39, 87,			25, 18,		16, 39,		16, 55,
	// entire
		20, 30
	};

	/// <summary>
	/// Layout table for widths 701 to 900.
	/// </summary>
	private float[] mGUIPositions700 = {
	//	camera fram			camera0		camera1		camera2		camera3		camera4		camera5
		7, 5, 				53, 46,		1, 46,		55, -7,		0, -7,		0, 90,		53, 90,
	//camera6		camera7		camera8			camera move left	camera move right
		28, -5,		28, 90,		30, 47,			24, 5,		24, 44,		6, 17,		50, 17,
	//camera move down	camera move in		camera move out		camera move free
		28, 22,		2, 70,		38, 70,			24, 5,		24, 45,		6, 17,		50, 18,
	//camera rotate left camera rotate right	camera rotate up	camera rotate down
		28, 23,		20, 5,		33, 35,			20, 154,	25, 5,		16, 15,		8, 40,
	//camera rotate free camera zoom out		camera zoom slider	camera zoom in
		0, 90,		5, 16,			39, 16,			25, 61,		16, 82,		25, 98,
	//title		small scale button	medium scale button	large scale button
		0, 5,		5, 87,				39, 87,			25, 18,		16, 39,		16, 55,
	// entire
		20, 40
	};

	/// <summary>
	/// Layout table for widths 901 to 999.
	/// </summary>
	private float[] mGUIPositions900 = {
	//	camera fram			camera0		camera1		camera2		camera3		camera4		camera5
		7, 20, 				53, 46,		1, 46,		55, -7,		0, -7,		0, 90,		53, 90,
	//camera6		camera7		camera8			camera move left	camera move right
		28, -5,		28, 90,		30, 47,			24, 15,		24, 44,		6, 17,		50, 17,
	//camera move down	camera move in		camera move out		camera move free
		28, 22,		2, 70,		38, 70,			24, 15,		24, 45,		6, 17,		50, 18,
	//camera rotate left camera rotate right	camera rotate up	camera rotate down
		28, 23,		20, 35,		33, 35,			20, 0,		25, 5,		16, 15,		8, 40,
	//camera rotate free camera zoom out		camera zoom slider	camera zoom in
		0, 90,		5, 16,			39, 16,			25, 61,		16, 82,		25, 98,
	//title		small scale button	medium scale button	large scale button
		0, 5,		5, 87,				39, 87,			25, 18,		16, 39,		16, 55,
	// entire
		20, 40
	};

	/// <summary>
	/// Layout table for widths 1000 to 1199.
	/// </summary>
	private float[] mGUIPositions1000 = {
	//	camera fram			camera0		camera1		camera2		camera3		camera4		camera5
		7, 20, 				53, 46,		1, 46,		55, -7,		0, -7,		0, 90,		53, 90,
	//camera6		camera7		camera8			camera move left	camera move right
		28, -5,		28, 90,		30, 47,			24, 30,		24, 44,		6, 17,		50, 17,
	//camera move down	camera move in		camera move out		camera move free
		28, 22,		2, 70,		38, 70,			24, 20,		24, 45,		6, 17,		50, 18,
	//camera rotate left camera rotate right	camera rotate up	camera rotate down
		28, 23,		20, 20,		33, 35,			20, 152,	25, 5,		16, 15,		8, 40,
	//camera rotate free camera zoom out		camera zoom slider	camera zoom in
		0, 90,		5, 16,			39, 16,			25, 61,		16, 82,		25, 98,
	//title		small scale button	medium scale button	large scale button
		0, 5,		5, 87,				39, 87,			25, 18,		16, 39,		16, 55,
	// entire
		20, 10
	};

	/// <summary>
	/// Layout table for widths of 1200 and up. It also serves above the 1280 base width, where
	/// DrawGui centres the toolbar.
	/// </summary>
	private float[] mGUIPositions1200 = {
	//	camera fram			camera0		camera1		camera2		camera3		camera4		camera5
		7, 45, 				53, 46,		1, 46,		55, -7,		0, -7,		0, 90,		53, 90,
	//camera6		camera7		camera8			camera move left	camera move right
		28, -5,		28, 90,		30, 47,		24, 45,		24, 44,		6, 17,		50, 17,
	//camera move down	camera move in		camera move out		camera move free
		28, 22,		2, 70,		38, 70,			24, 32,		24, 45,		6, 17,		50, 18,
	//camera rotate left camera rotate right	camera rotate up	camera rotate down
		28, 23,		20, 38,		33, 35,			20, 152,	25, 22,		16, 15,		8, 40,
	//camera rotate free camera zoom out		camera zoom slider	camera zoom in
		0, 58,		5, 16,			39, 16,			25, 61,		16, 82,		25, 98,
	//title		small scale button	medium scale button	large scale button
		0, 26,		5, 87,				39, 87,			25, 18,		16, 39,		16, 55,
	// entire
		20, 32
	};

	/// <summary>
	/// Tooltip texts indexed by the TXT_* constants. All three language arrays must keep the same
	/// 40 entries in the same order, because the index is shared between them.
	/// </summary>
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
		"Movimente o mouse para girar a câmera",
	};

	/// <summary>
	/// Second Portuguese label set, chosen by "lang|2". It keeps the same order as the other
	/// arrays.
	/// </summary>
	private string[] mLabels_ptPt = {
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
		"Movimente o rato para girar a câmera",
	};

	/// <summary>
	/// English labels: the default set in Start, and the set chosen by "lang|0".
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
		"Move the mouse to rotate the camera",
	};
	
	/// <summary>
	/// Points at one of the layout tables and is reselected in every Update from the current screen
	/// width.
	/// </summary>
	private float[] mCurrentGuiPositions;
	/// <summary>
	/// Points at one of the label arrays and is swapped by "lang".
	/// </summary>
	private string[] mCurrentLabels;
	/// <summary>
	/// Last resolution requested by a "resolution" command, or the startup size. A command asking
	/// for the same size skips Screen.SetResolution.
	/// </summary>
	private static int mCurrentWidth;
	private static int mCurrentHeight;
	public static float CAMERA_CROSSFADE_TIME = 3.0f;
	/// <summary>
	/// Units per second at an input of 1; MoveCamera multiplies by this and by Time.deltaTime. A
	/// move button passes 0.2, so at 60 frames per second one frame moves 0.2 × 70 / 60 ≈ 0.23
	/// units.
	/// </summary>
	public static float CAMERA_MOVE_SPEED = 70.0f;
	/// <summary>
	/// Degrees per second at an input of 1. A rotate button passes 0.35, which turns the view 0.35
	/// × 30 = 10.5 degrees per second.
	/// </summary>
	public static float CAMERA_ROTATE_SPEED = 30.0f;
	private static bool mUpdateNamePositions = false;
	public static int PLAYER_NAME_Y_OFFSET = 4;
	/// <summary>
	/// Mouse axes are clamped to [-1, 1] before these factors apply. Free move therefore reaches at
	/// most 1.6 × 70 = 112 units per second, and free rotate at most 1.8 × 30 = 54 degrees per
	/// second.
	/// </summary>
	public static float CAMERA_MOVE_SENSITIVITY = 1.6f;
	public static float CAMERA_MOVE_BUTTON_SENSITIVITY = 0.2f;
	public static float CAMERA_ROTATE_BUTTON_SENSITIVITY = 0.35f;
	public static float CAMERA_ROTATE_SENSITIVITY = 1.8f;
	/// <summary>
	/// ZoomCamera subtracts change × this factor from the field of view on each call, with no time
	/// factor. A zoom button passes 0.25, so each frame it is held changes the view by 0.25
	/// degrees.
	/// </summary>
	public static float CAMERA_FOV_SENSITIVITY = 1;
	public static float CAMERA_FOV_BUTTON_SENSITIVITY = 0.25f;
	/// <summary>
	/// Rotation input from the toolbar buttons. It is zeroed at the start of every DrawGui and set
	/// while a rotate button is held, and LateUpdate passes it to RotateCamera. mCameraMove is
	/// zeroed the same way.
	/// </summary>
	private static float mCameraRotateX = 0;
	private static float mCameraRotateY = 0;
	private static Vector3 mCameraMove = new Vector3();
	/// <summary>
	/// Set while the free-move or free-rotate button is pressed, and cleared only by a left mouse
	/// release in ProcessKeyEvents. While set, LateUpdate follows the mouse and DrawGui locks the
	/// cursor.
	/// </summary>
	public static bool mCameraIsMoving = false;
	public static bool mCameraIsRotating = false;
	private static bool mPlayerOrderInvalid = true;
	/// <summary>
	/// Mirror the three scale toggles. UpdateScale applies whichever one is on and leaves only that
	/// one set.
	/// </summary>
	private bool mSmallScaleActive = true;
	private bool mMediumScaleActive = false;
	private bool mLargeScaleActive = false;
	/// <summary>
	/// Screen point where the tooltip stays while the cursor is locked, recorded when the lock
	/// starts.
	/// </summary>
	private static Vector2 mLastTooltipPos = new Vector2(0, 0);
	private static Vector3 mCameraPos = new Vector3(0, 0, 0);
	
	// Interface
	
	public GUISkin mGUISkin;

	// UI positions constrains
	private static int GUI_BASE_RES_WIDTH = 1280;
	
	/// <summary>
	/// Tooltip offset from the mouse in Input.mousePosition coordinates, where Y grows upward.
	/// DrawGui converts with Screen.height - y, so -25 places the box 25 pixels below the pointer.
	/// </summary>
	private static int TOOLTIP_Y_OFFSET = -25;
	private static int TOOLTIP_X_OFFSET = 10;
	
	/// <summary>
	/// Top margin of the watermark label drawn in place of the toolbar while an export runs.
	/// </summary>
	private static int WATERMARK_3D_TOP = 4;
	
	/// <summary>
	/// Index constants into mCurrentGuiPositions. Each control has a TOP slot at an even index and
	/// a LEFT slot at the next odd one.
	/// </summary>
	private static int GUI_CAMERA_FRAME_TOP = 0; 					// A0
	private static int GUI_CAMERA_FRAME_LEFT = 1;					// A1
	private static int GUI_CAMERA0_BUTTON_TOP = 2;					// A2 
	private static int GUI_CAMERA0_BUTTON_LEFT = 3;					// A3
	private static int GUI_CAMERA1_BUTTON_TOP = 4;					// A4 
	private static int GUI_CAMERA1_BUTTON_LEFT = 5;					// A5
	private static int GUI_CAMERA2_BUTTON_TOP = 6;					// A6 
	private static int GUI_CAMERA2_BUTTON_LEFT = 7;					// A7
	private static int GUI_CAMERA3_BUTTON_TOP = 8;					// A8 
	private static int GUI_CAMERA3_BUTTON_LEFT = 9;					// A9
	private static int GUI_CAMERA4_BUTTON_TOP = 10;					// A10
	private static int GUI_CAMERA4_BUTTON_LEFT = 11;				// A11
	private static int GUI_CAMERA5_BUTTON_TOP = 12;					// A12
	private static int GUI_CAMERA5_BUTTON_LEFT = 13;				// A13
	private static int GUI_CAMERA6_BUTTON_TOP = 14;					// A14
	private static int GUI_CAMERA6_BUTTON_LEFT = 15;				// A15
	private static int GUI_CAMERA7_BUTTON_TOP = 16;					// A16
	private static int GUI_CAMERA7_BUTTON_LEFT = 17;				// A17
	private static int GUI_CAMERA8_BUTTON_TOP = 18;					// A18
	private static int GUI_CAMERA8_BUTTON_LEFT = 19;				// A19
	private static int GUI_CAMERA_MOVE_LEFT_TOP = 20; 				// B0
	private static int GUI_CAMERA_MOVE_LEFT_LEFT = 21;				// B1
	private static int GUI_CAMERA_MOVE_RIGHT_TOP = 22;				// B2 
	private static int GUI_CAMERA_MOVE_RIGHT_LEFT = 23;				// B3
	private static int GUI_CAMERA_MOVE_UP_TOP = 24;					// B4
	private static int GUI_CAMERA_MOVE_UP_LEFT = 25;				// B5
	private static int GUI_CAMERA_MOVE_DOWN_TOP = 26;				// B6
	private static int GUI_CAMERA_MOVE_DOWN_LEFT = 27;				// B7
	private static int GUI_CAMERA_MOVE_FREE_TOP = 28;				// B8
	private static int GUI_CAMERA_MOVE_FREE_LEFT = 29;				// B9
	private static int GUI_CAMERA_MOVE_Y_UP_TOP = 30;				// B10
	private static int GUI_CAMERA_MOVE_Y_UP_LEFT = 31;				// B11
	private static int GUI_CAMERA_MOVE_Y_DOWN_TOP = 32;				// B12
	private static int GUI_CAMERA_MOVE_Y_DOWN_LEFT = 33;			// B13
	private static int GUI_CAMERA_ROTATE_LEFT_TOP = 34;				// C0
	private static int GUI_CAMERA_ROTATE_LEFT_LEFT = 35;			// C1
	private static int GUI_CAMERA_ROTATE_RIGHT_TOP = 36;			// C2 
	private static int GUI_CAMERA_ROTATE_RIGHT_LEFT = 37;			// C3
	private static int GUI_CAMERA_ROTATE_UP_TOP = 38;				// C4
	private static int GUI_CAMERA_ROTATE_UP_LEFT = 39; 				// C5
	private static int GUI_CAMERA_ROTATE_DOWN_TOP = 40;				// C6
	private static int GUI_CAMERA_ROTATE_DOWN_LEFT = 41;			// C7
	private static int GUI_CAMERA_ROTATE_FREE_TOP = 42;				// C8
	private static int GUI_CAMERA_ROTATE_FREE_LEFT = 43;			// C9
	private static int GUI_CAMERA_ZOOM_OUT_TOP = 44;				// C10
	private static int GUI_CAMERA_ZOOM_OUT_LEFT = 45;				// C11
	private static int GUI_CAMERA_ZOOM_SLIDER_TOP = 46;				// C12
	private static int GUI_CAMERA_ZOOM_SLIDER_LEFT = 47;			// C13
	private static int GUI_CAMERA_ZOOM_IN_TOP = 48;					// C14
	private static int GUI_CAMERA_ZOOM_IN_LEFT = 49;				// C15 
	private static int GUI_SMALL_SCALE_TOP = 50;					// C16 
	private static int GUI_SMALL_SCALE_LEFT = 51;					// C17
	private static int GUI_MEDIUM_SCALE_TOP = 52;					// C18 
	private static int GUI_MEDIUM_SCALE_LEFT = 53;					// C19
	private static int GUI_LARGE_SCALE_TOP = 54;					// C20 
	private static int GUI_LARGE_SCALE_LEFT = 55;					// C21
	private static int GUI_TEAM_LEFT_FRAME_TOP = 56;				// C22
	private static int GUI_TEAM_LEFT_FRAME_LEFT = 57;				// C23
	private static int GUI_TEAM_LEFT_NAME_TOP = 58;					// C24
	private static int GUI_TEAM_LEFT_NAME_LEFT = 59;				// C25
	private static int GUI_TEAM_LEFT_NUMBER_TOP = 60;				// C26
	private static int GUI_TEAM_LEFT_NUMBER_LEFT = 61;				// C27
	private static int GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP = 62;		// C28
	private static int GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT = 63;		// C29
	private static int GUI_TEAM_LEFT_FLIP_ICON_TOP = 64;			// C30 
	private static int GUI_TEAM_LEFT_FLIP_ICON_LEFT = 65;			// C31
	private static int GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP = 66;		// C32 
	private static int GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT = 67;	// C33
	private static int GUI_TEAM_RIGHT_FRAME_TOP = 68;				// C34
	private static int GUI_TEAM_RIGHT_FRAME_LEFT = 69;				// C35
	private static int GUI_TEAM_RIGHT_NAME_TOP = 70;				// C36
	private static int GUI_TEAM_RIGHT_NAME_LEFT = 71;				// C37
	private static int GUI_TEAM_RIGHT_NUMBER_TOP = 72;				// C38
	private static int GUI_TEAM_RIGHT_NUMBER_LEFT = 73;				// C39
	private static int GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP = 74;		// C40 
	private static int GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT = 75;	// C41
	private static int GUI_TEAM_RIGHT_FLIP_ICON_TOP = 76;			// C42 
	private static int GUI_TEAM_RIGHT_FLIP_ICON_LEFT = 77;			// C43
	private static int GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_TOP = 78;	// C44 
	private static int GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT = 79;	// C45
	private static int GUI_EXPORT_ICON_TOP = 80;					// C46
	private static int GUI_EXPORT_ICON_LEFT = 81;					// C47
	
	/// <summary>
	/// Index constants into mCurrentLabels. Each must stay within 0..39 to match the label arrays.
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
	
	#endregion
	
	#region Scene objects scale
	
	/// <summary>
	/// Scale and resting height per object kind, each indexed by mObjectsScale (0 small, 1 medium,
	/// 2 large). The HEIGHT values are the world Y an object is placed at for that scale, because
	/// "add" and "move" ignore the sender's Y. For example, at medium scale a player gets local
	/// scale 1 and Y 4.68.
	/// </summary>
	private static float[] SOCCER_PLAYER_SCALE = { 0.9f, 1f, 1.2f };
	private static float[] SOCCER_CONE_SCALE = { 0.55f, 0.61111f, 0.73333f }; 
	private static float[] SOCCER_BALL_SCALE = { 0.4f, 0.44f, 0.53f };
	private static float[] SOCCER_DISCCONE_SCALE = { 5.4f, 6, 7.2f };
	private static float[] SOCCER_STICK_SCALE = { 7.2f, 8, 9.6f };
	private static float[] SOCCER_FLAGSTICK_SCALE = { 1.35f, 1.5f, 1.8f };
	private static float[] SOCCER_LADDER_SCALE_X_Y = { 7.5f, 8.333f, 10f };
	private static float[] SOCCER_LADDER_SCALE_Z = { 6.75f, 7.5f, 9 };
	private static float[] SOCCER_RING_SCALE = { 1.8f, 2, 2.4f };
	private static float[] SOCCER_PLAYER_HEIGHT = { 4.265f, 4.68f, 5.51f };
	private static float[] SOCCER_CONE_HEIGHT = { 1.011171f, 1.07f, 1.19f }; 
	private static float[] SOCCER_BALL_HEIGHT = { 0.88f, 0.92f, 1.01f };
	private static float[] SOCCER_DISCCONE_HEIGHT = { 0.479f, 0.479f, 0.478f };
	private static float[] SOCCER_STICK_HEIGHT = { 0.494f, 0.496f, 0.499f };
	private static float[] SOCCER_FLAGSTICK_HEIGHT = { 0.487f, 0.4875858f, 0.4889f };
	private static float[] SOCCER_LADDER_HEIGHT = { 0.4809945f, 0.4809944f, 0.4809945f };
	private static float[] SOCCER_RING_HEIGHT = { 0.5709823f, 0.5809831f, 0.6009824f};
	
	#endregion
	
	#region Team selection
	
	/// <summary>
	/// Tags are "Kind|Team" strings. ScaleObjects and UpdateNamePositions test them with Contains
	/// on "Jogador", "Goleiro", "Coach", "Home" and "Away", so renaming either part changes which
	/// branches an object takes. Unity only accepts tags that exist in the project's tag list.
	/// </summary>
	private static string HOME_TEAM_TAG = "Jogador|Home";
	private static string GK_HOME_TEAM_TAG = "Goleiro|Home";
	private static string AWAY_TEAM_TAG = "Jogador|Away";
	private static string GK_AWAY_TEAM_TAG = "Goleiro|Away";
	private static string COACH_HOME_TAG = "Coach|Home";
	private static string COACH_AWAY_TAG = "Coach|Away";
	
	/// <summary>
	/// mFlipHomeTeam is the real orientation state, true when yaws are mirrored. The Left and Right
	/// flags are the two arrow toggles, kept so that exactly one is on. For the home team, left on
	/// means flipped; for the away team, right on means flipped.
	/// </summary>
	private static bool mFlipHomeTeamLeft = false;
	private static bool mFlipHomeTeamRight = true;
	private static bool mFlipHomeTeam = false;
	private static bool mShowHomeTeamNumbers = true;
	private static bool mShowHomeTeamName = false;
	private static bool mShowHomeTeam = true;
	
	private static bool mFlipAwayTeamLeft = true;
	private static bool mFlipAwayTeamRight = false;
	private static bool mFlipAwayTeam = false;
	private static bool mShowAwayTeamNumbers = true;
	private static bool mShowAwayTeamName = false;
	private static bool mShowAwayTeam = true;
	/// <summary>
	/// mToggleUI, set by "ui", hides the whole toolbar. mShowGui goes false while an export runs.
	/// mStartedExport stops LateUpdate from starting a second export before the first one restores
	/// the flags.
	/// </summary>
	private static bool mToggleUI = true;
	private static bool mShowGui = true;
	private static bool mStartedExport = false;
	
	#endregion
	
	#region Remote camera control
	
	/// <summary>
	/// Latest remote camera commands, applied every frame in LateUpdate until replaced.
	/// </summary>
	private static CameraMovingType mRemoteCameraMoving = CameraMovingType.STOPPED;
	private static CameraRotatingType mRemoteCameraRotating = CameraRotatingType.STOPPED;
	private static CameraZoomingType mRemoteCameraZooming = CameraZoomingType.STOPPED;
	/// <summary>
	/// Current scale index, 0 to 2, into the tables above.
	/// </summary>
	private static int mObjectsScale = 0;
	/// <summary>
	/// Index of the active camera, 0 to 8, matching the scene object named "Camera" plus this
	/// number.
	/// </summary>
	private static int mCameraIndex = 0;
	private static float MAX_INPUT_VALUE = 1f;
	
	#endregion
	
	#region Create files
	
	/// <summary>
	/// mDataDirectory comes from "appdir" and seeds the export dialog. mSettingsFile comes from
	/// "load", and SaveSettings writes nothing while it is empty.
	/// </summary>
	private static string mDataDirectory = string.Empty;
	private static string mSettingsFile = string.Empty;
	
	#endregion
	
	#region Auxiliar members

	/// <summary>
	/// Queue shared by the receive thread and the main thread. Every access locks the list itself.
	/// </summary>
	private static List<string> mMessage = new List<string>();

	/// <summary>
	/// Created on the receive thread, and closed both in its finally block and in
	/// OnApplicationQuit.
	/// </summary>
	private static UdpClient mListener = null;
	private static UdpClient mSender = null;
	/// <summary>
	/// Last texture received for each slot. "add" puts these on newly created players, so players
	/// that arrive late still match their team.
	/// </summary>
	private static Texture2D mHomeTeamTexture = null;
	private static Texture2D mAwayTeamTexture = null;
	private static Texture2D mGKHomeTeamTexture = null;
	private static Texture2D mGKAwayTeamTexture = null;
	private static Texture2D mHomeTeamLogo = null;
	private static Texture2D mAwayTeamLogo = null;
	/// <summary>
	/// Handshake for "resolution": ProcessMessage sets it once the resize is handled, and the
	/// receive thread polls and clears it before sending the ack.
	/// </summary>
	private static bool mResolutionChanged = false;
	#endregion
	
	/// <summary>
	/// Loads the prefabs, picks English labels, starts the receive thread and seeds the shared yaw
	/// and pitch with camera 0's preset. That rotation reaches the transform on the first
	/// LateUpdate, which calls RotateCamera every frame.
	/// </summary>
	void Start()
	{
		mSoccerGk = Resources.Load( "Players/GoleiroMedium" ) as GameObject;
		mSoccerPlayer = Resources.Load( "Players/JogadorMedium" ) as GameObject;
		mSoccerBall = Resources.Load( "Items/SoccerBall" ) as GameObject;
		mSoccerCone = Resources.Load( "Items/Cone" ) as GameObject;
		mDiscCone = Resources.Load( "Items/ConeDemar" ) as GameObject;
		mStick = Resources.Load( "Items/EstacaNormal" ) as GameObject;
		mFlagStick = Resources.Load( "Items/EstacaFlag" ) as GameObject;
		mLadderV = Resources.Load( "Items/EscadaVertical" ) as GameObject;
		mLadderH = Resources.Load( "Items/EscadaHorizontal" ) as GameObject;
		mRing = Resources.Load( "Items/Bambole" ) as GameObject;
		mCoach1 = Resources.Load( "Players/SoccerCoach1" ) as GameObject;
		mCoach2 = Resources.Load( "Players/SoccerCoach2" ) as GameObject;
		mCoach3 = Resources.Load( "Players/SoccerCoach3" ) as GameObject;
		mCurrentLabels = mLabels_enUs;
		mCurrentFov = Camera.mainCamera.fov;
		mMessageThread = new Thread(ReceiveMessages);
	    mReceivingMessages = true;
	    mMessageThread.Start();
		mCameraRotationX = mCamera0RotationX;
		mCameraRotationY = mCamera0RotationY;
		mCameraPos = mCamera0Pos;
		// Recording the startup size lets a "resolution" command for the same size skip
		// SetResolution.
		mCurrentWidth = Screen.width;
		mCurrentHeight = Screen.height;
	}
	
	/// <summary>
	/// Each frame, picks the layout table, runs the queued commands, then polls keys.
	/// </summary>
	void Update()
	{
		// Width buckets have inclusive upper bounds: 700 uses the 600 table, 900 the 700 table,
		// 1000 the 1000 table and 1200 the 1200 table. For example, a width of 1024 lands in
		// mGUIPositions1000.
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

		// The lock is held for the whole drain, so the receive thread cannot add while the list is
		// read and cleared, and nothing is lost between the loop and Clear.
		lock (mMessage)
		{
	        for (int i = 0; i < mMessage.Count; i++)
			{
				// A coroutine runs synchronously up to its first yield, so most commands finish
				// right here in arrival order. Only a "resolution" that actually resizes yields
				// and finishes a frame later.
				StartCoroutine(ProcessMessage(mMessage[i]));
			}
	        mMessage.Clear();
		}
		
		ProcessKeyEvents();
	}
	
	/// <summary>
	/// The order matters: free mouse move, then button moves, button rotation, free mouse rotation,
	/// then remote commands. All of them accumulate into the same camera transform this frame.
	/// </summary>
	void LateUpdate()
	{
		
		// The export button clears mShowGui during OnGUI, so the capture starts here on the
		// following frame.
		if (!mShowGui && !mStartedExport)
		{
			mStartedExport = true;
			StartCoroutine(ExportImage());
		}
		if (mCameraIsMoving)
		{
			MoveFreeCamera();
		}
		// Called every frame. mCameraMove stays zero, so this call only reapplies the position
		// clamp.
		MoveCamera(mCameraMove.x, mCameraMove.y, mCameraMove.z);
		// Applies the rotate-button input that the previous OnGUI left in mCameraRotateX and
		// mCameraRotateY.
		RotateCamera(mCameraRotateX, mCameraRotateY);
		if (mCameraIsRotating)
		{
			RotateFreeCamera();
		}
		RemoteMoveCamera();
		RemoteRotateCamera();
		RemoteZoomCamera();
	}

    void OnGUI()
    {
        // Name labels are drawn even while "ui" has hidden the toolbar.
        UpdateNamePositions();
		if (mToggleUI)
		{
			DrawGui();
		}
    }

	void OnApplicationQuit()
	{
		// Settings are saved before the thread and sockets are torn down. Abort is used because
		// the thread may be blocked inside Receive.
		SaveSettings();
		if (mMessageThread != null)
		{
			mMessageThread.Abort();
			mListener.Close();
			mSender.Close();
		}
	}

	/// <summary>
	/// Runs on a background thread. Each datagram is one UTF-8 command with '|'-separated tokens.
	/// It is queued for the main thread, then "ack" is sent to loopback:mSendPort, so the sender
	/// can pace itself one command at a time. For "resolution", the ack waits until the main thread
	/// has applied the size.
	/// </summary>
	private void ReceiveMessages()
    {
	    UTF8Encoding encoding = new UTF8Encoding();
	    IPEndPoint inComing = null;
		try
		{
	    	mListener = new UdpClient(new IPEndPoint(IPAddress.Loopback, mListenPort));
	    	mSender = new UdpClient();
	    	// Receive fills this with the sender's address. Replies do not use it, because mSender
	    	// is connected to a fixed port.
	    	inComing = new IPEndPoint(IPAddress.Any, 0);
	    	mSender.Connect(IPAddress.Loopback, mSendPort);
		}
		catch (Exception e)
		{
			// On failure the listener stays null, so the first Receive below throws and the thread
			// ends through the general catch.
			Debug.Log("Erro ao criar socket. "+e.Message);
		}
    	try
    	{
	    	while(mReceivingMessages)
	    	{
		    	// Blocks until a datagram arrives. This is also where Abort interrupts the thread
		    	// on quit.
		    	Byte[] lReceivedBytes = mListener.Receive(ref inComing);
				string message = Encoding.UTF8.GetString(lReceivedBytes, 0, lReceivedBytes.Length);
				// Zero-length datagrams are neither queued nor acknowledged.
				if (lReceivedBytes.Length > 0)
				{
						lock (mMessage)
						{
			    	    	mMessage.Add(message);
						}
				    	// Only the first token is checked here; all other parsing happens on the
				    	// main thread.
				    	string[] tokens = message.Split('|');
					    if(tokens[0].Equals("resolution"))
					    {
					    	// Cleared once the wait has seen it set, not before: the main thread
					    	// may already have handled the queued message.
					    	while (!mResolutionChanged)
					    	{
					    		Thread.Sleep(100);
					    	}
					    	mResolutionChanged = false;
					    }
				    	// The ack is sent once the command is queued, not once it has run, except
				    	// for "resolution", which waits above.
				    	byte[] send_buffer = encoding.GetBytes("ack");
			        	mSender.Send(send_buffer, send_buffer.Length);
				}
			}
		}
		catch (ThreadAbortException)
		{
		}
		catch (Exception e)
		{
			// Any other error, such as a closed socket, ends the loop, and the finally block still
			// closes both sockets.
			Debug.Log("Erro ao receber mensagens: "+e.Message);
		}
		finally
		{
		    if(mListener != null)
		    {
				mListener.Close();
		    }
		    if(mSender != null)
		    {
				mSender.Close();
		    }
		}
    }

	/// <summary>
	/// Polled each Update. N and M toggle the home and away name labels, and Escape quits
	/// (OnApplicationQuit then saves settings). A left mouse release ends free move and rotate and
	/// unlocks the cursor.
	/// </summary>
	private void ProcessKeyEvents()
	{
		if (Input.GetKeyDown (KeyCode.N))
		{
			ShowHomeTeamName();
		}
		if (Input.GetKeyDown (KeyCode.M))
		{
			ShowAwayTeamName();
		}
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}
		if (Input.GetMouseButtonUp(0))
		{
			mCameraIsMoving = false;
			mCameraIsRotating = false;
            Screen.lockCursor = false;
		}
	}
	
	private void MoveToNextCamera()
	{
		MoveToCamera(mCameraIndex + 1);
	}
	
	private void MoveToPreviousCamera()
	{
		MoveToCamera(mCameraIndex - 1);
	}
	
	/// <summary>
	/// Switches to camera newCamera, or resets it to its preset when it is already active. The
	/// scene object "Camera&lt;n&gt;" supplies the Camera component, and a missing one falls back
	/// to "Camera0". The live pose is saved into the old camera's slot before mCameraIndex changes,
	/// because SaveCameraParameters reads that index.
	/// </summary>
	private void MoveToCamera(int newCamera)
	{
		string lPreviousCameraString = "Camera" + mCameraIndex;
		string lNewCameraString = "Camera" + newCamera;
		GameObject lNewCameraObject = GameObject.Find (lNewCameraString);
		mPlayerOrderInvalid = true;
		if (lNewCameraObject == null)
		{
			mCameraIndex = 0;
			lNewCameraString = "Camera" + mCameraIndex;
			lNewCameraObject = GameObject.Find (lNewCameraString);
		}
		GameObject lPreviousCameraObject = GameObject.Find (lPreviousCameraString);
		Camera lPreviousCamera = lPreviousCameraObject.GetComponent<Camera>();
		Camera lNewCamera = lNewCameraObject.GetComponent<Camera>();
		// Must run while mCameraIndex still names the old camera.
		SaveCameraParameters();

		bool lResetCameraState = false;
		// An equal index means the active camera was chosen again. SetCamera(true) then restores
		// its preset and the default field of view.
		if (newCamera != mCameraIndex)
		{
			lNewCamera.enabled = true;
			lPreviousCamera.enabled = false;
			mCameraIndex = newCamera;
		}
		else
		{
			lResetCameraState = true;
		}
		// Set before SetCamera, which then overwrites it from the saved or default value.
		lNewCamera.fov = mCurrentFov;
		SetCamera(lResetCameraState);
	}
	
	/// <summary>
	/// Copies the live rotation, position and field of view into the Current slot of the camera at
	/// mCameraIndex. Indices outside 0-8 copy nothing.
	/// </summary>
	private void SaveCameraParameters()
	{
		switch (mCameraIndex)
		{
		case 0:
			mCamera0CurrentRotationY = mCameraRotationY;
			mCamera0CurrentRotationX = mCameraRotationX;
			mCamera0CurrentPos = Camera.mainCamera.transform.position;
			mCamera0CurrentFov = Camera.mainCamera.fov;
			break;
		case 1:
			mCamera1CurrentRotationY = mCameraRotationY;
			mCamera1CurrentRotationX = mCameraRotationX;
			mCamera1CurrentPos = Camera.mainCamera.transform.position;
			mCamera1CurrentFov = Camera.mainCamera.fov;
			break;
		case 2:
			mCamera2CurrentRotationY = mCameraRotationY;
			mCamera2CurrentRotationX = mCameraRotationX;
			mCamera2CurrentPos = Camera.mainCamera.transform.position;
			mCamera2CurrentFov = Camera.mainCamera.fov;
			break;
		case 3:
			mCamera3CurrentRotationY = mCameraRotationY;
			mCamera3CurrentRotationX = mCameraRotationX;
			mCamera3CurrentPos = Camera.mainCamera.transform.position;
			mCamera3CurrentFov = Camera.mainCamera.fov;
			break;
		case 4:
			mCamera4CurrentRotationY = mCameraRotationY;
			mCamera4CurrentRotationX = mCameraRotationX;
			mCamera4CurrentPos = Camera.mainCamera.transform.position;
			mCamera4CurrentFov = Camera.mainCamera.fov;
			break;
		case 5:
			mCamera5CurrentRotationY = mCameraRotationY;
			mCamera5CurrentRotationX = mCameraRotationX;
			mCamera5CurrentPos = Camera.mainCamera.transform.position;
			mCamera5CurrentFov = Camera.mainCamera.fov;
			break;
		case 6:
			mCamera6CurrentRotationY = mCameraRotationY;
			mCamera6CurrentRotationX = mCameraRotationX;
			mCamera6CurrentPos = Camera.mainCamera.transform.position;
			mCamera6CurrentFov = Camera.mainCamera.fov;
			break;
		case 7:
			mCamera7CurrentRotationY = mCameraRotationY;
			mCamera7CurrentRotationX = mCameraRotationX;
			mCamera7CurrentPos = Camera.mainCamera.transform.position;
			mCamera7CurrentFov = Camera.mainCamera.fov;
			break;
		case 8:
			mCamera8CurrentRotationY = mCameraRotationY;
			mCamera8CurrentRotationX = mCameraRotationX;
			mCamera8CurrentPos = Camera.mainCamera.transform.position;
			mCamera8CurrentFov = Camera.mainCamera.fov;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Loads the pose of the camera at mCameraIndex into the main camera. When aResetDefault is
	/// true it uses the preset with the default 70-degree field of view; otherwise it uses the
	/// Current pose, including its saved field of view.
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
				mCameraRotationY = mCamera0RotationY;
				mCameraRotationX = mCamera0RotationX;
				Camera.mainCamera.transform.position = mCamera0Pos;
			}
			else
			{
				mCameraRotationY = mCamera0CurrentRotationY;
				mCameraRotationX = mCamera0CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera0CurrentPos;
				Camera.mainCamera.fov = mCamera0CurrentFov;
				mCurrentFov = mCamera0CurrentFov;
			}
			break;
		case 1:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera1RotationY;
				mCameraRotationX = mCamera1RotationX;
				Camera.mainCamera.transform.position = mCamera1Pos;
			}
			else
			{
				mCameraRotationY = mCamera1CurrentRotationY;
				mCameraRotationX = mCamera1CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera1CurrentPos;
				Camera.mainCamera.fov = mCamera1CurrentFov;
				mCurrentFov = mCamera1CurrentFov;
			}
			break;
		case 2:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera2RotationY;
				mCameraRotationX = mCamera2RotationX;
				Camera.mainCamera.transform.position = mCamera2Pos;
			}
			else
			{
				mCameraRotationY = mCamera2CurrentRotationY;
				mCameraRotationX = mCamera2CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera2CurrentPos;
				Camera.mainCamera.fov = mCamera2CurrentFov;
				mCurrentFov = mCamera2CurrentFov;
			}
			break;
		case 3:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera3RotationY;
				mCameraRotationX = mCamera3RotationX;
				Camera.mainCamera.transform.position = mCamera3Pos;
			}
			else
			{
				mCameraRotationY = mCamera3CurrentRotationY;
				mCameraRotationX = mCamera3CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera3CurrentPos;
				Camera.mainCamera.fov = mCamera3CurrentFov;
				mCurrentFov = mCamera3CurrentFov;
			}
			break;
		case 4:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera4RotationY;
				mCameraRotationX = mCamera4RotationX;
				Camera.mainCamera.transform.position = mCamera4Pos;
			}
			else
			{
				mCameraRotationY = mCamera4CurrentRotationY;
				mCameraRotationX = mCamera4CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera4CurrentPos;
				Camera.mainCamera.fov = mCamera4CurrentFov;
				mCurrentFov = mCamera4CurrentFov;
			}
			break;
		case 5:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera5RotationY;
				mCameraRotationX = mCamera5RotationX;
				Camera.mainCamera.transform.position = mCamera5Pos;
			}
			else
			{
				mCameraRotationY = mCamera5CurrentRotationY;
				mCameraRotationX = mCamera5CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera5CurrentPos;
				Camera.mainCamera.fov = mCamera5CurrentFov;
				mCurrentFov = mCamera5CurrentFov;
			}
			break;
		case 6:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera6RotationY;
				mCameraRotationX = mCamera6RotationX;
				Camera.mainCamera.transform.position = mCamera6Pos;
			}
			else
			{
				mCameraRotationY = mCamera6CurrentRotationY;
				mCameraRotationX = mCamera6CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera6CurrentPos;
				Camera.mainCamera.fov = mCamera6CurrentFov;
				mCurrentFov = mCamera6CurrentFov;
			}
			break;
		case 7:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera7RotationY;
				mCameraRotationX = mCamera7RotationX;
				Camera.mainCamera.transform.position = mCamera7Pos;
			}
			else
			{
				mCameraRotationY = mCamera7CurrentRotationY;
				mCameraRotationX = mCamera7CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera7CurrentPos;
				Camera.mainCamera.fov = mCamera7CurrentFov;
				mCurrentFov = mCamera7CurrentFov;
			}
			break;
		case 8:
			if (aResetDefault)
			{
				mCameraRotationY = mCamera8RotationY;
				mCameraRotationX = mCamera8RotationX;
				Camera.mainCamera.transform.position = mCamera8Pos;
			}
			else
			{
				mCameraRotationY = mCamera8CurrentRotationY;
				mCameraRotationX = mCamera8CurrentRotationX;
				Camera.mainCamera.transform.position = mCamera8CurrentPos;
				Camera.mainCamera.fov = mCamera8CurrentFov;
				mCurrentFov = mCamera8CurrentFov;
			}
			break;
		default:
			break;
		}
		// A zero rotation input only rebuilds the transform rotation from the restored
		// mCameraRotationX and mCameraRotationY.
		RotateCamera(0, 0);
	}
	
	private void CrossFadeCameras(Camera c1, Camera c2)
	{
	}
	
	/// <summary>
	/// Turns this frame's mouse movement into a camera move in the view plane, leaving the height
	/// unchanged.
	/// </summary>
	private void MoveFreeCamera()
	{
		float lHorizontalChange = 0f;
		float lVerticalChange = 0f;
		// GetAxis on "Mouse X" and "Mouse Y" gives this frame's pointer movement, so the camera
		// moves only while the mouse moves.
		lHorizontalChange = NormalizeInput(Input.GetAxis("Mouse X")) * CAMERA_MOVE_SENSITIVITY;
		lVerticalChange = NormalizeInput(Input.GetAxis("Mouse Y")) * CAMERA_MOVE_SENSITIVITY;
		MoveCamera(lHorizontalChange, lVerticalChange, 0f);
	}
	
	/// <summary>
	/// aHorizontal is sideways, aVertical is forward/backward and aHeight is world Y. Each case
	/// maps the first two onto world X and Z for that camera index. Camera 0 maps them straight,
	/// camera 1 negates both, and camera 2 sends forward input to +X and rightward input to -Z.
	/// Cameras 2, 3 and 6 share one mapping, as do 4, 5 and 7. The mapping follows the index, not
	/// the camera's current yaw.
	/// </summary>
	private void MoveCamera(float aHorizontal, float aVertical, float aHeight)
	{
		Vector3 lMove = new Vector3(aHorizontal, aHeight, aVertical);
		switch (mCameraIndex)
		{
		case 0:
			lMove = new Vector3( aHorizontal, aHeight, aVertical );
			break;
		case 1:
			lMove = new Vector3( -aHorizontal, aHeight, -aVertical );
			break;
		case 2:
			lMove = new Vector3( aVertical, aHeight, -aHorizontal );
			break;
		case 3:
			lMove = new Vector3( aVertical, aHeight, -aHorizontal );
			break;
		case 4:
			lMove = new Vector3( -aVertical, aHeight, aHorizontal );
			break;
		case 5:
			lMove = new Vector3( -aVertical, aHeight, aHorizontal );
			break;
		case 6:
			lMove = new Vector3( aVertical, aHeight, -aHorizontal );
			break;
		case 7:
			lMove = new Vector3( -aVertical, aHeight, aHorizontal );
			break;
		case 8:
			lMove = new Vector3( aHorizontal, aHeight, aVertical );
			break;
		default:
			break;
		}
		
		// Example: the right button on camera 0 at 60 fps gives (0.2, 0, 0) × 70 / 60 ≈ 0.23 units
		// along X.
		lMove *= CAMERA_MOVE_SPEED * Time.deltaTime;
		Camera.mainCamera.transform.position += lMove;
		// Clamped after the move, so pushing past a bound leaves the camera resting on that bound.
		Camera.mainCamera.transform.position = new Vector3(
			Mathf.Clamp(Camera.mainCamera.transform.position.x, CAMERA_X_MIN, CAMERA_X_MAX),
			Mathf.Clamp(Camera.mainCamera.transform.position.y, CAMERA_Y_MIN, CAMERA_Y_MAX),
			Mathf.Clamp(Camera.mainCamera.transform.position.z, CAMERA_Z_MIN, CAMERA_Z_MAX));
		mPlayerOrderInvalid = true;
	}
	
	/// <summary>
	/// Adds the scaled input to the stored yaw and pitch, clamps both, and sets the rotation as yaw
	/// about world up followed by pitch about the left axis. Positive pitch therefore tilts the
	/// view up, and the presets' negative pitches look down. Calling it with (0, 0) applies a
	/// freshly set pose.
	/// </summary>
	private void RotateCamera(float aHorizontal, float aVertical)
	{
		mCameraRotationX += aHorizontal * CAMERA_ROTATE_SPEED * Time.deltaTime;
		mCameraRotationY += aVertical * CAMERA_ROTATE_SPEED * Time.deltaTime;
		
		mCameraRotationX = ClampAngle(mCameraRotationX, mCameraMinimumX, mCameraMaximumX);
		mCameraRotationY = ClampAngle(mCameraRotationY, mCameraMinimumY, mCameraMaximumY);
		Quaternion lTempXRotation = Quaternion.AngleAxis(mCameraRotationX, Vector3.up);
		Quaternion lTempYRotation = Quaternion.AngleAxis(mCameraRotationY, Vector3.left);
		// Yaw is the outer rotation, so pitch turns about the already-yawed horizontal axis and
		// the horizon never tilts.
		Camera.mainCamera.transform.localRotation = Quaternion.identity * lTempXRotation * lTempYRotation;
		mPlayerOrderInvalid = true;
	}
	
	/// <summary>
	/// Turns this frame's mouse movement into changes of yaw and pitch.
	/// </summary>
	private void RotateFreeCamera()
	{
		float lHorizontalChange = 0f;
		float lVerticalChange = 0f;
		lHorizontalChange = NormalizeInput(Input.GetAxis("Mouse X")) * CAMERA_ROTATE_SENSITIVITY;
		lVerticalChange = NormalizeInput(Input.GetAxis("Mouse Y")) * CAMERA_ROTATE_SENSITIVITY;
		RotateCamera(lHorizontalChange, lVerticalChange);
	}
	
	/// <summary>
	/// A positive aFovChange narrows the field of view, which zooms in. For example, 60 with a
	/// zoom-in step of 0.25 becomes 59.75. The result is clamped to 20-90 and copied to mCurrentFov
	/// so the slider follows.
	/// </summary>
	private void ZoomCamera(float aFovChange)
	{
		Camera.mainCamera.fov = ClampFOV(Camera.mainCamera.fieldOfView - (aFovChange * CAMERA_FOV_SENSITIVITY),
			mFovMin,
			mFovMax);

		mCurrentFov = Camera.mainCamera.fov;
	}
	
	/// <summary>
	/// Sets an absolute field of view from "zoom_value", clamped to 20-90; 120, for example,
	/// becomes 90.
	/// </summary>
	private void ZoomCameraToValue(float aFovChange)
	{
		Camera.mainCamera.fov = ClampFOV(aFovChange, mFovMin, mFovMax);

		mCurrentFov = Camera.mainCamera.fov;
	}
	
	/// <summary>
	/// A plain clamp, which NormalizeInput also uses for mouse input.
	/// </summary>
	public static float ClampFOV(float fov, float min, float max)
	{
		return Mathf.Clamp(fov, min, max);
	}
	
	/// <summary>
	/// Wraps once by 360 before clamping: 370 becomes 10 and -400 becomes -40, but 725 only becomes
	/// 365 and is then clamped to max.
	/// </summary>
	private static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}
	
	/// <summary>
	/// Limits a mouse delta to [-1, 1] so that a fast flick cannot jump the camera.
	/// </summary>
	private static float NormalizeInput(float input)
	{
		return ClampFOV (input, -1f, 1f);
	}
	
	/// <summary>
	/// Applies a loaded pose. The caller must already have set mCameraRotationX and
	/// mCameraRotationY, because RotateCamera(0, 0) takes the rotation from them rather than from
	/// cs. The field of view is clamped to 20-90.
	/// </summary>
	private void UpdateCamera(CAMERA_STATE cs)
	{
		Camera.mainCamera.transform.position = new Vector3(cs.CameraPos.x, cs.CameraPos.y, cs.CameraPos.z);
		RotateCamera(0, 0);
		mCurrentFov = ClampFOV(cs.CameraFov, mFovMin, mFovMax);
		Camera.mainCamera.fov = mCurrentFov;
	}
	
	/// <summary>
	/// Sets mObjectsScale, then rescales every tracked object and moves it to the resting height
	/// for its kind, keeping X and Z. aScale must be 0, 1 or 2 to index the tables. Tags decide the
	/// kind: players, goalkeepers and coaches by substring, ladders by "Ladder", and the rest by
	/// exact name. Objects with any other tag are left alone.
	/// </summary>
	private void ScaleObjects(int aScale)
	{
		mObjectsScale = aScale;
		var lPlayerScale = SOCCER_PLAYER_SCALE[mObjectsScale];
		var lConeScale = SOCCER_CONE_SCALE[mObjectsScale];
		var lBallScale = SOCCER_BALL_SCALE[mObjectsScale];
		var lDiscConeScale = SOCCER_DISCCONE_SCALE[mObjectsScale];
		var lStickScale = SOCCER_STICK_SCALE[mObjectsScale];
		var lFlagStickScale = SOCCER_FLAGSTICK_SCALE[mObjectsScale];
		var lLadderScaleXY = SOCCER_LADDER_SCALE_X_Y[mObjectsScale];
		var lLadderScaleZ = SOCCER_LADDER_SCALE_Z[mObjectsScale];
		var lRingScale = SOCCER_RING_SCALE[mObjectsScale];
		
		foreach(GameObject go in mObjectList.Values)
		{
			// Players, goalkeepers and coaches share the player scale and height.
			if (go.tag.Contains("Jogador") || go.tag.Contains ("Goleiro") || go.tag.Contains("Coach"))
			{
				go.transform.localScale = new Vector3(lPlayerScale, lPlayerScale, lPlayerScale);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_PLAYER_HEIGHT[mObjectsScale], go.transform.position.z);
			} 
			else if(go.tag.Equals("Cone"))
			{
				go.transform.localScale = new Vector3(lConeScale, lConeScale, lConeScale);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_CONE_HEIGHT[mObjectsScale], go.transform.position.z);
			}
			else if(go.tag.Equals("Bola"))
			{
				go.transform.localScale = new Vector3(lBallScale, lBallScale, lBallScale);
				// The ball's scale is set on its root, and the first MeshFilter found on the ball
				// or a child is set back to unit scale.
				MeshFilter lTempMesh = go.GetComponentInChildren<MeshFilter>();
				lTempMesh.transform.localScale = new Vector3(1f, 1f, 1f);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_BALL_HEIGHT[mObjectsScale], go.transform.position.z);
			}
			else if(go.tag.Equals("DiscCone"))
			{
				go.transform.localScale = new Vector3(lDiscConeScale, lDiscConeScale, lDiscConeScale);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_DISCCONE_HEIGHT[mObjectsScale], go.transform.position.z);
			}
			else if(go.tag.Equals("Stick"))
			{
				go.transform.localScale = new Vector3(lStickScale, lStickScale, lStickScale);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_STICK_HEIGHT[mObjectsScale], go.transform.position.z);
			}
			else if(go.tag.Equals("FlagStick"))
			{
				go.transform.localScale = new Vector3(lFlagStickScale, lFlagStickScale, lFlagStickScale);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_FLAGSTICK_HEIGHT[mObjectsScale], go.transform.position.z);
			}
			else if (go.tag.Contains("Ladder"))
			{
				go.transform.localScale = new Vector3(lLadderScaleXY, lLadderScaleXY, lLadderScaleZ);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_LADDER_HEIGHT[mObjectsScale], go.transform.position.z);
			}
			else if(go.tag.Equals("Ring"))
			{
				go.transform.localScale = new Vector3(lRingScale, lRingScale, lRingScale);
				go.transform.position = new Vector3(go.transform.position.x, SOCCER_RING_HEIGHT[mObjectsScale], go.transform.position.z);
			}
		}
	}
	
	/// <summary>
	/// Mirrors each home player, goalkeeper and coach by negating its yaw and zeroing pitch and
	/// roll, so running it twice restores the original facing. A yaw of 30 becomes -30, which Unity
	/// reads back as 330. FindGameObjectsWithTag returns only active objects.
	/// </summary>
	private void FlipHomeTeam()
	{
		GameObject[] lHomeTeam = GameObject.FindGameObjectsWithTag(HOME_TEAM_TAG);
		for (int i = 0; i < lHomeTeam.Length; i++)
		{
			lHomeTeam[i].transform.eulerAngles = new Vector3(0, -(lHomeTeam[i].transform.eulerAngles.y), 0);
		}
		lHomeTeam = GameObject.FindGameObjectsWithTag(GK_HOME_TEAM_TAG);
		for (int i = 0; i < lHomeTeam.Length; i++)
		{
			lHomeTeam[i].transform.eulerAngles = new Vector3(0, -(lHomeTeam[i].transform.eulerAngles.y), 0);
		}
		lHomeTeam = GameObject.FindGameObjectsWithTag(COACH_HOME_TAG);
		for (int i = 0; i < lHomeTeam.Length; i++)
		{
			lHomeTeam[i].transform.eulerAngles = new Vector3(0, -(lHomeTeam[i].transform.eulerAngles.y), 0);
		}
	}
	
	/// <summary>
	/// Away counterpart of FlipHomeTeam, using the away tags.
	/// </summary>
	private void FlipAwayTeam()
	{
		GameObject[] lAwayTeam = GameObject.FindGameObjectsWithTag(AWAY_TEAM_TAG);
		for (int i = 0; i < lAwayTeam.Length; i++)
		{
			lAwayTeam[i].transform.eulerAngles = new Vector3(0, -(lAwayTeam[i].transform.eulerAngles.y), 0);
		}
		lAwayTeam = GameObject.FindGameObjectsWithTag(GK_AWAY_TEAM_TAG);
		for (int i = 0; i < lAwayTeam.Length; i++)
		{
			lAwayTeam[i].transform.eulerAngles = new Vector3(0, -(lAwayTeam[i].transform.eulerAngles.y), 0);
		}
		lAwayTeam = GameObject.FindGameObjectsWithTag(COACH_AWAY_TAG);
		for (int i = 0; i < lAwayTeam.Length; i++)
		{
			lAwayTeam[i].transform.eulerAngles = new Vector3(0, -(lAwayTeam[i].transform.eulerAngles.y), 0);
		}
	}
	
	/// <summary>
	/// Shows or hides team 0 (home) or team 1 (away) by setting the first Renderer of each player
	/// and goalkeeper from mShowHomeTeam or mShowAwayTeam. Coaches are not included, and other team
	/// numbers do nothing.
	/// </summary>
	private void SwitchTeamVisible(int aTeam)
	{
		switch(aTeam)
		{
		case 0:
			GameObject[] lHomeTeam = GameObject.FindGameObjectsWithTag(HOME_TEAM_TAG);
			for (int i = 0; i < lHomeTeam.Length; i++)
			{
				Renderer lTempRenderer = lHomeTeam[i].GetComponentInChildren<Renderer>();
				lTempRenderer.enabled = mShowHomeTeam;
			}
			lHomeTeam = GameObject.FindGameObjectsWithTag(GK_HOME_TEAM_TAG);
			for (int i = 0; i < lHomeTeam.Length; i++)
			{
				Renderer lTempRenderer = lHomeTeam[i].GetComponentInChildren<Renderer>();
				lTempRenderer.enabled = mShowHomeTeam;
			}
			break;
		case 1:
			GameObject[] lAwayTeam = GameObject.FindGameObjectsWithTag(AWAY_TEAM_TAG);
			for (int i = 0; i < lAwayTeam.Length; i++)
			{
				Renderer lTempRenderer = lAwayTeam[i].GetComponentInChildren<Renderer>();
				lTempRenderer.enabled = mShowAwayTeam;
			}
			lAwayTeam = GameObject.FindGameObjectsWithTag(GK_AWAY_TEAM_TAG);
			for (int i = 0; i < lAwayTeam.Length; i++)
			{
				Renderer lTempRenderer = lAwayTeam[i].GetComponentInChildren<Renderer>();
				lTempRenderer.enabled = mShowAwayTeam;
			}
			break;
		}
	}
	
	/// <summary>
	/// Draws a label above each named player or goalkeeper. It skips a team that is hidden or has
	/// both name and number off, trims the text to the visible part, picks a style by team and
	/// distance, and draws only when the player is in front of the camera. OnGUI calls it, so
	/// labels are rebuilt on every GUI event.
	/// </summary>
	private void UpdateNamePositions()
	{
		int lMinWidth = 20;
		if (mPlayerOrderInvalid)
		{
			mPlayerOrderInvalid = false;
		}
        foreach(int i in mObjectList.Keys)
        {
          	GameObject go = mObjectList[i];
          	if (go.tag.Contains("Jogador") || go.tag.Contains("Goleiro"))
          	{
				string lDraw;
				GUIStyle lNameStyle = mGUISkin.box;
				// Players added without a ninth token have no entry and get no label.
				if (mPlayerNames.TryGetValue(i, out lDraw))
				{
					// && binds tighter than ||, so this skips when the team is hidden, or when
					// both name and number are off.
					if (go.tag.Contains("Home") && (!mShowHomeTeamName && !mShowHomeTeamNumbers || !mShowHomeTeam))
					{
						continue;
					}
					if (go.tag.Contains("Home"))
					{
						if (mShowHomeTeamName || mShowHomeTeamNumbers)
						{
							// With text "9-Name", numbers off leaves "Name" and names off leaves
							// "9". While names are hidden the text must contain '-', because
							// Substring(0, -1) throws.
							if (!mShowHomeTeamNumbers)
							{
								lDraw = lDraw.Substring(lDraw.IndexOf('-') + 1);
							}
							if (!mShowHomeTeamName)
							{
								lDraw = lDraw.Substring(0, lDraw.IndexOf('-'));
							}
						}
					}

					if (go.tag.Contains("Away") && (!mShowAwayTeamName && !mShowAwayTeamNumbers || !mShowAwayTeam))
					{
						continue;
					}
					if (go.tag.Contains("Away"))
					{
						if (mShowAwayTeamName || mShowAwayTeamNumbers)
						{
							if (!mShowAwayTeamNumbers)
							{
								lDraw = lDraw.Substring(lDraw.IndexOf('-') + 1);
							}
							if (!mShowAwayTeamName)
							{
								lDraw = lDraw.Substring(0, lDraw.IndexOf('-'));
							}
						}
					}
				
					// WorldToScreenPoint has its origin at the bottom-left and gives depth in z; a
					// negative z means the point is behind the camera.
					Vector3 lScreenPos = Camera.mainCamera.WorldToScreenPoint(go.transform.position);
					float lDistance = Vector3.Distance(Camera.mainCamera.transform.position, go.transform.position);
					// Three distance bands pick the near, mid and far style: home styles 37-39 and
					// away styles 40-42, which the "texture" slots 4/5 and "tcolor" restyle
					// together. A distance of exactly 170 counts as near, and exactly 240 as mid.
					if (lDistance <= 170)
					{
						if (go.tag.Contains("Home"))
						{
							lNameStyle = mGUISkin.customStyles[37];
						}
						else
						{
							lNameStyle = mGUISkin.customStyles[40];
						}
					}
					if (lDistance > 170 && lDistance <= 240)
					{
						if (go.tag.Contains("Home"))
						{
							lNameStyle = mGUISkin.customStyles[38];
						}
						else
						{
							lNameStyle = mGUISkin.customStyles[41];
						}
					}
					if (lDistance > 240)
					{
						if (go.tag.Contains("Home"))
						{
							lNameStyle = mGUISkin.customStyles[39];
						}
						else
						{
							lNameStyle = mGUISkin.customStyles[42];
						}
					}
					// Skipping points behind the camera avoids drawing mirrored labels for players
					// the view faces away from.
					if (lScreenPos.z >= 0)
					{
						Vector2 lTextSize = lNameStyle.CalcSize(new GUIContent(lDraw));
						// contentOffset is set on the shared skin style, so the value persists
						// until the next label recomputes it.
						lNameStyle.contentOffset = new Vector2(0,lTextSize.y - 6);
						// The box grows to 87/60 of the text width and 43/15 of its height. For
						// example, 30×15 text becomes a 43.5×43 box with a content offset of 9.
						lTextSize = new Vector2(lTextSize.x * 87 / 60, lTextSize.y * 43 / 15);
						// Centred horizontally on the player and at least 20 pixels wide. Y is
						// flipped to GUI coordinates and raised by the box height plus
						// PLAYER_NAME_Y_OFFSET, so the box sits above the projected point.
						GUI.Box(new Rect(lScreenPos.x - Mathf.Max(lTextSize.x, lMinWidth)/2, Screen.height - (lScreenPos.y + lTextSize.y + PLAYER_NAME_Y_OFFSET), Mathf.Max(lTextSize.x, lMinWidth), lTextSize.y), lDraw, lNameStyle);
					}
				}
          	}
        }
	}
	
	/// <summary>
	/// Bound to the N key. The toolbar toggle and "name|0|..." set the same flag.
	/// </summary>
	private void ShowHomeTeamName()
	{
		mShowHomeTeamName = !mShowHomeTeamName;
	}
	
	private void ShowAwayTeamName()
	{
		mShowAwayTeamName = !mShowAwayTeamName;
	}
	
	/// <summary>
	/// Runs one command on the main thread, with the first '|' token picking the case. Missing
	/// tokens or bad numbers throw inside the coroutine, which stops that command alone. Positions
	/// and angles are parsed with the invariant culture, so a '.' decimal separator is expected.
	/// </summary>
	private IEnumerator ProcessMessage(string aMessage)
	{
		string[] lTokens = aMessage.Split('|');
		switch (lTokens[0])
		{
			// "resolution|width|height" switches to a window of that size.
			case "resolution":
				int lWidth = int.Parse(lTokens[1]);
				int lHeight = int.Parse(lTokens[2]);
				if (mCurrentWidth != lWidth || mCurrentHeight != lHeight)
				{
					mCurrentWidth = lWidth;
					mCurrentHeight = lHeight;
				
					Screen.SetResolution(lWidth, lHeight, false);
					yield return 0; // N sei pq, mas sem essa linha a tela fica preta O.o
				}
				// Set even when the size is unchanged, so the waiting receive thread is always
				// released and sends its ack.
				mResolutionChanged = true;
				break;
			// "texture|path|slot": slot 0 is home players, 1 away players, 2 the home goalkeeper,
			// 3 the away goalkeeper, 4 the home label background and 5 the away label background.
			// A missing file does nothing.
			case "texture":
				int lTeamNumber = int.Parse(lTokens[2]);
				Texture2D lNewTexture = null;
				string lObjectsUpdateTag = null;
				
				if (File.Exists(lTokens[1]))
				{
					// The 4×4 size is only a placeholder, since LoadImage resizes the texture to
					// the decoded image.
					lNewTexture = new Texture2D(4, 4, TextureFormat.ARGB32, true);
					FileStream fs = new FileStream(lTokens[1], FileMode.Open, FileAccess.Read);
					byte[] imageData = new byte[fs.Length];
					fs.Read(imageData, 0, (int)fs.Length);
					fs.Close();
					// LoadImage decodes PNG or JPEG bytes; anisotropic and trilinear filtering are
					// then set for surfaces seen at an angle.
					lNewTexture.LoadImage(imageData);
					lNewTexture.anisoLevel = 9;
					lNewTexture.filterMode = FilterMode.Trilinear;
					
					// Slots are tested one by one; any other number loads the texture but stores
					// and applies it nowhere.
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
					// Slots 4 and 5 put one texture behind all three distance styles of a team.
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
					
					// Only slots 0-3 set a tag, so label backgrounds retexture no objects. Players
					// added later take their texture from the stored fields.
					if(lObjectsUpdateTag != null)
					{
						GameObject[] lUpdateGameObjects = GameObject.FindGameObjectsWithTag(lObjectsUpdateTag);
						for(int i = 0; i < lUpdateGameObjects.Length; i++)
						{
							Renderer lTempRenderer = lUpdateGameObjects[i].GetComponentInChildren<Renderer>();
							if(lTempRenderer != null)
							{
								lTempRenderer.material.mainTexture = lNewTexture;
							}
						}
					}
				}
				break;
			// "add|id|type|x|y|z|yaw|team|extra": x and z are tokens 3 and 5, and token 4 is
			// ignored because the height comes from the scale tables. Token 6 is the yaw in
			// degrees. For players and goalkeepers, token 7 is the team (0 home, 1 away) and token
			// 8 the label text. For disc cones and rings, token 8 is a colour written as "r g b"
			// in 0-255.
			case "add":
				GameObject lTempObject = null;
				if (!mObjectList.ContainsKey(int.Parse(lTokens[1])))
				{
					ItemType itemType = (ItemType)int.Parse(lTokens[2]);
					switch (itemType)
					{
						case ItemType.SOCCER_PLAYER:
						case ItemType.SOCCER_GK:
							int lPlayerTeam = -1; // -1 = unknow, 0 = home, 1 = away
							bool lFlipTeam = false;
							// With fewer than eight tokens, or a team other than 0 or 1, none of
							// the team branches below run. The object keeps the prefab's tag,
							// texture and visibility, and is not flipped.
							if (lTokens.Length >= 8)
							{
								lPlayerTeam = int.Parse(lTokens[7]);
							}
							if (itemType == ItemType.SOCCER_GK)
							{
								lTempObject = Instantiate(mSoccerGk) as GameObject;
								Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();
								if (lTempRenderer != null)
								{
									if (lPlayerTeam == 0)
									{
										lTempRenderer.material.mainTexture = mGKHomeTeamTexture;
										lTempObject.tag = GK_HOME_TEAM_TAG;
										lFlipTeam = mFlipHomeTeam;
										lTempRenderer.enabled = mShowHomeTeam;
									}
									if (lPlayerTeam == 1)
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
								lTempObject = Instantiate(mSoccerPlayer) as GameObject;
								Renderer lTempRenderer = lTempObject.GetComponentInChildren<Renderer>();
								if (lTempRenderer != null)
								{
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
							}
							// Scale and height come from the current mObjectsScale, so a newly
							// added object matches those already placed.
							lTempObject.transform.localScale = new Vector3(SOCCER_PLAYER_SCALE[mObjectsScale], SOCCER_PLAYER_SCALE[mObjectsScale], SOCCER_PLAYER_SCALE[mObjectsScale]);
							lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							// A label is stored only when a ninth token is present.
							if (lTokens.Length >= 9)
							{
								mPlayerNames.Add(int.Parse(lTokens[1]), lTokens[8]);
							}
							// A player added while its team is flipped has its yaw negated too, so
							// it faces the same way as the rest of the team.
							lTempObject.transform.eulerAngles = new Vector3(0, 
								lFlipTeam ? -float.Parse(lTokens[6], CultureInfo.InvariantCulture) :
									(float.Parse(lTokens[6], CultureInfo.InvariantCulture)),
								0);
							mPlayerOrderInvalid = true;
							break;
						case ItemType.SOCCER_BALL:
							lTempObject = Instantiate(mSoccerBall) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_BALL_SCALE[mObjectsScale], SOCCER_BALL_SCALE[mObjectsScale], SOCCER_BALL_SCALE[mObjectsScale]);
							lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_BALL_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							break;
						case ItemType.SOCCER_CONE:
							lTempObject = Instantiate(mSoccerCone) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_CONE_SCALE[mObjectsScale], SOCCER_CONE_SCALE[mObjectsScale], SOCCER_CONE_SCALE[mObjectsScale]);
							Vector3 lConePos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_CONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lConePos;
							break;
						case ItemType.SOCCER_DISCCONE:
							float lConeColor_r, lConeColor_g, lConeColor_b;
							lConeColor_r = lConeColor_g = lConeColor_b = 0;
							// Without a colour token the item is black. "255 128 0", for example,
							// gives (1, 0.5, 0) after each part is divided by 255.
							if (lTokens.Length > 8 && lTokens[8] != null)
							{
								string[] lColorString = lTokens[8].Split(' ');
								lConeColor_r = int.Parse(lColorString[0]) / 255f;
								lConeColor_g = int.Parse(lColorString[1]) / 255f;
								lConeColor_b = int.Parse(lColorString[2]) / 255f;
							}
							lTempObject = Instantiate(mDiscCone) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_DISCCONE_SCALE[mObjectsScale], SOCCER_DISCCONE_SCALE[mObjectsScale], SOCCER_DISCCONE_SCALE[mObjectsScale]);
							Vector3 lDiscConePos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_DISCCONE_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lDiscConePos;
							Renderer lTempRenderer2 = lTempObject.GetComponentInChildren<Renderer>();
							lTempRenderer2.material.color = new Color(lConeColor_r, lConeColor_g, lConeColor_b);
							break;
						case ItemType.SOCCER_STICK:
							lTempObject = Instantiate(mStick) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_STICK_SCALE[mObjectsScale], SOCCER_STICK_SCALE[mObjectsScale], SOCCER_STICK_SCALE[mObjectsScale]);
							Vector3 lStickPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_STICK_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lStickPos;
							break;
						case ItemType.SOCCER_FLAGSTICK:
							lTempObject = Instantiate(mFlagStick) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_FLAGSTICK_SCALE[mObjectsScale], SOCCER_FLAGSTICK_SCALE[mObjectsScale], SOCCER_FLAGSTICK_SCALE[mObjectsScale]);
							Vector3 lFlagStickPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_FLAGSTICK_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lFlagStickPos;
							break;
						case ItemType.SOCCER_LADDERH:
							lTempObject = Instantiate(mLadderH) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_LADDER_SCALE_X_Y[mObjectsScale],
								SOCCER_LADDER_SCALE_X_Y[mObjectsScale],
								SOCCER_LADDER_SCALE_Z[mObjectsScale]);
							Vector3 lLadderPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_LADDER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lLadderPos;
							break;
						case ItemType.SOCCER_LADDERV:
							lTempObject = Instantiate(mLadderV) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_LADDER_SCALE_X_Y[mObjectsScale],
								SOCCER_LADDER_SCALE_X_Y[mObjectsScale],
								SOCCER_LADDER_SCALE_Z[mObjectsScale]);
							Vector3 lLadderVPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_LADDER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lLadderVPos;
							break;
						case ItemType.SOCCER_RING:
							float lRingColor_r, lRingColor_g, lRingColor_b;
							lRingColor_r = lRingColor_g = lRingColor_b = 0;
							if (lTokens.Length > 8 && lTokens[8] != null)
							{
								string[] lColorString = lTokens[8].Split(' ');
								lRingColor_r = int.Parse(lColorString[0]) / 255f;
								lRingColor_g = int.Parse(lColorString[1]) / 255f;
								lRingColor_b = int.Parse(lColorString[2]) / 255f;
							}
							lTempObject = Instantiate(mRing) as GameObject;
							lTempObject.transform.localScale = new Vector3(SOCCER_RING_SCALE[mObjectsScale], SOCCER_RING_SCALE[mObjectsScale], SOCCER_RING_SCALE[mObjectsScale]);
							Vector3 lRingPos = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_RING_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.position = lRingPos;
							Renderer lRenderer = lTempObject.GetComponentInChildren<Renderer>();
							lRenderer.material.color = new Color(lRingColor_r, lRingColor_g, lRingColor_b);
						break;
						// All three coach variants are tagged as away coaches and follow the away
						// team's flip state. They get no label.
						case ItemType.SOCCER_COACH_BLACK:
						case ItemType.SOCCER_COACH_BROWN:
						case ItemType.SOCCER_COACH_YELLOW:
							bool lCoachFlipTeam = false;
							switch(itemType)
							{
							case ItemType.SOCCER_COACH_BLACK:
								lTempObject = Instantiate(mCoach1) as GameObject;
								lTempObject.tag = COACH_AWAY_TAG;
								break;
							case ItemType.SOCCER_COACH_BROWN:
								lTempObject = Instantiate(mCoach2) as GameObject;
								lTempObject.tag = COACH_AWAY_TAG;
								break;
							case ItemType.SOCCER_COACH_YELLOW:
								lTempObject = Instantiate(mCoach3) as GameObject;
								lTempObject.tag = COACH_AWAY_TAG;
								break;
							}
							lCoachFlipTeam = mFlipAwayTeam;
							lTempObject.transform.localScale = new Vector3(SOCCER_PLAYER_SCALE[mObjectsScale], SOCCER_PLAYER_SCALE[mObjectsScale], SOCCER_PLAYER_SCALE[mObjectsScale]);
							lTempObject.transform.position = new Vector3(float.Parse(lTokens[3], CultureInfo.InvariantCulture), SOCCER_PLAYER_HEIGHT[mObjectsScale], float.Parse(lTokens[5], CultureInfo.InvariantCulture));
							lTempObject.transform.eulerAngles = new Vector3(0,
								lCoachFlipTeam ? -float.Parse(lTokens[6], CultureInfo.InvariantCulture) :
									(float.Parse(lTokens[6], CultureInfo.InvariantCulture)),
								0);
							break;
						default:
							break;
					}
					// Only kinds that created an object are registered. UNKNOW or unrecognised
					// types leave no entry, so their id can still be used by a later "add".
					if (lTempObject != null)
					{
						mObjectList.Add(int.Parse(lTokens[1]), lTempObject);
					}
				}
			break;
			// "remove|id" forgets the object and its label text, then destroys it. An unknown id
			// does nothing.
			case "remove":
			    if (mObjectList.ContainsKey(int.Parse(lTokens[1])))
			    {
					GameObject go = mObjectList[int.Parse(lTokens[1])];
		            mObjectList.Remove(int.Parse(lTokens[1]));
					if (mPlayerNames.ContainsKey(int.Parse(lTokens[1])))
					{
						mPlayerNames.Remove(int.Parse(lTokens[1]));
					}
		            Destroy(go);
			    }
			break;
			// "move|id|x|y|z" updates X and Z only and keeps the current height, which depends on
			// the object scale.
			case "move":
				GameObject tempObject = null;
				if (mObjectList.ContainsKey(int.Parse(lTokens[1])))
				{
					tempObject = mObjectList[int.Parse(lTokens[1])];
	            	tempObject.transform.position = new Vector3( float.Parse(lTokens[2], CultureInfo.InvariantCulture), tempObject.transform.position.y, float.Parse(lTokens[4], CultureInfo.InvariantCulture));
				}
				mPlayerOrderInvalid = true;
				break;
			// "quality|n" picks a quality level by its number in the QualityLevel enum.
			case "quality":
				QualitySettings.currentLevel = (QualityLevel)int.Parse(lTokens[1]);
				break;
			// "lang|n" picks the label array; see the LANGUAGE_* values.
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
			// "stop" ends the receive loop once its current Receive returns.
			case "stop":
				mReceivingMessages = false;
		        break;
			// "appdir|path" sets the export dialog's starting folder.
			case "appdir":
				mDataDirectory = lTokens[1];
		        break;
			// "logo|path|n": 0 sets the home logo style 35 and 1 the away logo style 36. A missing
			// file does nothing.
			case "logo":
				int lLogoNumber = int.Parse(lTokens[2]);
				Texture2D lNewLogo = null;
				if (File.Exists(lTokens[1]))
				{
					lNewLogo = new Texture2D(4, 4);
					FileStream fs = new FileStream(lTokens[1], FileMode.Open, FileAccess.Read);
					byte[] imageData = new byte[fs.Length];
					fs.Read(imageData, 0, (int)fs.Length);
					fs.Close();
					lNewLogo.LoadImage(imageData);
					if (lLogoNumber == 0)
					{
						mHomeTeamLogo = lNewLogo;
						mGUISkin.customStyles[35].normal.background = mHomeTeamLogo;
					}
					if (lLogoNumber == 1)
					{
						mAwayTeamLogo = lNewLogo;
						mGUISkin.customStyles[36].normal.background = mAwayTeamLogo;
					}
				}
				break;
			// "tcolor|id|r|g|b" with channels in 0-255. Id 0 colours the three home label styles
			// and id 1 the away ones, including each style's font material; 255 255 0, for
			// example, gives yellow text.
			case "tcolor":
				int lTextId = int.Parse(lTokens[1]);
				Color c = new Color(int.Parse(lTokens[2])/255f, int.Parse(lTokens[3])/255f, int.Parse(lTokens[4])/255f);
				switch(lTextId)
				{
				case 0:
					mGUISkin.customStyles[37].normal.textColor = c;
					mGUISkin.customStyles[37].onNormal.textColor = c;
					mGUISkin.customStyles[37].font.material.color = c;
					mGUISkin.customStyles[38].normal.textColor = c;
					mGUISkin.customStyles[38].onNormal.textColor = c;
					mGUISkin.customStyles[38].font.material.color = c;
					mGUISkin.customStyles[39].normal.textColor = c;
					mGUISkin.customStyles[39].onNormal.textColor = c;
					mGUISkin.customStyles[39].font.material.color = c;
					break;
				case 1:
					mGUISkin.customStyles[40].normal.textColor = c;
					mGUISkin.customStyles[40].onNormal.textColor = c;
					mGUISkin.customStyles[40].font.material.color = c;
					mGUISkin.customStyles[41].normal.textColor = c;
					mGUISkin.customStyles[41].onNormal.textColor = c;
					mGUISkin.customStyles[41].font.material.color = c;
					mGUISkin.customStyles[42].normal.textColor = c;
					mGUISkin.customStyles[42].onNormal.textColor = c;
					mGUISkin.customStyles[42].font.material.color = c;
					break;
				}
				break;
			// "name|team|bool" and "number|team|bool" set the label flags. bool.Parse accepts
			// "True" or "False" in any letter case.
			case "name":
				int lTeamId = int.Parse(lTokens[1]);
				switch (lTeamId)
				{
					case 0:
						mShowHomeTeamName = bool.Parse(lTokens[2]);
						break;
					case 1:
						mShowAwayTeamName = bool.Parse(lTokens[2]);
						break;
					default:
						break;
				}
				break;
			case "number":
				int lNumberId = int.Parse(lTokens[1]);
				switch (lNumberId)
				{
					case 0:
						mShowHomeTeamNumbers = bool.Parse(lTokens[2]);
						break;
					case 1:
						mShowAwayTeamNumbers = bool.Parse(lTokens[2]);
						break;
					default:
						break;
				}
				break;
			// "show_team|team|bool" applies the visibility at once through SwitchTeamVisible.
			case "show_team":
				int lAwayTeamId = int.Parse(lTokens[1]);
				switch (lAwayTeamId)
				{
					case 0:
						mShowHomeTeam = bool.Parse(lTokens[2]);
						SwitchTeamVisible(0);
						break;
					case 1:
						mShowAwayTeam = bool.Parse(lTokens[2]);
						SwitchTeamVisible(1);
						break;
					default:
						break;
				}
				break;
			// "camera|n" flips camera n's toggle and lets UpdateActiveCamera resolve it. Another
			// camera's index switches to that camera, and the active camera's own index resets it
			// to its preset.
			case "camera":
				int lCameraId = int.Parse(lTokens[1]);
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
				default:
					break;
				}
				UpdateActiveCamera();
		        break;
			// "move_camera|n", "rotate_camera|n" and "zoom|n" set continuous remote motion, which
			// LateUpdate applies until a 0 (STOPPED) arrives.
			case "move_camera":
				CameraMovingType lCameraMovingType = (CameraMovingType) int.Parse(lTokens[1]);
				mRemoteCameraMoving = lCameraMovingType;
		        break;
			case "rotate_camera":
				CameraRotatingType lCameraRotatingType = (CameraRotatingType) int.Parse(lTokens[1]);
				mRemoteCameraRotating = lCameraRotatingType;
		        break;
			case "zoom":
				CameraZoomingType lCameraZoomingType = (CameraZoomingType) int.Parse(lTokens[1]);
				mRemoteCameraZooming = lCameraZoomingType;
		        break;
			// "zoom_value|n" takes an integer field of view, so a fractional value fails
			// int.Parse.
			case "zoom_value":
				ZoomCameraToValue (int.Parse (lTokens [1]));
				break;
			// "scale|n" turns on the requested flag alongside the current one. UpdateScale sees a
			// new flag that differs from mObjectsScale and makes it the only one.
			case "scale":
				int lObjectsScale = int.Parse(lTokens[1]);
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
				default:
					break;
				}
				UpdateScale();
		        break;
			// "flip|team|side": side 0 is the left arrow and 1 the right. For home, left means
			// flipped; for away, right means flipped. Asking for the side already selected changes
			// nothing.
			case "flip":
				int lFlipTeamId = int.Parse(lTokens[1]);
				int lFlipSide = int.Parse(lTokens[2]);
				if (lFlipTeamId == 0)
				{
					if (lFlipSide == 0 && !mFlipHomeTeam)
					{
						mFlipHomeTeam = true;
						mFlipHomeTeamRight = false;
						mFlipHomeTeamLeft = true;
						FlipHomeTeam();
					}
					if (lFlipSide == 1 && mFlipHomeTeam)
					{
						mFlipHomeTeam = false;
						mFlipHomeTeamRight = true;
						mFlipHomeTeamLeft = false;
						FlipHomeTeam();
					}
				}
				if (lFlipTeamId == 1)
				{
					if (lFlipSide == 0 && mFlipAwayTeam)
					{
						mFlipAwayTeam = false;
						mFlipAwayTeamRight = false;
						mFlipAwayTeamLeft = true;
						FlipAwayTeam();
					}
					if (lFlipSide == 1 && !mFlipAwayTeam)
					{
						mFlipAwayTeam = true;
						mFlipAwayTeamRight = true;
						mFlipAwayTeamLeft = false;
						FlipAwayTeam();
					}
				}
		        break;
			// "load|path" remembers the file for SaveSettings on quit, then applies it if it
			// exists.
			case "load":
				mSettingsFile = lTokens[1];
				LoadSettings();
				break;
			// "ui|bool" shows or hides the toolbar; player labels stay.
			case "ui":
				mToggleUI = bool.Parse(lTokens[1]);
				break;
			// "demo" puts mDemoTexture on the field boards.
			case "demo":
				SetDemoBoards();
				break;
		    default:
		        break;
		}
	}
	
	/// <summary>
	/// Lays out the toolbar left to right: camera icons, move, rotate, home team, scale, away team,
	/// zoom, export. Each group starts at the previous group's right edge plus max(2, width/1280 ×
	/// table gap), so later groups shift when an earlier one changes. Skin styles by index: 0 bar,
	/// 1 camera frame, 2-10 camera icons, 11-15 and 43-44 move, 16-19 rotate, 20-22 zoom, 24-26
	/// scale, 27/33 team frames, 28-32 team toggles, 34 export, 35-36 logos, 45 watermark.
	/// </summary>
	private void DrawGui()
	{
		// Button input is rebuilt on every GUI pass, so a rotate button that is no longer held
		// leaves zero.
		mCameraMove = new Vector3(0, 0, 0);
		mCameraRotateX = 0;
		mCameraRotateY = 0;
		// False only while an export runs, when the watermark in the else branch replaces the
		// toolbar.
		if (mShowGui)
		{
			GUI.Label(new Rect(0, 0, Screen.width, mGUISkin.customStyles[0].fixedHeight), string.Empty, mGUISkin.customStyles[0]);
			// A 1024-pixel screen, for example, gives 0.8, which scales a table gap of 20 down to
			// 16.
			float lResParam = (float)Screen.width / GUI_BASE_RES_WIDTH;
			float lGuiCameraFrameLeft = Math.Max(8, lResParam * mCurrentGuiPositions[GUI_CAMERA_FRAME_LEFT]);
			// At 1280 and wider the toolbar keeps its base size and is centred; a 1920-pixel
			// screen starts it at (1920 - 1280) / 2 = 320.
			if (Screen.width >= GUI_BASE_RES_WIDTH)
			{
				lGuiCameraFrameLeft = (Screen.width - GUI_BASE_RES_WIDTH) / 2;
			}
			GUI.Label(new Rect(lGuiCameraFrameLeft, mCurrentGuiPositions[GUI_CAMERA_FRAME_TOP], mGUISkin.customStyles[1].fixedWidth, mGUISkin.customStyles[1].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_CAMERA]), mGUISkin.customStyles[1]);
			
			// GUI.Toggle returns the new state, so a click can briefly leave two camera flags on.
			// UpdateActiveCamera, called right after, turns that into a camera switch.
			mCamera0Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA0_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA0_BUTTON_TOP], mGUISkin.customStyles[2].fixedWidth, mGUISkin.customStyles[2].fixedHeight), mCamera0Active, new GUIContent(string.Empty, mCurrentLabels[TXT_SIDE_CAMERA]), mGUISkin.customStyles[2]);
			mCamera1Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA1_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA1_BUTTON_TOP], mGUISkin.customStyles[3].fixedWidth, mGUISkin.customStyles[3].fixedHeight), mCamera1Active, new GUIContent(string.Empty, mCurrentLabels[TXT_OPPOSITE_SIDE_CAMERA]), mGUISkin.customStyles[3]);
			mCamera2Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA2_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA2_BUTTON_TOP], mGUISkin.customStyles[4].fixedWidth, mGUISkin.customStyles[4].fixedHeight), mCamera2Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_HOME_CAMERA]), mGUISkin.customStyles[4]);
			mCamera3Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA3_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA3_BUTTON_TOP], mGUISkin.customStyles[5].fixedWidth, mGUISkin.customStyles[5].fixedHeight), mCamera3Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_HOME_CAMERA]), mGUISkin.customStyles[5]);
			mCamera4Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA4_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA4_BUTTON_TOP], mGUISkin.customStyles[6].fixedWidth, mGUISkin.customStyles[6].fixedHeight), mCamera4Active, new GUIContent(string.Empty, mCurrentLabels[TXT_RIGHT_AWAY_CAMERA]), mGUISkin.customStyles[6]);
			mCamera5Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA5_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA5_BUTTON_TOP], mGUISkin.customStyles[7].fixedWidth, mGUISkin.customStyles[7].fixedHeight), mCamera5Active, new GUIContent(string.Empty, mCurrentLabels[TXT_LEFT_AWAY_CAMERA]), mGUISkin.customStyles[7]);
			mCamera6Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA6_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA6_BUTTON_TOP], mGUISkin.customStyles[8].fixedWidth, mGUISkin.customStyles[8].fixedHeight), mCamera6Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_HOME_CAMERA]), mGUISkin.customStyles[8]);
			mCamera7Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA7_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA7_BUTTON_TOP], mGUISkin.customStyles[9].fixedWidth, mGUISkin.customStyles[9].fixedHeight), mCamera7Active, new GUIContent(string.Empty, mCurrentLabels[TXT_BACK_AWAY_CAMERA]), mGUISkin.customStyles[9]);
			mCamera8Active =          GUI.Toggle(new Rect(lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA8_BUTTON_LEFT], mCurrentGuiPositions[GUI_CAMERA8_BUTTON_TOP], mGUISkin.customStyles[10].fixedWidth, mGUISkin.customStyles[10].fixedHeight), mCamera8Active, new GUIContent(string.Empty, mCurrentLabels[TXT_AERIAL_CAMERA]), mGUISkin.customStyles[10]);
			
			UpdateActiveCamera();
			// The move buttons start after the camera 4 icon, whose right edge ends the camera
			// group.
			float lGuiCameraMoveLeft = lGuiCameraFrameLeft + mCurrentGuiPositions[GUI_CAMERA4_BUTTON_LEFT] + mGUISkin.customStyles[6].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_MOVE_LEFT_LEFT]);
			// RepeatButton reports true on each GUI pass while held. The move buttons call
			// MoveCamera straight away rather than going through LateUpdate.
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft,
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_LEFT_TOP],
			                              mGUISkin.customStyles[11].fixedWidth,
			                              mGUISkin.customStyles[11].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_LEFT]), mGUISkin.customStyles[11]))
			{
				MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0f, 0f);
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_RIGHT_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_RIGHT_TOP],
			                              mGUISkin.customStyles[12].fixedWidth,
			                              mGUISkin.customStyles[12].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_RIGHT]), mGUISkin.customStyles[12]))
			{
				MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0f, 0f);
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_UP_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_UP_TOP],
			                              mGUISkin.customStyles[13].fixedWidth,
			                              mGUISkin.customStyles[13].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_FORWARD]), mGUISkin.customStyles[13]))
			{
				MoveCamera(0f, CAMERA_MOVE_BUTTON_SENSITIVITY, 0f);
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_DOWN_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_DOWN_TOP],
			                              mGUISkin.customStyles[14].fixedWidth,
			                              mGUISkin.customStyles[14].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_BACKWARD]), mGUISkin.customStyles[14]))
			{
				MoveCamera(0f, -CAMERA_MOVE_BUTTON_SENSITIVITY, 0f);
			}
			// The free buttons only raise a flag. The mouse then drives the camera from LateUpdate
			// until release, even after the pointer leaves the button.
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_FREE_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_FREE_TOP],
			                              mGUISkin.customStyles[15].fixedWidth,
			                              mGUISkin.customStyles[15].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_FREE]), mGUISkin.customStyles[15]))
			{
				mCameraIsMoving = true;
			}
			// The height buttons change world Y whatever the camera faces.
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_TOP],
			                              mGUISkin.customStyles[43].fixedWidth,
			                              mGUISkin.customStyles[43].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_UP]), mGUISkin.customStyles[43]))
			{
				MoveCamera(0f, 0f, CAMERA_MOVE_BUTTON_SENSITIVITY);
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_DOWN_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_DOWN_TOP],
			                              mGUISkin.customStyles[44].fixedWidth,
			                              mGUISkin.customStyles[44].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_MOVE_CAMERA_DOWN]), mGUISkin.customStyles[44]))
			{
				MoveCamera(0f, 0f, -CAMERA_MOVE_BUTTON_SENSITIVITY);
			}
			
			
			// The rotate group starts after the height-up button's right edge.
			float lGuiCameraRotateLeft = lGuiCameraMoveLeft + mCurrentGuiPositions[GUI_CAMERA_MOVE_Y_UP_LEFT] + mGUISkin.customStyles[43].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_ROTATE_LEFT_LEFT]);
			// Rotate buttons store their input for LateUpdate instead of rotating here.
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft,
			                              mCurrentGuiPositions[GUI_CAMERA_ROTATE_LEFT_TOP],
			                              mGUISkin.customStyles[16].fixedWidth,
			                              mGUISkin.customStyles[16].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_LEFT]), mGUISkin.customStyles[16]))
			{
				mCameraRotateX = -CAMERA_ROTATE_BUTTON_SENSITIVITY;
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_TOP],
			                              mGUISkin.customStyles[17].fixedWidth,
			                              mGUISkin.customStyles[17].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_RIGHT]), mGUISkin.customStyles[17]))
			{
				mCameraRotateX = CAMERA_ROTATE_BUTTON_SENSITIVITY;
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_UP_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_ROTATE_UP_TOP],
			                              mGUISkin.customStyles[18].fixedWidth,
			                              mGUISkin.customStyles[18].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_UP]), mGUISkin.customStyles[18]))
			{
				mCameraRotateY = CAMERA_ROTATE_BUTTON_SENSITIVITY;
			}
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_DOWN_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_ROTATE_DOWN_TOP],
			                              mGUISkin.customStyles[19].fixedWidth,
			                              mGUISkin.customStyles[19].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_DOWN]), mGUISkin.customStyles[19]))
			{
				mCameraRotateY = -CAMERA_ROTATE_BUTTON_SENSITIVITY;
			}
			// Free rotate reuses style 15 from free move.
			if (GUI.RepeatButton(new Rect(lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_FREE_LEFT],
			                              mCurrentGuiPositions[GUI_CAMERA_ROTATE_FREE_TOP],
			                              mGUISkin.customStyles[15].fixedWidth,
			                              mGUISkin.customStyles[15].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ROTATE_CAMERA_FREE]), mGUISkin.customStyles[15]))
			{
				mCameraIsRotating = true;
			}
			
			float lGuiTeamLeftFrameLeft = lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT] + mGUISkin.customStyles[17].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_LEFT]);
			bool lOldTShow = mShowHomeTeam;
			// At 700 and below, only the logo and the name and number toggles are drawn. At those
			// widths the flip arrows and the show toggle change only through commands or loaded
			// settings.
			if (Screen.width <= 700)
			{
				GUI.Box(new Rect(lGuiTeamLeftFrameLeft,
				                 0,
				                 mGUISkin.customStyles[35].fixedWidth,
				                 mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);
				mShowHomeTeamName = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth,
				                                             mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_TOP],
				                                             mGUISkin.customStyles[28].fixedWidth,
				                                             mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NAME]), mGUISkin.customStyles[28]);
				mShowHomeTeamNumbers = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_LEFT] + mGUISkin.customStyles[35].fixedWidth,
				                                                mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_TOP],
				                                                mGUISkin.customStyles[29].fixedWidth,
				                                                mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NUMBER]), mGUISkin.customStyles[29]);
			}
			// Wider layouts draw the team frame with the logo flush to its left, plus the flip
			// arrows and the show toggle.
			if (Screen.width > 700)
			{
				lGuiTeamLeftFrameLeft = lGuiCameraRotateLeft + mCurrentGuiPositions[GUI_CAMERA_ROTATE_RIGHT_LEFT] + mGUISkin.customStyles[17].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_LEFT]);
				GUI.Box(new Rect(lGuiTeamLeftFrameLeft, mCurrentGuiPositions[GUI_TEAM_LEFT_FRAME_TOP],
				                 mGUISkin.customStyles[27].fixedWidth,
				                 mGUISkin.customStyles[27].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[27]);
				GUI.Box(new Rect(lGuiTeamLeftFrameLeft - mGUISkin.customStyles[35].fixedWidth,
				                 0,
				                 mGUISkin.customStyles[35].fixedWidth,
				                 mGUISkin.customStyles[35].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[35]);
				mShowHomeTeamName = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT],
				                                             mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_TOP],
				                                             mGUISkin.customStyles[28].fixedWidth,
				                                             mGUISkin.customStyles[28].fixedHeight), mShowHomeTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NAME]), mGUISkin.customStyles[28]);
				mShowHomeTeamNumbers = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_LEFT],
				                                                mCurrentGuiPositions[GUI_TEAM_LEFT_NUMBER_TOP],
				                                                mGUISkin.customStyles[29].fixedWidth,
				                                                mGUISkin.customStyles[29].fixedHeight), mShowHomeTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_NUMBER]), mGUISkin.customStyles[29]);
				mFlipHomeTeamLeft = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_LEFT_ARROR_LEFT],
				                                              mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_LEFT_ARROW_TOP],
				                                              mGUISkin.customStyles[30].fixedWidth,
				                                              mGUISkin.customStyles[30].fixedHeight), mFlipHomeTeamLeft, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_HT_LEFT]), mGUISkin.customStyles[30]);
				mFlipHomeTeamRight = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_LEFT],
				                                               mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_RIGHT_ARROW_TOP],
				                                               mGUISkin.customStyles[32].fixedWidth,
				                                               mGUISkin.customStyles[32].fixedHeight), mFlipHomeTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_HT_RIGHT]), mGUISkin.customStyles[32]);
				mShowHomeTeam = GUI.Toggle(new Rect(lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_ICON_LEFT],
				                                    mCurrentGuiPositions[GUI_TEAM_LEFT_FLIP_ICON_TOP],
				                                    mGUISkin.customStyles[31].fixedWidth,
				                                    mGUISkin.customStyles[31].fixedHeight), mShowHomeTeam, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_HT_PLAYERS]), mGUISkin.customStyles[31]);
				// A change of the show toggle reaches the renderers only on the pass where it
				// happens.
				if (lOldTShow != mShowHomeTeam)
				{
					SwitchTeamVisible(0);
				}					
				// The arrows act as a pair with one always on. Clicking the off arrow turns both
				// on: the one that was on is cleared, the state flips and the players turn.
				// Clicking the on arrow turns both off, and the branches below turn it back on.
				// For example, with the home team unflipped (right on), clicking left clears
				// right, sets mFlipHomeTeam true and runs FlipHomeTeam.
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
			
			// The scale group starts after the home team group, which the compact layout (700 and
			// below) and the wider layouts measure differently.
			float lGuiScaleFrameLeft = lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth +  mGUISkin.customStyles[28].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
			if (Screen.width <= 700)
			{
				lGuiScaleFrameLeft = lGuiTeamLeftFrameLeft + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[35].fixedWidth + mGUISkin.customStyles[28].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
			}
			if (Screen.width > 700)
			{
				lGuiScaleFrameLeft = lGuiTeamLeftFrameLeft + mGUISkin.customStyles[27].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_SMALL_SCALE_LEFT]);
			}
			
			// Remembers which scale was on before the toggles, counted from 1 with 0 for none, so
			// it can be restored if the user clears the only active toggle.
			int lObjectScale = 0;
			if (mSmallScaleActive)
			{
				lObjectScale = 1;
			}
			if (mMediumScaleActive)
			{
				lObjectScale = 2;
			}
			if (mLargeScaleActive)
			{
				lObjectScale = 3;
			}
			mSmallScaleActive =     GUI.Toggle(new Rect(lGuiScaleFrameLeft,
			                                                 mCurrentGuiPositions[GUI_SMALL_SCALE_TOP],
			                                                 mGUISkin.customStyles[24].fixedWidth,
			                                                 mGUISkin.customStyles[24].fixedHeight), mSmallScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_SMALL_SCALE]), mGUISkin.customStyles[24]);
			mMediumScaleActive =    GUI.Toggle(new Rect(lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_MEDIUM_SCALE_LEFT],
			                                                 mCurrentGuiPositions[GUI_MEDIUM_SCALE_TOP],
			                                                 mGUISkin.customStyles[25].fixedWidth,
			                                                 mGUISkin.customStyles[25].fixedHeight), mMediumScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_MEDIUM_SCALE]), mGUISkin.customStyles[25]);
			mLargeScaleActive =     GUI.Toggle(new Rect(lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT],
			                                                 mCurrentGuiPositions[GUI_LARGE_SCALE_TOP],
			                                                 mGUISkin.customStyles[26].fixedWidth,
			                                                 mGUISkin.customStyles[26].fixedHeight), mLargeScaleActive, new GUIContent(string.Empty, mCurrentLabels[TXT_LARGE_SCALE]), mGUISkin.customStyles[26]);
			// With all three off, the previous one is switched back on. If a second one was
			// switched on, UpdateScale at the end of this method resolves it and keeps the newly
			// clicked one.
			if (mSmallScaleActive == false && mMediumScaleActive == false && mLargeScaleActive == false)
			{
				switch(lObjectScale)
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

			// The away group begins after the large-scale toggle.
			float lGuiTeamRightFrameLeft = lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_LEFT]);
			if (Screen.width <= 700)
			{
				mShowAwayTeamName = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft,
				                                             mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_TOP],
				                                             mGUISkin.customStyles[28].fixedWidth,
				                                             mGUISkin.customStyles[28].fixedHeight), mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NAME]), mGUISkin.customStyles[28]);
				mShowAwayTeamNumbers = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft,
				                                            mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_TOP],
				                                            mGUISkin.customStyles[29].fixedWidth,
				                                            mGUISkin.customStyles[29].fixedHeight), mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NUMBER]), mGUISkin.customStyles[29]);
				GUI.Box(new Rect(lGuiTeamRightFrameLeft + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT],
				                 0,
				                 mGUISkin.customStyles[36].fixedWidth,
				                 mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[36]);
			}
			if (Screen.width > 700)
			{
				lGuiTeamRightFrameLeft = lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_LEFT]);
				GUI.Box(new Rect(lGuiTeamRightFrameLeft,
				                 mCurrentGuiPositions[GUI_TEAM_RIGHT_FRAME_TOP],
				                 mGUISkin.customStyles[33].fixedWidth,
				                 mGUISkin.customStyles[33].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[33]);
				GUI.Box(new Rect(lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth,
				                 0,
				                 mGUISkin.customStyles[36].fixedWidth,
				                 mGUISkin.customStyles[36].fixedHeight), new GUIContent(string.Empty), mGUISkin.customStyles[36]);
				mShowAwayTeamName = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_LEFT],
				                                           mCurrentGuiPositions[GUI_TEAM_RIGHT_NAME_TOP],
				                                           mGUISkin.customStyles[28].fixedWidth,
				                                           mGUISkin.customStyles[28].fixedHeight), mShowAwayTeamName, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NAME]), mGUISkin.customStyles[28]);
				mShowAwayTeamNumbers = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_LEFT],
				                                              mCurrentGuiPositions[GUI_TEAM_RIGHT_NUMBER_TOP],
				                                              mGUISkin.customStyles[29].fixedWidth,
				                                              mGUISkin.customStyles[29].fixedHeight), mShowAwayTeamNumbers, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_NUMBER]), mGUISkin.customStyles[29]);
				mFlipAwayTeamLeft = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROR_LEFT],
				                                              mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP],
				                                              mGUISkin.customStyles[30].fixedWidth,
				                                              mGUISkin.customStyles[30].fixedHeight), mFlipAwayTeamLeft,  new GUIContent(string.Empty, mCurrentLabels [TXT_FLIP_AW_LEFT]), mGUISkin.customStyles[30]);
				mFlipAwayTeamRight = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_RIGHT_ARROW_LEFT],
				                                               mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_LEFT_ARROW_TOP],
				                                               mGUISkin.customStyles[32].fixedWidth,
				                                               mGUISkin.customStyles[32].fixedHeight), mFlipAwayTeamRight, new GUIContent(string.Empty, mCurrentLabels[TXT_FLIP_AW_RIGHT]), mGUISkin.customStyles[32]);
				lOldTShow = mShowAwayTeam;
				mShowAwayTeam = GUI.Toggle(new Rect(lGuiTeamRightFrameLeft + mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_ICON_LEFT],
				                                    mCurrentGuiPositions[GUI_TEAM_RIGHT_FLIP_ICON_TOP],
				                                    mGUISkin.customStyles[31].fixedWidth,
				                                    mGUISkin.customStyles[31].fixedHeight), mShowAwayTeam, new GUIContent(string.Empty, mCurrentLabels[TXT_SHOW_AW_PLAYERS]), mGUISkin.customStyles[31]);
				if (lOldTShow != mShowAwayTeam)
				{
					SwitchTeamVisible(1);
				}					
				// Same pairing as the home arrows, except that for the away team the right arrow
				// marks the flipped state.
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


			// Zoom positions are computed at every width, but the controls are drawn only at 900
			// and up. Below that, the field of view changes only through commands.
			float lTempMinLeft = lGuiScaleFrameLeft + mCurrentGuiPositions[GUI_LARGE_SCALE_LEFT] + mGUISkin.customStyles[26].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_LEFT]);
			float lTempZoomInLeft = lTempMinLeft + mGUISkin.customStyles[20].fixedWidth + Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]);

			if (Screen.width >= 900)
			{
				lTempMinLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth + mGUISkin.customStyles[36].fixedWidth
					+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_LEFT]);
				lTempZoomInLeft = lTempMinLeft + mGUISkin.customStyles[20].fixedWidth + Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]);
				if (GUI.RepeatButton (new Rect(lTempMinLeft,
				                               mCurrentGuiPositions[GUI_CAMERA_ZOOM_OUT_TOP],
				                               mGUISkin.customStyles[20].fixedWidth,
				                               mGUISkin.customStyles[20].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_OUT]), mGUISkin.customStyles[20]))
				{
					ZoomCamera(-CAMERA_FOV_BUTTON_SENSITIVITY);
				}
				// From 1000 up, the zoom-in button is placed by a table offset from the zoom-out
				// button, with the slider between them. From 900 to 999 it follows the zoom-out
				// button with a scaled gap and there is no slider.
				if (Screen.width >= 1000)
				{
					if (GUI.RepeatButton (new Rect(lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT],
					                               mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_TOP],
					                               mGUISkin.customStyles[21].fixedWidth,
					                               mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_IN]), mGUISkin.customStyles[21]))
					{
						ZoomCamera (CAMERA_FOV_BUTTON_SENSITIVITY);
					}
				}
				else
				{
					if (GUI.RepeatButton (new Rect(lTempZoomInLeft + Math.Max(2, lResParam * mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT]),
					                               mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_TOP], 
					                               mGUISkin.customStyles[21].fixedWidth,
					                               mGUISkin.customStyles[21].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_ZOOM_IN]), mGUISkin.customStyles[21]))
					{
						ZoomCamera (CAMERA_FOV_BUTTON_SENSITIVITY);
					}
				}
				if (Screen.width >= 1000)
				{
					// The left end value is mFovMax and the right end mFovMin, so dragging right
					// narrows the view, the same direction as zooming in.
					mCurrentFov = GUI.HorizontalSlider (new Rect(lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_SLIDER_LEFT],
					                                             mCurrentGuiPositions[GUI_CAMERA_ZOOM_SLIDER_TOP],
					                                             mGUISkin.customStyles[22].fixedWidth,
					                                             mGUISkin.customStyles[22].fixedHeight),
					                                    mCurrentFov, mFovMax, mFovMin, mGUISkin.horizontalSlider, mGUISkin.horizontalSliderThumb);
				}
				// Written on every GUI pass at 900 and up, so mCurrentFov must always hold the
				// value the camera should have.
				Camera.mainCamera.fov = ClampFOV(mCurrentFov, mFovMin, mFovMax);
			}
			
			
			// The export icon follows whichever control ends the toolbar at each width: the away
			// logo up to 900 pixels wide, and the zoom-in button above that.
			float lGuiExportIconLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[36].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
			if (Screen.width <= 700)
			{
				lGuiExportIconLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[28].fixedWidth + mCurrentGuiPositions[GUI_TEAM_LEFT_NAME_LEFT] + mGUISkin.customStyles[36].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
			}
			if (Screen.width > 700 && Screen.width <= 900)
			{
				lGuiExportIconLeft = lGuiTeamRightFrameLeft + mGUISkin.customStyles[33].fixedWidth + mGUISkin.customStyles[36].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
			}
			if (Screen.width > 900 && Screen.width < 1000)
			{
				lGuiExportIconLeft = lTempZoomInLeft + mGUISkin.customStyles[21].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
			}
			if (Screen.width >= 1000)
			{
				lGuiExportIconLeft = lTempMinLeft + mCurrentGuiPositions[GUI_CAMERA_ZOOM_IN_LEFT] + mGUISkin.customStyles[21].fixedWidth
				+ Math.Max(2, lResParam * mCurrentGuiPositions[GUI_EXPORT_ICON_LEFT]);
			}
			// Only hides the toolbar here; LateUpdate starts ExportImage on the next frame.
			if (GUI.Button (new Rect(lGuiExportIconLeft, mCurrentGuiPositions[GUI_EXPORT_ICON_TOP], mGUISkin.customStyles[34].fixedWidth, mGUISkin.customStyles[34].fixedHeight), new GUIContent(string.Empty, mCurrentLabels[TXT_EXPORT_IMG]), mGUISkin.customStyles[34]))
			{
				mShowGui = false;
			}
			// The tooltip position is frozen when the cursor lock starts, because the locked
			// pointer no longer moves on screen.
			if (mCameraIsMoving || mCameraIsRotating)
			{
				if (!Screen.lockCursor)
				{
					mLastTooltipPos = new Vector2(Input.mousePosition.x + TOOLTIP_X_OFFSET, Input.mousePosition.y + TOOLTIP_Y_OFFSET);
					Screen.lockCursor = true;
				}
			}
			// During a free move or rotate, the drag hint replaces the tooltip of whatever control
			// is hovered, so it appears only while some control still reports a tooltip.
			if (GUI.tooltip != string.Empty)
			{
				if (mCameraIsMoving)
				{
					GUI.tooltip = mCurrentLabels[TXT_MOVE_MOUSE_MOVE_CAMERA];
				}
				if (mCameraIsRotating)
				{
					GUI.tooltip = mCurrentLabels[TXT_MOVE_MOUSE_ROTATE_CAMERA];
				}
				Vector2 lTooltipSize = mGUISkin.box.CalcSize(new GUIContent(GUI.tooltip));
				Vector2 lTooltipPos = new Vector2(0, 0); 
				if (!Screen.lockCursor)
				{
					lTooltipPos = new Vector2(Input.mousePosition.x + TOOLTIP_X_OFFSET, Input.mousePosition.y + TOOLTIP_Y_OFFSET);		
				}
				else
				{
					lTooltipPos = mLastTooltipPos;
				}
				
				// Shifted left to fit: on a 1280-wide screen, a 150-wide tooltip at x 1200 moves
				// to 1200 - (150 + 1200 - 1280) = 1130.
				if (lTooltipSize.x + lTooltipPos.x > Screen.width)
				{
					lTooltipPos = new Vector2(lTooltipPos.x - (lTooltipSize.x + lTooltipPos.x - Screen.width), lTooltipPos.y);
				}
				GUI.Box(new Rect(lTooltipPos.x, Screen.height - lTooltipPos.y, lTooltipSize.x, lTooltipSize.y), GUI.tooltip, mGUISkin.box);
			}
			
			// Applies any scale change made by the toggles above.
			UpdateScale();
		}
		else
		{
			// While exporting, only a watermark is drawn, at the top-right corner.
			GUI.Label(new Rect(Screen.width - mGUISkin.customStyles[45].fixedWidth, WATERMARK_3D_TOP, mGUISkin.customStyles[45].fixedWidth, mGUISkin.customStyles[45].fixedHeight), string.Empty, mGUISkin.customStyles[45]);
		}
		
		
	}
	
	/// <summary>
	/// Makes the camera flags agree with mCameraIndex. A camera that is on but not current, or
	/// current but off, triggers ResetCamerasState and MoveToCamera for that index, leaving only
	/// its flag on. With camera 3 active, clicking icon 5 switches to 5. Clicking icon 3 off calls
	/// MoveToCamera(3), which resets camera 3 to its preset and sets its flag again.
	/// </summary>
	private void UpdateActiveCamera()
	{
		if ((mCamera0Active && mCameraIndex != 0) || (!mCamera0Active && mCameraIndex == 0))
		{
			ResetCamerasState();
			MoveToCamera(0);
			mCamera0Active = true;
		}
		if ((mCamera1Active && mCameraIndex != 1) || (!mCamera1Active && mCameraIndex == 1))
		{
			ResetCamerasState();
			MoveToCamera(1);
			mCamera1Active = true;
		}
		if ((mCamera2Active && mCameraIndex != 2) || (!mCamera2Active && mCameraIndex == 2))
		{
			ResetCamerasState();
			MoveToCamera(2);
			mCamera2Active = true;
		}
		if ((mCamera3Active && mCameraIndex != 3) || (!mCamera3Active && mCameraIndex == 3))
		{
			ResetCamerasState();
			MoveToCamera(3);
			mCamera3Active = true;
		}
		if ((mCamera4Active && mCameraIndex != 4) || (!mCamera4Active && mCameraIndex == 4))
		{
			ResetCamerasState();
			MoveToCamera(4);
			mCamera4Active = true;
		}
		if ((mCamera5Active && mCameraIndex != 5) || (!mCamera5Active && mCameraIndex == 5))
		{
			ResetCamerasState();
			MoveToCamera(5);
			mCamera5Active = true;
		}
		if ((mCamera6Active && mCameraIndex != 6) || (!mCamera6Active && mCameraIndex == 6))
		{
			ResetCamerasState();
			MoveToCamera(6);
			mCamera6Active = true;
		}
		if ((mCamera7Active && mCameraIndex != 7) || (!mCamera7Active && mCameraIndex == 7))
		{
			ResetCamerasState();
			MoveToCamera(7);
			mCamera7Active = true;
		}
		if ((mCamera8Active && mCameraIndex != 8) || (!mCamera8Active && mCameraIndex == 8))
		{
			ResetCamerasState();
			MoveToCamera(8);
			mCamera8Active = true;
		}
	}
	
	/// <summary>
	/// Applies the first scale flag whose index differs from mObjectsScale and leaves only that
	/// flag on. When the only flag on already matches mObjectsScale, nothing is rescaled.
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
	
	/// <summary>
	/// Clears all nine camera flags; UpdateActiveCamera sets one again straight after.
	/// </summary>
	private void ResetCamerasState()
	{
		mCamera0Active = mCamera1Active = mCamera2Active = mCamera3Active = mCamera4Active = mCamera5Active = mCamera6Active = mCamera7Active = mCamera8Active = false;
	}
	
	private void ResetScale()
	{
		mSmallScaleActive = mMediumScaleActive = mLargeScaleActive = false;
	}
	
	/// <summary>
	/// Runs as a coroutine once the toolbar is hidden. The native dialog blocks the main thread
	/// until it closes, and an empty path means cancel. Otherwise it raises quality to the highest
	/// level, waits a frame, renders, waits for the end of the frame, reads the screen into a
	/// texture, restores the quality and writes a PNG. The toolbar flags are restored on both
	/// paths.
	/// </summary>
	private IEnumerator ExportImage()
	{
		string lInitialDirectory = mDataDirectory;	// default path
		string lFilter = "Image file (*.png)|*.png"; 	// filter by extension
		string lTitle = "Save 3D Image as"; 			// dialog title
		int lFilterIndex = 2; 							// extension index to filer
		bool lAddExtension = true; 						// add selected extension if not set by user
		bool lOverwritePrompt = true; 					// prompt overwrite if file exists
		bool lRestoreDirectory = true;					// restore dialog directory before closing
		
		string lFilename = Marshal.PtrToStringAnsi(ShowMSSaveFileDialog(lInitialDirectory, lFilter, lTitle, lFilterIndex, lAddExtension, lOverwritePrompt, lRestoreDirectory));
		
		if (lFilename != string.Empty)
		{
			QualityLevel lCurrentLevel = QualitySettings.currentLevel;
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			// The quality change takes effect on the next frame, hence this wait.
			yield return 0;
			// Sized to the current window, so the image has the screen's resolution; RGB24 stores
			// no alpha.
			Texture2D lScreenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			Camera.mainCamera.Render();
			// ReadPixels must wait until the frame, including its GUI, has finished drawing, which
			// WaitForEndOfFrame provides. The capture therefore shows the view with the watermark
			// in place of the toolbar.
			yield return new WaitForEndOfFrame();
        	lScreenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        	
			// Restored before encoding, since the captured pixels are already in the texture.
			QualitySettings.currentLevel = lCurrentLevel;
			 
       		byte[] bytes = lScreenShot.EncodeToPNG();
			try
			{
				File.WriteAllBytes(lFilename, bytes);
			}
			catch (Exception e)
			{
				// Write errors are only logged, and the flags below are still reset.
				Debug.Log(e.Message);
			}

			// Releases the screenshot texture once its bytes are encoded.
			Destroy(lScreenShot);
		}
		// Reached on both the saved and the cancelled path, so the next export click works again.
		FreeString();
		mShowGui = true;
		mStartedExport = false;
	}
	
	/// <summary>
	/// Applies the held remote move each frame, with the same step size as the toolbar buttons.
	/// </summary>
	private void RemoteMoveCamera()
	{
		if (mRemoteCameraMoving == CameraMovingType.LEFT)
		{
			MoveCamera(-CAMERA_MOVE_BUTTON_SENSITIVITY, 0f, 0f);
		}
		if (mRemoteCameraMoving == CameraMovingType.RIGHT)
		{
			MoveCamera(CAMERA_MOVE_BUTTON_SENSITIVITY, 0f, 0f);
		}
		if (mRemoteCameraMoving == CameraMovingType.UP)
		{
			MoveCamera(0f, CAMERA_MOVE_BUTTON_SENSITIVITY, 0f);
		}
		if (mRemoteCameraMoving == CameraMovingType.DOWN)
		{
			MoveCamera(0f, -CAMERA_MOVE_BUTTON_SENSITIVITY, 0f);
		}
		if (mRemoteCameraMoving == CameraMovingType.YUP)
		{
			MoveCamera(0f, 0f, CAMERA_MOVE_BUTTON_SENSITIVITY);
		}
		if (mRemoteCameraMoving == CameraMovingType.YDOWN)
		{
			MoveCamera(0f, 0f, -CAMERA_MOVE_BUTTON_SENSITIVITY);
		}
	}
	
	/// <summary>
	/// Rotation counterpart of RemoteMoveCamera, with the rotate-button step.
	/// </summary>
	private void RemoteRotateCamera()
	{
		if (mRemoteCameraRotating == CameraRotatingType.LEFT)
		{
			RotateCamera(-CAMERA_ROTATE_BUTTON_SENSITIVITY, 0f);
		}
		if (mRemoteCameraRotating == CameraRotatingType.RIGHT)
		{
			RotateCamera(CAMERA_ROTATE_BUTTON_SENSITIVITY, 0f);
		}
		if (mRemoteCameraRotating == CameraRotatingType.UP)
		{
			RotateCamera(0f, CAMERA_ROTATE_BUTTON_SENSITIVITY);
		}
		if (mRemoteCameraRotating == CameraRotatingType.DOWN)
		{
			RotateCamera(0f, -CAMERA_ROTATE_BUTTON_SENSITIVITY);
		}
	}
	
	/// <summary>
	/// Zoom counterpart, changing the field of view by 0.25 degrees per frame while active.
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
	
	/* Saving set up */

	public void SaveSettings()
	{
		// Writes 64 lines: the active camera index; six lines for each of the nine cameras (x, y,
		// z, yaw, pitch, field of view, invariant culture); four home booleans (name, number,
		// shown, flipped); the scale index; and four away booleans. LoadSettings reads in the same
		// order, so any change must be made in both. The active camera's live pose is stored into
		// its slot first.
		StreamWriter lFileStream = null;
		SaveCameraParameters();
		try
		{
			// Nothing is written until a "load" command has named a file.
			if (mSettingsFile != string.Empty)
			{
				// Any existing file is removed and the whole file is written again from scratch.
				if (File.Exists(mSettingsFile))
				{
					File.Delete(mSettingsFile);
				}
				lFileStream = new StreamWriter(mSettingsFile);
					
				// Current camera index
				lFileStream.WriteLine(mCameraIndex);
					
				// Camera states
				SaveAllCameraStates(lFileStream);
					
				// Home team info
				SaveTeamInformation(lFileStream, true);
					
				// Object Scales
				lFileStream.WriteLine(mObjectsScale);
					
				// Away team info
				SaveTeamInformation(lFileStream, false);
			}
		}
		catch (Exception e)
		{
			// Errors are logged, and the finally block still closes the writer.
			Debug.Log(e.Message);
		}
		finally
		{
			if (lFileStream != null)
			{
				lFileStream.Close();
			}
		}
	}
	
	/// <summary>
	/// Reads the layout that SaveSettings writes. A missing file does nothing. A parse error stops
	/// reading, with every line before it already applied.
	/// </summary>
	public void LoadSettings()
	{
		StreamReader lFileStream = null;
		try
		{
			if (File.Exists(mSettingsFile))
			{
				lFileStream = new StreamReader(mSettingsFile);
				
				//Current camera index
				int lCameraState = int.Parse(lFileStream.ReadLine());
				
				// Flips the saved camera's flag so UpdateActiveCamera switches to it. If it is
				// already the active camera, this clears its flag and UpdateActiveCamera resets it
				// to its preset, which the saved pose below then replaces.
				switch (lCameraState)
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
				default:
					break;
				}
				UpdateActiveCamera();
				
				//Camera states
				CAMERA_STATE cs = ReadCameraState(lFileStream);
				// Each slot gets its saved pose, but only the active camera's pose goes to the
				// main camera now. The rotation fields are set before UpdateCamera because it
				// rebuilds the rotation from them.
				mCamera0CurrentPos = cs.CameraPos;
				mCamera0CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera0CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera0CurrentFov = cs.CameraFov;
				if (mCamera0Active)
				{
					mCameraRotationX = mCamera0CurrentRotationX;
					mCameraRotationY = mCamera0CurrentRotationY;
					UpdateCamera(cs);
				}
				
				cs = ReadCameraState(lFileStream);
				mCamera1CurrentPos = cs.CameraPos;
				mCamera1CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera1CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera1CurrentFov = cs.CameraFov;
				if (mCamera1Active)
				{
					mCameraRotationX = mCamera1CurrentRotationX;
					mCameraRotationY = mCamera1CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera2CurrentPos = cs.CameraPos;
				mCamera2CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera2CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera2CurrentFov = cs.CameraFov;
				if (mCamera2Active)
				{
					mCameraRotationX = mCamera2CurrentRotationX;
					mCameraRotationY = mCamera2CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera3CurrentPos = cs.CameraPos;
				mCamera3CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera3CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera3CurrentFov = cs.CameraFov;
				if (mCamera3Active)
				{
					mCameraRotationX = mCamera3CurrentRotationX;
					mCameraRotationY = mCamera3CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera4CurrentPos = cs.CameraPos;
				mCamera4CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera4CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera4CurrentFov = cs.CameraFov;
				if (mCamera4Active)
				{
					mCameraRotationX = mCamera4CurrentRotationX;
					mCameraRotationY = mCamera4CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera5CurrentPos = cs.CameraPos;
				mCamera5CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera5CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera5CurrentFov = cs.CameraFov;
				if (mCamera5Active)
				{
					mCameraRotationX = mCamera5CurrentRotationX;
					mCameraRotationY = mCamera5CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera6CurrentPos = cs.CameraPos;
				mCamera6CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera6CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera6CurrentFov = cs.CameraFov;
				if (mCamera6Active)
				{
					mCameraRotationX = mCamera6CurrentRotationX;
					mCameraRotationY = mCamera6CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera7CurrentPos = cs.CameraPos;
				mCamera7CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera7CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera7CurrentFov = cs.CameraFov;
				if (mCamera7Active)
				{
					mCameraRotationX = mCamera7CurrentRotationX;
					mCameraRotationY = mCamera7CurrentRotationY;
					UpdateCamera(cs);
				}

				cs = ReadCameraState(lFileStream);
				mCamera8CurrentPos = cs.CameraPos;
				mCamera8CurrentRotationX = cs.CameraEulerAngles.x;
				mCamera8CurrentRotationY = cs.CameraEulerAngles.y;
				mCamera8CurrentFov = cs.CameraFov;
				if (mCamera8Active)
				{
					mCameraRotationX = mCamera8CurrentRotationX;
					mCameraRotationY = mCamera8CurrentRotationY;
					UpdateCamera(cs);
				}

				// Home team info
				mShowHomeTeamName = bool.Parse(lFileStream.ReadLine());
				mShowHomeTeamNumbers = bool.Parse(lFileStream.ReadLine());
				mShowHomeTeam = bool.Parse(lFileStream.ReadLine());
				// Applies the loaded visibility to existing players at once.
				SwitchTeamVisible(0);
				// When the saved state is unflipped, only the flags are set. When it is flipped,
				// FlipHomeTeam also negates every home yaw.
				bool lFlipSide = bool.Parse(lFileStream.ReadLine());
				if (!lFlipSide)
				{
					mFlipHomeTeam = false;
					mFlipHomeTeamRight = true;
					mFlipHomeTeamLeft = false;
				}
				if (lFlipSide)
				{
					mFlipHomeTeam = true;
					mFlipHomeTeamRight = false;
					mFlipHomeTeamLeft = true;
					FlipHomeTeam();
				}
				
				// Object Scale
				int lObjectsScale = int.Parse(lFileStream.ReadLine());
				// Same scheme as the "scale" command: the saved flag is raised and UpdateScale
				// makes it the only one.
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
				default:
					break;
				}
				UpdateScale();
				
				// Away team info
				mShowAwayTeamName = bool.Parse(lFileStream.ReadLine());
				mShowAwayTeamNumbers = bool.Parse(lFileStream.ReadLine());
				mShowAwayTeam = bool.Parse(lFileStream.ReadLine());
				SwitchTeamVisible(1);
				// The away arrows follow the away pairing, where right on means flipped.
				lFlipSide = bool.Parse(lFileStream.ReadLine());
				if (!lFlipSide)
				{
					mFlipAwayTeam = false;
					mFlipAwayTeamRight = false;
					mFlipAwayTeamLeft = true;
				}
				if (lFlipSide)
				{
					mFlipAwayTeam = true;
					mFlipAwayTeamRight = true;
					mFlipAwayTeamLeft = false;
					FlipAwayTeam();
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
		finally
		{
			if (lFileStream != null)
			{
				lFileStream.Close();
			}
		}
	}
	
	/// <summary>
	/// Reads six lines in the order SaveAllCameraStates writes them. At the end of the file
	/// ReadLine returns null and float.Parse throws, which LoadSettings logs.
	/// </summary>
	public CAMERA_STATE ReadCameraState(StreamReader fs)
	{
		return new CAMERA_STATE
		{
		CameraPos = new Vector3(
			float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
			float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
			float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat)),
		CameraEulerAngles = new Vector3(
			float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
			float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat),
			0),
		CameraFov = float.Parse(fs.ReadLine(), CultureInfo.InvariantCulture.NumberFormat)
		};
	}
	
	/// <summary>
	/// Writes the Current pose of all nine cameras, six lines each. The active camera's slot is
	/// only up to date if SaveCameraParameters ran first.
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
	/// Booleans are written as "True" or "False", which bool.Parse reads back in LoadSettings.
	/// </summary>
	public void SaveTeamInformation(StreamWriter fs, bool homeTeam)
	{
		if (homeTeam)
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
	/// Puts mDemoTexture on six field objects found by name, and the ".014" object gets it on all
	/// of its materials. If any name is absent, Find returns null and the next call throws.
	/// </summary>
	public void SetDemoBoards()
	{
		GameObject lTemp = GameObject.Find("soccerfield_field.011") as GameObject;
		lTemp.renderer.material.SetTexture("_MainTex", mDemoTexture);
		lTemp = GameObject.Find("soccerfield_field.014") as GameObject;
		foreach (Material lTempMat in lTemp.renderer.materials)
		{
			lTempMat.SetTexture("_MainTex", mDemoTexture);
		}
		lTemp = GameObject.Find("soccerfield_field.002") as GameObject;
		lTemp.renderer.material.SetTexture("_MainTex", mDemoTexture);
		lTemp = GameObject.Find("soccerfield_field.016") as GameObject;
		lTemp.renderer.material.SetTexture("_MainTex", mDemoTexture);
		lTemp = GameObject.Find("soccerfield_field.003") as GameObject;
		lTemp.renderer.material.SetTexture("_MainTex", mDemoTexture);
		lTemp = GameObject.Find("soccerfield_field.026") as GameObject;
		lTemp.renderer.material.SetTexture("_MainTex", mDemoTexture);
	}
}
