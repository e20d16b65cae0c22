// The example level: builds in code what a Unity scene would hold, each component of the game once,
// wired as the scripts expect. Art is plain placeholders: untextured boxes and silent clips.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds what a host needs after Build: the player, the hex columns, the two spawners, the
/// checkpoint, the beacon, the watcher and the gun and tool models.
/// </summary>
public class Level
{
	public GameObject player;
	/// <summary>
	/// Filled in the order of Build's q-then-r loops: 19 columns, those with q and r from -2 to 2
	/// and |q + r| at most 2.
	/// </summary>
	public List<HexTerrain> hexes = new List<HexTerrain>();
	public Spawner runnerSpawner, fixBotSpawner;
	public Checkpoint checkpoint;
	public GameObject beacon, watcher, gunModel, toolModel;

	// Hex (q, r) of the patch: its top face's centre, 3.7 from each neighbour as HexTerrain's search expects.
	public static Vector3 HexTop(int q, int r) { return new Vector3(3.7f * q + 1.85f * r, 0, 3.2043f * r); }

	public HexTerrain Hex(int q, int r)
	{
		// Matches the name Build gives each column, so Hex(1, 0) looks for "Hex(1,0)" and Hex(-1,
		// 0) for "Hex(-1,0)"; a pair outside the patch matches nothing, and List.Find then returns
		// null.
		return hexes.Find(hex => hex.name == "Hex(" + q + "," + r + ")");
	}

