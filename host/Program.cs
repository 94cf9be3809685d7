// The example host: starts the game at scn_loading, as Unity would, then reads typed commands
// (see Commands) from standard input until quit. Options: --promo-port N, where the
// cross-promotion server stand-in listens on 127.0.0.1 (8765 if not given), and --installed
// a,b,..., the packages the stand-in phone has installed.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--promo-port")
			{
				Scenes.promoServer = "http://127.0.0.1:" + int.Parse(args[i + 1]);
			}
			else if (args[i] == "--installed")
			{
				AndroidJavaObject.installedPackages.AddRange(args[i + 1].Split(','));
			}
		}
		Engine.sceneBuilder = Scenes.Build;
		SceneManager.LoadScene("scn_loading");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			try
			{
				string output = Commands.Run(line);
				if (output.Length > 0)
				{
					Console.WriteLine(output);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Can't run \"" + line + "\": " + e.Message);
			}
		}
	}
}
