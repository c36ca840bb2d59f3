// Stand-in for the game engine's UnityEngine object model (3.x API): game objects, components,
// transforms, cameras and the static services the scene scripts and the image effect call. It keeps
// a scene of live objects; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public enum DepthTextureMode { None = 0, Depth = 1 }

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		internal bool mDestroyed;

		/// <summary>
		/// A copy of the original; a game object is copied with its children, components and tag and
		/// joins the scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject lGameObject = original as GameObject;
			if (lGameObject != null)
			{
				GameObject lCopy = lGameObject.CopyTree(null);
				lCopy.Enter();
				return lCopy;
			}
			Object lClone = (Object)original.MemberwiseClone();
			lClone.mDestroyed = false;
			return lClone;
		}

		/// <summary>
		/// A game object leaves the scene with its children; a component leaves its object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			obj.mDestroyed = true;
			GameObject lGameObject = obj as GameObject;
			if (lGameObject != null)
			{
				lGameObject.Leave();
				return;
			}
			Component lComponent = obj as Component;
			if (lComponent != null)
			{
				lComponent.gameObject.mComponents.Remove(lComponent);
			}
		}

		/// <summary>
		/// False for a missing or destroyed object, as the engine's objects test.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.mDestroyed;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// The objects of the running scene, children included, in the order they joined it.
		/// </summary>
		internal static readonly List<GameObject> sScene = new List<GameObject>();

		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mInScene;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.mGameObject = this;
			mComponents.Add(transform);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject lObject in sScene)
			{
				if (lObject.name == name)
				{
					return lObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return sScene.FindAll(o => o.tag == tag).ToArray();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component lComponent in mComponents)
			{
				T lFound = lComponent as T;
				if (lFound != null)
				{
					return lFound;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks on this object first, then depth first through its children.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T lFound = GetComponent<T>();
			if (lFound != null)
			{
				return lFound;
			}
			foreach (Transform lChild in transform.mChildren)
			{
				lFound = lChild.gameObject.GetComponentInChildren<T>();
				if (lFound != null)
				{
					return lFound;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component lComponent = (Component)Activator.CreateInstance(componentType);
			lComponent.mGameObject = this;
			mComponents.Add(lComponent);
			if (mInScene)
			{
				PlayerLoop.Added(lComponent);
			}
			return lComponent;
		}

		/// <summary>
		/// Joins the scene with its children.
		/// </summary>
		public void Enter()
		{
			if (mInScene)
			{
				return;
			}
			mInScene = true;
			sScene.Add(this);
			foreach (Component lComponent in mComponents.ToArray())
			{
				PlayerLoop.Added(lComponent);
			}
			foreach (Transform lChild in transform.mChildren)
			{
				lChild.gameObject.Enter();
			}
		}

		internal void Leave()
		{
			mInScene = false;
			mDestroyed = true;
			sScene.Remove(this);
			foreach (Transform lChild in transform.mChildren)
			{
				lChild.gameObject.Leave();
			}
		}

		internal GameObject CopyTree(Transform parent)
		{
			GameObject lCopy = new GameObject(name);
			lCopy.tag = tag;
			lCopy.transform.CopyPose(transform);
			foreach (Component lComponent in mComponents)
			{
				if (lComponent is Transform)
				{
					continue;
				}
				Component lClone = lComponent.Clone();
				lClone.mGameObject = lCopy;
				lCopy.mComponents.Add(lClone);
			}
			if (parent != null)
			{
				lCopy.transform.parent = parent;
			}
			foreach (Transform lChild in transform.mChildren)
			{
				lChild.gameObject.CopyTree(lCopy.transform);
			}
			return lCopy;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject.transform; } }

		public Renderer renderer { get { return mGameObject.renderer; } }

		public Camera camera { get { return mGameObject.camera; } }

		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }

		internal virtual Component Clone()
		{
			Component lClone = (Component)MemberwiseClone();
			lClone.mDestroyed = false;
			return lClone;
		}
	}

	/// <summary>
	/// Pose of an object. Poses are kept in world space; a child does not follow its parent, which
	/// the scripts never rely on.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		private Transform mParent;
		private Quaternion mRotation = Quaternion.identity;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if (value != null)
				{
					value.mChildren.Add(this);
				}
			}
		}

		public Quaternion rotation { get { return mRotation; } }

		public Quaternion localRotation { get { return mRotation; } set { mRotation = value; } }

		public Vector3 eulerAngles
		{
			get { return mRotation.eulerAngles; }
			set { mRotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// The direction the object faces (its local z axis).
		/// </summary>
		public Vector3 forward { get { return mRotation * Vector3.forward; } }

		internal void CopyPose(Transform other)
		{
			position = other.position;
			localScale = other.localScale;
			mRotation = other.mRotation;
		}
	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				bool lWasEnabled = mEnabled;
				mEnabled = value;
				if (value && !lWasEnabled && gameObject != null && gameObject.mInScene)
				{
					PlayerLoop.Enabled(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the coroutine up to its first yield now; the frame loop resumes it on later frames, or
		/// at the end of this one after a WaitForEndOfFrame.
		/// </summary>
		public object StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.StartCoroutine(this, routine);
			return null;
		}
	}

	/// <summary>
	/// Yielded by a coroutine to go on once the frame's cameras have rendered, before it is shown.
	/// </summary>
	public sealed class WaitForEndOfFrame
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials;
		private Material mMaterial;
		private Material[] mMaterials;

		/// <summary>
		/// This renderer's own copy of its first material, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if (mMaterial == null)
				{
					mMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
					sharedMaterial = mMaterial;
				}
				return mMaterial;
			}
		}

		/// <summary>
		/// This renderer's own copies of all its materials, made on first use.
		/// </summary>
		public Material[] materials
		{
			get
			{
				if (mMaterials == null)
				{
					Material[] lShared = sharedMaterials ?? new Material[] { sharedMaterial };
					mMaterials = new Material[lShared.Length];
					for (int i = 0; i < lShared.Length; i++)
					{
						mMaterials[i] = i == 0 ? material : (lShared[i] != null ? new Material(lShared[i]) : new Material((Shader)null));
					}
				}
				return mMaterials;
			}
		}

		internal override Component Clone()
		{
			Renderer lClone = (Renderer)base.Clone();
			lClone.mMaterial = null;
			lClone.mMaterials = null;
			return lClone;
		}
	}

	public class MeshFilter : Component
	{
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public DepthTextureMode depthTextureMode;

		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject lObject in GameObject.sScene)
				{
					if (lObject.tag == "MainCamera")
					{
						Camera lCamera = lObject.GetComponent<Camera>();
						if (lCamera != null && lCamera.enabled)
						{
							return lCamera;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Perspective projection: x and y in pixels from the screen's bottom left, z the distance in
		/// front of the camera (negative behind it).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 lLocal = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float lHalfHeight = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float lAspect = (float)Screen.width / Screen.height;
			float lDepth = lLocal.z;
			float lX = lLocal.x / (lDepth * lHalfHeight * lAspect);
			float lY = lLocal.y / (lDepth * lHalfHeight);
			return new Vector3((lX + 1) / 2 * Screen.width, (lY + 1) / 2 * Screen.height, lDepth);
		}

		/// <summary>
		/// Renders this camera's view now, through its image effects.
		/// </summary>
		public void Render()
		{
			PlayerLoop.RenderCamera(this);
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		/// <summary>
		/// Registers the asset that Load returns for the path; the player does this for its
		/// placeholder assets.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			sAssets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object lAsset;
			sAssets.TryGetValue(path, out lAsset);
			return lAsset;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Ends the frame loop after the current frame.
		/// </summary>
		public static void Quit()
		{
			PlayerLoop.mQuitRequested = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		private static int sPendingWidth;
		private static int sPendingHeight;

		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool lockCursor { get; set; }

		/// <summary>
		/// The new size takes effect on the next frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			sPendingWidth = width;
			sPendingHeight = height;
		}

		internal static void ApplyPendingResolution()
		{
			if (sPendingWidth > 0)
			{
				width = sPendingWidth;
				height = sPendingHeight;
				sPendingWidth = 0;
			}
		}

		internal static void Reset(int screenWidth, int screenHeight)
		{
			width = screenWidth;
			height = screenHeight;
			sPendingWidth = 0;
			lockCursor = false;
		}
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The stand-in's device keeps every render texture format.
		/// </summary>
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
		{
			return true;
		}
	}
}
