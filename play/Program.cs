// The start: boots the game and runs the commands typed on standard input, one a line.
using System;
using System.IO;
using UnityEngine;

namespace Play
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataFolder = "play-data";
			for (int i = 0; i < args.Length; i++)
				if (args[i] == "--data" && i + 1 < args.Length) dataFolder = args[++i];

			Game.Boot(Path.GetFullPath(dataFolder));
			string line;
			while (!Player.quit && !Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Player.Run(line)) Console.WriteLine("? " + line.Trim());
			}
			return 0;
		}
	}
}
