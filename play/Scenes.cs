// The scene builders: each creates the objects, tags, components and inspector fields that its scene's
// scripts find or take, with blank art. The start and the tests load scenes through these.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Host.scenes[0] = MainMenu;
		Host.scenes[1] = LevelPicker;
		Host.scenes[2] = CarPicker;
		Host.scenes[3] = () => { };
		for (int i = 4; i <= 23; i++)
			Host.scenes[i] = Level;
	}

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
		GameObject g = Make(name, new Vector3(x, y, 0), parent);
		Box(g, w, h, 1);
		return g;
	}

	static void MainMenu()
	{
		MakeCamera("Main Camera", new Vector3(0, 0, -10), "MainCamera");
		Sprite(Make("background", new Vector3(0, 0, 5)), "background", 800, 480).gameObject.AddComponent<MultiresolutionObject>();
		Sprite(Make("logo", new Vector3(-2, 1.8f, 0)), "logo", 300, 80).gameObject.AddComponent<MultiResGameObject>();
		MainMenuSceneScript m = Make("MainMenu", Vector3.zero).AddComponent<MainMenuSceneScript>();
		m.sound_touch = Sound("clickNew");
		m.Menubackground = Sound("Menubackground");
		m.OnImage = new Sprite("OnImage", 80, 80);
		m.OffImage = new Sprite("OffImage", 80, 80);
		m.PlayButton = Pad("PlayButton", 0, 0, 2, 1);
		m.PlayButton.AddComponent<Mybutton>();
		m.settings = Pad("settings", -3.2f, -1.9f, .8f, .8f);
		m.drivingstyle = Make("drivingstyle", new Vector3(0, 1, 0));
		m.steering = Pad("steering", -1, 0, 1.4f, .6f, m.drivingstyle.transform);
		m.tilt = Pad("tilt", 1, 0, 1.4f, .6f, m.drivingstyle.transform);
		m.drivingstyle.SetActive(false);
		m.MusicButton = Pad("MusicButton", -2.2f, -1.9f, .8f, .8f);
		m.MusicButton.AddComponent<SpriteRenderer>().sprite = m.OffImage;
		foreach (string n in new[] { "FeedbackButton", "MoreButton" })
		{
			GameObject g = Pad(n, n[0] == 'M' ? 1.2f : -1.2f, -1.9f, .8f, .8f);
			Button b = g.AddComponent<Button>();
			b.texture1 = Sprite(g, n + "1", 80, 80).sprite;
			b.texture2 = new Sprite(n + "2", 80, 80);
		}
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
			l.LevelPictures[i] = Pad("Level" + (i + 1), 1.5f * (i % 5) - 3, 1.4f - .9f * (i / 5), 1.2f, .7f);
			l.Locks[i] = Make("Lock" + (i + 1), new Vector3(0, 0, -.1f), l.LevelPictures[i].transform);
			l.Locks[i].SetActive(false);
		}
		l.levelLockedDialogue = Make("levelLockedDialogue", new Vector3(0, 0, -1));
		Pad("close", 0, -.5f, 1, .4f, l.levelLockedDialogue.transform);
		l.levelLockedDialogue.SetActive(false);
		l.Backbutton = Pad("Backbutton", -3.4f, -2.1f, .8f, .4f);
		l.loading = Make("loading", Vector3.zero);
		l.loading.SetActive(false);
	}

	static void CarPicker()
	{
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
}
