// The start: builds the example level and reads stdin, one line a step: "N" runs N frames with no
// input, "N INPUT" runs N frames holding INPUT (a button or key name, or an axis as Name=value).
// After each step it prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static readonly string[] Buttons = { "Fire1", "Fire2", "Switch Weapons", "Charge/Uncharge Weapon", "Jump", "Escape" };
	static readonly string[] Axes = { "Horizontal", "Vertical" };

	static void Main()
	{
		Level level = Level.Build();
		Dictionary<HexTerrain, float> startHeights = level.hexes.ToDictionary(hex => hex, hex => hex.transform.position.y);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			string[] parts = line.Trim().Split(' ', 2);
			if (!int.TryParse(parts[0], out int frames) || frames < 0 || (parts.Length > 1 && !Readable(parts[1])))
			{
				Console.WriteLine("can't read: " + line);
				continue;
			}
			Input.Hold(parts.Skip(1).ToArray());
			for (int i = 0; i < frames && !Application.hasQuit; i++)
				Engine.Frame();
			Console.WriteLine(State(level, startHeights));
		}
	}

	static bool Readable(string input)
	{
		string[] axis = input.Split('=');
		return axis.Length == 1 ? Buttons.Contains(input)
			: axis.Length == 2 && Axes.Contains(axis[0]) && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
	}

	static string State(Level level, Dictionary<HexTerrain, float> startHeights)
	{
		var hud = GUI.drawn.Select(d => d.image ? d.image.name + " at " + (d.where.x + d.where.width / 2) + "," + (d.where.y + d.where.height / 2) : d.text.Replace("\n", " "));
		var enemies = UnityEngine.Object.FindObjectsOfType(typeof(Damageable)).Cast<Damageable>().Where(d => d.team == Team.eMonster)
			.Select(d => d.name + " " + d.Health() + "hp " + d.transform.position);
		var moved = level.hexes.Where(hex => hex.transform.position.y != startHeights[hex])
			.Select(hex => hex.name + " y=" + hex.transform.position.y.ToString("F1", CultureInfo.InvariantCulture));
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} player={1} health={2} charge={3} | hud: {4} | enemies: {5} | hexes moved: {6}",
			Time.time, level.player.transform.position, level.player.GetComponent<Damageable>().Health(),
			level.player.GetComponent<HexTerrainManipulator>().chargeRemaining, string.Join(" / ", hud), string.Join(", ", enemies), string.Join(", ", moved));
	}
}
