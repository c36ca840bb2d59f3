// Stand-in for the game engine's player loop: it runs the behaviours of the scene frame by frame, as
// the engine's player does (Start, Update, coroutines, LateUpdate, OnGUI, camera render, coroutines
// waiting for the end of the frame), and quits on Application.Quit. The host program (or a test)
// builds the scene and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
		}

		private const BindingFlags MESSAGE_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// A render clears the camera's image to the engine's default camera background (opaque),
		// the only thing the stand-in draws.
		private const int CLEAR_ARGB = unchecked((int)0xFF314D79);

		private static readonly HashSet<MonoBehaviour> sStarted = new HashSet<MonoBehaviour>();
		private static readonly List<Routine> sRoutines = new List<Routine>();
		private static readonly Stopwatch sClock = new Stopwatch();
		internal static bool mQuitRequested;
		private static bool sQuit;
		private static int sFrame;

		/// <summary>
		/// The screen's pixels, bottom row first, as this frame's renders left them. A frame starts
		/// blank: the last one's image is gone once it has been shown.
		/// </summary>
		public static int[] ScreenPixels { get; private set; } = new int[0];

		/// <summary>
		/// True once Application.Quit has ended the loop and OnApplicationQuit has run.
		/// </summary>
		public static bool hasQuit { get { return sQuit; } }

		/// <summary>
		/// Empties the scene and the loop's state, for a new scene on a screen of the given size.
		/// </summary>
		public static void Reset(int screenWidth, int screenHeight)
		{
			GameObject.sScene.Clear();
			sStarted.Clear();
			sRoutines.Clear();
			mQuitRequested = false;
			sQuit = false;
			sFrame = 0;
			Screen.Reset(screenWidth, screenHeight);
			ScreenPixels = new int[screenWidth * screenHeight];
			Input.Reset();
			GUI.Reset();
			sClock.Reset();
		}

		/// <summary>
		/// Runs frames until Application.Quit, at about 60 frames a second.
		/// </summary>
		public static void Run()
		{
			while (Frame())
			{
				Thread.Sleep(15);
			}
		}

		/// <summary>
		/// Runs one frame; false once the player has quit.
		/// </summary>
		public static bool Frame()
		{
			if (sQuit)
			{
				return false;
			}
			Screen.ApplyPendingResolution();
			Input.BeginFrame();
			if (ScreenPixels.Length != Screen.width * Screen.height)
			{
				ScreenPixels = new int[Screen.width * Screen.height];
			}
			Array.Clear(ScreenPixels, 0, ScreenPixels.Length);
			Time.deltaTime = sClock.IsRunning ? (float)sClock.Elapsed.TotalSeconds : 0.02f;
			sClock.Restart();

			List<MonoBehaviour> lBehaviours = ActiveBehaviours();
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				if (sStarted.Add(lBehaviour))
				{
					Send(lBehaviour, "Start");
				}
			}
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				Send(lBehaviour, "Update");
			}
			ResumeRoutines(false);
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				Send(lBehaviour, "LateUpdate");
			}
			GUI.BeginPass();
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				Send(lBehaviour, "OnGUI");
			}
			GUI.EndPass();
			foreach (GameObject lObject in GameObject.sScene.ToArray())
			{
				Camera lCamera = lObject.GetComponent<Camera>();
				if (lCamera != null && lCamera.enabled)
				{
					RenderCamera(lCamera);
				}
			}
			ResumeRoutines(true);
			Input.EndFrame();
			sFrame++;

			if (mQuitRequested)
			{
				sQuit = true;
				foreach (MonoBehaviour lBehaviour in AllBehaviours())
				{
					Send(lBehaviour, "OnApplicationQuit");
				}
				return false;
			}
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine lRoutine = new Routine { owner = owner, body = routine };
			if (Step(routine))
			{
				Schedule(lRoutine);
				sRoutines.Add(lRoutine);
			}
		}

		/// <summary>
		/// A routine that yielded WaitForEndOfFrame goes on once this frame has been rendered; any
		/// other yield waits for the next frame.
		/// </summary>
		private static void Schedule(Routine routine)
		{
			routine.resumeFrame = routine.body.Current is WaitForEndOfFrame ? sFrame : sFrame + 1;
		}

		private static void ResumeRoutines(bool endOfFrame)
		{
			foreach (Routine lRoutine in sRoutines.ToArray())
			{
				if (lRoutine.resumeFrame > sFrame || (lRoutine.body.Current is WaitForEndOfFrame) != endOfFrame)
				{
					continue;
				}
				if (lRoutine.owner.mDestroyed || !Step(lRoutine.body))
				{
					sRoutines.Remove(lRoutine);
				}
				else
				{
					Schedule(lRoutine);
				}
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield; false once it has ended. As in the engine, an
		/// exception ends the coroutine and is logged, and its caller goes on.
		/// </summary>
		private static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return false;
			}
		}

		/// <summary>
		/// Renders the camera's view (its clear colour): the image goes through OnRenderImage of each
		/// enabled behaviour on the camera that has one, and lands on the screen.
		/// </summary>
		internal static void RenderCamera(Camera camera)
		{
			RenderTexture lSource = new RenderTexture(Screen.width, Screen.height, 24);
			for (int i = 0; i < lSource.mPixels.Length; i++)
			{
				lSource.mPixels[i] = CLEAR_ARGB;
			}
			foreach (Component lComponent in camera.gameObject.mComponents.ToArray())
			{
				MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
				if (lBehaviour == null || !lBehaviour.enabled)
				{
					continue;
				}
				MethodInfo lMethod = lBehaviour.GetType().GetMethod("OnRenderImage", MESSAGE_FLAGS);
				if (lMethod != null)
				{
					RenderTexture lDestination = new RenderTexture(Screen.width, Screen.height, 24);
					lMethod.Invoke(lBehaviour, new object[] { lSource, lDestination });
					lSource = lDestination;
				}
			}
			Array.Copy(lSource.mPixels, ScreenPixels, Math.Min(lSource.mPixels.Length, ScreenPixels.Length));
		}

		/// <summary>
		/// A component joined the scene: an enabled behaviour gets OnEnable.
		/// </summary>
		internal static void Added(Component component)
		{
			Behaviour lBehaviour = component as Behaviour;
			if (lBehaviour != null && lBehaviour.enabled)
			{
				Enabled(lBehaviour);
			}
		}

		internal static void Enabled(Behaviour behaviour)
		{
			Send(behaviour, "OnEnable");
		}

		private static List<MonoBehaviour> AllBehaviours()
		{
			List<MonoBehaviour> lBehaviours = new List<MonoBehaviour>();
			foreach (GameObject lObject in GameObject.sScene.ToArray())
			{
				foreach (Component lComponent in lObject.mComponents.ToArray())
				{
					MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
					if (lBehaviour != null)
					{
						lBehaviours.Add(lBehaviour);
					}
				}
			}
			return lBehaviours;
		}

		private static List<MonoBehaviour> ActiveBehaviours()
		{
			return AllBehaviours().FindAll(b => b.enabled);
		}

		private static void Send(Component target, string message)
		{
			MethodInfo lMethod = target.GetType().GetMethod(message, MESSAGE_FLAGS, null, Type.EmptyTypes, null);
			if (lMethod != null)
			{
				try
				{
					lMethod.Invoke(target, null);
				}
				catch (TargetInvocationException e)
				{
					// As in the engine, an exception in a script is logged and the frame goes on.
					Debug.Log(e.InnerException);
				}
			}
		}
	}
}
