using System;
using UnityEngine;

/// <summary>
/// The start: does Unity's part and no more. Registers the scene builders under the names the game
/// uses, loads the first scene, then runs the input lines read from stdin.
/// Usage: dotnet run --project example [SCENE] [--touch]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = Scenes.Title;
		foreach (string arg in args)
		{
			if (arg == "--touch")
				EngineHost.SetDeviceType(DeviceType.Handheld);
			else
				scene = arg;
		}
		Scenes.Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line))
				break;
		}
		return 0;
	}
}