	/// <summary>
	/// Engine.Reset comes first, so objects, routines and input from an earlier build are dropped.
	/// Prefabs come next, because the hexes, the gun, the spawners and the story take references to
	/// them; the story's chain is linked last.
	/// </summary>
	public static Level Build()
	{
		// Also sets the frame count and the random seed back to 0, so every build starts at time 0
		// with the same random sequence.
		Engine.Reset();
		var level = new Level();

		// prefabs
		FadeAndDie primaryHighlight = Highlight("PrimaryHighlight", true);
		FadeAndDie secondaryHighlight = Highlight("SecondaryHighlight", false);
		// One hit effect is shared as the hitPrefab of both enemy kinds.
		GameObject hitEffect = Effect("HitEffect", 0.5f);

		GameObject shot = new GameObject("Projectile");
		Box(shot, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero, true);
		// With gravity off, a shot keeps whatever velocity it is given.
		shot.AddComponent<Rigidbody>().useGravity = false;
		Projectile projectile = shot.AddComponent<Projectile>();
		projectile.team = Team.ePlayer;
		projectile.damage = 1;
		shot.AddComponent<SelfDestructor>().lifeSeconds = 2;
		// Removed from the frames, so this template never updates itself; only its Instantiate
		// clones run.
		Engine.Prefab(shot);

		GameObject runner = new GameObject("RunnerBot");
		// The box is 1.8 high and centred 0.9 up, so its bottom sits at the object's origin.
		Box(runner, new Vector3(1, 1.8f, 1), new Vector3(0, 0.9f, 0), false);
		Rigidbody runnerBody = runner.AddComponent<Rigidbody>();
		runnerBody.drag = 5;
		// Frozen rotation keeps the runner upright when it is pushed.
		runnerBody.constraints = RigidbodyConstraints.FreezeRotation;
		runner.AddComponent<HexTerrainChild>();
		Damageable runnerHealth = Enemy(runner, 3);
		// A child trigger the same size as the body, whose FallDamage is pointed at the runner's
		// own Damageable rather than one of its own.
		GameObject runnerFeet = Make("RunnerFeet", Vector3.zero, runner.transform);
		Box(runnerFeet, new Vector3(1, 1.8f, 1), new Vector3(0, 0.9f, 0), true);
		runnerFeet.AddComponent<FallDamage>().damageable = runnerHealth;
		EnemyRunnerBot runnerBot = runner.AddComponent<EnemyRunnerBot>();
		runnerBot.enemyModel = Model("RunnerModel", runner.transform);
		runnerBot.deathPrefab = Debris("RunnerDeath");
		runnerBot.hitPrefab = hitEffect;
		// Called only after the model, the feet and their colliders are parented, because Prefab
		// recurses through the children present at that moment; a child added later would stay in
		// the frames.
		Engine.Prefab(runner);

		GameObject fixBot = new GameObject("FixBot");
		// A trigger collider and no gravity: the fix bot floats and does not block other bodies.
		Box(fixBot, new Vector3(1, 1, 1), Vector3.zero, true);
		fixBot.AddComponent<Rigidbody>().useGravity = false;
		Enemy(fixBot, 2);
		fixBot.AddComponent<LiftDamage>();
		// The fix bot carries both EnemyKamikaze and EnemyFixBot on the same object.
		EnemyKamikaze kamikaze = fixBot.AddComponent<EnemyKamikaze>();
		kamikaze.suicideEffect = Effect("Explosion", 1);
		kamikaze.suicideDist = 2;
		EnemyFixBot fixer = fixBot.AddComponent<EnemyFixBot>();
		fixer.enemyModel = Model("FixBotModel", fixBot.transform);
		fixer.deathPrefab = Debris("FixBotDeath");
		fixer.hitPrefab = hitEffect;
		Engine.Prefab(fixBot);

		GameObject crate = new GameObject("Crate");
		Box(crate, new Vector3(1, 1, 1), Vector3.zero, false);
		crate.AddComponent<Rigidbody>().drag = 2;
		Paint(crate, new Color(0.6f, 0.4f, 0.2f, 1));
		Engine.Prefab(crate);

		// the patch of hex columns: each transform on its top face, its collider below it; the
		// column ahead of the start stands 1 higher, a wall on the enemies' way
		AudioClip hexMove = Clip("hex-move", 0.3f);
		// HexTop spaces neighbours 3.7 apart: Hex(1,0) lies at (3.7, 0, 0), and Hex(0,1) at (1.85,
		// 0, 3.2043), whose distance from the origin is √(1.85² + 3.2043²) = √13.69 = 3.7.
		for (int q = -2; q <= 2; q++)
			for (int r = -2; r <= 2; r++)
				if (System.Math.Abs(q + r) <= 2)
				{
					// The raised column Hex(1,0) stands at (3.7, 1, 0), between the player's start
					// at x = -3.7 and the spawners over Hex(2,0) at x = 7.4.
					GameObject column = Make("Hex(" + q + "," + r + ")", HexTop(q, r) + (q == 1 && r == 0 ? new Vector3(0, 1, 0) : Vector3.zero), null);
					// The collider is 30 high and centred 15 below the transform, so it spans y
					// from -30 up to 0 and its top is flush with the top face. Its 3.7 by 3.2043
					// footprint matches the neighbour and row spacing.
					Box(column, new Vector3(3.7f, 30, 3.2043f), new Vector3(0, -15, 0), false);
					Paint(column, new Color(0.5f, 0.5f, 0.5f, 1));
					HexTerrain hex = column.AddComponent<HexTerrain>();
					hex.terrainTransform = column.transform;
					hex.disabledColor = new Color(0.3f, 0.1f, 0.1f, 1);
					hex.primaryHighlightPrefab = primaryHighlight;
					hex.secondaryHighlightPrefab = secondaryHighlight;
					// All columns share one clip, but each has its own AudioSource.
					hex.moveSound = Sound(column, hexMove);
					level.hexes.Add(hex);
				}

		// the player, facing +x with the camera looking down at the hex ahead; movement, gun and
		// hex tool wait for the story to activate them
		GameObject player = level.player = Make("Player", HexTop(-1, 0) + new Vector3(0, 1, 0), null);
		// A 90-degree turn about y takes the local forward (0, 0, 1) to (1, 0, 0), so the player
		// faces +x.
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		// FPSInputController's Start looks up CharacterMotor on this object, and the motor needs a
		// CharacterController, so both are added here by hand.
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<FPSInputController>().activated = false;
		PlayerLogic logic = player.AddComponent<PlayerLogic>();
		// The sound player starts with no clip.
		logic.soundPlayer = Sound(player, null);
		// The music clip lasts 60 seconds: 2,646,000 samples at 44,100 Hz.
		logic.musicPlayer = Sound(player, Clip("music", 60));
		logic.respawnSounds = new AudioClip[] { Clip("respawn-1", 1), Clip("respawn-2", 1) };
		player.AddComponent<PlayerReactions>();
		player.AddComponent<HexTerrainChild>();
		Damageable playerHealth = player.AddComponent<Damageable>();
		playerHealth.team = Team.ePlayer;
		playerHealth.maxHealth = 20;
		player.AddComponent<HexTerrainPicker>();
		player.AddComponent<PlayerCollisionPusher>();

		// The camera is a child placed 1.8 above the player's origin and pitched 26 degrees down
		// while facing +x.
		GameObject eye = Make("Camera", HexTop(-1, 0) + new Vector3(0, 1.8f, 0), player.transform);
		eye.transform.rotation = Quaternion.Euler(26, 90, 0);
		eye.AddComponent<Camera>();

		// Offsets are added in world space: with the player facing +x, 0.6 is forward, 1.4 is up,
		// and +0.5 z is to the player's left. The tool below sits at -0.5 z, on the right.
		GameObject gun = level.gunModel = Make("GunModel", HexTop(-1, 0) + new Vector3(0.6f, 1.4f, 0.5f), player.transform);
		gun.AddComponent<Animation>();
		ScreenAnchor anchor = gun.AddComponent<ScreenAnchor>();
		anchor.goalCorner = 1;
		anchor.anchorTransform = Make("GunCorner", gun.transform.position + new Vector3(-0.1f, -0.1f, 0), gun.transform).transform;
		// The muzzle sits 0.4 further along +x, ahead of the gun, and 0.1 up; it serves as both
		// the shooting and the effects transform.
		GameObject muzzle = Make("Muzzle", gun.transform.position + new Vector3(0.4f, 0.1f, 0), gun.transform);
		GunHand gunHand = player.AddComponent<GunHand>();
		gunHand.weaponModel = gun;
		gunHand.shootingTransform = muzzle.transform;
		gunHand.effectsTransform = muzzle.transform;
		gunHand.shootingEffects = Effect("MuzzleFlash", 0.2f);
		// This is the Projectile component, not its GameObject: Instantiate clones the whole
		// hierarchy and returns the clone's Projectile.
		gunHand.projectilePrefab = projectile;
		gunHand.projectileSpeed = 20;
		gunHand.firingSound = Sound(gun, Clip("shot", 0.2f));
		gunHand.activated = false;

		GameObject tool = level.toolModel = Make("HexToolModel", HexTop(-1, 0) + new Vector3(0.6f, 1.4f, -0.5f), player.transform);
		tool.AddComponent<Animation>();
		HexTerrainManipulator manipulator = player.AddComponent<HexTerrainManipulator>();
		manipulator.itemModel = tool;
		manipulator.switchTransform = tool.transform;
		manipulator.chargeEffects = tool.AddComponent<ParticleEmitter>();
		manipulator.switchEffects = Effect("SwitchEffect", 0.3f);
		manipulator.activated = false;

		HUD hud = player.AddComponent<HUD>();
		hud.hudSkin = new GUISkin();
		hud.warningSkin = new GUISkin();
		hud.chargeSkin = new GUISkin();
		// The texture is named so that Program's printed HUD can show it as "crosshair at x,y".
		player.AddComponent<Crosshairs>().crosshairTexture = new Texture { name = "crosshair" };

		// enemies beyond the wall, a checkpoint and a watcher to the right, the win zone to the left
		level.runnerSpawner = Make("RunnerSpawner", HexTop(2, 0) + new Vector3(0, 0, -1), null).AddComponent<Spawner>();
		// Both spawners are given the prefab GameObjects built above.
		level.runnerSpawner.spawnedObject = runner;
		// This one is 0.6 up and 0.8 along +z from Hex(2,0), while the runner spawner is 1 along
		// -z.
		level.fixBotSpawner = Make("FixBotSpawner", HexTop(2, 0) + new Vector3(0, 0.6f, 0.8f), null).AddComponent<Spawner>();
		level.fixBotSpawner.spawnedObject = fixBot;

		GameObject checkpoint = Make("Checkpoint", HexTop(0, -2) + new Vector3(0, 1, 0), null);
		// The AudioSource is not stored; Checkpoint can reach it through its audio property.
		Sound(checkpoint, Clip("checkpoint", 1));
		level.checkpoint = checkpoint.AddComponent<Checkpoint>();

		level.watcher = Make("Watcher", HexTop(1, -2) + new Vector3(0, 1, 0), null);
		level.watcher.AddComponent<PlayerWatcher>();

		GameObject killer = Make("PlayerKiller", new Vector3(0, -45, 0), null);
		// The box spans y from -50 to -40 and 100 across, below the columns' bottoms at -30 (-29
		// for the raised one).
		Box(killer, new Vector3(100, 10, 100), Vector3.zero, true);
		killer.AddComponent<PlayerKiller>();

		// HexTop(-2, 2) gives (-3.7, 0, 6.4086), so the zone sits 1 above that column.
		GameObject winZone = Make("WinZone", HexTop(-2, 2) + new Vector3(0, 1, 0), null);
		Box(winZone, new Vector3(2, 2, 2), Vector3.zero, true);
		// The trigger's action is the StoryActionWinLevel on the same object.
		winZone.AddComponent<StoryActionTrigger>().action = winZone.AddComponent<StoryActionWinLevel>();

		// a hidden beacon that the story shows
		level.beacon = Make("Beacon", HexTop(2, -1) + new Vector3(0, 3, 0), null);
		level.beacon.AddComponent<Animation>();
		level.beacon.AddComponent<AnimLooper>();
		// Only the renderer is turned off; the beacon's Animation and AnimLooper stay on the
		// object.
		Paint(level.beacon, new Color(1, 1, 0, 1)).enabled = false;

		// the story: intro sound, music, player, gun, hex tool, enemies, beacon, a crate
		GameObject story = Make("Story", HexTop(-1, 1) + new Vector3(-1.85f, 2, 0), null);
		StoryActionPlaySound intro = story.AddComponent<StoryActionPlaySound>();
		// Only the head of the chain triggers itself; every other action is reached through
		// nextAction.
		intro.autoTrigger = true;
		intro.clip = Clip("intro", 1);
		StoryActionEnemySpawner spawnEnemies = story.AddComponent<StoryActionEnemySpawner>();
		spawnEnemies.spawners = new Spawner[] { level.runnerSpawner, level.fixBotSpawner };
		StoryActionObjectEnabler showBeacon = story.AddComponent<StoryActionObjectEnabler>();
		showBeacon.enabledObject = level.beacon;
		StoryActionSpawnObject spawnCrate = story.AddComponent<StoryActionSpawnObject>();
		spawnCrate.spawnedObject = crate;
		// The order of this array is the order in which the actions follow each other.
		StoryAction[] chain = { intro, story.AddComponent<StoryActionStartMusic>(), story.AddComponent<StoryActionStartPlayer>(),
			story.AddComponent<StoryActionStartWeapon>(), story.AddComponent<StoryActionStartArchitect>(), spawnEnemies, showBeacon, spawnCrate };
		// Each action waits 0.2 seconds before the next one, which is 10 frames of this engine's
		// fixed 0.02-second frame. The last action, spawnCrate, gets null as nextAction, which
		// ends the chain.
		for (int i = 0; i < chain.Length; i++)
		{
			chain[i].secsUntilNextAction = 0.2f;
			chain[i].nextAction = i + 1 < chain.Length ? chain[i + 1] : null;
		}
		return level;
	}

