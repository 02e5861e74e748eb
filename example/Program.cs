// The start, playing the engine's part: it builds each scene's objects as the scene files would hold
// them, with the inspector's fields set, runs frames of 1/30 s, and builds the next scene when the game
// loads one. Usage: dotnet run --project example -- [GameType] [player speed in m/s]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Order matters: index 0 is the first enemy offered and index 2 is the boss. The same index
	/// picks the enemy's picture and car. Each name also prefixes its textures and its race car's
	/// name.
	/// </summary>
	public static readonly string[] Enemies = { "Racer 1", "Racer 2", "Boss" };

	/// <summary>
	/// Engine.Load calls this after destroying the last scene's objects, and a scene name not
	/// listed here builds nothing. Objects here are active, so components wake as they are added,
	/// and fields set after AddComponent are seen only from Start on.
	/// </summary>
	public static void Build (string scene){
		Console.WriteLine("== scene " + scene);
		if(scene == "Logo"){
			GameObject logo = new GameObject("Logo");
			logo.AddComponent<ScreenFade>();
			logo.AddComponent<LoadSplash>();
		}else if(scene == "Splash"){
			MainCamera().AddComponent<ScreenFade>();
			GameObject splash = new GameObject("Splash");
			splash.AddComponent<GameServices>();
			splash.AddComponent<LevelLoad>();
			GameObject ads = new GameObject("AdControl");
			ads.AddComponent<AdBanner>();
			ads.AddComponent<AdControl>();
		}else if(scene == "Menu"){
			GameObject[] map = Enemies.Select(name => new GameObject(name)).ToArray();
			for(int i = 0; i < map.Length; i++){
				map[i].AddComponent<Renderer>();
				BlinkGlow glow = map[i].AddComponent<BlinkGlow>();
				// Each enemy gets three textures, named glow, dim and beaten in that order, and
				// the map tests read these names back from the renderer.
				glow.textures = new Texture[]{ Tex(Enemies[i] + " glow"), Tex(Enemies[i] + " dim"), Tex(Enemies[i] + " beaten") };
				glow.EnemyName = Enemies[i];
				glow.EnemyObj = map[i];
				glow.isFirst = i == 0;
				glow.isBoss = i == 2;
				// Each enemy links to the one after it, and the boss, being last, gets none.
				if(i < 2) glow.NextEnemy = map[i + 1];
			}
			GameObject briefing = new GameObject("Briefing");
			// Both slides last 1 s, so MissionLeft, played at build time, counts as playing for
			// the first second of the menu.
			briefing.AddComponent<Animation>()["MissionLeft"].length = 1;
			briefing.animation["MissionRight"].length = 1;
			briefing.animation.Play("MissionLeft");
			briefing.AddComponent<AudioSource>();
			MissionGUI text = briefing.AddComponent<MissionGUI>();
			text.typeAudio = new AudioClip();
			text.mySkin = Skin();
			text.LabelR = new Rect(340, 300, 600, 200);
		}else if(scene == "Loading"){
			new GameObject("Loading").AddComponent<LoadLevel>();
		}else if(scene == "Level"){
			BuildLevel();
		}
	}

	static void BuildLevel (){
		// A closed track of 60 m by 40 m with a waypoint every 10 m; the last one is the start line.
		Transform[] track = new Transform[20];
		for(int i = 0; i < track.Length; i++){
			track[i] = new GameObject("Waypoint " + i).transform;
			float d = 10 * (i + 1);
			// d runs from 10 to 200 around the rectangle. d 50 gives (50,0,0), d 100 gives
			// (60,0,40), d 150 gives (10,0,40), and d 200 closes the loop at (0,0,0).
			track[i].position = d < 60 ? new Vector3(d, 0, 0) : d < 100 ? new Vector3(60, 0, d - 60) : d < 160 ? new Vector3(160 - d, 0, 40) : new Vector3(0, 0, 200 - d);
		}
		MainCamera().AddComponent<BlurEffect>().enabled = false;
		new GameObject("abc").AddComponent<GameServices>();

		// The cars are built inactive, so none of their components wake or start until the car
		// activator turns them on.
		GameObject player = Inactive("Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerCar_Script>().waypoints = track;
		// Every fifth waypoint is a checkpoint: (50,0,0), (60,0,40), (10,0,40) and the start line
		// at (0,0,0).
		player.AddComponent<CarCheckpoint>().checkPointArray = new[]{ track[4], track[9], track[14], track[19] };
		CarGUI hud = player.AddComponent<CarGUI>();
		hud.mySkin = Skin();
		hud.SpeedoMeter = Tex("speedometer");
		hud.SpeedoMeterR = new Rect(1000, 560, 260, 220);
		hud.SpeedR = new Rect(1080, 660, 100, 40);
		hud.GearR = new Rect(1110, 710, 40, 40);
		hud.TimerTex = Tex("timer");
		hud.TimerR = new Rect(520, 10, 240, 70);
		hud.timerR = new Rect(560, 25, 160, 40);
		hud.HelpR = new Rect(1200, 20, 60, 60);
		hud.PauseR = new Rect(1120, 20, 60, 60);
		hud.PlayerStatus = Tex("status");
		hud.StatusR = new Rect(20, 20, 260, 160);
		hud.PlayerPic = Tex("player");
		hud.EnemyPic = Enemies.Select(Tex).ToArray();
		hud.UpRect = new Rect(30, 30, 60, 60);
		hud.DownRect = new Rect(30, 100, 60, 60);
		hud.Name1 = new Rect(100, 40, 160, 40);
		hud.Name2 = new Rect(100, 110, 160, 40);
		hud.ResumeR = new Rect(540, 300, 200, 60);
		hud.MainMenuR = new Rect(540, 400, 200, 60);
		hud.HelpInfo = Tex("help");
		hud.HelpInfoR = new Rect(240, 100, 800, 600);
		hud.showWin = Tex("you win");
		hud.showLose = Tex("you lose");
		hud.TimeScreen = Tex("time trial");
		// The win or lose screen and the time trial screen share one rect.
		hud.WinR = hud.TimeTrialR = new Rect(340, 200, 600, 400);
		hud.TotalTimeR = new Rect(560, 330, 160, 40);
		hud.MenuR = new Rect(540, 500, 200, 60);

		// All three enemy cars are built, and the AI activator, steered by the static EnemyIndex
		// set by the menus, decides which one races.
		GameObject[] enemies = Enemies.Select(name => Inactive(name + " car")).ToArray();
		foreach(GameObject car in enemies){
			car.tag = "Enemy";
			AICar_Script ai = car.AddComponent<AICar_Script>();
			ai.waypoints = track;
			ai.topSpeed = 20;
		}
		Activator(false, player);
		Activator(true, enemies);
	}

	/// <summary>
	/// The holder stays inactive while isAI and Cars are set, so SetActive(true) wakes the
	/// CarActivator only after its fields are filled.
	/// </summary>
	static void Activator (bool isAI, params GameObject[] cars){
		GameObject holder = Inactive(isAI ? "AI cars" : "Player cars");
		CarActivator activator = holder.AddComponent<CarActivator>();
		activator.isAI = isAI;
		activator.Cars = cars;
		holder.SetActive(true);
	}

	static GameObject Inactive (string name){
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}
	/// <summary>
	/// Tagged MainCamera so that Camera.main finds it.
	/// </summary>
	static GameObject MainCamera (){
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}
	static Texture2D Tex (string name){ return new Texture2D { name = name }; }
	static GUISkin Skin (){ return new GUISkin { customStyles = new[]{ new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() } }; }

	// What the screen shows in a rect this frame.
	public static string At (Rect r){ return GUI.drawn.Where(d => d.where.Equals(r)).Select(d => d.what).FirstOrDefault(); }
}

