/*
 * Exercises the player: walking, jumping and landing, and the HUD's health, charge and hit-warning
 * labels. It also covers dying and respawning at the start or at a reached checkpoint, and pushing
 * the crate. Health starts at 20, and a fix bot placed 1.5 units beside the player takes 10 of it
 * within two frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void AxesWalkAndJumpLiftsThePlayerWhoFallsBackOntoTheHexes()
	{
		Level level = Play.Start(150);
		Play.Frames(20, "Horizontal=1");
		// Positive Horizontal walks toward -z, and 20 frames take the player from z=0 to about
		// -2.3.
		Assert.Equal(-2.3, level.player.transform.position.z, 1);
		Play.Frames(10, "Jump");
		Assert.True(level.player.transform.position.y > 1.8f);
		Play.Frames(50);
		// Fifty frames after the jump the player is standing at y=1 again.
		Assert.Equal(1, level.player.transform.position.y, 2);
	}

	[Fact]
	public void HitsShowAWarningForASecondUnlessInvincible()
	{
		Level level = Play.Start(150);
		Damageable health = level.player.GetComponent<Damageable>();
		// The labels are compared exactly, including the leading space before health.
		Assert.Equal(new[] { " health: 20", "charge: 3" }, Play.Labels());
		Play.FixBotBeside(level);
		Play.Frames(2);
		Assert.Equal(10, health.Health());
		Assert.Contains("warning!", Play.Labels());
		Play.Frames(50);
		// The warning has gone after 50 frames, one second.
		Assert.DoesNotContain("warning!", Play.Labels());
		health.MakeInvincible();
		Play.FixBotBeside(level);
		Play.Frames(2);
		Assert.Equal(10, health.Health());
	}

	[Fact]
	public void DyingRespawnsAboveTheStartWithHealthRestoredAndSoundsInTurn()
	{
		Level level = Play.Start(150);
		Damageable health = level.player.GetComponent<Damageable>();
		Play.FixBotBeside(level);
		Play.Frames(2);
		// off the back of the patch into the killer volume
		var lines = Play.Until(() => health.Health() == 20, "Vertical=-1");
		Vector3 respawned = level.player.transform.position;
		// The respawn is at the start's x and z but 4.5 to 6 up, so the player drops back onto the
		// hexes.
		Assert.Equal(-3.7, respawned.x, 0);
		Assert.Equal(0, respawned.z, 1);
		Assert.InRange(respawned.y, 4.5f, 6);
		Assert.Contains("health and charge restored!", Play.Labels());
		Play.Frames(100);
		Play.FixBotBeside(level);
		Play.FixBotBeside(level);
		lines.AddRange(Play.Frames(2));
		Assert.Equal(20, health.Health());
		// Lines from the death span and from the last two frames are joined. Across them each
		// respawn sound plays once, respawn-1 before respawn-2.
		Assert.Equal(new[] { "sound: respawn-1", "sound: respawn-2" }, lines.Where(l => l.StartsWith("sound: respawn")));
	}

	[Fact]
	public void ACheckpointSoundsOnceAndRespawnsGoThere()
	{
		Level level = Play.Start(150);
		AudioSource music = level.player.GetComponent<PlayerLogic>().musicPlayer;
		Vector3 checkpoint = level.checkpoint.transform.position;
		var lines = Play.Until(() => Vector3.Distance(level.player.transform.position, checkpoint) <= 2, "Horizontal=1");
		// Reaching the checkpoint halves the music volume, and 60 frames later it is back to 1.
		Assert.Equal(0.5f, music.volume);
		Play.Frames(60);
		Assert.Equal(1f, music.volume);
		lines.AddRange(Play.Until(() => level.player.transform.position.y < -30, "Horizontal=1"));
		lines.AddRange(Play.Until(() => level.player.transform.position.y > 0));
		// Falling past y=-30 and coming back above 0 lands at the checkpoint's x and z. The
		// checkpoint sound has still played only once in total.
		Assert.Equal(checkpoint.x, level.player.transform.position.x, 1);
		Assert.Equal(checkpoint.z, level.player.transform.position.z, 1);
		lines.AddRange(Play.Frames(60));
		Assert.Single(lines, "sound: checkpoint");
	}

	[Fact]
	public void TheCrateTouchingThePlayerIsPushedAway()
	{
		Level level = Play.Start(160);
		Rigidbody crate = Play.Alive<Rigidbody>().Single(body => body.name == "Crate(Clone)");
		Play.Frames(40, "Horizontal=-1");
		// Negative Horizontal walks toward +z, and for 40 frames that pushes the crate ahead of
		// the player.
		Assert.True(crate.velocity.z > 0.3f);
		Assert.True(crate.transform.position.z > 3.4f);
	}
}
