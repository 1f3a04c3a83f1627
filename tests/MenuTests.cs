/*
 * Checks the menus, level unlocks, shop, menu timers, moving scenery and the asteroid example by
 * loading scenes and asserting on PlayerPrefs, UI text, transforms and the engine log. Menu stores
 * a coin balance before each load. The unlock thresholds under test are 80 coins for DrunkScene2
 * and 300 for DrunkScene3. Club and Rooftop unlock without charging, while the Level buttons
 * charge and store l2 and l3. Spawns are counted through "appears" lines and removals through
 * "gone" lines in the engine log.
 */
using System.Linq;
using SimpleHealthBar_SpaceshipExample;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus, the shop, the scenery and the asteroids, through the example's scenes and buttons.</summary>
public class MenuTests : SceneTest
{
	/// <summary>
	/// The balance is written before the load, so the scene starts with it.
	/// </summary>
	static void Menu(int coins, string scene = "menu")
	{
		PlayerPrefs.SetInt("coins", coins);
		Program.Load(scene);
	}

	[Fact]
	public void ClubUnlocksAtEightyWithoutChargingAndRooftopSaysWhatIsMissing()
	{
		// At 299, Rooftop is refused with the balance in the message. Club then loads DrunkScene2,
		// stores l1 as 2 and leaves the 299 untouched.
		Menu(299);
		Program.Click("Rooftop");
		Assert.Equal("Not enough coins! You have: 299", Get<Text>("NotEnough").text);
		GameObject loading = Get<coinControl>("Menu").loading;
		Program.Click("Club");
		Assert.True(loading.activeSelf);
		Assert.Equal("DrunkScene2", Application.loadedLevelName);
		Assert.Equal((2, 299), (PlayerPrefs.GetInt("l1"), PlayerPrefs.GetInt("coins")));
	}

	[Theory]
	[InlineData("Club", 79, "menu")]
	[InlineData("Club", 80, "DrunkScene2")]
	[InlineData("Rooftop", 299, "menu")]
	[InlineData("Rooftop", 300, "DrunkScene3")]
	[InlineData("Level2", 79, "menu")]
	[InlineData("Level2", 80, "DrunkScene2")]
	[InlineData("Level3", 299, "menu")]
	[InlineData("Level3", 300, "DrunkScene3")]
	public void LevelsOpenFromEightyAndThreeHundredCoins(string button, int coins, string scene)
	{
		// Each threshold is tried one coin below and exactly at its value.
		Menu(coins);
		Program.Click(button);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void StoredUnlocksHideTheLocksAndOpenTheLevelsFree()
	{
		foreach (string key in new[] { "l1", "l2", "l3" })
		{
			PlayerPrefs.SetInt(key, 1);
		}
		// With l1 to l3 stored, the lock labels are gone, and a zero balance still opens level 3
		// from both Level3 and Rooftop.
		Menu(0);
		Assert.All(new[] { "eithyc", "threec", "ClubText", "RooftopText" }, name => Assert.Null(GameObject.Find(name)));
		Program.Click("Level3");
		Assert.Equal("DrunkScene3", Application.loadedLevelName);
		Menu(0);
		Program.Click("Rooftop");
		Assert.Equal("DrunkScene3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectChargesAndStoresTheUnlock()
	{
		Menu(380);
		Program.Click("Level2");
		// From 380, Level2 leaves 301 and stores l2. Level3 then takes 300, leaving 1 and storing
		// l3, and Level1 opens with that single coin.
		Assert.Equal((301, 1), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("l2")));
		Assert.Equal("DrunkScene2", Application.loadedLevelName);
		Menu(301);
		Program.Click("Level3");
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("l3")));
		Menu(1);
		Program.Click("Level1");
		Assert.Equal("DrunkScene1", Application.loadedLevelName);
	}

	[Fact]
	public void ShopPurchasesFailUntilTheStoreIsPaid()
	{
		Menu(3, "coinMenu");
		// While unpaid, both purchases fail and the balance stays at 3.
		Program.Click("Buy7777");
		Program.Click("Buy100");
		Assert.Equal("Purchase failed", Get<Text>("InfoBar").text);
		Assert.Contains("p fail", Engine.log);
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		Store.paid = true;
		Program.Click("Buy7777");
		Program.Click("Buy100");
		// Once paid, 3 + 7777 + 100 gives 7880, and each success loads the menu, hence two logged
		// menu loads.
		Assert.Equal(7880, PlayerPrefs.GetInt("coins"));
		Assert.Equal(2, Engine.log.Count(l => l == "scene menu"));
	}

