/*
 * Drives whole levels through menus, key holds and frames to check the player ship, its weapons,
 * its resource meters, its menus, and the enemies and pickups. Most tests start from Play.Ship,
 * which loads level 1, presses Start Game and clears everything but the ship. Prefabs taken from
 * the spawners are then placed at known spots, and the tests read fields and the text drawn on
 * screen. Time advances only through Engine.Frame and Engine.Run, so every expected amount follows
 * from the seconds run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the game's levels, as the example builds them.</summary>
public class GameTests {
	[Fact]
	public void MainMenuLoadsEasyMediumHardAndQuits() {
		// Each pass reloads the main menu first, because clicking a button leaves it. The button
		// at index level - 1 must load level number level.
		string[] buttons = { "Easy", "Medium", "Hard" };
		for (int level = 1; level <= 3; level++) {
			Play.Level(0);
			Play.Click(buttons[level - 1]);
			Assert.Equal(level, Application.loadedLevel);
			Assert.True(GameObject.Find("Playership"));
		}
		Play.Level(0);
		Play.Click("Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ThrustSpendsFuelAndMovesTheShipWhileFuelLasts() {
		ShipController ship = Play.Ship();
		Play.Hold(1, "w");
		// One second of forward thrust costs two fuel, taking it from 100 to about 98.
		Assert.InRange(ship.fuel, 97.99f, 98.01f);
		Assert.True(ship.transform.position.z > 1);

		Vector3 before = ship.transform.position;
		Quaternion facing = ship.transform.rotation;
		Engine.Hold("d", "space");
		Engine.mouseX = 1;
		Engine.Run(1);
		// Strafing, lifting and turning together for one more second cost the same two fuel per
		// second, taking it from 98 to about 96.
		Assert.InRange(ship.fuel, 95.99f, 96.01f);
		Assert.True(ship.transform.position.x > before.x + 1);
		Assert.True(ship.transform.position.y > before.y + 1);
		Assert.True(Quaternion.Angle(facing, ship.transform.rotation) > 5);
		Play.Hold(0.02f, "q");
		Assert.Equal(8, ship.rotateYaw);

		// Fuel running out under a held key and a moving mouse stops thrust and steering.
		ship.fuel = 0.05f;
		Engine.Hold("w");
		Engine.mouseX = 1;
		// At two per second, 0.05 fuel lasts 0.025 s, so the tank is empty inside this run. The
		// ship is then stopped by hand, and the later asserts show that no further force or torque
		// is applied.
		Engine.Run(0.1f);
		ship.rigidbody.velocity = ship.rigidbody.angularVelocity = Vector3.zero;
		Engine.Run(0.5f);
		Assert.Equal(Vector3.zero, ship.rigidbody.velocity);
		Assert.Equal(Vector3.zero, ship.rigidbody.angularVelocity);
	}

	[Fact]
	public void BoltFliesAheadCostsFuelCoolsDownAndExpires() {
		ShipController ship = Play.Ship();
		ship.rigidbody.velocity = new Vector3(0, 0, 10);
		Play.Hold(0.02f, "mouse0");
		GameObject bolt = Assert.Single(Play.Named("Bolt(Clone)"));
		Assert.InRange(ship.fuel, 99.49f, 99.51f);
		Engine.Frame();
		// The bolt's forward speed is the ship's 10 plus about 100.
		Assert.InRange(bolt.GetComponent<Rigidbody>().velocity.z, 109.5f, 110.1f);
		Assert.True(bolt.transform.position.z > ship.transform.position.z + 5);

		// A second shot straight away falls inside the cooldown and adds nothing. After 0.3 s
		// more, a shot is accepted.
		Play.Hold(0.02f, "mouse0");
		Assert.Single(Play.Named("Bolt(Clone)"));
		Engine.Run(0.3f);
		Play.Hold(0.02f, "mouse0");
		Assert.Equal(2, Play.Named("Bolt(Clone)").Length);
		// After 3.1 s both bolts are gone, including the one fired last.
		Engine.Run(3.1f);
		Assert.Empty(Play.Named("Bolt(Clone)"));
	}

	[Fact]
	public void FiringNeedsMoreThanHalfAFuel() {
		ShipController ship = Play.Ship();
		// Exactly 0.5 fuel is not enough, which is why the limit reads as more than half a fuel.
		ship.fuel = 0.5f;
		Play.Hold(0.02f, "mouse0");
		Assert.Empty(Play.Named("Bolt(Clone)"));
	}

	[Fact]
	public void BoltKillsAnEnemyIntoDebrisAndLoot() {
		Play.Ship();
		GameObject enemy = Play.Place(Play.enemy, new Vector3(0, 0, 30));
		Play.Hold(0.02f, "mouse0");
		// The loop stops as soon as the enemy is destroyed, since a destroyed object tests false.
		// It is capped at 50 frames.
		for (int i = 0; i < 50 && enemy; i++) Engine.Frame();
		Assert.False(enemy);
		Assert.Empty(Play.Named("Bolt(Clone)"));
		GameObject[] debris = Play.Named("Debris(Clone)");
		// The kill leaves six debris pieces and one pickup, and the bolt is removed.
		Assert.Equal(6, debris.Length);
		Assert.All(debris, piece => Assert.True(Vector3.Distance(piece.transform.position, enemy.transform.position) < 6));
		Assert.Single(Engine.scene, go => go.name.EndsWith("pickup(Clone)"));
	}

	[Fact]
	public void MissileTakesTheTargetAheadHomesAndEndsWithItsFuel() {
		ShipController ship = Play.Ship();
		GameObject rock = Play.Place(Play.rock, new Vector3(0, 0, 200));
		Play.Hold(0.02f, "mouse1");
		// Right-clicking takes the object ahead as the missile's target and costs half an ore,
		// from 20 to about 19.5.
		Assert.Same(rock, ShipController.missTargetGO);
		Assert.InRange(ship.ore, 19.49f, 19.51f);
		GameObject missile = Assert.Single(Play.Named("Missile(Clone)"));

		// The rock is moved off the firing line, so the missile has to turn and close on it.
		rock.transform.position = new Vector3(150, 0, 100);
		Engine.Run(1);
		Vector3 toRock = rock.transform.position - missile.transform.position;
		Assert.True(Quaternion.Angle(missile.transform.rotation, Quaternion.LookRotation(toRock)) < 15);
		Assert.True(Vector3.Dot(missile.GetComponent<Rigidbody>().velocity, toRock.normalized) > 10);
		// By now the missile has flown more than five seconds.
		Engine.Run(4.1f);
		Assert.False(missile);
	}

	[Fact]
	public void MissileNeedsSomethingAhead() {
		ShipController ship = Play.Ship();
		Play.Hold(0.02f, "mouse1");
		Assert.Empty(Play.Named("Missile(Clone)"));
		// With nothing ahead, no missile is made and no ore is spent.
		Assert.Equal(20, ship.ore);
	}

	[Fact]
	public void OxygenDrainsRepairTradesOreForHullValuesClampAndDeathShows() {
		ShipController ship = Play.Ship();
		ship.integrity = 50;
		ship.ore = 30;
		// A short tap of r starts a repair that goes on after the key is released. Over 5 s it
		// trades one ore for one hull point per second (30 to 25 ore, 50 to 55 hull), while oxygen
		// drops by about one.
		Play.Hold(0.02f, "r");
		Engine.Run(5);
		Assert.InRange(ship.ore, 24.9f, 25.1f);
		Assert.InRange(ship.integrity, 54.9f, 55.1f);
		Assert.InRange(ship.oxygen, 98.9f, 99.1f);

		// Fuel above the maximum is cut back to maxFuel on the next frame.
		ship.fuel = 500;
		Engine.Frame();
		Assert.Equal(ship.maxFuel, ship.fuel);
		ship.oxygen = 0.001f;
		Engine.Frame();
		Assert.True(ship.dead);
		Assert.Contains("You failed to survive", Engine.screen);
	}

	[Fact]
	public void RepairNeedsMoreThanTenOre() {
		ShipController ship = Play.Ship();
		ship.integrity = 50;
		ship.ore = 10;
		Play.Hold(1, "r");
		Assert.Equal(10, ship.ore);
		Assert.Equal(50, ship.integrity);
	}

	[Fact]
	public void HullAtZeroIsDeathAndStaysAtZero() {
		ShipController ship = Play.Ship();
		// A negative hull counts as death and is raised to 0.
		ship.integrity = -5;
		Engine.Frame();
		Assert.True(ship.dead);
		Assert.Equal(0, ship.integrity);
	}

	[Fact]
	public void HudShowsTheValuesBarsAndSurvivalTime() {
		ShipController ship = Play.Ship();
		ship.ore = 42;
		// 3725 s is 1 h, 2 min and 5 s, shown as 1:02:05.
		ShipController.timer = 3725;
		Engine.Frame();
		Assert.Equal(new[] { "Hull Integrity: 100/100", "Ore: 42/300", "Oxygen: 100/100", "Fuel: 100/100", "Survival Time 1:02:05" }, Engine.screen);
		// The bar lengths run from 0 to 100, so 42 of 300 ore gives 14.
		Assert.Equal(14, ship.oreBarLength, 3);
		Assert.Equal(100, ship.intBarLength);
	}

	[Fact]
	public void StartAndPauseMenus() {
		// A freshly loaded level waits at time scale 0 until Start Game is clicked.
		Play.Level(1);
		Engine.Frame();
		Assert.Contains("Start Game", Engine.screen);
		Assert.Equal(0, Time.timeScale);
		Play.Click("Start Game");
		Assert.Equal(1, Time.timeScale);

		Play.Hold(0.02f, "escape");
		Assert.Equal(0, Time.timeScale);
		// The first five screen lines are the HUD, so the menu's entries begin after them.
		Assert.Equal(new[] { "Game Paused", "Unpause", "Restart Level", "Main Menu", "Quit Game" }, Engine.screen.Skip(5));
		Play.Click("Unpause");
		Assert.Equal(1, Time.timeScale);

		GameObject first = GameObject.Find("Playership");
		Play.Hold(0.02f, "escape");
		Play.Click("Restart Level");
		// Restarting destroys the old ship and loads a new one, which again waits for Start Game.
		Assert.False(first);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(GameObject.Find("Playership"));

		Play.Click("Start Game");
		Play.Hold(0.02f, "escape");
		Play.Click("Main Menu");
		Assert.Equal(0, Application.loadedLevel);

		Play.Ship();
		Play.Hold(0.02f, "escape");
		Play.Click("Quit Game");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DeathMenuPlaysAgainGoesToTheMenuOrQuits() {
		ShipController ship = Play.Ship();
		// Running out of oxygen freezes time and shows the death menu below the HUD.
		ship.oxygen = 0;
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "You failed to survive", "Play again", "Main Menu", "Quit Game?" }, Engine.screen.Skip(5));
		Play.Click("Play again");
		Assert.False(ship);
		Assert.Equal(1, Application.loadedLevel);

		// Setting dead on a fresh ship is enough to bring up the death menu for the next click.
		Play.Ship().dead = true;
		Play.Click("Main Menu");
		Assert.Equal(0, Application.loadedLevel);
		Play.Ship().dead = true;
		Play.Click("Quit Game?");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void UpgradesSpendFiftyOreEachAndNeedMoreThanFifty() {
		ShipController ship = Play.Ship();
		ship.ore = 300;
		Play.Hold(0.02f, "tab");
		Assert.True(ship.upgrade);
		foreach (string button in new[] { "Engine Upgrade", "Manoeuvring upgrade", "Hull upgrade", "Oxygen upgrade", "Fuel upgrade" }) {
			// Five upgrades at 50 ore each take 300 ore down to 50. Each maximum rises from 100 to
			// 120.
			Play.Click(button);
		}
		Assert.Equal(1250, ship.moveSpeed);
		Assert.Equal(120, ship.rotateSpeed);
		Assert.Equal(120, ship.maxInt);
		Assert.Equal(120, ship.maxOxy);
		Assert.Equal(120, ship.maxFuel);
		Assert.Equal(50, ship.ore);
		// With exactly 50 ore left, the upgrade is refused.
		Play.Click("Engine Upgrade");
		Assert.Equal(1250, ship.moveSpeed);
		Assert.Equal(50, ship.ore);
	}

	[Fact]
	public void OnlyOneMenuOpensAtATime() {
		ShipController ship = Play.Ship();
		Play.Hold(0.02f, "tab");
		// Escape does nothing while the upgrade menu from tab is open.
		Play.Hold(0.02f, "escape");
		Assert.False(ship.menu);
		Assert.DoesNotContain("Game Paused", Engine.screen);
	}

	[Fact]
	public void EnemiesTurnToThePlayerThrustWhenFacingAndSpeedUpEveryMinute() {
		ShipController ship = Play.Ship();
		// The huge hull keeps the ship alive through collisions during the minute this test runs.
		ship.integrity = ship.maxInt = 1e6f;
		Vector3[] starts = { new Vector3(100, 0, 0), new Vector3(-100, 0, 0), new Vector3(0, 0, -100) };
		EnemyAI[] enemies = starts.Select(at => Play.Place(Play.enemy, at).GetComponent<EnemyAI>()).ToArray();
		// Enemies are placed facing +z. The one at -z already faces the ship and thrusts, while
		// the one at +x side-on does not move yet.
		Engine.Run(0.04f);
		Assert.Equal(Vector3.zero, enemies[0].rigidbody.velocity);
		Assert.NotEqual(Vector3.zero, enemies[2].rigidbody.velocity);

		Engine.Run(5);
		foreach (EnemyAI enemy in enemies) {
			Vector3 toShip = ship.transform.position - enemy.transform.position;
			Assert.True(Quaternion.Angle(enemy.transform.rotation, Quaternion.LookRotation(toShip)) < 15);
			Assert.True(Vector3.Dot(enemy.rigidbody.velocity, toShip) > 0);
		}
		int speeds = enemies.Sum(enemy => enemy.moveSpeed);
		// About 59 s have run at this point and enemy speeds are still unchanged. The next 1.1 s
		// crosses the one-minute mark and speeds go up.
		Engine.Run(54);
		Assert.Equal(speeds, enemies.Sum(enemy => enemy.moveSpeed));
		Engine.Run(1.1f);
		Assert.True(enemies.Sum(enemy => enemy.moveSpeed) > speeds);
	}

	[Fact]
	public void EnemyContactTakesMinToMaxLessOneHullOnce() {
		ShipController ship = Play.Ship();
		Play.Place(Play.enemy, new Vector3(0, 0, 4));
		Engine.Frame();
		// One contact takes between 5 and 9 hull, and a second frame takes nothing more.
		Assert.InRange(ship.integrity, 91, 95);
		float hull = ship.integrity;
		Engine.Frame();
		Assert.Equal(hull, ship.integrity);
	}

	[Fact]
	public void PickupGivesItsOxygenOreAndFuelAndIsRemoved() {
		ShipController ship = Play.Ship();
		ship.oxygen = ship.fuel = 10;
		GameObject pickup = Play.Place(Play.pickups[1], new Vector3(0, 0, 4));
		// The Pickup script sits on a child named Trigger, and its amounts are set there before
		// contact.
		Pickup gain = GameObject.Find("Trigger").GetComponent<Pickup>();
		gain.oxygen = 1;
		gain.fuel = 2;
		Engine.Frame();
		// The range allows a frame of oxygen drain after the single point is added.
		Assert.InRange(ship.oxygen, 10.99f, 11);
		Assert.Equal(20 + gain.ore, ship.ore);
		Assert.Equal(12, ship.fuel);
		Engine.Frame();
		Assert.False(pickup);
	}
}
