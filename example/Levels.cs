using UnityEngine;

/// <summary>
/// Builds the levels in code, in the build order that LoadingScreen and PlayerController name. The
/// level number sets how many enemies come and how hard they hit. The art is blank placeholders.
/// </summary>
public static class Levels {
	public static readonly string[] names = { "Main Menu", "Easy", "Medium", "Hard" };

	/// <summary>Registers the builder with the engine, so that Application.LoadLevel builds, and loads this level.</summary>
	public static void Start(int level) {
		Engine.levels = names;
		Engine.build = Build;
		Engine.Load(level);
	}

	public static void Build(int level) {
		Texture2D blank = new Texture2D(256, 128);
		if (level == 0) {
			new GameObject("Loading screen").AddComponent<LoadingScreen>().logo = blank;
			return;
		}

		GameObject ship = new GameObject("Playership");
		ship.tag = "Player";
		ship.layer = 9;
		ship.AddComponent<Rigidbody>().drag = 0.5f;
		ship.AddComponent<Collider>().radius = 2;
		ShipController controller = ship.AddComponent<ShipController>();
		controller.integrity = controller.maxInt = 100;
		controller.ore = 20;
		controller.maxOre = 300;
		controller.oxygen = controller.maxOxy = 100;
		controller.fuel = controller.maxFuel = 100;
		controller.fuelUse = 1;
		controller.crosshairs = controller.logo = blank;
		controller.projectile = Shot("Bolt", 0.1f, 0).GetComponent<Rigidbody>();
		GameObject missile = Shot("Missile", 1, 1);
		MissileAI homing = missile.AddComponent<MissileAI>();
		homing.missileFuel = 5;
		homing.moveSpeed = 5000;
		homing.rotateSpeed = 5;
		controller.missile = missile.GetComponent<Rigidbody>();

		GameObject[] pickups = { PickupPrefab("Oxygen", 30, 0, 0), PickupPrefab("Ore", 0, 25, 0), PickupPrefab("Fuel", 0, 0, 30) };

		Spawn asteroids = new GameObject("Asteroid field").AddComponent<Spawn>();
		asteroids.roidPrefab = new[] { Asteroid(5), Asteroid(12) };
		asteroids.max = 2;
		asteroids.spawnCount = 30;
		asteroids.spawnRange = 1000;

		Spawn_1 pickupField = new GameObject("Pickup field").AddComponent<Spawn_1>();
		pickupField.roidPrefab = pickups;
		pickupField.max = 3;
		pickupField.spawnCount = 40;
		pickupField.spawnRange = 500;

		Spawn enemies = new GameObject("Enemy spawner").AddComponent<Spawn>();
		enemies.roidPrefab = new[] { Enemy(level, pickups) };
		enemies.max = 1;
		enemies.spawnCount = 2 * level;
		enemies.spawnRange = 400;
		enemies.respawn = true;
		enemies.respawnTime = 60;
		enemies.spawnGrowth = true;
		enemies.spawnGrowthAmt = level;
	}

	// Bolts and missiles fly on layer 8, which the ship's layer 9 ignores once it fires; Bolt kills the enemy they reach.
	static GameObject Shot(string name, float mass, float drag) {
		GameObject shot = new GameObject(name);
		shot.layer = 8;
		Rigidbody body = shot.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
		shot.AddComponent<Collider>().isTrigger = true;
		shot.AddComponent<Bolt>();
		return Engine.Prefab(shot);
	}

	static GameObject Asteroid(float radius) {
		GameObject rock = new GameObject("Asteroid");
		rock.AddComponent<Rigidbody>().mass = 100;
		rock.AddComponent<Collider>().radius = radius;
		rock.AddComponent<RoidSpin>().gravityForce = 5000;
		return Engine.Prefab(rock);
	}

	// Pickup removes its parent, so its trigger sits on a child.
	static GameObject PickupPrefab(string kind, float oxygen, float ore, float fuel) {
		GameObject pickup = new GameObject(kind + " pickup");
		GameObject trigger = new GameObject("Trigger");
		trigger.transform.parent = pickup.transform;
		Collider zone = trigger.AddComponent<Collider>();
		zone.radius = 3;
		zone.isTrigger = true;
		Pickup gain = trigger.AddComponent<Pickup>();
		gain.oxygen = oxygen;
		gain.ore = ore;
		gain.fuel = fuel;
		return Engine.Prefab(pickup);
	}

	// Bolt runs the enemy's Spawn (debris) and Spawn_1 (loot) before it destroys the enemy.
	static GameObject Enemy(int level, GameObject[] loot) {
		GameObject enemy = new GameObject("Enemy");
		enemy.tag = "Enemy";
		enemy.AddComponent<Rigidbody>().drag = 0.2f;
		Collider hull = enemy.AddComponent<Collider>();
		hull.radius = 3;
		hull.isTrigger = true;
		EnemyAI ai = enemy.AddComponent<EnemyAI>();
		ai.minSpeed = 100 * level;
		ai.maxSpeed = 200 * level;
		ai.minRotate = 0.5f;
		ai.maxRotate = 1.5f;
		EnemyDamage damage = enemy.AddComponent<EnemyDamage>();
		damage.minDmg = 5 * level;
		damage.maxDmg = 10 * level;

		GameObject fragment = new GameObject("Debris");
		fragment.AddComponent<TrailRenderer>();
		fragment.AddComponent<FragDeath>();
		Spawn debris = enemy.AddComponent<Spawn>();
		debris.startSpawn = false;
		debris.roidPrefab = new[] { Engine.Prefab(fragment) };
		debris.max = 1;
		debris.spawnCount = 6;
		debris.spawnRange = 3;

		Spawn_1 drop = enemy.AddComponent<Spawn_1>();
		drop.startSpawn = false;
		drop.roidPrefab = loot;
		drop.max = loot.Length;
		drop.spawnCount = 1;
		drop.spawnRange = 2;
		return Engine.Prefab(enemy);
	}
}