	[Fact]
	public void BackAndTutorialShowLoadingAndSwitchScenes()
	{
		Menu(0, "characterMenu");
		GameObject loading = Get<levelSwitch>("Menu").loading;
		Program.Click("Back");
		Assert.True(loading.activeSelf);
		Assert.Equal("menu", Application.loadedLevelName);
		Program.Click("Tutorial");
		Assert.Equal("tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void CoinLabelRefreshesEverySecondFromOneSecondOn()
	{
		Menu(42);
		// The label stays empty through 0.96 s, is filled by 0.98 s, and picks up a changed
		// balance within the next second.
		Engine.Run(0.96f);
		Assert.Equal("", Get<Text>("CoinsLabel").text);
		Engine.Run(0.02f);
		Assert.Equal("Coins: 42", Get<Text>("CoinsLabel").text);
		PlayerPrefs.SetInt("coins", 50);
		Engine.Run(1f);
		Assert.Equal("Coins: 50", Get<Text>("CoinsLabel").text);
	}

	[Fact]
	public void CubeTurnsTwoDegreesASecondAboutDownOrUp()
	{
		Menu(0, "characterMenu");
		Transform cube = GameObject.Find("Cube").transform;
		Engine.Hold(KeyCode.A, 1f);
		// One second of A turns the cube 2 degrees (π/90 radians), so forward.x is -sin 2°. Two
		// seconds of D turn it 4 degrees back, to +sin 2°.
		Assert.Equal(-System.Math.Sin(System.Math.PI / 90), cube.forward.x, 4);
		Engine.Hold(KeyCode.D, 2f);
		Assert.Equal(System.Math.Sin(System.Math.PI / 90), cube.forward.x, 4);
	}

	[Fact]
	public void SceneryWalksTurnsDriftsAndSpawns()
	{
		Program.Load("DrunkScene1");
		// Loading spawns either a crate or a barrel.
		Assert.Contains(Engine.log, l => l == "appears Crate(Clone)" || l == "appears Barrel(Clone)");
		Engine.Run(1.98f);
		Transform bot = GameObject.Find("Bot").transform, walker = GameObject.Find("Walker").transform;
		// At 1.98 s Bot is at z 13, Drifter is at z -1 and P1 is hidden.
		Assert.Equal(13f, bot.position.z, 3);
		Assert.Equal(-1f, GameObject.Find("Drifter").transform.position.z, 3);
		Assert.False(Get<MeshRenderer>("P1").enabled);
		Engine.Run(0.1f);
		// By 2.08 s Walker is between z 10 and 10.1 and faces +z.
		Assert.InRange(walker.position.z, 10f, 10.1f);
		Assert.Equal(1f, walker.forward.z, 3);
		// Hitting Wall turns Bot around to face -z.
		Program.Touch("Bot", "Wall");
		Assert.Equal(-1f, bot.forward.z, 3);
	}

	[Fact]
	public void BulletsAndTheShipDamageAsteroidsAndTheKillScoresAndSpawnsDebrisOnce()
	{
		Program.Load("asteroids");
		Program.Touch("Bullet", "Asteroid");
		var asteroid = Get<AsteroidController>("Asteroid");
		// A bullet takes the asteroid from 100 to 80 health and scores 10.
		Assert.Equal((80f, 10), (asteroid.health, GameManager.Instance.score));
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Bullet"));
		Program.Touch("Player", "Asteroid");
		// The ship's hit takes it from 80 to 30, and the ship's own bar falls to 0.8.
		Assert.Equal((30f, 0.8f), (asteroid.health, Get<SimpleHealthBar>("HealthBar").fill));
		Program.Touch("Bullet", "Asteroid");
		Program.Touch("Bullet", "Asteroid");
		// Two more bullets finish the asteroid at a total score of 120, spawning three debris once
		// and four explosions in all.
		Assert.Equal(120, GameManager.Instance.score);
		Assert.Null(GameObject.Find("Asteroid"));
		Assert.Equal(3, Engine.log.Count(l => l == "appears Debris(Clone)"));
		Assert.Equal(4, Engine.log.Count(l => l == "appears Explosion(Clone)"));
	}

	[Fact]
	public void AsteroidsHurtEachOtherOnlyOnceDestroyable()
	{
		Program.Load("asteroids");
		// Two full asteroids touching leave Asteroid2 at 100 health.
		Program.Touch("Asteroid", "Asteroid2");
		Assert.Equal(100f, Get<AsteroidController>("Asteroid2").health);
		Program.Touch("Player", "Asteroid");
		Program.Touch("Player", "Asteroid");
		GameObject[] debris = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "Debris(Clone)").ToArray();
		Engine.Touch(debris[0], debris[1]);
		// A debris hit costs 10 health, and a second hit counts only after the 0.25 s wait.
		Assert.Equal(20f, debris[0].GetComponent<AsteroidController>().health);
		Engine.Run(0.25f);
		Engine.Touch(debris[0], debris[1]);
		Assert.Equal(10f, debris[0].GetComponent<AsteroidController>().health);
		// Debris that reaches Asteroid2 leaves the scene without lowering Asteroid2's health.
		Engine.Touch(GameObject.Find("Asteroid2"), debris[2]);
		Assert.DoesNotContain(debris[2], Engine.scene);
		Assert.Equal(100f, Get<AsteroidController>("Asteroid2").health);
	}

	[Fact]
	public void DebrisGoesPastOnePointThreeTimesTheCamerasHalfSizes()
	{
		Program.Load("asteroids");
		Program.Touch("Player", "Asteroid");
		Program.Touch("Player", "Asteroid");
		GameObject[] debris = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "Debris(Clone)").ToArray();
		foreach (GameObject piece in debris)
		{
			// Making the pieces kinematic keeps them at the positions set below.
			piece.GetComponent<Rigidbody>().isKinematic = true;
		}
		debris[0].transform.position = new Vector3(9.7f, 0f, 0f);
		debris[1].transform.position = new Vector3(9.8f, 0f, 0f);
		debris[2].transform.position = new Vector3(0f, 0f, -6.6f);
		// No piece is removed on the first frame.
		Engine.Frame();
		Assert.All(debris, piece => Assert.Contains(piece, Engine.scene));
		// After 0.25 s the pieces at x 9.8 and z -6.6 are gone while the one at x 9.7 stays, so
		// the cut-offs fall between those values.
		Engine.Run(0.25f);
		Assert.Equal(new[] { "gone Debris(Clone)", "gone Debris(Clone)" }, Engine.log.Where(l => l == "gone Debris(Clone)"));
		Assert.Equal(9.7f, GameObject.Find("Debris(Clone)").transform.position.x);
	}
}
