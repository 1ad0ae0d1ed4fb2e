// The engine's part, as Unity's scene files would do it: the menu, store and game scenes, built from blank
// placeholders (labels, panels, buttons, sounds, clips with a length), with the scripts' inspector fields filled.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects from code. Start registers the builders by scene name, loads the
/// menu and ends one frame before Program reads the first command.
/// </summary>
public static class Scenes
{
	public static void Start ()
	{
		Engine.Reset ();
		Engine.AddScene ("MenuScene", Menu);
		Engine.AddScene ("StoreScene NewBackGround 1", Store);
		// Both game scenes share one builder and differ only in the traffic spawner they get.
		Engine.AddScene ("GameScene", () => Ride (true));
		Engine.AddScene ("GameScene 2", () => Ride (false));
		Application.LoadLevel ("MenuScene");
		Engine.EndFrame ();
	}

	/// <summary>
	/// Makes one named, tagged object, parented if a parent is given and active or not. The
	/// position is set after the parent, so x, y and z count from the parent, or from the world for
	/// a root object.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Gives each component its own new active object at the origin and returns the component.
	/// Callers that need another place move it afterwards, as the wheels do.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null) where T : Component, new ()
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Puts a box of the given size centred on the object's position. A trigger box gets
	/// OnTriggerEnter instead of OnCollisionEnter. Returns the object, so calls can nest inside
	/// Obj.
	/// </summary>
	static GameObject Box (GameObject g, float width, float height, float length, bool trigger)
	{
		var box = g.AddComponent<Collider> ();
		box.size = new Vector3 (width, height, length);
		box.isTrigger = trigger;
		return g;
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static void Menu ()
	{
		// The MainCamera tag is how Camera.main finds this camera, and SoundManager.PlaySfx plays
		// its sounds at that camera's position.
		Add<Camera> ("Main Camera").gameObject.tag = "MainCamera";
		var menu = Add<MenuScript> ("Menu");
		menu.startMenu = Add<Canvas> ("StartCanvas");
		menu.quitMenu = Add<Canvas> ("QuitCanvas");
		// Only the start canvas shows at first.
		menu.quitMenu.enabled = false;
		menu.startText = Add<Button> ("StartText", menu.startMenu.gameObject);
		menu.exitText = Add<Button> ("ExitText", menu.startMenu.gameObject);
		menu.btnPlay = Add<Button> ("BtnPlay", menu.startMenu.gameObject).gameObject;
		menu.btnSetting = Add<Button> ("BtnSetting", menu.startMenu.gameObject).gameObject;
		// The exit and pause panels start hidden.
		menu.exitPanel = Obj ("ExitPanel", active: false);
		menu.pauseMenu = Obj ("PauseMenu", active: false);
		menu.anim = Add<Animator> ("SettingsBar");
		// The menu and the store both get the same sound controller layout.
		Sound ();
		Add<Adsmanager> ("Adsmanager");
	}

	static void Store ()
	{
		Add<Camera> ("Main Camera").gameObject.tag = "MainCamera";
		var store = Add<ManagerStoreScript> ("Store");
		store.first3env = Obj ("Page1");
		store.second3env = Obj ("Page2");
		store.locks = new GameObject[6];
		store.buy = new GameObject[6];
		// Six store items share their index across locks and buy. Items 0 to 2 sit on Page1 and
		// items 3 to 5 on Page2, so i = 4 makes Lock4 and Buy4 under Page2.
		for (int i = 0; i < 6; i++) {
			var page = i < 3 ? store.first3env : store.second3env;
			store.locks[i] = Obj ("Lock" + i, page);
			store.buy[i] = Add<Button> ("Buy" + i, page).gameObject;
		}
		store.purchasesound = Clip ("purchase");
		Sound ();
		// Only the store's ad manager gets a Message object, and it starts hidden.
		Add<Adsmanager> ("Adsmanager").Message = Obj ("Message", active: false);
	}

	static void Sound ()
	{
		var sound = Add<MenuStoreSoundController> ("SoundController");
		sound.btnClickSoundClip = Clip ("button click");
		sound.musicController = Add<AudioSource> ("MusicController").gameObject;
		sound.musicOnGO = Obj ("MusicOn");
		// The off markers start inactive and the on markers active, so music and sound first show
		// as on.
		sound.musicOffGO = Obj ("MusicOff", active: false);
		sound.soundOnGO = Obj ("SoundOn");
		sound.soundOffGO = Obj ("SoundOff", active: false);
	}

	// A traffic car: a trigger box with its AI, its two indicators, the close-overtake counter and removal.
	static GameObject Car (string name)
	{
		// A solid-looking car 2 wide, 2 high and 4 long is a trigger, so hitting it raises
		// OnTriggerEnter. Its indicators sit one unit to each side.
		var car = Box (Obj (name, tag: "Traffic"), 2, 2, 4, true);
		var ai = car.AddComponent<AITrafficMove> ();
		ai.IndecatorRight = Obj ("IndicatorRight", car, x: 1);
		ai.IndicatorLeft = Obj ("IndicatorLeft", car, x: -1);
		car.AddComponent<CrossTrafficPlayer> ();
		car.AddComponent<DestroyTraffic> ();
		return Engine.Prefab (car);
	}

	/// <summary>
	/// A 1 by 1 footprint with the given height. Callers pass the name again as the tag.
	/// </summary>
	static GameObject Prefab (string name, string tag, bool trigger, float height = 1)
	{
		return Engine.Prefab (Box (Obj (name, tag: tag), 1, height, 1, trigger));
	}

	static Text Label (string name, GameObject parent = null)
	{
		return Add<Text> (name, parent);
	}

	// GameScene: the rider on the road, with lane-wise traffic; GameScene 2 spawns with SpawnTraffic.
	static void Ride (bool laneWise)
	{
		Add<AudioSource> ("SceneMusicController");
		var controller = Add<GameController> ("GameController");
		controller.pausePanel = Obj ("PausePanel", active: false);
		controller.lblScore = Label ("LblScore");
		controller.lblTimer = Label ("LblTimer");
		Add<Adsmanager> ("Adsmanager");

		var road = Add<RoadGenerator2> ("Road");
		// The two road pieces lie 50 apart along z under the Road object.
		road.RoadPieces = new[] { Obj ("RoadPiece1", road.gameObject), Obj ("RoadPiece2", road.gameObject, z: 50) };
		var terrain1 = Obj ("Terrain1");
		// Terrain2 begins 130.3 further along z than Terrain1.
		var terrain2 = Obj ("Terrain2", z: 130.3f);
		// Each terrain carries a solid 40-wide wall at local z 50, so at world z 50 for Terrain1
		// and 180.3 for Terrain2, with its centre on the rider's x of -17.
		Box (Obj ("objcollide", terrain1, -17, 5, 50), 40, 10, 1, false);
		Box (Obj ("instacollider", terrain2, -17, 5, 50), 40, 10, 1, false);

		// CrossTrafficPlayer finds the rider by the playerFatGuy tag, so only one object may carry
		// it.
		var rider = Obj ("Rider", x: -17, y: 5, tag: "playerFatGuy");
		rider.AddComponent<CharacterController> ().size = new Vector3 (1, 2, 2);
		var bike = rider.AddComponent<MoveForwardBike> ();
		rider.AddComponent<TiltScript> ();
		var self = rider.AddComponent<AITrafficMoveSelf> ();
		var world = rider.AddComponent<InfinityWorld> ();
		world.terrian1 = terrain1.transform;
		world.terrian2 = terrain2.transform;
		// The main camera rides along 3 up and 8 behind the rider.
		Obj ("Main Camera", rider, y: 3, z: -8, tag: "MainCamera").AddComponent<Camera> ();
		Obj ("InnerCam", rider, y: 1, tag: "Inner_cam");
		Obj ("DistanceCalculator", rider, z: -40);
		// Two wheels, one unit before and one behind the rider's centre, each pointing at its own
		// object.
		foreach (var z in new[] { -1f, 1f }) {
			var wheel = Add<RotateCarWheel> ("Wheel", rider);
			wheel.transform.localPosition = new Vector3 (0, -0.5f, z);
			wheel.wheel = wheel.gameObject;
		}
		var tallguy = Add<Animation> ("tallguy", rider);
		// Every named clip lasts 1.5 s, and AddClip renames the clip to its state name.
		foreach (var clip in new[] { "slow_run", "death", "unstable", "boost_enter", "boost", "boost_exit", "stunt 2", "stunt_3", "stunt 4", "stunt 5", "back_to_bike" })
			tallguy.AddClip (new AnimationClip { length = 1.5f }, clip);
		bike.tallguy = tallguy.gameObject;
		bike.bikeCamera = Obj ("BikeCamera", rider, y: 2, z: -4);
		bike.Topspeed = 80;
		// The target lies in the rider's lane, far ahead at z 10000.
		bike.target = Obj ("Target", x: -17, y: 5, z: 10000).transform;
		bike.braks = Clip ("brake");
		bike.bikeNitroClip = Clip ("nitro");
		bike.bikeSmashedClip = Clip ("bike smashed");
		bike.bikeCrashedClip = Clip ("bike crashed");

		bike.lblSpeed = Label ("LblSpeed");
		bike.lblDistance = Label ("LblDistance");
		bike.gameScoreCoin = Label ("GameScoreCoin");
		bike.lblhighscore = Label ("LblHighScore");
		bike.lblTimer = Label ("LblTimer");
		bike.timecicrleimage = Add<Image> ("TimeCircle");
		bike.timecicrleimage1 = Add<Image> ("TimeCircle1");
		// The max-speed-time label sits inside HighSpeedTime, so it stays hidden while that object
		// is off.
		bike.HighSpeedTime = Obj ("HighSpeedTime", active: false);
		bike.lblMaxSpeedTime = Label ("LblMaxSpeedTime", bike.HighSpeedTime);
		bike.panelTallGuy = Obj ("PanelTallGuy");
		bike.pauseSpeedDistance = Obj ("PauseSpeedDistance");
		bike.ButtonActiveNitro = Add<Button> ("ButtonActiveNitro").gameObject;
		bike.ButtonActiveWheeling = Add<Button> ("ButtonActiveWheeling").gameObject;
		// The summary labels are children of the hidden level-complete panel and appear with it.
		// The same holds for the two score labels under HighScorePanel.
		var panel = bike.panelLevelComplete = Obj ("PanelLevelComplete", active: false);
		bike.lblTotalScore = Label ("LblTotalScore", panel);
		bike.lblScoreCoin = Label ("LblScoreCoin", panel);
		bike.lblOvertake = Label ("LblOvertake", panel);
		bike.lblOvertakeCoin = Label ("LblOvertakeCoin", panel);
		bike.lblTimeHighSpeed = Label ("LblTimeHighSpeed", panel);
		bike.lblHighSpeedCoin = Label ("LblHighSpeedCoin", panel);
		bike.lblTotalDistance = Label ("LblTotalDistance", panel);
		bike.lblDistanceCoin = Label ("LblDistanceCoin", panel);
		bike.lblTotal = Label ("LblTotal", panel);
		bike.highscorepanel = Obj ("HighScorePanel", active: false);
		bike.newscore = Label ("NewScore", bike.highscorepanel);
		bike.oldScore = Label ("OldScore", bike.highscorepanel);

		// Three power-up effects ride on the rider and start hidden.
		self.PowerUp1_Effects = new[] { 1, 2, 3 }.Select (i => Obj ("PowerUp1Effect" + i, rider, active: false)).ToArray ();
		self.ShieldVehicle = Engine.Prefab (Obj ("ShieldVehicle"));
		self.Text_Score = Label ("TextScore");
		// textScore is the object of the same label as Text_Score, and it starts hidden.
		self.textScore = self.Text_Score.gameObject;
		self.textScore.SetActive (false);

		// Lanes at x -23, -20, -17 (the rider's), -13 and -10.
		var lanes = new[] { "Car1", "Car2", "Car3", "Car4", "Car5" }.Select (Car).ToArray ();
		// In GameScene each car goes to its own lane list, lanes[0] to lane 1 and so on. GameScene
		// 2 gets all five cars in one array.
		if (laneWise) {
			var spawner = Add<LaneWiseSpawnTraffic> ("TrafficSpawner", rider);
			spawner.trafficprefabsLane1 = new[] { lanes[0] };
			spawner.trafficprefabsLane2 = new[] { lanes[1] };
			spawner.trafficprefabsLane3 = new[] { lanes[2] };
			spawner.trafficprefabsLane4 = new[] { lanes[3] };
			spawner.trafficprefabsLane5 = new[] { lanes[4] };
		} else
			Add<SpawnTraffic> ("TrafficSpawner", rider).trafficprefabs = lanes;

		var objects = Add<SpawanObjectsRandomly> ("ObjectSpawner", rider);
		// The spawner is a child of the rider, so its points move with him. From the start x of
		// -17, the offsets -6, -3, 0, 4 and 7 land at -23, -20, -17, -13 and -10, matching the
		// five lanes, 150 ahead.
		objects.spawnPoints = new[] { -6, -3, 0, 4, 7 }.Select (x => Obj ("SpawnPoint", objects.gameObject, x, 0, 150).transform).ToArray ();
		// Nitro and rayCube are solid boxes and the power-ups triggers. The rayCube is 10 high.
		objects.spawnObjects = new[] { Prefab ("Nitro", "Nitro", false), Prefab ("PowerCube", "PowerCube", true), Prefab ("PowerUp1", "PowerUp1", true), Prefab ("PowerUp2", "PowerUp2", true), Prefab ("rayCube", "rayCube", false, 10) };
		objects.player = rider.transform;
		var coins = Add<SpawnCoins> ("CoinSpawner");
		// The coin spawner is not a child of the rider. It stays fixed at z 700, and its points at
		// x -20, -17 and -13 cover the middle three lanes.
		coins.transform.position = new Vector3 (-17, 5, 700);
		coins.spawnPoints = new[] { -3, 0, 4 }.Select (x => Obj ("CoinPoint", coins.gameObject, x, 0, 0).transform).ToArray ();
		coins.spawnObjects = Engine.Prefab (Obj ("Coin"));
		coins.player = rider.transform;
		Add<HealthBar> ("HealthBar")._greenBar = Add<Image> ("GreenBar");
	}
}