	/// <summary>
	/// The position is set before the parent, and setting a parent here does not move the object,
	/// so the world position given is the one kept.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	static Renderer Paint(GameObject go, Color color)
	{
		// The renderer is returned so callers can keep it (the highlight's fade) or disable it
		// (the beacon).
		Renderer renderer = go.AddComponent<Renderer>();
		renderer.material.color = color;
		return renderer;
	}

	static AudioClip Clip(string name, float seconds)
	{
		// This is a silent mono clip of `seconds` × 44,100 samples at 44,100 Hz, so its length in
		// seconds is the value passed.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static AudioSource Sound(GameObject go, AudioClip clip)
	{
		// The clip may be null, as with the player's soundPlayer.
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	static GameObject Model(string name, Transform parent)
	{
		// The model sits at its parent's position as a child, so it moves along with the enemy.
		GameObject model = Make(name, parent.position, parent);
		model.AddComponent<Animation>();
		Paint(model, new Color(0.8f, 0.1f, 0.1f, 1));
		return model;
	}

	static Damageable Enemy(GameObject go, int health)
	{
		Damageable damageable = go.AddComponent<Damageable>();
		// Program lists every Damageable of team eMonster as an enemy.
		damageable.team = Team.eMonster;
		damageable.maxHealth = health;
		return damageable;
	}

	static FadeAndDie Highlight(string name, bool primary)
	{
		var go = new GameObject(name);
		FadeAndDie fade = go.AddComponent<FadeAndDie>();
		// A half-transparent yellow renderer is handed to FadeAndDie as the one it fades.
		fade.fadedRenderer = Paint(go, new Color(1, 1, 0, 0.5f));
		go.AddComponent<HighlightInfo>().isPrimary = primary;
		Engine.Prefab(go);
		return fade;
	}

	static GameObject Effect(string name, float seconds)
	{
		var go = new GameObject(name);
		// The effect has no visuals; it carries only a SelfDestructor with the given lifetime.
		go.AddComponent<SelfDestructor>().lifeSeconds = seconds;
		Engine.Prefab(go);
		return go;
	}

	// A death effect: debris flying off at random, shrinking and disappearing.
	static GameObject Debris(string name)
	{
		// The container lives 2 seconds, longer than its pieces' 1.5.
		GameObject death = Effect(name, 2);
		for (int i = 0; i < 3; i++)
		{
			// Each piece is placed at world (0, 0.5, 0) while the root is at the origin, so it
			// sits 0.5 above the root. Instantiate moves the children along with the clone, so the
			// pieces appear 0.5 above the spawn point.
			GameObject piece = Make("Debris", new Vector3(0, 0.5f, 0), death.transform);
			Box(piece, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero, false);
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<RandVelocity>().theSpeedScale = 5;
			SelfDestructor destructor = piece.AddComponent<SelfDestructor>();
			destructor.lifeSeconds = 1.5f;
			destructor.shouldShrink = true;
		}
		// Prefab is called after the loop so that its recursion also takes the three pieces out of
		// the frames.
		Engine.Prefab(death);
		return death;
	}
}
