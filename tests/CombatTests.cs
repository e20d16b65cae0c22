/*
 * Drives the example level through Play to check shooting and the two enemy bots. Each test builds
 * a fresh level and lets it warm up for some frames, then holds input and asserts on printed
 * sounds, health, spawned effects and positions. Frame counts assume 0.02 s a frame, so 25 frames
 * is half a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	[Fact]
	public void Fire1ShootsTheRunnerAtMostOncePerTimeBetweenShots()
	{
		Level level = Play.Start(250);
		GunHand gun = level.player.GetComponent<GunHand>();
		Damageable runner = Play.Alive<EnemyRunnerBot>().Single().GetComponent<Damageable>();
		// The shot sound must be the only line printed in that frame. A second held frame prints
		// nothing because the gun is still between shots.
		Assert.Equal(new[] { "sound: shot" }, Play.Frames(1, "Fire1"));
		Assert.True(gun.weaponModel.GetComponent<Animation>().IsPlaying("attack"));
		Assert.Single(Play.Alive<SelfDestructor>(), effect => effect.name == "MuzzleFlash(Clone)" && effect.transform.parent == gun.effectsTransform);
		Assert.Single(Play.Alive<Projectile>());
		Assert.Empty(Play.Frames(1, "Fire1"));
		// By the second frame the projectile has reached the runner and is gone, and the runner is
		// down to 2 health.
		Assert.Empty(Play.Alive<Projectile>());
		Assert.Equal(2, runner.Health());
		Play.Frames(25);
		// Fire1 fires again 27 frames, or 0.54 s, after the first shot.
		Assert.Single(Play.Frames(1, "Fire1"));
	}

	[Fact]
	public void ProjectilesPassTheirOwnTeamAndSelfDestruct()
	{
		Level level = Play.Start(150);
		// The projectile is spawned on the player itself. After 10 frames the player still has 20
		// health, so it passed its own team, and it is destroyed within 100 more frames.
		Object shot = Object.Instantiate(level.player.GetComponent<GunHand>().projectilePrefab, level.player.transform.position, Quaternion.identity);
		Play.Frames(10);
		Assert.True(shot);
		Assert.Equal(20, level.player.GetComponent<Damageable>().Health());
		Play.Frames(100);
		Assert.False(shot);
	}

	[Fact]
	public void HitsSpawnTheHitEffectAndDeathLeavesDebrisThatShrinksAndGoes()
	{
		Play.Start(250);
		EnemyRunnerBot runner = Play.Alive<EnemyRunnerBot>().Single();
		Play.Frames(2, "Fire1");
		Assert.Single(Play.Alive<SelfDestructor>(), effect => effect.name == "HitEffect(Clone)");
		Play.Frames(28);
		Play.Frames(30, "Fire1");
		Play.Frames(30, "Fire1");
		Assert.False(runner);
		var debris = Play.Alive<RandVelocity>();
		// Three debris pieces are left. After 60 frames two of them are more than 0.2 apart and
		// all have shrunk below scale 1, and none lasts 20 frames more.
		Assert.Equal(3, debris.Count);
		Play.Frames(60);
		Assert.True(Vector3.Distance(debris[0].transform.position, debris[1].transform.position) > 0.2f);
		Assert.All(debris, piece => Assert.True(piece.transform.localScale.x < 1));
		Play.Frames(20);
		Assert.Empty(Play.Alive<RandVelocity>());
	}

	[Fact]
	public void TheFixBotClimbsTheWallFliesAtThePlayerAndExplodes()
	{
		Level level = Play.Start(140);
		EnemyFixBot bot = Play.Alive<EnemyFixBot>().Single();
		Assert.True(bot.transform.position.y < 0.8f);
		Play.Until(() => bot.transform.position.x < 5);
		Assert.True(bot.transform.position.y > 0.95f);
		// A yaw of about 270 degrees turns the model toward -x, the player's side. The watcher's
		// yaw is checked to the whole degree.
		Assert.InRange(bot.enemyModel.transform.eulerAngles.y, 260, 280);
		Assert.Equal(330, level.watcher.transform.eulerAngles.y, 0);
		Play.Until(() => !bot);
		// The explosion takes 10 of the player's 20 health.
		Assert.Equal(10, level.player.GetComponent<Damageable>().Health());
		Assert.Single(Play.Alive<SelfDestructor>(), effect => effect.name == "Explosion(Clone)");
		Assert.Single(Play.Alive<SelfDestructor>(), effect => effect.name == "FixBotDeath(Clone)");
	}

	[Fact]
	public void TheFixBotClimbsAsSoonAsAHexStandsBetweenItAndThePlayer()
	{
		Level level = Play.Start(140);
		EnemyFixBot bot = Play.Alive<EnemyFixBot>().Single();
		Play.Frames(30, "Vertical=-1");
		Play.Frames(30);
		Play.Frames(1, "Fire2");
		Play.Frames(30);
		// After walking back, the crosshair hex Hex(-1,0) has been raised to 5. Putting the bot on
		// Hex(0,0) leaves that raised hex between it and the player.
		bot.transform.position = Level.HexTop(0, 0) + new Vector3(0, 0.5f, 0);
		Play.Frames(20);
		Assert.Equal(5, level.Hex(-1, 0).transform.position.y, 1);
		Assert.Equal(0, bot.transform.position.x, 1);
		// Within 20 frames the bot stays over x=0 yet rises above 0.8, so it climbs where it
		// stands instead of walking on.
		Assert.True(bot.transform.position.y > 0.8f);
	}
}
