// The host's part of the game engine's player: builds, in code, the scene that a scene script reads
// (cameras, scoreboard, pitch meshes, the GUI skin and the placeholder assets under Resources). No
// scene file or art is loaded; every asset is a blank placeholder.
using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Scene
	{
		public const int SCREEN_WIDTH = 1024;
		public const int SCREEN_HEIGHT = 768;
		public const int STYLE_SIZE = 24;

		private static readonly string[] sPitchMeshes = { "soccerfield_field.002", "soccerfield_field.003", "soccerfield_field.011", "soccerfield_field.014", "soccerfield_field.016", "soccerfield_field.026" };

		/// <summary>
		/// Registers the placeholder assets, resets the player loop and builds the scene of the named
		/// script; returns the script's behaviour.
		/// </summary>
		public static MonoBehaviour Build(string scriptName)
		{
			RegisterAssets();
			PlayerLoop.Reset(SCREEN_WIDTH, SCREEN_HEIGHT);
			Type lScriptType = Type.GetType(scriptName + ", Scripts", true);

			for (int i = 0; i < 9; i++)
			{
				GameObject lCamera = new GameObject("Camera" + i);
				lCamera.tag = "MainCamera";
				lCamera.AddComponent<Camera>().enabled = i == 0;
				lCamera.AddComponent<CharacterController>();
				lCamera.AddComponent<NormalFilterAA>().edgeDetectHqShader = new Shader();
				lCamera.Enter();
			}
			GameObject lScoreboard = new GameObject("scoreboard");
			lScoreboard.AddComponent<Renderer>();
			lScoreboard.Enter();

			GameObject lHost = new GameObject(scriptName);
			MonoBehaviour lScript = (MonoBehaviour)lHost.AddComponent(lScriptType);
			SetField(lScript, "mGUISkin", MakeSkin());
			if (scriptName == "SoccerScript")
			{
				foreach (string lName in sPitchMeshes)
				{
					GameObject lMesh = new GameObject(lName);
					Renderer lRenderer = lMesh.AddComponent<Renderer>();
					lRenderer.sharedMaterials = new Material[] { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
					lRenderer.sharedMaterial = lRenderer.sharedMaterials[0];
					lMesh.Enter();
				}
				SetField(lScript, "mDemoTexture", new Texture2D(4, 4));
			}
			lHost.Enter();
			return lScript;
		}

		private static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static GUISkin MakeSkin()
		{
			GUISkin lSkin = new GUISkin();
			lSkin.customStyles = new GUIStyle[46];
			for (int i = 0; i < lSkin.customStyles.Length; i++)
			{
				lSkin.customStyles[i] = new GUIStyle { name = "customStyles" + i, fixedWidth = STYLE_SIZE, fixedHeight = STYLE_SIZE };
				if (i >= 37 && i <= 42)
				{
					lSkin.customStyles[i].font = new Font();
				}
			}
			return lSkin;
		}

		/// <summary>
		/// Blank prefabs for every path the scripts load, tagged as the scripts test them, and the
		/// label fonts. They are registered before a script's class is first used, since
		/// NewBehaviourScript loads its prefabs in static initialisers.
		/// </summary>
		private static void RegisterAssets()
		{
			Prefab("Players/JogadorMedium", "Jogador", true);
			Prefab("Players/BaskMedium", "Jogador", true);
			Prefab("Players/HandJogadorMedium", "Jogador", true);
			Prefab("Players/GoleiroMedium", "Goleiro", true);
			Prefab("Players/HandGoleiroMedium", "Goleiro", true);
			foreach (string lSport in new string[] { "Soccer", "Bask", "Hand" })
			{
				for (int i = 1; i <= 3; i++)
				{
					Prefab("Players/" + lSport + "Coach" + i, "Coach", false);
				}
			}
			Prefab("Items/SoccerBall", "Bola", false);
			Prefab("Items/BasketBall", "Bola", false);
			Prefab("Items/HandBall", "Bola", false);
			Prefab("Items/Cone", "Cone", false);
			Prefab("Items/ConeDemar", "DiscCone", false);
			Prefab("Items/EstacaNormal", "Stick", false);
			Prefab("Items/EstacaFlag", "FlagStick", false);
			Prefab("Items/EscadaHorizontal", "LadderH", false);
			Prefab("Items/EscadaVertical", "LadderV", false);
			Prefab("Items/Bambole", "Ring", false);
			foreach (string lBand in new string[] { "NEAR", "MEDIUM", "FAR" })
			{
				Resources.Register("Fonts/FUTURABC_" + lBand, new Font());
			}
		}

		private static void Prefab(string path, string tag, bool player)
		{
			GameObject lPrefab = new GameObject(path.Substring(path.IndexOf('/') + 1));
			lPrefab.tag = tag;
			GameObject lBody = new GameObject("Body");
			lBody.AddComponent<Renderer>();
			lBody.transform.parent = lPrefab.transform;
			if (tag == "Bola")
			{
				GameObject lMesh = new GameObject("Mesh");
				lMesh.AddComponent<MeshFilter>();
				lMesh.transform.parent = lPrefab.transform;
			}
			if (player)
			{
				lPrefab.AddComponent<BoxCollider>();
			}
			Resources.Register(path, lPrefab);
		}
	}
}
