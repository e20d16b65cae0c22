/*
 * Checks the story opening, winning, quitting through the separate program, and the fixed screen
 * items. Every test shares static state: the scene searched by FindObjectsOfType, GUI.drawn, and
 * the Console.Out that Play swaps. The assembly attribute therefore runs the tests one at a time.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StoryTests
{
	[Fact]
	public void StoryOpeningRunsInOrderAndActivatesTheTools()
	{
		Level level = Level.Build();
		AudioSource music = level.player.GetComponent<PlayerLogic>().musicPlayer;
		// With no warm-up, the intro ignores walking and firing. After 100 frames only the intro
		// and music sounds have played, and the player is still at x=-3.7.
		var sounds = Play.Frames(50, "Vertical=1", "Fire1", "Fire2");
		Assert.Equal(0.5f, music.volume);
		sounds.AddRange(Play.Frames(50, "Vertical=1", "Fire1", "Fire2"));
		Assert.Equal(new[] { "sound: intro", "sound: music" }, sounds.Where(l => l.StartsWith("sound")));
		Assert.Equal(1f, music.volume);
		Assert.Equal(-3.7, level.player.transform.position.x, 1);
		Assert.Empty(Play.Alive<EnemyRunnerBot>());
		Play.Frames(60);
		// The enemies, the beacon and the crate appear within the next 60 frames, and after that
		// walking works.
		Assert.Single(Play.Alive<EnemyRunnerBot>());
		Assert.Single(Play.Alive<EnemyFixBot>());
		Assert.True(level.beacon.GetComponent<Renderer>().enabled);
		Assert.Single(Play.Alive<Rigidbody>(), body => body.name == "Crate(Clone)");
		Play.Frames(10, "Vertical=1");
		Assert.True(level.player.transform.position.x > -3);
	}

	[Fact]
	public void WalkingIntoTheTriggerWinsTheGame()
	{
		Level level = Play.Start(150);
		Play.Until(() => Play.Labels().Any(l => l.StartsWith("You beat my #7DFPS game")), "Horizontal=-1");
		Assert.InRange(level.player.transform.position.z, 4.8f, 7.5f);
	}

	[Fact]
	public void EscapeQuitsAndTheRunEnds()
	{
		// Runs the built program as its own process, with stdin written and then closed.
		var start = new ProcessStartInfo("dotnet", typeof(Level).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process game = Process.Start(start);
		game.StandardInput.Write("150\nfly\n5 Escape\n5\n");
		game.StandardInput.Close();
		string[] lines = game.StandardOutput.ReadToEnd().Split('\n');
		game.WaitForExit();
		Assert.Contains("can't read: fly", lines);
		// The first 150 frames end at t=3.00, 0.02 s each, and fly is rejected. Escape quits after
		// one frame, at t=3.02, which ends the loop, so the last 5 is never run.
		Assert.Equal(new[] { "t=3.00", "t=3.02" }, lines.Where(l => l.StartsWith("t=")).Select(l => l.Substring(0, 6)));
	}

	[Fact]
	public void ScreenFurnitureIsInPlace()
	{
		Level level = Play.Start(2);
		Rect crosshair = GUI.drawn.Single(d => d.image).where;
		// The crosshair is the only texture drawn, and it is centred on the 800x600 screen.
		Assert.Equal(400, crosshair.x + crosshair.width / 2, 0);
		Assert.Equal(300, crosshair.y + crosshair.height / 2, 0);
		// the gun stood 0.5 before the camera when it was anchored to the bottom left corner
		Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0.5f));
		// At depth 0.5, the bottom-left corner in camera space is 0.5 times (-tan 30° x 800/600,
		// -tan 30°, 1), about (-0.385, -0.289, 0.5).
		Assert.True(Vector3.Distance(corner, level.gunModel.GetComponent<ScreenAnchor>().anchorTransform.position) < 0.001f);
		Assert.Equal(WrapMode.Loop, level.beacon.GetComponent<Animation>().wrapMode);
	}
}
