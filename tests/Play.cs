using System.Collections.Generic;
using NativeBox2D;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene from example/'s builders on a fresh engine, keeps what it prints, and plays input
/// lines as example/ reads them.
/// </summary>
public static class Play
{
	public static readonly List<string> Lines = new List<string>();

	public static void Start(string scene, bool handheld = false)
	{
		EngineHost.Reset();
		Lines.Clear();
		EngineHost.Output = Lines.Add;
		StartMenuTest.GoDirectlyToChracterScene = false;
		if (handheld)
			EngineHost.SetDeviceType(DeviceType.Handheld);
		Scenes.Start(scene);
	}

	public static void Input(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
	}

	public static bool Printed(string line)
	{
		return Lines.Contains(line);
	}

	/// <summary>The food is put at a point and thrown with a velocity; then the frames run.</summary>
	public static void Throw(FoodGameObject food, Vector3 at, Vector2 velocity, int frames)
	{
		food.trans.position = at;
		B2D.SetLinearVelocity(food.body.body, velocity);
		Input("frames " + frames);
	}

	/// <summary>The audio source now holding that clip, or null.</summary>
	public static AudioSource Source(string clip)
	{
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
			if (source.clip != null && source.clip.name == clip)
				return source;
		return null;
	}
}