static class Program {
	static void Main (string[] args){
		// The defaults are a Mission race and 28 m/s. The speed parses with the invariant culture,
		// so its decimal separator is a dot.
		string type = args.Length > 0 ? args[0] : "Mission";
		float speed = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 28;
		Engine.BuildScene = Scenes.Build;
		// Logo and Splash load their successors on their own timers, so frames run until the menu
		// is up.
		Engine.Load("Logo");
		while(Application.loadedLevelName != "Menu") Engine.Frame(1 / 30f);
		Rect briefing = GameObject.Find("Briefing").GetComponent<MissionGUI>().LabelR;
		// 240 frames are 8 s of the menu. Every 30th frame prints what the briefing label shows,
		// with line breaks flattened.
		for(int f = 1; f <= 240; f++){
			Engine.Frame(1 / 30f);
			if(f % 30 == 0) Console.WriteLine("briefing: " + (Scenes.At(briefing) ?? "").Replace("\n", " "));
		}
		ShowMap();

		// The menus' part: the player's choice, and the enemy that the map offers.
		GameObject pick = GameObject.FindWithTag("Available");
		GameManager.GameType = type;
		GameManager.EnemyName = pick.name;
		GameManager.isBoss = pick.GetComponent<BlinkGlow>().isBoss;
		GameManager.MissionPrize = 500;
		// The enemy's position in Scenes.Enemies is the index for both the racing car and its
		// picture.
		CarActivator.EnemyIndex = EnemyPicLoader.EnemyIndex = Array.IndexOf(Scenes.Enemies, pick.name);
		// LoadLevel only queues the load for the end of the frame, and the Loading scene then
		// queues Level, so frames run until Level is built.
		Application.LoadLevel("Loading");
		while(Application.loadedLevelName != "Level") Engine.Frame(1 / 30f);

		GameObject car = GameObject.Find("Player");
		PlayerCar_Script driver = car.GetComponent<PlayerCar_Script>();
		CarGUI hud = car.GetComponent<CarGUI>();
		car.SendMessage("StartNow");
		// The loop ends after the frame whose end loads another scene, which is when the race
		// sends the game back to the menu.
		for(int f = 1; Application.loadedLevelName == "Level"; f++){
			// The player steers for the next waypoint.
			Vector3 way = driver.waypoints[driver.myWayPoint % driver.waypoints.Length].position - car.transform.position;
			// The velocity is a unit vector toward the waypoint times the speed. While the driver
			// is disabled, as during a pause, the last velocity stays set.
			if(driver.enabled) car.GetComponent<Rigidbody>().velocity = way / way.magnitude * speed;
			Engine.Frame(1 / 30f);
			// Once every 30 frames while the HUD shows, this prints the drawn speed, gear and
			// timer, the lap count, and the name in the leader's slot, or a dash.
			if(f % 30 == 0 && hud.show) Console.WriteLine("speed " + Scenes.At(hud.SpeedR) + "  gear " + Scenes.At(hud.GearR) + "  time " + Scenes.At(hud.timerR) + "  lap " + CarCheckpoint.currentLap + "  leads " + (Scenes.At(hud.Name1) ?? "-"));
		}
		// The last frame of the race is still on the screen.
		Console.WriteLine("race over: " + Scenes.At(hud.WinR));
		Console.WriteLine("Rank " + PlayerPrefs.GetInt("Rank") + "  Money " + PlayerPrefs.GetInt("Money") + "  Mission " + PlayerPrefs.GetInt("Mission"));
		// One frame of the new menu lets its scripts run before the map is printed.
		Engine.Frame(1 / 30f);
		ShowMap();
	}

	/// <summary>
	/// Prints each enemy's current texture, or nothing when it has none, and whether it carries the
	/// Available tag.
	/// </summary>
	static void ShowMap (){
		foreach(string name in Scenes.Enemies){
			GameObject enemy = GameObject.Find(name);
			Texture shown = enemy.GetComponent<Renderer>().material.mainTexture;
			Console.WriteLine("map: " + name + " shows " + (shown ? shown.name : "nothing") + (enemy.tag == "Available" ? ", available" : ""));
		}
	}
}
