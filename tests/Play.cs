using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Runs frames of the example level as the start does, holding the input a player would type,
// and returns the lines the stand-in printed meanwhile.
static class Play
{
	public static Level Start(int frames)
	{
		Level level = Level.Build();
		Frames(frames);
		return level;
	}

	public static List<string> Frames(int frames, params string[] input)
	{
		int run = 0;
		// Done is checked before each frame, so exactly this many frames run. For 1, the check
		// sees 0 and then 1.
		return Until(() => run++ == frames, input);
	}

	// At most 30 seconds of frames.
	public static List<string> Until(Func<bool> done, params string[] input)
	{
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Input.Hold(input);
			for (int i = 0; i < 1500 && !done(); i++)
				Engine.Frame();
		}
		finally
		{
			// Restored in finally, so a failing frame still leaves output going to the console.
			Console.SetOut(console);
		}
		// Empty entries are dropped, so a trailing newline adds no line.
		return printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
	}

	public static List<T> Alive<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();
	}

	public static List<string> Labels()
	{
		return GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToList();
	}

	public static GameObject FixBotBeside(Level level)
	{
		return (GameObject)UnityEngine.Object.Instantiate(level.fixBotSpawner.spawnedObject, level.player.transform.position + new Vector3(1.5f, 0, 0), Quaternion.identity);
	}
}
