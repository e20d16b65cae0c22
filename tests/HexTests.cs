/*
 * Checks the hex tool and how moving hexes treat what touches them. The tests cover the highlight
 * under the crosshair, raising and lowering the aimed hex with Fire2, the charged shot that moves
 * the six neighbours as well, and hexes that carry, fling and hurt what stands on them or is in
 * the way. They also follow the runner's climb. After Start(150) the crosshair is on Hex(0,0),
 * which several tests rely on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HexTests
{
	/// <summary>
	/// Moves the runner spawner to the top of Hex(0,0), shifted along x by offset, and spawns one
	/// there. The single frame lets the new runner exist before the search, and the last runner
	/// found is taken as the new one.
	/// </summary>
	static EnemyRunnerBot RunnerOnTheHexAhead(Level level, float offset)
	{
		level.runnerSpawner.transform.position = Level.HexTop(0, 0) + new Vector3(offset, 0, 0);
		level.runnerSpawner.SpawnObject();
		Play.Frames(1);
		return Play.Alive<EnemyRunnerBot>().Last();
	}

	[Fact]
	public void TheHexUnderTheCrosshairIsHighlightedAndChargingHighlightsItsNeighbours()
	{
		Play.Start(150);
		FadeAndDie primary = Play.Alive<FadeAndDie>().Single();
		Assert.Equal("Hex(0,0)", primary.transform.parent.name);
		Assert.True(primary.GetComponent<HighlightInfo>().isPrimary);
		// After 100 more frames the primary highlight is still there, held at half alpha rather
		// than fading out.
		Play.Frames(100);
		Assert.True(primary);
		Assert.Equal(0.5f, primary.fadedRenderer.material.color.a, 2);
		Play.Frames(2, "Charge/Uncharge Weapon");
		// Six non-primary highlights are expected, one for each neighbour of a hex in a hex grid.
		Assert.Equal(6, Play.Alive<HighlightInfo>().Count(highlight => !highlight.isPrimary));
		Play.Frames(1, "Charge/Uncharge Weapon");
		Play.Frames(60);
		Assert.Single(Play.Alive<HighlightInfo>());
	}

	[Fact]
	public void Fire2ShiftsTheHexBy5UpToMaxYMovementAndSwitchingLowersIt()
	{
		Level level = Play.Start(150);
		HexTerrain hex = level.Hex(0, 0);
		Color original = hex.GetComponent<Renderer>().material.color;
		Play.Frames(1, "Fire2");
		// A second press one frame after the first adds nothing, so the hex ends at 5, not 10.
		Play.Frames(1, "Fire2");
		Play.Frames(30);
		Assert.Equal(5, hex.transform.position.y);
		Play.Frames(30, "Fire2");
		Play.Frames(30, "Fire2");
		Play.Frames(30, "Fire2");
		// Three more 30-frame holds would reach 20, but the height stops at 15. The capped hex
		// takes the disabled colour and loses its highlight.
		Assert.Equal(15, hex.transform.position.y);
		Assert.Equal(hex.disabledColor.r, hex.GetComponent<Renderer>().material.color.r);
		Assert.Empty(Play.Alive<HighlightInfo>());
		Play.Frames(2, "Switch Weapons");
		Assert.True(level.toolModel.GetComponent<Animation>().IsPlaying("down-idle"));
		Assert.Single(Play.Alive<SelfDestructor>(), effect => effect.name == "SwitchEffect(Clone)");
		Assert.Single(Play.Alive<HighlightInfo>(), highlight => highlight.isPrimary);
		// After switching, Fire2 lowers instead. One hold takes the hex from 15 to 10 and restores
		// its original colour.
		Play.Frames(30, "Fire2");
		Assert.Equal(10, hex.transform.position.y);
		Assert.Equal(original.r, hex.GetComponent<Renderer>().material.color.r);
	}

	[Fact]
	public void AChargedShotBurstsTheHexAndItsNeighboursAndUsesTheLastCharge()
	{
		Level level = Play.Start(150);
		HexTerrainManipulator tool = level.player.GetComponent<HexTerrainManipulator>();
		var heights = level.hexes.ToDictionary(hex => hex, hex => hex.transform.position.y);
		// Only one charge is left, so the burst uses it up and charging again afterwards fails.
		tool.chargeRemaining = 1;
		Play.Frames(1, "Charge/Uncharge Weapon");
		Assert.True(tool.chargeEffects.emit);
		Assert.Contains("  charged", Play.Labels());
		Play.Frames(30, "Fire2");
		Assert.Equal(10, level.Hex(0, 0).transform.position.y);
		// Seven hexes rise: the aimed one to 10 and its six neighbours.
		Assert.Equal(7, level.hexes.Count(hex => hex.transform.position.y > heights[hex]));
		Assert.Equal(0, tool.chargeRemaining);
		Assert.False(tool.IsCharged());
		Assert.False(tool.chargeEffects.emit);
		Play.Frames(1, "Charge/Uncharge Weapon");
		Assert.False(tool.IsCharged());
	}

	[Fact]
	public void ARisingHexCarriesAndFlingsWhatStandsOnItAndDamagesWhatIsInTheWay()
	{
		Level level = Play.Start(150);
		Play.Frames(12, "Vertical=1");
		EnemyRunnerBot runner = RunnerOnTheHexAhead(level, 0);
		// The fix bot is placed in the path of the rising hex, so the hit leaves it at 1 health.
		var fixBot = (GameObject)Object.Instantiate(level.fixBotSpawner.spawnedObject, new Vector3(1.2f, 2.5f, 0), Quaternion.identity);
		Play.Frames(1, "Fire2");
		Play.Frames(3);
		Assert.InRange(runner.transform.position.y, 2, 4);
		// After three frames the runner is between 2 and 4 and kinematic, so it is riding the hex
		// up.
		Assert.True(runner.rigidbody.isKinematic);
		Assert.Equal(1, fixBot.GetComponent<Damageable>().Health());
		Play.Until(() => runner.transform.position.y > 6);
		// Once past 6 it has been flung off, with fall damage armed.
		Assert.True(runner.transform.position.y > 6 && runner.GetComponentInChildren<FallDamage>().IsActivated());
		Play.Until(() => level.player.transform.position.y > 8);
		Assert.True(level.player.transform.position.y > 8);
	}

	[Fact]
	public void LoweringArmsFallDamageThatHurtsOnLanding()
	{
		Level level = Play.Start(150);
		// on the far side, with no pit wall within its climbing reach on the way to the player
		EnemyRunnerBot runner = RunnerOnTheHexAhead(level, 1.2f);
		Play.Frames(1, "Switch Weapons");
		Play.Frames(1, "Fire2");
		FallDamage fall = runner.GetComponentInChildren<FallDamage>();
		// Fall damage arms as soon as the hex drops. It disarms on landing at y=-5, leaving the
		// runner at 1 health with rotation frozen again.
		Assert.True(fall.IsActivated());
		Play.Until(() => !fall.IsActivated());
		Assert.Equal(-5, runner.transform.position.y, 1);
		Assert.Equal(1, runner.GetComponent<Damageable>().Health());
		Assert.Equal(RigidbodyConstraints.FreezeRotation, runner.rigidbody.constraints);
	}

	[Fact]
	public void TheRunnerClimbsTheWallAndRunsToThePlayerFacingIt()
	{
		Level level = Play.Start(140);
		EnemyRunnerBot runner = Play.Alive<EnemyRunnerBot>().Single();
		Animation model = runner.enemyModel.GetComponent<Animation>();
		// The runner turns gravity off while climbing and back on once it runs across the top,
		// above 0.9.
		Play.Until(() => !runner.rigidbody.useGravity);
		Assert.True(model.IsPlaying("climb"));
		Play.Until(() => runner.rigidbody.useGravity);
		Assert.True(model.IsPlaying("run"));
		Assert.True(runner.transform.position.y > 0.9f);
		Play.Until(() => Vector3.Distance(runner.transform.position, level.player.transform.position) < 1.5f);
		Assert.InRange(runner.enemyModel.transform.eulerAngles.y, 260, 280);
	}
}
