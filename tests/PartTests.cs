/*
 * Builds each script not placed by any level on bare objects in an empty scene from Play.Space,
 * runs frames, and checks the forces, spawning, shrinking, menus and animations that result.
 * Helpers in this file set up asteroids with spin and drift turned off, and run both spawner
 * classes through one generic wave check. Expected values come from the seconds run and the fields
 * the tests set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts that no level places, each on the objects its test builds.</summary>
public class PartTests {
	[Fact]
	public void AsteroidSpinsDriftsAndIsPulledTowardTheCentreBeyond1200() {
		Play.Space();
		GameObject rock = new GameObject("Asteroid");
		Rigidbody body = rock.AddComponent<Rigidbody>();
		rock.AddComponent<RoidSpin>();
		// Both rocks have no spin or drift, so any velocity on them comes from the pull. The one
		// at 1300 is past 1200 and the one at 1000 is not.
		Rigidbody[] still = { Still(new Vector3(1300, 0, 0)), Still(new Vector3(1000, 0, 0)) };
		Engine.Run(1);
		Assert.NotEqual(Vector3.zero, body.velocity);
		Assert.True(Quaternion.Angle(Quaternion.identity, rock.transform.rotation) > 1);
		Assert.True(still[0].velocity.x < 0);
		// The pull points straight back toward the centre along -x, so y and z stay zero.
		Assert.Equal(0, still[0].velocity.y + still[0].velocity.z, 3);
		Assert.Equal(Vector3.zero, still[1].velocity);
	}

	static Rigidbody Still(Vector3 at) {
		GameObject rock = new GameObject("Still asteroid");
		rock.transform.position = at;
		Rigidbody body = rock.AddComponent<Rigidbody>();
		RoidSpin spin = rock.AddComponent<RoidSpin>();
		spin.spinRange = spin.speedRange = 0;
		spin.gravityForce = 100;
		return body;
	}

	[Fact]
	public void SpawnersScatterTheirPrefabsInWavesThatGrow() {
		Waves<Spawn>();
		Waves<Spawn_1>();
	}

	static void Waves<T>() where T : MonoBehaviour, new() {
		Play.Space();
		GameObject[] prefabs = { Engine.Prefab(new GameObject("A")), Engine.Prefab(new GameObject("B")), Engine.Prefab(new GameObject("C")) };
		GameObject parent = new GameObject("Spawner");
		parent.transform.position = new Vector3(1000, 0, 0);
		// The value is dynamic because both spawner classes expose the same field names without a
		// shared type.
		dynamic spawner = parent.AddComponent<T>();
		spawner.roidPrefab = prefabs;
		spawner.min = 1;
		spawner.max = 3;
		spawner.spawnCount = 5;
		spawner.spawnRange = 10f;
		spawner.respawn = true;
		spawner.respawnTime = 1f;
		spawner.spawnGrowth = true;
		spawner.spawnGrowthAmt = 2;
		Engine.Frame();
		GameObject[] wave = Engine.scene.Where(go => go.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(5, wave.Length);
		// With min 1 and max 3, only the second and third prefabs are chosen, never the first.
		Assert.All(wave, go => Assert.Contains(go.name, new[] { "B(Clone)", "C(Clone)" }));
		// Offsets go up to spawnRange on each axis, so the farthest corner is 10·√3 away.
		Assert.All(wave, go => Assert.InRange(Vector3.Distance(go.transform.position, parent.transform.position), 0, 10 * 1.7321f));
		Engine.Run(1.1f);
		// After respawnTime, a second wave of five joins the first for ten in all. Only then does
		// spawnCount grow by 2, from 5 to 7.
		Assert.Equal(10, Engine.scene.Count(go => go.name.EndsWith("(Clone)")));
		Assert.Equal(7, (int)spawner.spawnCount);
	}

	[Fact]
	public void FragmentsTakeSizeAndLifetimeFromTheirRangesShrinkAndExpire() {
		Play.Space();
		// Twenty fragments give the random size and lifetime many draws to check against their
		// ranges.
		FragDeath[] fragments = Enumerable.Range(0, 20).Select(i => {
			GameObject fragment = new GameObject("Debris");
			fragment.AddComponent<TrailRenderer>();
			return fragment.AddComponent<FragDeath>();
		}).ToArray();
		Engine.Frame();
		foreach (FragDeath fragment in fragments) {
			Assert.InRange(fragment.randomSize, fragment.MinSize, fragment.MaxSize);
			// One 0.02 s frame of lifetime has already been counted down.
			Assert.InRange(fragment.lifeTime + 0.02f, fragment.MinLifeTime - 0.001f, fragment.MaxLifeTime + 0.001f);
			// Fragments shrink by 0.01 each 0.02 s frame, or 0.5 per second, so 26 frames take off
			// 0.26. The trail width tracks the scale.
			Assert.Equal(fragment.randomSize - 0.01f, fragment.GetComponent<TrailRenderer>().startWidth, 3);
		}
		FragDeath first = fragments[0];
		Engine.Run(0.5f);
		Assert.Equal(first.randomSize - 0.26f, first.transform.localScale.x, 3);
		Assert.Equal(first.randomSize - 0.26f, first.GetComponent<TrailRenderer>().startWidth, 3);
		Engine.Run(first.lifeTime + 0.04f);
		Assert.False(first);
	}

	[Fact]
	public void OlderStatsDrainToTheFloorRepairAndFreeTheCursor() {
		Play.Space();
		GameObject hud = new GameObject("Stats");
		GUITexture texture = hud.AddComponent<GUITexture>();
		PlayerStats stats = hud.AddComponent<PlayerStats>();
		stats.maxInt = stats.maxOre = stats.maxOxy = stats.maxFuel = 100;
		stats.oxygen = 5.5f;
		stats.integrity = 50;
		stats.ore = 20;
		stats.fuel = 40;
		Engine.Frame();
		// The first frame locks the cursor and hides the texture.
		Assert.True(Screen.lockCursor);
		Assert.False(texture.enabled);

		Play.Hold(0.02f, "r");
		Engine.Run(5);
		// Oxygen starting at 5.5 settles at exactly 5 instead of draining lower.
		Assert.Equal(5, stats.oxygen);
		Assert.InRange(stats.ore, 14.9f, 15.1f);
		Assert.InRange(stats.integrity, 54.9f, 55.1f);
		// Repair trades ore for hull one for one per second here too. The HUD shows whole numbers
		// with no maximum.
		Assert.Equal(new[] { "Hull Integrity: 55", "Ore: 15", "Oxygen: 5", "Fuel: 40" }, Engine.screen);

		Play.Hold(0.02f, "escape");
		Assert.False(Screen.lockCursor);
		Assert.True(texture.enabled);
	}

	[Fact]
	public void OlderShipPushesAlongWorldAxesAndTurnsWithTheMouse() {
		Play.Space();
		GameObject ship = new GameObject("Ship");
		Rigidbody body = ship.AddComponent<Rigidbody>();
		ship.AddComponent<ShipController1>();
		Quaternion facing = Quaternion.Euler(new Vector3(0, 90, 0));
		ship.transform.rotation = facing;
		Engine.Hold("w", "d");
		Engine.mouseX = 1;
		Engine.Run(1);
		Assert.InRange(body.velocity.z, 9.9f, 10.1f);
		Assert.InRange(body.velocity.x, 4.9f, 5.1f);
		// Although the ship is turned 90°, w and d push along world z and x at 10 and 5 per
		// second. The mouse still turns it.
		Assert.True(Quaternion.Angle(facing, ship.transform.rotation) > 1);
	}

	[Fact]
	public void CharacterMovesAttacksThrowsTakesDamageAndDies() {
		Play.Space();
		GameObject ogre = new GameObject("Ogre");
		ogre.tag = "Enemy";
		ogre.transform.position = new Vector3(0, 0, 6);
		// The spear spawns at this flare's position and takes the camera's rotation.
		new GameObject("flare").transform.position = new Vector3(1, 2, 3);
		GameObject camera = new GameObject("MainCamera");
		camera.transform.rotation = Quaternion.Euler(new Vector3(0, 45, 0));
		GameObject hero = new GameObject("Hero");
		hero.AddComponent<CharacterController>();
		AudioSource audio = hero.AddComponent<AudioSource>();
		Animation animation = hero.AddComponent<Animation>();
		MouseLook look = hero.AddComponent<MouseLook>();
		PlayerController player = hero.AddComponent<PlayerController>();
		player.moveSpeed = 5;
		player.curHealth = player.maxHealth = 100;
		player.ammo = 3;
		player.projectile = Engine.Prefab(new GameObject("Spear"));
		player.damageEffect = Engine.Prefab(new GameObject("Blood"));

		Play.Hold(1, "w");
		// Moving forward covers five units in one second at moveSpeed 5.
		Assert.InRange(hero.transform.position.z, 4.99f, 5.01f);
		Play.Hold(0.02f, "mouse0");
		Assert.Equal("Sounds/RPGSoundPack/battle/swordUnsheathe", audio.lastPlayed.name);
		Assert.False(player.ready);
		// The unsheathe leaves the player not ready for about 0.78 s.
		Engine.Run(0.78f);
		Assert.True(player.ready);

		Play.Hold(0.02f, "mouse1");
		Assert.Equal("Sounds/RPGSoundPack/battle/swing", audio.lastPlayed.name);
		// The throw comes 0.52 s after the swing sound and uses one of the three spears.
		Engine.Run(0.52f);
		GameObject spear = Assert.Single(Play.Named("Spear(Clone)"));
		Assert.Equal(new Vector3(1, 2, 3), spear.transform.position);
		Assert.True(Quaternion.Angle(camera.transform.rotation, spear.transform.rotation) < 0.1f);
		Assert.Equal(2, player.ammo);

		player.Damage(10);
		Assert.Equal(90, player.curHealth);
		Assert.Equal("Damage", animation.playing);
		Assert.Equal("Sounds/RPGSoundPack/NPC/ogre/ogre1", audio.lastPlayed.name);
		Assert.Single(Play.Named("Blood(Clone)"));
		// The blood effect lasts about a second.
		Engine.Run(1.04f);
		Assert.Empty(Play.Named("Blood(Clone)"));

		player.curHealth = 0;
		Engine.Frame();
		Assert.Equal("Dead", animation.playing);
		// About a second after the Dead animation starts, time stops, mouse look turns off and the
		// death text appears.
		Engine.Run(1.02f);
		Assert.Equal(0, Time.timeScale);
		Assert.False(look.enabled);
		Assert.Contains("YOU DIED! RESPAWN OR QUIT?", Engine.screen);
		// Quitting loads level 0, which shows a loading screen, and restores the time scale to 1.
		Play.Click("I QUIT!");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(GameObject.Find("Loading screen"));
		Assert.Equal(1, Time.timeScale);
	}
}
