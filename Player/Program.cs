// The start of the game engine's player for one scene script: `mono Player.exe <ScriptName>` builds
// the script's scene and runs the frame loop until the player quits.
using System;
using System.Threading;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: mono Player.exe BaskScript|HandScript|SoccerScript|NewBehaviourScript");
				return 2;
			}
			Scene.Build(args[0]);
			// Ctrl+C closes the player as closing its window does.
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				Application.Quit();
			};
			if (!Console.IsInputRedirected)
			{
				Thread lKeys = new Thread(ReadKeys);
				lKeys.IsBackground = true;
				lKeys.Start();
			}
			PlayerLoop.Run();
			return 0;
		}

		/// <summary>
		/// Keys typed in the terminal feed the player's keyboard: n, m, f and Escape.
		/// </summary>
		private static void ReadKeys()
		{
			while (true)
			{
				ConsoleKeyInfo lKey = Console.ReadKey(true);
				switch (lKey.Key)
				{
					case ConsoleKey.Escape: Input.PressKey(KeyCode.Escape); break;
					case ConsoleKey.F: Input.PressKey(KeyCode.F); break;
					case ConsoleKey.M: Input.PressKey(KeyCode.M); break;
					case ConsoleKey.N: Input.PressKey(KeyCode.N); break;
				}
			}
		}
	}
}
