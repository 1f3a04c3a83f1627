/*
 * Drives the game's scenes through a test harness and checks what levels, pickups, deaths, the
 * coin tapper and ad buttons leave in PlayerPrefs, the scene graph and the engine log. SceneTest
 * resets the shared static state before every test, and the assembly attribute keeps tests from
 * running side by side on that state. Each test loads a scene, then clicks buttons, touches
 * objects or advances engine time, and asserts on the result. Random outcomes are steered by
 * seeding the engine's Random with a seed picked by testing System.Random's first draw.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with empty PlayerPrefs, an unpaid store and a plain coin that survives its spawn.</summary>
public abstract class SceneTest
{
	/// <summary>
	/// Runs once, before the first test object of any derived class is built, so every test class
	/// shares one build of the program.
	/// </summary>
	static SceneTest() => Program.Build();

	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each test.
	/// </summary>
	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		Store.paid = false;
		Engine.log.Clear();
		// The seed makes the first Next(0, 4) equal 1, the roll the class summary ties to a plain
		// coin that survives its spawn. Tests that need another roll reseed before loading their
		// scene.
		Random.InitState(Seed(r => r.Next(0, 4) == 1));
	}

	/// <summary>A seed whose first roll is the one wanted.</summary>
	protected static int Seed(System.Func<System.Random, bool> fits) => Enumerable.Range(0, 5000).First(s => fits(new System.Random(s)));

	/// <summary>
	/// The ?. turns a missing object into null instead of an exception, so tests can assert absence
	/// with Assert.Null.
	/// </summary>
	protected static T Get<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
}

/// <summary>The level scenes and the coin mini-game, through the example's scenes and buttons.</summary>
public class LevelTests : SceneTest
{
	/// <summary>
	/// Reads the counter afresh on each access, so it reflects every touch made so far.
	/// </summary>
	static int Drunk => Get<scoring>("Control").drunk;

	[Fact]
	public void TutorialGateHidesItselfUntilTutsIsStored()
	{
		// With no tuts key, the tutorial scene stays loaded and TutorialStarter is absent.
		Program.Load("tutorial");
		Assert.Null(GameObject.Find("TutorialStarter"));
		Assert.Equal("tutorial", Application.loadedLevelName);
		PlayerPrefs.SetInt("tuts", 1);
		Program.Load("tutorial");
		Assert.Equal("DrunkScene1", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialTipsFollowEachOtherThenStoreTuts()
	{
		Program.Load("tutorial");
		Program.Click("StartButton");
		Engine.Run(2f);
		Assert.NotNull(GameObject.Find("Tip1"));
		Assert.True(Get<Rigidbody>("Player").isKinematic);
		// Each pair is the wait after which that tip must be the only one shown: 2 s to Tip1, then
		// 7, 7, 4 and 7 s. The player is kinematic during Tip1 and free from Tip2 on.
		foreach (var (tip, seconds) in new[] { ("Tip2", 7f), ("Tip3", 7f), ("Tip4", 4f), ("Tip5", 7f) })
		{
			Engine.Run(seconds);
			Assert.Equal(new[] { tip }, new[] { "Tip1", "Tip2", "Tip3", "Tip4", "Tip5" }.Where(t => GameObject.Find(t) != null));
			Assert.False(Get<Rigidbody>("Player").isKinematic);
		}
		// Five seconds after Tip5, tuts is stored and the run moves to DrunkScene1.
		Engine.Run(5f);
		Assert.Equal(1, PlayerPrefs.GetInt("tuts"));
		Assert.Equal("DrunkScene1", Application.loadedLevelName);
	}

	[Fact]
	public void RunStartsWithTheChosenCharacterWalkingAndTheCameraFollowing()
	{
		PlayerPrefs.SetInt("chosenChar", 1);
		Program.Load("DrunkScene1");
		var control = Get<controlScript>("Control");
		// Character index 1 must drive every reference: the scene's Player, the camera target,
		// scoring's player and the matching ragdoll.
		GameObject player = control.players[1];
		Assert.Same(player, GameObject.Find("Player"));
		Assert.Same(player.transform, Get<cameraScript>("Main Camera").target);
		Assert.Same(player, control.GetComponent<scoring>().player);
		Assert.Same(control.ragdolls[1], player.GetComponent<playerScript>().ragdoll);
		Program.Click("StartButton");
		Assert.All(new[] { "StartButton", "WatchVideo", "Title", "button1", "button2" }, name => Assert.Null(GameObject.Find(name)));
		Assert.Equal("walk", player.GetComponent<Animator>().state);
		Assert.True(control.gameCam.GetComponent<Camera>().enabled);
		Engine.Run(6f);
		// After 6 s the forward speed must sit between 3.9 and one engine step above 4.
		Assert.InRange(player.GetComponent<Rigidbody>().velocity.z, 3.9f, 4f + Engine.Step);
		// The camera trails the player by 6 units along z, to three decimal places.
		Assert.Equal(player.transform.position.z - 6f, GameObject.Find("Main Camera").transform.position.z, 3);
	}

	[Fact]
	public void BigCoinSeedsFiveAddsTenAndLeavesAnEffectForHalfASecond()
	{
		Program.Load("DrunkScene1");
		Program.Touch("Player", "BigCoin");
		// From an empty store the expected 15 is five plus ten, and the ten matches the count of
		// coin sounds.
		Assert.Equal(15, PlayerPrefs.GetInt("coins"));
		Assert.Equal("Coins: 15", Get<Text>("EditText").text);
		Assert.Equal(10, Engine.log.Count(l => l == "sound coin"));
		Assert.Null(GameObject.Find("BigCoin"));
		Assert.Equal(6f, GameObject.Find("Effect(Clone)").transform.position.z);
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("Effect(Clone)"));
	}

	[Theory]
	[InlineData(1, 50, 6)]
	[InlineData(2, 49, 10)]
	public void PlainCoinSurvivesOnRollsOneAndTwoAndPaysOneFromRollFifty(int spawnRoll, int payRoll, int coins)
	{
		// One seed sets the spawn roll at load and another sets the pay roll at the touch. Spawn
		// roll 1 with pay roll 50 ends at 6 coins, and spawn roll 2 with pay roll 49 ends at 10.
		Random.InitState(Seed(r => r.Next(0, 4) == spawnRoll));
		Program.Load("DrunkScene1");
		Random.InitState(Seed(r => r.Next(1, 100) == payRoll));
		Program.Touch("Player", "Coin");
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void PlainCoinGoesOnRollThreeAndTheTutorialPaysOnlyTCoins()
	{
		// Spawn roll 3 removes the plain coin. In the tutorial BigCoin stores no coins key at all,
		// and TCoin alone leaves 305.
		Random.InitState(Seed(r => r.Next(0, 4) == 3));
		Program.Load("tutorial");
		Assert.Null(GameObject.Find("Coin"));
		Program.Touch("Player", "BigCoin");
		Assert.False(PlayerPrefs.HasKey("coins"));
		Program.Touch("Player", "TCoin");
		Assert.Equal(305, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void BotsSittersAndGlassCostACoinEachAndAreTouchedOnce()
	{
		Program.Load("DrunkScene1");
		Program.Touch("Player", "Bot");
		// The second touch of the same Bot must not count, so the counter is 35 and the bar fill
		// is 0.35.
		Program.Touch("Player", "Bot");
		Assert.Equal(35, Drunk);
		Assert.Equal(0.35f, Get<SimpleHealthBar>("DrunkBar").fill);
		Assert.Equal("stumble", Get<Animator>("Bot").state);
		Program.Touch("Player", "Sitter");
		Assert.Equal(0.3f, GameObject.Find("Sitter").transform.position.y, 3);
		Program.Touch("Player", "Glass");
		// One frame passes so the glass's push shows in its velocity before it is read.
		Engine.Frame();
		Assert.True(Get<Rigidbody>("Glass").velocity.z > 0f);
		Assert.Contains("sound breakGlass", Engine.log);
		Assert.Equal(2, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void BurgerClampsAtZeroWhilePukeGoesBelow()
	{
		Program.Load("DrunkScene1");
		// Burger takes the counter down but not below zero, while Puke later takes it to -50, so
		// only the food clamps.
		Program.Touch("Player", "Burger");
		Assert.Equal(0, Drunk);
		Assert.Null(GameObject.Find("Burger"));
		Program.Touch("Player", "Puke");
		Assert.Equal(-50, Drunk);
		Assert.Equal(new[] { "sound food", "sound puke" }, Engine.log.Where(l => l.StartsWith("sound")));
	}

	[Fact]
	public void EighthBotKillsAtOneHundredForTwoCoins()
	{
		PlayerPrefs.SetInt("coins", 20);
		Program.Load("DrunkScene1");
		// Seven bots leave the counter at 95 with the player alive. The eighth reaches the kill
		// and swaps the player for a ragdoll.
		foreach (string bot in new[] { "Bot", "Bot2", "Bot3", "Bot4", "Bot5", "Bot6", "Bot7" })
		{
			Program.Touch("Player", bot);
		}
		Assert.Equal(95, Drunk);
		Assert.NotNull(GameObject.Find("Player"));
		Program.Touch("Player", "Bot8");
		Assert.Null(GameObject.Find("Player"));
		Assert.NotNull(GameObject.Find("Ragdoll(Clone)"));
		Assert.Equal(11, PlayerPrefs.GetInt("coins"));
		// A death from drinking leaves deadcount at 0, unlike the wall death below.
		Assert.Equal(0, PlayerPrefs.GetInt("deadcount"));
	}

	[Fact]
	public void WallDeathLeavesARagdollAndRestartsAfterThreeSeconds()
	{
		Program.Load("DrunkScene2");
		Program.Touch("Player", "Wall");
		Assert.True(Get<cameraScript>("Main Camera").dead);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(1, PlayerPrefs.GetInt("deadcount"));
		// A second ragdoll is added by hand. By 2.9 s only one ragDoll-tagged object may remain,
		// and at 3 s the scene is loaded a second time.
		Object.Instantiate(Get<controlScript>("Control").ragdolls[0]);
		Engine.Run(2.9f);
		Assert.Single(GameObject.FindGameObjectsWithTag("ragDoll"));
		Engine.Run(0.1f);
		Assert.Equal(2, Engine.log.Count(l => l == "scene DrunkScene2"));
	}

	[Theory]
	[InlineData("DrunkScene1", true)]
	[InlineData("tutorial", false)]
	public void ThirdWallDeathResetsTheCountWithARewardAdOutsideTheTutorial(string scene, bool ad)
	{
		// From 2, the third wall death resets deadcount to 0, and the reward ad is logged in
		// DrunkScene1 but not in the tutorial.
		PlayerPrefs.SetInt("deadcount", 2);
		Program.Load(scene);
		Program.Touch("Player", "Wall");
		Assert.Equal(0, PlayerPrefs.GetInt("deadcount"));
		Assert.Equal(ad, Engine.log.Contains("ad: startApp reward video"));
	}

	[Fact]
	public void LevelEndPlaysTheCoinTapperAndBanksTheTaps()
	{
		PlayerPrefs.SetInt("coins", 7);
		Program.Load("DrunkScene3");
		Program.Touch("Player", "End");
		// Two seconds after End the timer reads 6.
		Engine.Run(2f);
		Assert.Equal("6", Get<Text>("Timer").text);
		var coin = Get<tapper>("Coin");
		Engine.Tap();
		Engine.Tap();
		// Two taps bring the coin to speed 110, set the fast pulse and play two coinget sounds.
		Assert.Equal(110f, coin.speed);
		Assert.Equal("fastpulse", Get<Animator>("Score").state);
		Assert.Equal(2, Engine.log.Count(l => l == "sound coinget"));
		// When time runs out, the two taps are banked onto the 7 held to make 9, the labels clear
		// and the coin hides. Three seconds later scene 0 loads.
		Engine.Run(6f);
		Assert.Equal("2 coins won!", Get<Text>("AmountWon").text);
		Assert.Equal("", Get<Text>("Timer").text + Get<Text>("Score").text);
		Assert.False(coin.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(9, PlayerPrefs.GetInt("coins"));
		Engine.Run(3f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void WatchVideoShowsTheRewardAdAndMenuButtonTheInterstitial()
	{
		Program.Load("DrunkScene1");
		Program.Click("WatchVideo");
		Program.Click("MenuButton");
		// The reward video is logged before the interstitial, and the menu button ends in the menu
		// scene.
		Assert.Equal(new[] { "ad: reward video", "ad: interstitial" }, Engine.log.Where(l => l.StartsWith("ad")));
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
