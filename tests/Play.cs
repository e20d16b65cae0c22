using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Runs frames of the example level as the start does, holding the input a player would type,
// and returns the lines the stand-in printed meanwhile.
static class Play
{
	public static List<string> Frames(int frames, params string[] input)
	{
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Input.Hold(input);
			for (int i = 0; i < frames; i++)
				Engine.Frame();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
	}

	public static List<T> Alive<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();
	}
}
