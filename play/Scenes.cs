// The scene builders: each creates the objects, tags, components and inspector fields that its scene's
// scripts find or take, with blank art. The start and the tests load scenes through these.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Level indices map to builders: 0 main menu, 1 level picker, 2 car picker, 3 an empty scene,
	/// and 4 to 23 the shared Level layout.
	/// </summary>
	public static void Register()
	{
		Host.scenes[0] = MainMenu;
		Host.scenes[1] = LevelPicker;
		Host.scenes[2] = CarPicker;
		Host.scenes[3] = () => { };
		// Indices 4 to 23 inclusive are 20 scenes, matching the 20 pictures and locks in
		// LevelPicker.
		for (int i = 4; i <= 23; i++)
			Host.scenes[i] = Level;
	}

	/// <summary>
	/// Every scene object goes through Make: the tag is set first, and localPosition places it
	/// relative to the parent when one is given, else in world space.
	/// </summary>
	static GameObject Make(string name, Vector3 at, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent;
		g.transform.localPosition = at;
		return g;
	}

	static Camera MakeCamera(string name, Vector3 at, string tag = "Untagged")
	{
		// Each camera gets its own new object, so its position is the camera's position.
		return Make(name, at, null, tag).AddComponent<Camera>();
	}

	static BoxCollider Box(GameObject g, float w, float h, float d)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, d);
		return b;
	}

	// A sprite of w x h pixels; at the default orthographic size a world unit is 100 pixels.
	static SpriteRenderer Sprite(GameObject g, string name, float w, float h)
	{
		SpriteRenderer r = g.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(name, w, h);
		return r;
	}

	/// <summary>
	/// The texture is named so that Look can print it.
	/// </summary>
	static Texture2D Tex(string name, int w, int h)
	{
		Texture2D t = new Texture2D(w, h);
		t.name = name;
		return t;
	}

	static GUISkin Skin(string name, int w, int h)
	{
		return new GUISkin(name, Tex(name, w, h));
	}

	static AudioClip Sound(string name)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	// An object with a box collider of w x h world units, to be tapped.
	static GameObject Pad(string name, float x, float y, float w, float h, Transform parent = null)
	{
		// The collider is one unit deep whatever its width and height.
		GameObject g = Make(name, new Vector3(x, y, 0), parent);
		Box(g, w, h, 1);
		return g;
	}

	static void MainMenu()
	{
		// The MainCamera tag lets Camera.main find this camera, which Player.Seen tries first.
		MakeCamera("Main Camera", new Vector3(0, 0, -10), "MainCamera");
		// 800x480 pixels is 8x4.8 world units, so the background fills the default 800x480 screen.
		Sprite(Make("background", new Vector3(0, 0, 5)), "background", 800, 480).gameObject.AddComponent<MultiresolutionObject>();
		Sprite(Make("logo", new Vector3(-2, 1.8f, 0)), "logo", 300, 80).gameObject.AddComponent<MultiResGameObject>();
		MainMenuSceneScript m = Make("MainMenu", Vector3.zero).AddComponent<MainMenuSceneScript>();
		m.sound_touch = Sound("clickNew");
		m.Menubackground = Sound("Menubackground");
		m.OnImage = new Sprite("OnImage", 80, 80);
		m.OffImage = new Sprite("OffImage", 80, 80);
		// A 2x1 unit pad is 200x100 pixels at the default scale.
		m.PlayButton = Pad("PlayButton", 0, 0, 2, 1);
		m.PlayButton.AddComponent<Mybutton>();
		m.settings = Pad("settings", -3.2f, -1.9f, .8f, .8f);
		m.drivingstyle = Make("drivingstyle", new Vector3(0, 1, 0));
		// Steering and tilt are children of drivingstyle, so deactivating it at the next steps
		// hides both until it is switched on.
		m.steering = Pad("steering", -1, 0, 1.4f, .6f, m.drivingstyle.transform);
		m.tilt = Pad("tilt", 1, 0, 1.4f, .6f, m.drivingstyle.transform);
		m.drivingstyle.SetActive(false);
		m.MusicButton = Pad("MusicButton", -2.2f, -1.9f, .8f, .8f);
		// The music button starts showing the Off image.
		m.MusicButton.AddComponent<SpriteRenderer>().sprite = m.OffImage;
		foreach (string n in new[] { "FeedbackButton", "MoreButton" })
		{
			// The first letter picks the side: MoreButton sits at x 1.2, FeedbackButton at -1.2.
			GameObject g = Pad(n, n[0] == 'M' ? 1.2f : -1.2f, -1.9f, .8f, .8f);
			Button b = g.AddComponent<Button>();
			// texture1 is the sprite shown at the start; texture2 is only stored on the button.
			b.texture1 = Sprite(g, n + "1", 80, 80).sprite;
			b.texture2 = new Sprite(n + "2", 80, 80);
		}
		// These two are bare named objects, with no collider or sprite.
		Make("TopappsButton", new Vector3(2.2f, -1.9f, 0));
		Make("LeaderBoard", new Vector3(3.2f, -1.9f, 0));
		GameObject t = Make("text", new Vector3(0, -1, 0));
		t.AddComponent<MeshRenderer>();
		t.AddComponent<TextMesh>().text = "Tap to play";
		t.AddComponent<Mainmenutext>();
		Make("rotateCam", new Vector3(-28.243223f, 0, 0)).AddComponent<rotateCam>();
	}

	static void LevelPicker()
	{
		MakeCamera("Main Camera", new Vector3(0, 0, -10), "MainCamera");
		GameObject s = Make("LevelSelection", Vector3.zero);
		s.AddComponent<AudioSource>();
		LevelSelectionSceneScript l = s.AddComponent<LevelSelectionSceneScript>();
		l.sound_touch = Sound("clickNew");
		l.LevelPictures = new GameObject[20];
		l.Locks = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			// Five pictures a row: column i % 5 puts x at -3, -1.5, 0, 1.5, 3 and row i / 5 puts y
			// at 1.4, 0.5, -0.4, -1.3; Level8 (i = 7) lands at (0, 0.5).
			l.LevelPictures[i] = Pad("Level" + (i + 1), 1.5f * (i % 5) - 3, 1.4f - .9f * (i / 5), 1.2f, .7f);
			// Each lock sits 0.1 units nearer the camera as a child of its picture, hidden at the
			// start.
			l.Locks[i] = Make("Lock" + (i + 1), new Vector3(0, 0, -.1f), l.LevelPictures[i].transform);
			l.Locks[i].SetActive(false);
		}
		l.levelLockedDialogue = Make("levelLockedDialogue", new Vector3(0, 0, -1));
		// The close pad is a child of the dialogue, so it is hidden along with it.
		Pad("close", 0, -.5f, 1, .4f, l.levelLockedDialogue.transform);
		l.levelLockedDialogue.SetActive(false);
		l.Backbutton = Pad("Backbutton", -3.4f, -2.1f, .8f, .4f);
		l.loading = Make("loading", Vector3.zero);
		l.loading.SetActive(false);
	}

	static void CarPicker()
	{
		// This scene has no camera; its screen is made of GUI draws and the bg1 GUITexture.
		Make("Timer", Vector3.zero).AddComponent<Timer>();
		GameObject s = Make("CarSelection", Vector3.zero);
		s.AddComponent<AudioSource>();
		CarSelectionSceneScript c = s.AddComponent<CarSelectionSceneScript>();
		c.skin_button_next = Skin("next", 80, 80);
		c.skin_button_prev = Skin("prev", 80, 80);
		c.skin_button_back = Skin("back", 120, 60);
		c.skin_button_play = Skin("play", 150, 60);
		c.box_cash = Tex("box_cash", 180, 60);
		c.bar_steering = Tex("bar_steering", 20, 20);
		c.texture_lock = Tex("lock", 100, 100);
		c.sound_touch = Sound("clickNew");
		// The three trucks carry the same names as the trucks built in Level.
		c.cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			c.cars[i] = Make("Truck" + (i + 1), Vector3.zero);
		c.texture_loading = Make("texture_loading", Vector3.zero);
		c.texture_loading.SetActive(false);
		c.texture_loading2 = Make("texture_loading2", Vector3.zero);
		GameObject bg = Make("bg1", Vector3.zero, null, "bg1");
		bg.AddComponent<GUITexture>().texture = Tex("background", 800, 480);
		bg.AddComponent<CarSelectionSceneMultiresolution>();
	}

	// Levels 1 to 20 share one layout: the trucks at the origin facing +z on the ground, the parking pad
	// ahead, the obstacle behind; the HUD seen by its own camera near the CamerSwitch button; the props
	// far off to the sides.
	static void Level()
	{
		// The follow camera, its SmoothFollow and GamePlayScript share one object, tagged
		// MainCamera.
		GameObject main = Make("MainCamera", new Vector3(0, 5, -10), null, "MainCamera");
		main.AddComponent<Camera>();
		main.AddComponent<SmoothFollow>();
		GamePlayScript play = main.AddComponent<GamePlayScript>();
		// HUD controls below are children of this camera at local z 10, so they sit in its view
		// and move with it.
		Camera hud = MakeCamera("HUDCamera", new Vector3(-335.595f, -124.2728f, 180), "MainCamera");
		Transform h = hud.transform;
		play.Maincam = main;
		play.hcamera = hud;
		play.timeup = new Sprite("timeup", 400, 250);
		play.crashed = new Sprite("crashed", 400, 250);
		play.Completed = new Sprite("completed", 400, 250);

		GameObject gas = Make("Gas", new Vector3(3, -1.4f, 10), h);
		Box(gas, 0.2f, 0.2f, 0.2f);
		Box(Make("Break", new Vector3(2, -1.4f, 10), h), 0.1f, 0.1f, 0.1f);
		GameObject gear = Make("gear", new Vector3(3, 0.6f, 10), h);
		Box(Make("Gearlevel", Vector3.zero, gear.transform), 0.6f, 0.6f, 0.2f).gameObject.AddComponent<Animation>();
		Make("Gear_Base", Vector3.zero, gear.transform);
		GameObject horn = Make("Horn", new Vector3(1.6f, 0.6f, 10), h);
		Box(horn, 0.6f, 0.6f, 0.2f);
		Make("CameraButton1", new Vector3(-1, 1.8f, 10), h);
		Make("CameraButton2", new Vector3(1, 1.8f, 10), h);
		GameObject wheel = Make("SteeringWheel", new Vector3(-2.8f, -1.2f, 10), h);
		Box(wheel, 1.6f, 1.6f, 0.2f);
		// Rotation needs the HUD camera to project the wheel's centre to the screen and to raycast
		// taps onto it.
		wheel.AddComponent<Rotation>().hcamera = hud;

		play.GameOverDialogue = Make("GameOverDialogue", new Vector3(0, 0, 5), h);
		Sprite(play.GameOverDialogue, "dialog", 400, 250);
		play.Mainmenu = Make("Mainmenu", new Vector3(-1.1f, -0.7f, 0), play.GameOverDialogue.transform);
		play.Next = Make("Next", new Vector3(1.1f, -0.7f, 0), play.GameOverDialogue.transform);
		play.Restart = Make("Restart", new Vector3(0, -0.7f, 0), play.GameOverDialogue.transform);
		// The three dialogue buttons start inactive, and so does the dialogue that holds them.
		foreach (GameObject b in new[] { play.Mainmenu, play.Next, play.Restart })
		{
			Box(b, 0.8f, 0.5f, 0.2f);
			b.SetActive(false);
		}
		play.GameOverDialogue.SetActive(false);
		play.Cashshow = Make("Cashshow", new Vector3(0.5f, 0.3f, 4), h);
		play.Timeshow = Make("Timeshow", new Vector3(0.5f, 0, 4), h);
		play.leaderBoard = Make("leaderBoard", new Vector3(0, -1.8f, 4), h);
		Box(play.leaderBoard, 0.8f, 0.4f, 0.2f);
		play.loading = Make("loading", new Vector3(0, 0, 3), h);
		foreach (GameObject g in new[] { play.Cashshow, play.Timeshow, play.leaderBoard, play.loading })
		{
			// Only Cashshow and Timeshow get a TextMesh; all four start hidden.
			if (g != play.leaderBoard && g != play.loading)
				g.AddComponent<TextMesh>();
			g.SetActive(false);
		}
		Make("Label", new Vector3(-1, 0.8f, 0)).AddComponent<GUITexture>();
		Make("Water Plane", new Vector3(0, -0.2f, 0));

		// A 16x1x42 box centred at (0, -0.5, 9) spans x -8 to 8 and z -12 to 30, with its top at y
		// 0.
		GameObject ground = Make("Ground", new Vector3(0, -0.5f, 9), null, "terrain");
		Box(ground, 16, 1, 42);
		// The parking pad spans z 13 to 19 ahead of the trucks, its top at y 0.1.
		Box(Make("PArking", new Vector3(0, 0.05f, 16)), 4, 0.1f, 6);
		// The obstacle stands behind the trucks at z -8, 2 high with its base at y 0.
		GameObject wall = Make("Obstacle", new Vector3(0, 1, -8), null, "Collider");
		Box(wall, 3, 2, 1);
		wall.AddComponent<CollisionDetection>();

		GameObject[] trucks = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// All three trucks start at the same spot, tagged Trucks.
			GameObject truck = trucks[i] = Make("Truck" + (i + 1), new Vector3(0, 0.5f, 0), null, "Trucks");
			truck.AddComponent<Rigidbody>().mass = 60;
			// With the truck at y 0.5 and its box centre raised 0.5, the box spans y 0.5 to 1.5.
			Box(truck, 2, 1, 4).center = new Vector3(0, 0.5f, 0);
			CarController car = truck.AddComponent<CarController>();
			car.wheels = new Transform[4];
			car.tyre = new Transform[4];
			car.frdisks = new Transform[2];
			for (int w = 0; w < 4; w++)
			{
				// Even w is on the left (x -1), odd on the right; w below 2 is in front (z 1.5): 0
				// front-left, 1 front-right, 2 rear-left, 3 rear-right.
				car.wheels[w] = Make("Wheel" + w, new Vector3(w % 2 == 0 ? -1 : 1, 0, w < 2 ? 1.5f : -1.5f), truck.transform).transform;
				car.wheels[w].gameObject.AddComponent<WheelCollider>();
				car.tyre[w] = Make("Tyre" + w, Vector3.zero, car.wheels[w]).transform;
				// Only the two front wheels get disks, matching frdisks' length of 2.
				if (w < 2)
					car.frdisks[w] = Make("Disk" + w, Vector3.zero, car.wheels[w]).transform;
			}
			// All trucks share the one HUD camera and horn button.
			car.hcamera = hud;
			car.hornButton = horn;
			car.hornSound = Sound("horn");
			car.crashsound = Sound("crash");
			Parking parking = truck.AddComponent<Parking>();
			parking.DetectionBar = Make("DetectionBar", Vector3.zero, truck.transform);
			parking.temp = Make("temp", Vector3.zero, truck.transform);
		}
		// Only the first truck carries luggage, 1.25 above and 1 ahead of its origin.
		GameObject luggage = Make("Luggage", new Vector3(0, 1.25f, 1), trucks[0].transform);
		luggage.AddComponent<Rigidbody>();
		Box(luggage, 1, 0.5f, 1);
		luggage.AddComponent<luggageColl>().mainCamera = main;

		GameObject inside = Make("InsideCamera", new Vector3(0, 1.5f, 0.5f));
		inside.AddComponent<Camera>();
		// The inside camera starts inactive; CamerSwitch holds a reference to it.
		inside.SetActive(false);
		GameObject camSwitch = Make("CamerSwitch", Vector3.zero);
		Box(camSwitch, 1, 1, 1);
		camSwitch.AddComponent<CamerSwitch>().InsideCamera = inside;
		camSwitch.AddComponent<Mybutton>();

		Props(trucks[0]);
	}

	static void Props(GameObject truck)
	{
		// Props stand 100 to 400 units off to the sides, far beyond the 16-wide ground.
		GameObject horse = Make("Horse", new Vector3(200, 0, 0));
		Box(horse, 1, 2, 2);
		horse.AddComponent<Animation>();
		waypoints horseWay = horse.AddComponent<waypoints>();
		horseWay.target = Waypoints("HorseWaypoint", new Vector3(200, 0, 30), new Vector3(200, 0, 60), new Vector3(200, 0, 90));

		GameObject cart = Make("Cart", new Vector3(300, 0, 0));
		Box(cart, 2, 2, 3);
		cart.AddComponent<Animation>();
		cartScript cartWay = cart.AddComponent<cartScript>();
		// The cart's four points make a 100-unit square ending back at its start corner.
		cartWay.target = Waypoints("CartWaypoint", new Vector3(300, 0, 100), new Vector3(400, 0, 100), new Vector3(400, 0, 0), new Vector3(300, 0, 0));
		cartWay.Tyres = new[] { Make("CartTyre0", new Vector3(-1, 0, 1), cart.transform).transform, Make("CartTyre1", new Vector3(1, 0, 1), cart.transform).transform };
		Make("Rider", new Vector3(-200, 0, 0)).AddComponent<horseDrive>();

		pathNavigation paths = Make("PathNavigation", Vector3.zero).AddComponent<pathNavigation>();
		paths.Ambulance = Make("Ambulance", new Vector3(-100, 0, 0));
		paths.truck = truck;
		Make("Path", new Vector3(-100, 0, 10), null, "paths");
		Make("Hurdle", new Vector3(-100, 0, 20), null, "hurdle");
		// Both arrows float just above the ground between the trucks and the parking pad.
		Make("Arrow", new Vector3(0, 0.2f, 12)).AddComponent<MeshRenderer>().gameObject.AddComponent<Arrowanimation>();
		Make("Arrow2", new Vector3(0, 0.2f, 10)).AddComponent<MeshRenderer>().gameObject.AddComponent<itweenArrow>();
	}

	// Trigger boxes the props run to; only the first is shown at the start.
	static Transform[] Waypoints(string name, params Vector3[] at)
	{
		Transform[] points = new Transform[at.Length];
		for (int i = 0; i < at.Length; i++)
		{
			GameObject p = Make(name + i, at[i]);
			Box(p, 8, 8, 8).isTrigger = true;
			// Each waypoint is an 8-unit trigger cube; only index 0 starts active.
			p.SetActive(i == 0);
			points[i] = p.transform;
		}
		return points;
	}
}
