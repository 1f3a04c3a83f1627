// The start: builds the game's scenes in code, as the editor's inspector would, then plays the
// engine's part for the commands read from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SimpleHealthBar_SpaceshipExample;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers a builder for each scene, loads the first one, then turns each input line into engine
/// calls. Buttons have no components of their own: Button records each one in a shared dictionary,
/// and Click runs the recorded action inside a frame. Build must run before any Load, because Load
/// looks scenes up by the order they were registered in. Names are matched only against active
/// objects of the current scene, so prefabs and objects of an earlier scene cannot be found.
/// </summary>
public static class Program
{
	/// <summary>
	/// Maps each button object to its click action. Entries are never removed, but after a load the
	/// old scene's objects leave the scene list, so Find cannot reach them again.
	/// </summary>
	static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	public static void Main()
	{
		// Makes float parsing and the printed vectors use a point as the decimal mark whatever the
		// machine's locale, so input such as 0.5 reads the same everywhere.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Reads earlier prefs from this file if it exists, and every later SetInt rewrites the
		// file, so values carry over between runs.
		PlayerPrefs.UseFile("playerprefs.txt");
		Build();
		Load("0");
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// Empty entries are dropped, so runs of spaces do no harm. A blank line gives no
			// words, and the null case below ignores it.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Everything after the command word, rejoined with single spaces, so a name such as
			// Main Camera can be clicked or shown.
			string rest = string.Join(" ", words.Skip(1));
			switch (words.FirstOrDefault())
			{
				case null: break;
				case "load": Load(rest); break;
				case "click": Click(rest); break;
				case "touch": Touch(words[1], words[2]); break;
				// The key name is matched without regard to case, so a or D both work. The key
				// stays held while Run plays the given seconds as 0.02-second frames: 0.5 gives 25
				// frames.
				case "key": Engine.Hold(Enum.Parse<KeyCode>(words[1], true), float.Parse(words[2])); break;
				case "tap": Engine.Tap(); break;
				case "wait": Engine.Run(float.Parse(rest)); break;
				case "show": Show(rest); break;
				case "prefs":
					foreach (var pair in PlayerPrefs.values)
					{
						Console.WriteLine(pair.Key + " = " + pair.Value);
					}
					break;
				default: Console.WriteLine("commands: load SCENE, click NAME, touch A B, key A|D SECONDS, tap, wait SECONDS, show NAME, prefs"); break;
			}
		}
	}

	/// <summary>
	/// Registration order gives the indexes that Load and LoadLevel accept: tutorial 0, menu 1,
	/// coinMenu 2, characterMenu 3, DrunkScene1 to DrunkScene3 4 to 6, coinScene 7 and asteroids 8.
	/// The three menu scenes share one builder, and so do the three drunk levels.
	/// </summary>
	public static void Build()
	{
		Engine.AddScene("tutorial", () => Level(true));
		foreach (string menu in new[] { "menu", "coinMenu", "characterMenu" })
		{
			Engine.AddScene(menu, Menu);
		}
		foreach (string level in new[] { "DrunkScene1", "DrunkScene2", "DrunkScene3" })
		{
			Engine.AddScene(level, () => Level(false));
		}
		Engine.AddScene("coinScene", CoinScene);
		Engine.AddScene("asteroids", Asteroids);
	}

	/// <summary>Loads a scene by name or build index at the end of a frame, then runs the new scene's first frame.</summary>
	public static void Load(string scene)
	{
		// A number is taken as an index and anything else as a name. For example, menu gives 1; an
		// unknown name gives -1 and is rejected below, as is 9 or more.
		int index = int.TryParse(scene, out int number) ? number : Engine.scenes.FindIndex(s => s.name == scene);
		if (index < 0 || index >= Engine.scenes.Count)
		{
			Console.WriteLine("no scene " + scene);
			return;
		}
		// LoadLevel only marks the scene as pending. The first Frame still runs the old scene's
		// updates, then swaps scenes at its end, building and waking the new objects; the second
		// Frame runs the new scene's Start and Update.
		Application.LoadLevel(index);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>A button press: what the scene wired to the active object of that name, then a frame.</summary>
	public static void Click(string name)
	{
		GameObject button = Find(name);
		if (button != null && buttons.TryGetValue(button, out Action onClick))
		{
			// The action runs inside the frame, after the physics step and before Update.
			Engine.Frame(onClick);
		}
	}

	public static void Touch(string a, string b)
	{
		GameObject first = Find(a), second = Find(b);
		if (first != null && second != null)
		{
			Engine.Touch(first, second);
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			Console.WriteLine("no active object " + name);
		}
		return found;
	}

	static void Show(string name)
	{
		GameObject shown = Find(name);
		if (shown == null)
		{
			return;
		}
		string line = shown.name + " at " + shown.transform.position + " facing " + shown.transform.forward;
		// The case order matters. Game scripts not matched by an earlier case fall into the
		// MonoBehaviour case and add nothing, so only engine behaviours such as Camera or
		// AudioSource reach the Behaviour case and show whether they are enabled. The transform is
		// kept apart from the component list, so it never appears here.
		foreach (Component component in shown.components)
		{
			line += component switch
			{
				Text text => " text \"" + text.text + "\"",
				Animator animator => " animation " + (animator.state ?? "none"),
				SimpleHealthBar bar => " bar " + bar.fill.ToString("0.00"),
				AsteroidController asteroid => " health " + asteroid.health,
				Rigidbody body => " velocity " + body.velocity + (body.isKinematic ? " kinematic" : ""),
				MonoBehaviour _ => "",
				Behaviour behaviour => " " + component.GetType().Name + (behaviour.enabled ? " enabled" : " disabled"),
				_ => ""
			};
		}
		Console.WriteLine(line);
	}

	/// <summary>
	/// The new object joins the current scene at once. SetActive also tries to wake it, but that is
	/// skipped while a scene builder runs, so scripts added afterwards still get Awake when the
	/// load wakes the whole scene.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", bool active = true, float x = 0f, float y = 0f, float z = 0f)
	{
		var made = new GameObject(name) { tag = tag };
		made.SetActive(active);
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	static T Add<T>(string name, string tag = "Untagged", bool active = true) where T : Component, new() => Make(name, tag, active).AddComponent<T>();

	static GameObject Button(string name, Action onClick)
	{
		GameObject button = Make(name);
		buttons[button] = onClick;
		return button;
	}

	/// <summary>
	/// The object is taken out of the scene at once, so frames, Find and tag searches never see it;
	/// only copies made by Instantiate join the scene.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged") => Engine.Asset(Make(name, tag));

	static void Level(bool tutorial)
	{
		GameObject control = Make("Control");
		var controlScript = control.AddComponent<controlScript>();
		control.AddComponent<scoring>().drunkBar = Add<SimpleHealthBar>("DrunkBar");
		control.AddComponent<AudioSource>();
		controlScript.tutorial = tutorial;
		controlScript.tuts = Enumerable.Range(1, 5).Select(i => Make("Tip" + i, active: false)).ToArray();
		controlScript.players = new GameObject[2];
		controlScript.ragdolls = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Both players share the name Player and start inactive, so Find returns whichever of
			// them is active and comes first.
			GameObject player = controlScript.players[i] = Make("Player", "Player", false);
			player.AddComponent<Rigidbody>();
			player.AddComponent<Animator>();
			var playerScript = player.AddComponent<playerScript>();
			playerScript.control = control;
			playerScript.coinsound = new AudioClip { name = "coin" };
			playerScript.foodSound = new AudioClip { name = "food" };
			playerScript.breakGlass = new AudioClip { name = "breakGlass" };
			playerScript.pukesound = new AudioClip { name = "puke" };
			controlScript.ragdolls[i] = Prefab("Ragdoll", "ragDoll");
			controlScript.ragdolls[i].AddComponent<ragdollScript>();
		}
		// The camera is tagged MainCamera and placed at (0, 3, -6), and its Camera stays enabled,
		// so Camera.main returns it. GameCam below has a disabled camera and no such tag.
		controlScript.mainCam = Make("Main Camera", "MainCamera", y: 3f, z: -6f);
		controlScript.mainCam.AddComponent<Camera>();
		controlScript.mainCam.AddComponent<cameraScript>();
		controlScript.gameCam = Make("GameCam");
		controlScript.gameCam.AddComponent<Camera>().enabled = false;
		controlScript.idleCam = Add<idleCam>("IdleCam").gameObject;
		Button("StartButton", controlScript.startGame);
		controlScript.watchVideo = Button("WatchVideo", controlScript.playReward);
		Button("MenuButton", () => { controlScript.playInter(); controlScript.gomenu(); });
		Make("Title");
		Make("button1");
		Make("button2");
		Add<adScript>("AdObject");
		Add<startAppStart>("startApp");
		Add<Text>("EditText");
		if (tutorial)
		{
			Add<TutorialStarter>("TutorialStarter");
		}
		Make("Coin", z: 3f).AddComponent<coinScript>();
		Make("BigCoin", z: 6f).AddComponent<coinScript>().bigcoin = true;
		Make("TCoin", z: 9f).AddComponent<coinScript>().tcoin = true;
		// Effect is taken out of the scene and stored as the resource named Effect, so
		// Resources.Load with that path returns this object.
		Engine.Asset(Make("Effect"), "Effect").AddComponent<effectscript>();
		// More bots than one are needed for the drunk meter to reach 100 in one run.
		for (int i = 1; i <= 8; i++)
		{
			// The first bot is named Bot and the rest Bot2 to Bot8. All stand at x -2, spaced 2
			// apart in z, from z 12 for i = 1 to z 26 for i = 8.
			GameObject bot = Make(i == 1 ? "Bot" : "Bot" + i, "bot", x: -2f, z: 10f + 2f * i);
			bot.AddComponent<botScript>();
			bot.AddComponent<Animator>();
			bot.AddComponent<walkerscript>();
			bot.AddComponent<Rigidbody>();
		}
		GameObject sitter = Make("Sitter", "bot", x: 2f, y: 0.5f, z: 15f);
		sitter.AddComponent<botScript>().sitter = true;
		sitter.AddComponent<Animator>();
		GameObject glass = Make("Glass", "object", z: 18f);
		glass.AddComponent<Rigidbody>();
		glass.AddComponent<objectScript>();
		Make("Wall", "wall", z: 40f);
		Make("Burger", "burger", z: 21f);
		Make("Puke", "puke", z: 24f);
		Make("End", "end", z: 60f);
		var walker = Make("Walker", x: 5f, z: 11f).AddComponent<walkscr>();
		walker.points = new[] { Make("P1", x: 5f, z: 10f).transform, Make("P2", x: 5f, z: 12f).transform };
		walker.target = walker.points[0];
		foreach (Transform point in walker.points)
		{
			point.gameObject.AddComponent<MeshRenderer>();
			point.gameObject.AddComponent<pointscript>();
		}
		Add<moveScript>("Drifter");
		GameObject[] obstacles = { Prefab("Crate", "object"), Prefab("Barrel", "object") };
		foreach (GameObject obstacle in obstacles)
		{
			obstacle.AddComponent<Rigidbody>();
		}
		Make("SpawnBox", z: 30f).AddComponent<spawnBox>().obstacles = obstacles;
	}

	static void Menu()
	{
		GameObject menu = Make("Menu");
		GameObject loading = Make("Loading", active: false);
		var coinControl = menu.AddComponent<coinControl>();
		coinControl.loading = loading;
		coinControl.eithyc = Make("eithyc");
		coinControl.threec = Make("threec");
		coinControl.delmeplz = Make("delmeplz");
		coinControl.notEnough = Add<Text>("NotEnough").gameObject;
		var levelChange = menu.AddComponent<levelChange>();
		levelChange.loading = loading;
		levelChange.stringText = Add<Text>("StringText").gameObject;
		levelChange.ClubText = Make("ClubText");
		levelChange.RooftopText = Make("RooftopText");
		var levelSwitch = menu.AddComponent<levelSwitch>();
		levelSwitch.loading = loading;
		Add<Text>("InfoBar");
		Add<Text>("CoinsLabel").gameObject.AddComponent<coinscripttwo>();
		Add<cubeSpin>("Cube");
		foreach (var (name, scene) in new[] { ("Play", "DrunkScene1"), ("Club", "DrunkScene2"), ("Rooftop", "DrunkScene3"), ("Shop", "coinMenu"), ("Characters", "characterMenu") })
		{
			Button(name, () => coinControl.changeLev(scene));
		}
		for (int level = 1; level <= 3; level++)
		{
			// A copy for each pass is needed because the for variable is shared by every pass;
			// without it, every button would pass 4.
			int chosen = level;
			Button("Level" + level, () => levelChange.goLevel(chosen));
		}
		Button("Tutorial", () => levelSwitch.changeLevel("tutorial"));
		Button("Back", () => levelSwitch.changeLevel("menu"));
		// Store.Buy runs the first action when Store.paid is set and the second one otherwise.
		Button("Buy7777", () => Store.Buy(coinControl.purchaseYeah, coinControl.purchFail));
		Button("Buy100", () => Store.Buy(() => coinControl.buyCoins(100), coinControl.purchaseNah));
	}

	static void CoinScene()
	{
		GameObject coin = Make("Coin", active: false);
		var tapper = coin.AddComponent<tapper>();
		coin.AddComponent<AudioSource>();
		coin.AddComponent<MeshRenderer>();
		tapper.timer = Add<Text>("Timer").gameObject;
		tapper.scoreO = Add<Text>("Score").gameObject;
		tapper.scoreO.AddComponent<Animator>();
		tapper.amountWon = Add<Text>("AmountWon", active: false).gameObject;
		tapper.coinget = new AudioClip { name = "coinget" };
		// The texts script's DestroySelf is due 2 seconds after the build, which is 100 frames of
		// 0.02 seconds.
		var intro = Add<texts>("Texts");
		intro.coin = coin;
		// The intro animation's closing event.
		intro.Invoke("DestroySelf", 2f);
	}

	static void Asteroids()
	{
		var camera = Add<Camera>("Main Camera", "MainCamera");
		camera.orthographicSize = 5f;
		camera.aspect = 1.5f;
		// Explosion and debris are prefabs kept out of the scene. Each spawned piece copies the
		// debris, with health 20, while the asteroids below have 100.
		var manager = Add<GameManager>("GameManager");
		manager.explosion = Prefab("Explosion");
		manager.debris = Prefab("Debris");
		manager.debris.AddComponent<Rigidbody>();
		var debris = manager.debris.AddComponent<AsteroidController>();
		debris.isDebris = true;
		debris.health = debris.maxHealth = 20f;
		GameObject player = Make("Player");
		player.AddComponent<PlayerHealth>().healthBar = Add<SimpleHealthBar>("HealthBar");
		player.AddComponent<Rigidbody>();
		foreach (var (name, x) in new[] { ("Asteroid", 3f), ("Asteroid2", -3f) })
		{
			GameObject asteroid = Make(name, x: x, z: 2f);
			var controller = asteroid.AddComponent<AsteroidController>();
			controller.health = controller.maxHealth = 100f;
			asteroid.AddComponent<Rigidbody>();
		}
		for (int i = 0; i < 5; i++)
		{
			// Five bullets share the name Bullet at z -1, so Find and Show reach the first one
			// still in the scene.
			Make("Bullet", z: -1f).AddComponent<Rigidbody>();
		}
	}
}
