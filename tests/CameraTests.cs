using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Theory]
	[InlineData("BaskScript")]
	[InlineData("HandScript")]
	[InlineData("SoccerScript")]
	public void CameraCommandsSwitchMoveTurnAndZoomTheView(string script)
	{
		using (View lView = new View(script))
		{
			try
			{
				lView.Send("camera|1");
				Camera lCamera = Camera.mainCamera;
				Assert.Equal("Camera1", lCamera.gameObject.name);
				Assert.False(GameObject.Find("Camera0").camera.enabled);

				// Each command keeps acting on every frame until its 0 arrives.
				Vector3 lPosition = lCamera.transform.position;
				lView.Send("move_camera|2");
				Assert.NotEqual(lPosition, lCamera.transform.position);
				lView.Send("move_camera|0");
				lPosition = lCamera.transform.position;
				float lYaw = lCamera.transform.eulerAngles.y;
				lView.Send("rotate_camera|2");
				Assert.NotEqual(lYaw, lCamera.transform.eulerAngles.y);
				lView.Send("rotate_camera|0");
				lYaw = lCamera.transform.eulerAngles.y;
				float lFov = lCamera.fov;
				lView.Send("zoom|2");
				Assert.True(lCamera.fov < lFov);
				lView.Send("zoom|0");
				lFov = lCamera.fov;
				lView.Frame(3);
				Assert.Equal(lPosition, lCamera.transform.position);
				Assert.Equal(lYaw, lCamera.transform.eulerAngles.y);
				Assert.Equal(lFov, lCamera.fov);

				lView.Send("zoom_value|10");
				Assert.Equal(20f, lCamera.fov);
				lView.Send("zoom_value|95");
				Assert.Equal(90f, lCamera.fov);

				// A pose from outside the box and the angle limits is brought back inside them.
				lCamera.transform.position = new Vector3(1000, 1000, 1000);
				lView.Script.GetType().GetField("mCameraRotationY").SetValue(null, 100f);
				lView.Frame();
				Assert.Equal(new Vector3((float)lView.Field("CAMERA_X_MAX"), (float)lView.Field("CAMERA_Y_MAX"), (float)lView.Field("CAMERA_Z_MAX")), lCamera.transform.position);
				Assert.Equal(lView.Field("mCameraMaximumY"), lView.Field("mCameraRotationY"));

				// Asking for the active view puts it back to its default pose.
				lView.Send("camera|1");
				Assert.Same(lCamera, Camera.mainCamera);
				Assert.Equal((Vector3)lView.Field("mCamera1Pos"), lCamera.transform.position);
				Assert.Equal((float)lView.Field("mDefaultFov"), lCamera.fov);
				Assert.Equal((float)lView.Field("mCamera1RotationX"), (float)lView.Field("mCameraRotationX"));
			}
			finally
			{
				lView.Send("camera|0");
			}
		}
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void ToolbarSwitchesMovesTurnsAndZoomsTheView(string script)
	{
		using (View lView = new View(script))
		{
			string[] lLabels = (string[])lView.Field("mLabels_enUs");
			try
			{
				lView.Click(lLabels[(int)lView.Field("TXT_OPPOSITE_SIDE_CAMERA")]);
				Camera lCamera = Camera.mainCamera;
				Assert.Equal("Camera1", lCamera.gameObject.name);

				Vector3 lPosition = lCamera.transform.position;
				Hold(lView, Button(lView, "TXT_MOVE_CAMERA_RIGHT", 12, 0));
				Assert.NotEqual(lPosition, lCamera.transform.position);
				float lYaw = lCamera.transform.eulerAngles.y;
				Hold(lView, Button(lView, "TXT_ROTATE_CAMERA_RIGHT", 17, 0));
				Assert.NotEqual(lYaw, lCamera.transform.eulerAngles.y);
				float lFov = lCamera.fov;
				Hold(lView, Button(lView, "TXT_ZOOM_IN", 21, 0));
				Assert.True(lCamera.fov < lFov);
				// The slider's left end is the widest view.
				Rect lSlider = GUI.drawn.Find(d => d.kind == "HorizontalSlider").rect;
				Input.MoveMouse(lSlider.x, Screen.height - lSlider.y - 1);
				lView.Frame();
				Input.SetMouseButton(true);
				lView.Frame(2);
				Input.SetMouseButton(false);
				lView.Frame();
				Assert.Equal(90f, lCamera.fov);

				// Free move and free rotate follow the mouse while the button that started them
				// is held, wherever the mouse goes, and stop at its release.
				lPosition = lCamera.transform.position;
				Drag(lView, Button(lView, "TXT_MOVE_CAMERA_FREE", 15, 0));
				Assert.NotEqual(lPosition, lCamera.transform.position);
				lPosition = lCamera.transform.position;
				lYaw = lCamera.transform.eulerAngles.y;
				Drag(lView, Button(lView, "TXT_ROTATE_CAMERA_FREE", 15, 1));
				Assert.NotEqual(lYaw, lCamera.transform.eulerAngles.y);
				Assert.Equal(lPosition, lCamera.transform.position);
				lYaw = lCamera.transform.eulerAngles.y;
				Input.MoveMouse(100, 100);
				lView.Frame();
				Assert.Equal(lPosition, lCamera.transform.position);
				Assert.Equal(lYaw, lCamera.transform.eulerAngles.y);
			}
			finally
			{
				lView.Click(lLabels[(int)lView.Field("TXT_SIDE_CAMERA")]);
			}
		}
	}

	/// <summary>
	/// The toolbar button with the tooltip named by the label index; NewBehaviourScript gives its
	/// move, rotate and zoom buttons one shared tooltip, so there the style tells them apart.
	/// </summary>
	private static Rect Button(View view, string label, int style, int nth)
	{
		if (view.Script.GetType().Name == "NewBehaviourScript")
		{
			return GUI.drawn.FindAll(d => d.style.name == "customStyles" + style)[nth].rect;
		}
		return View.Control(((string[])view.Field("mLabels_enUs"))[(int)view.Field(label)]).rect;
	}

	private static void Hold(View view, Rect button)
	{
		View.PointAt(button);
		view.Frame();
		Input.SetMouseButton(true);
		view.Frame(3);
		Input.SetMouseButton(false);
		view.Frame();
	}

	/// <summary>
	/// Presses on the button, drags the mouse across the screen and releases it there.
	/// </summary>
	private static void Drag(View view, Rect button)
	{
		View.PointAt(button);
		view.Frame();
		Input.SetMouseButton(true);
		view.Frame();
		for (int i = 1; i <= 3; i++)
		{
			Input.MoveMouse(Input.mousePosition.x + 40, Input.mousePosition.y - 40 * i);
			view.Frame();
		}
		Input.SetMouseButton(false);
		view.Frame();
	}
}
