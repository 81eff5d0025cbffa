// The host's scenes and prefabs, built in code: only the objects and inspector values that the scripts look up or read, with blank art.
using System.Linq;
using System.Reflection;
using Exploder;
using Exploder.Demo;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Register runs once per process; without this flag a later Host would build a second set of
	/// prefabs.
	/// </summary>
	static bool registered;

	public static void Register()
	{
		if (registered) return;
		registered = true;
		// Prefabs must run before the race is built, because Race reads the tempCamera it makes.
		Engine.Build(Prefabs);
		Engine.AddScene("mainMenu", MainMenu);
		Engine.AddScene("garage", Garage);
		Engine.AddScene("map", Map);
		Engine.AddScene("race", Race);
		// Loading the level "loading" builds the race scene.
		Engine.AddAlias("loading", "race");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject At(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject g = Make(name, null, true, tag);
		g.transform.position = position;
		return g;
	}

	static GameObject Placed(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject g = At(name, position, tag);
		// Placed objects get a trigger collider. The solid ones further down set isTrigger back to
		// false.
		g.AddComponent<Collider>().isTrigger = true;
		return g;
	}

	static GUITexture Overlay(string name, bool active = true)
	{
		GUITexture t = Make(name, null, active).AddComponent<GUITexture>();
		// (0.5, 0.5) is the middle of the screen, since a GUITexture's position counts in
		// fractions of the screen.
		t.transform.position = new Vector3(0.5f, 0.5f, 0);
		return t;
	}

	static GUIText Text(string name, bool active = true) { return Make(name, null, active).AddComponent<GUIText>(); }

	// Adds a script whose every GUIStyle is a blank one named after its field, as the screen prints it.
	static T Script<T>(GameObject g) where T : Component, new()
	{
		T script = g.AddComponent<T>();
		// GetFields without flags returns only public fields, so non-public GUIStyle fields keep
		// whatever the script gave them.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
			f.SetValue(script, new GUIStyle { name = f.Name });
		return script;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Texture2D Art(string name) { return new Texture2D { name = name }; }
	/// <summary>
	/// English comes first and Russian second, in every pair below.
	/// </summary>
	static string[] Texts(string english, string russian) { return new[] { english, russian }; }

	static void MainMenu()
	{
		var menu = Script<mainMenuScript>(Make("mainMenu"));
		menu.mainTexture = Overlay("mainTexture");
		menu.playButton = Texts("Play", "Играть");
		menu.multiplayer = Texts("Multiplayer", "Мультиплеер");
		menu.optionsButton = Texts("Options", "Настройки");
		menu.loadingEffect = Make("loadingEffect");
		var bonus = Script<buttonBonusScript>(Make("bonusButton"));
		bonus.buttonPositionDimension = new Rect(10, 10, 60, 60);
		bonus.gameName = "bonusGame";
		bonus.gameURL = "https://example.org/bonus-game";
	}

	static void Garage()
	{
		var garage = Script<changeCarScript>(Make("garage"));
		// Each array has one entry per car, four in all to match carCount. Car 0 costs nothing and
		// is the only one with carLocked 0.
		garage.carCount = 4;
		garage.carPrices = new[] { 0, 300, 600, 1000 };
		garage.carLocked = new[] { 0, 1, 1, 1 };
		garage.buttonPrev = Texts("Back", "Назад");
		garage.buttonNext = Texts("Race", "Гонка");
		garage.buttonBuy = Texts("Buy", "Купить");
		garage.buttonYes = Texts("Yes", "Да");
		garage.buttonNo = Texts("No", "Нет");
		garage.buttonOK = Texts("OK", "ОК");
		garage.lockedText = Texts("Locked", "Закрыто");
		garage.sureBuyText = Texts("Buy this car?", "Купить эту машину?");
		garage.notEnoughText = Texts("Not enough money", "Недостаточно денег");
		garage.background = Art("background");
		garage.circle = Make("circle");
		garage.click = Clip("click");
	}

	/// <summary>
	/// Six race modes per location, picked by the race index mod 6; the first two are both derby.
	/// </summary>
	static readonly string[] modes = { "derby", "derby", "survive 100 seconds", "deal 2000 damage", "destroy two cars", "duel" };
	static readonly string[] modesRussian = { "дерби", "дерби", "продержись 100 секунд", "нанеси 2000 урона", "уничтожь две машины", "дуэль" };

	static void Map()
	{
		GameObject g = Make("map");
		g.AddComponent<AudioSource>();
		var map = Script<choseMapScript>(g);
		map.footerUp = Overlay("footerUp");
		map.footerBottom = Overlay("footerBottom");
		map.mainTexture = Overlay("mainTexture");
		map.money = Overlay("money");
		map.lockedTexture = Art("locked");
		map.playerMoneyGUIText = Text("playerMoney");
		// Three locations of six races each. For example, i = 9 gives "Location 2, race 4: deal
		// 2000 damage" (9 / 6 + 1 = 2, 9 % 6 + 1 = 4, modes[3]).
		var races = Enumerable.Range(0, 18);
		map.racesDscription = races.Select(i => "Локация " + (i / 6 + 1) + ", гонка " + (i % 6 + 1) + ": " + modesRussian[i % 6]).ToArray();
		map.racesDscriptionEng = races.Select(i => "Location " + (i / 6 + 1) + ", race " + (i % 6 + 1) + ": " + modes[i % 6]).ToArray();
		map.click = Clip("click");
	}

	/// <summary>
	/// Made once with the prefabs and handed to the race scene each time that scene is built.
	/// </summary>
	static GameObject tempCamera;

	static void Prefabs()
	{
		GameObject explosion = Make("explosion", null, true, "explosion");
		explosion.AddComponent<AudioSource>();
		explosion.AddComponent<CapsuleCollider>();
		explosion.AddComponent<explodeScript>().explosionSound = Clip("explosion");
		explosion.AddComponent<destroyObjectScript>().explosionSound = Clip("debris");
		Resources.Register("explosion", explosion);

		GameObject rocket = Make("rocket");
		// The rocket is a trigger, so rocketScript's OnTriggerEnter fires on what it touches and
		// marks a hit on any car but its launcher's own.
		rocket.AddComponent<Collider>().isTrigger = true;
		rocket.AddComponent<rocketScript>();
		rocket.AddComponent<explosionScript>().explosionPrefab = explosion;
		// detonatorScript sits on a child, so it is given the rocket itself through its parent
		// field.
		Make("detonator", rocket).AddComponent<detonatorScript>().parent = rocket;
		Resources.Register("rocket", rocket);

		tempCamera = Make("tempCamera");
		tempCamera.AddComponent<Camera>();
		tempCamera.AddComponent<AudioListener>();
		tempCamera.AddComponent<CarCameras>();
		Resources.Register("tempCamera", tempCamera);

		// A player's car for every carIndex up to 11, and the duel opponents.
		foreach (string car in Enumerable.Range(1, 12).Select(i => "car" + i + "RccPrefab").Concat(new[] { "car4Prefab", "car8Prefab", "car12Prefab" }))
			Resources.Register("Cars/" + car, Car(car, rocket));
	}

	/// <summary>
	/// Prefabs registers car1RccPrefab to car12RccPrefab plus the three duel cars, fifteen prefabs
	/// under "Cars/". They all share the one rocket prefab, but each car gets its own launcher and
	/// radar.
	/// </summary>
	static GameObject Car(string name, GameObject rocket)
	{
		// The "Car" tag is what raddarScript checks before it takes a car as its target.
		GameObject car = Make(name, null, true, "Car");
		car.AddComponent<Rigidbody>();
		car.AddComponent<VehicleParent>();
		car.AddComponent<StuntDetect>();
		car.AddComponent<AudioSource>();
		car.AddComponent<NetworkView>();
		car.AddComponent<Collider>();
		var control = Script<CarControl>(car);
		control.marker = Make("marker", car);
		control.marker.AddComponent<Renderer>();
		// The fire, smoke, compass and wrong-way children start inactive.
		control.fire = Make("fire", car, false);
		control.smoke = Make("smoke", car, false);
		control.compas = Make("compas", car, false);
		control.compas.AddComponent<GUITexture>();
		control.wrongWayText = Make("wrongWayText", car, false);
		control.wrongWayText.AddComponent<GUIText>().text = "Wrong way!";
		control.rewardClip = Clip("reward");
		GameObject launcher = Make("launcher", car);
		launcher.AddComponent<AudioSource>();
		var launch = launcher.AddComponent<launcherScript>();
		launch.rocketPrefab = rocket;
		launch.launchSound = Clip("launch");
		// The radar hangs on the car, not on the launcher. raddarScript skips the car that is its
		// own transform.parent, so that parent must be this car for the radar to ignore it.
		launch.radar = Make("radar", car);
		// A trigger, so other cars that enter it call the radar's OnTriggerEnter.
		launch.radar.AddComponent<Collider>().isTrigger = true;
		launch.radar.AddComponent<raddarScript>();
		control.rocketLauncher = launcher;
		return car;
	}

	static void Race()
	{
		GameObject main = Make("mainSceneObject");
		main.AddComponent<NetworkView>();
		var scene = Script<mainSceneScript>(main);
		GameObject camera = Make("camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<CarCameras>().enabled = false;
		scene.camera = camera;
		scene.tempCamera = tempCamera;
		scene.minimapCamera = Make("minimapCamera");
		scene.minimapCamera.AddComponent<Camera>();
		// Five spawn points, 10 apart along z: 0, 10, 20, 30 and 40.
		scene.playerResps = Enumerable.Range(0, 5).Select(i => At("spawn" + i, new Vector3(0, 0, 10 * i))).ToArray();

		// The checkpoints run start → 01 → 00 → 01 and so on. Start is passed only once, and after
		// that the lap loops between 01 and 00.
		GameObject start = Placed("start", new Vector3(0, 0, 60), "checkpoint"), first = Placed("01", new Vector3(40, 0, 120), "checkpoint"), last = Placed("00", new Vector3(-40, 0, 120), "checkpoint");
		start.AddComponent<wayPointScript>().nextTargets = new[] { first };
		first.AddComponent<wayPointScript>().nextTargets = new[] { last };
		last.AddComponent<wayPointScript>().nextTargets = new[] { first };
		scene.start = start;
		// Four bot health markers, bot1health to bot4health, each with a Renderer.
		for (int i = 1; i <= 4; i++)
			Make("bot" + i + "health").AddComponent<Renderer>();
		Make("Exploder").AddComponent<ExploderObject>();
		// Each money pickup is tagged with its amount and placed at z equal to it; money50 has the
		// tag "50" and sits at (20, 0, 50).
		foreach (string money in new[] { "10", "20", "50", "100", "500" })
			Placed("money" + money, new Vector3(20, 0, int.Parse(money)), money);
		Placed("rocketBonus", new Vector3(-20, 0, 30), "bonus").AddComponent<bonusScript>().bonusType = bonusScript.BonusType.rocket;
		var health = Placed("healthBonus", new Vector3(-20, 0, 60), "bonus").AddComponent<bonusScript>();
		health.bonusType = bonusScript.BonusType.health;
		health.healthUp = 300;
		Placed("failCollider", new Vector3(0, -50, 0), "failCollider");
		// The landscape, zombie and pedestrian are solid rather than triggers. The pedestrian
		// carries the "Player" tag.
		Placed("landscape", Vector3.zero, "landscape").GetComponent<Collider>().isTrigger = false;
		Placed("zombie", new Vector3(30, 0, 30), "Zombie").GetComponent<Collider>().isTrigger = false;
		Placed("pedestrian", new Vector3(-30, 0, 150), "Player").GetComponent<Collider>().isTrigger = false;

		GameObject trap = Placed("pushTrap", new Vector3(0, 0, 90));
		trap.AddComponent<AudioSource>();
		var gun = trap.AddComponent<gunScript>();
		// The trap's push points straight up along y.
		gun.pushVector = new Vector3(0, 500, 0);
		gun.sound = Clip("push");
		gun.animateObject = Make("pushTrapArm", trap);
		gun.animateObject.AddComponent<Animation>();
		// Both triggers keep a reference to the race's main object in their mainSceneObject field.
		Placed("looseTrigger", new Vector3(0, 0, 150)).AddComponent<looseTriggerScript>().mainSceneObject = main;
		Placed("disableControlsTrigger", new Vector3(0, 0, 160)).AddComponent<disableControlsTriggerScript>().mainSceneObject = main;
		Placed("crashSounds", new Vector3(10, 0, 40)).AddComponent<crashSounds>().sounds = new[] { Clip("crash1"), Clip("crash2") };
		var cameras = Make("cameraControl").AddComponent<cameraControl>();
		// Two extra cameras, each a bare Camera.
		cameras.cameras = new[] { Make("camera1"), Make("camera2") };
		foreach (GameObject c in cameras.cameras)
			c.AddComponent<Camera>();

		// The touch buttons, health bar, pause menu and Russian result overlays start inactive.
		// The rocket and minigun buttons and the English result overlays start active.
		scene.buttonGo = Overlay("buttonGo", false);
		scene.buttonUp = Overlay("buttonUp", false);
		scene.buttonDown = Overlay("buttonDown", false);
		scene.buttonLeft = Overlay("buttonLeft", false);
		scene.buttonRight = Overlay("buttonRight", false);
		scene.buttonHandBrake = Overlay("buttonHandBrake", false);
		scene.buttonRocket = Overlay("buttonRocket");
		scene.buttonMinigun = Overlay("buttonMinigun");
		scene.healthBar = Overlay("healthBar", false);
		scene.healthBarColor = Overlay("healthBarColor", false);
		scene.pausedMenu = Overlay("pausedMenu", false);
		scene.playerLoose = Overlay("playerLoose", false);
		scene.playerWin = Overlay("playerWin", false);
		scene.secondPlace = Overlay("secondPlace", false);
		scene.thirdPlace = Overlay("thirdPlace", false);
		scene.playerLooseEng = Overlay("playerLooseEng");
		scene.playerWinEng = Overlay("playerWinEng");
		scene.secondPlaceEng = Overlay("secondPlaceEng");
		scene.thirdPlaceEng = Overlay("thirdPlaceEng");
		// fivePoints starts inactive; the other texts start active.
		scene.fivePoints = Text("fivePoints", false);
		scene.roundMoneyText = Text("roundMoneyText");
		scene.currentMoney = Text("currentMoney");
		scene.lapsCount = Text("lapsCount");
		scene.multiplyDisplay = Text("multiplyDisplay");
		scene.countDownText = Text("countDownText");
		scene.stuntRewardText = Text("stuntRewardText");
		scene.pauseText = Texts("Pause", "Пауза");
		scene.restartText = Texts("Restart", "Заново");
		scene.garageText = Texts("Garage", "Гараж");
		scene.gameOverText = Texts("Game over", "Игра окончена");
	}
}
