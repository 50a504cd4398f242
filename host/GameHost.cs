// Plays Unity's part for the game's scripts (shared/DESIGN.md, "The host"): builds the scenes' objects with the
// references the inspector would set and the values of Assets/Data, runs the frames, takes the typed commands
// and prints the scene changes and what the screen holds.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameHost
{
	public const float Step = 1f / 30f;
	readonly TextWriter output;
	string lastScene = "";

	public GameHost(TextWriter output)
	{
		this.output = output;
		Engine.Log = line => output.WriteLine(line);
		Engine.RegisterScene("OpeningScene", BuildOpeningScene);
		Engine.RegisterScene("MainScene", BuildMainScene);
	}

	// Builds the first scene (the opening, as the game starts; tests may start at the main scene) and runs its first second.
	public void Start(string scene = "OpeningScene")
	{
		Engine.LoadScene(scene);
		Run(1f);
	}

	public void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += Step)
		{
			Engine.Tick(Step);
			ReportScene();
		}
	}

	void ReportScene()
	{
		GameObject root = GameObject.Find("MainRoot");
		if (root == null) return;
		string scene = root.GetComponent<MainRoot>().MainSceneEventReason.ToString();
		if (scene != lastScene && scene != "None") { lastScene = scene; output.WriteLine("screen: " + scene); }
	}

	// One typed command; false when the program should end.
	public bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : "";
		switch (w[0])
		{
		case "quit": return false;
		case "show": Show(); return true;
		case "wait":
			float s;
			if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) Run(s);
			else output.WriteLine("usage: wait SECONDS");
			return true;
		case "click": case "press": case "release":
			GameObject go = GameObject.Find(arg);
			if (go == null) { output.WriteLine("no such object: " + arg); return true; }
			if (w[0] == "click" && !UICamera.Click(go)) output.WriteLine("cannot touch: " + arg);
			if (w[0] == "press" && !UICamera.Press(go)) output.WriteLine("cannot touch: " + arg);
			if (w[0] == "release") UICamera.Release(go);
			break;
		case "tap":
			float x, y;
			if (w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y)) Input.Tap(x, y);
			else { output.WriteLine("usage: tap X Y"); return true; }
			break;
		case "key":
			KeyCode key;
			if (Enum.TryParse(arg, out key)) Input.Key(key);
			else { output.WriteLine("usage: key Escape"); return true; }
			break;
		default:
			output.WriteLine("commands: click NAME, press NAME, release NAME, tap X Y, key Escape, wait SECONDS, show, quit");
			return true;
		}
		Run(0.2f);
		return true;
	}

	// What the screen holds: the visible labels' text and sprites' names, by object name.
	public List<string> Screen()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && Visible(label)) lines.Add("label " + go.name + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && Visible(sprite)) lines.Add("sprite " + go.name + ": " + sprite.spriteName);
		}
		return lines;
	}

	static bool Visible(UIWidget w)
	{
		if (!w.enabled || w.alpha <= 0f) return false;
		for (Transform t = w.transform; t != null; t = t.parent)
		{
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null && !p.enabled) return false;
		}
		return true;
	}

	void Show()
	{
		output.WriteLine("show (" + lastScene + "):");
		foreach (string line in Screen()) output.WriteLine("  " + line);
		foreach (string line in Targets()) output.WriteLine("  " + line);
	}

	// What a tap can hit in the game view: mobs and boxes with an enabled collider, at their screen point.
	public List<string> Targets()
	{
		List<string> lines = new List<string>();
		Camera cam = Camera.main;
		if (cam == null) return lines;
		foreach (GameObject go in Engine.Objects)
		{
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (!go.activeInHierarchy || go.tag.IndexOf("Mob") < 0 || box == null || !box.enabled) continue;
			Vector3 p = cam.WorldToScreenPoint(go.transform.TransformPoint(box.center));
			bool seen = p.z > 0 && p.x >= 0 && p.x <= UnityEngine.Screen.width && p.y >= 0 && p.y <= UnityEngine.Screen.height;
			lines.Add("target " + go.name + " (" + go.tag + "): " + (seen ? (int)p.x + " " + (int)p.y : "out of view, turn"));
		}
		return lines;
	}

	// Data of a component, as its inspector holds it: Assets/Data/<component type>.json.
	static void LoadData(Component c)
	{
		string file = Path.Combine(Resources.AssetsPath, "Data", c.GetType().Name + ".json");
		if (File.Exists(file)) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), c);
	}

	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		else go.transform.parent = parent;
		foreach (Type t in components) LoadData(go.AddComponent(t));
		return go;
	}

	// The opening scene: the walk to the house; a tap or the walk inside shows the logo and loads the main scene.
	public static void BuildOpeningScene()
	{
		List<GameObject> roots = new List<GameObject>();
		Func<string, Type[], GameObject> top = (name, comps) => { GameObject g = Make(name, null, comps); roots.Add(g); return g; };

		GameObject cam = top("Player_CamMove", new[] { typeof(Animation), typeof(OpeningPlayer) });
		OpeningPlayer player = cam.GetComponent<OpeningPlayer>();
		player.AnimationComponent = cam.GetComponent<Animation>();
		player.IdleClip = Clip(player.AnimationComponent, "CamIdle", 2f, WrapMode.Loop);
		player.OpenDoorClip = Clip(player.AnimationComponent, "CamOpenDoor", 2f, WrapMode.Once);

		GameObject loading = top("LoadingObject", new[] { typeof(OpeningLoading) });
		UISprite logo = Make("LogoSprite", loading.transform, typeof(UISprite)).GetComponent<UISprite>();
		logo.spriteName = "Logo";
		logo.enabled = false;
		loading.GetComponent<OpeningLoading>().LogoSprite = logo;
		top("TabSprite", new[] { typeof(UISprite) }).GetComponent<UISprite>().spriteName = "Tab";
		top("BlackSprite", new[] { typeof(UISprite) }).GetComponent<UISprite>().spriteName = "Black";

		top("BreathSound", new[] { typeof(AudioSource), typeof(OpeningBreathSound) }).GetComponent<OpeningBreathSound>().BreathSoundClip = new AudioClip { name = "Breath" };
		top("CrowWingSound", new[] { typeof(AudioSource), typeof(CrowWingSound) }).GetComponent<CrowWingSound>().CrowSoundClip = new AudioClip { name = "CrowWing" };
		top("HouseObject", new Type[0]).transform.position = new Vector3(0, 0, 18);

		GameObject crowObj = top("Crow", new[] { typeof(Animation), typeof(AudioSource), typeof(OpeningCrow) });
		OpeningCrow crow = crowObj.GetComponent<OpeningCrow>();
		crow.AnimationComponent = crowObj.GetComponent<Animation>();
		crow.IdleClip = Clip(crow.AnimationComponent, "CrowIdle", 3f, WrapMode.Once);
		crow.IdleClip.events.Add(new AnimationEvent { time = 1.5f, functionName = "CrowSoundEvent" });
		crow.CrowClip = new AudioClip { name = "Crow" };

		GameObject grass = top("Grass", new[] { typeof(Animation), typeof(OpeningGrass) });
		OpeningGrass grassScript = grass.GetComponent<OpeningGrass>();
		grassScript.AnimationComponent = grass.GetComponent<Animation>();
		grassScript.IdleClip = new[] { Clip(grassScript.AnimationComponent, "GrassIdle1", 2f, WrapMode.Loop), Clip(grassScript.AnimationComponent, "GrassIdle2", 2f, WrapMode.Loop) };
		GameObject grass2 = top("Grass2", new[] { typeof(Animation), typeof(OpeningGrassAnimation) });
		OpeningGrassAnimation grass2Script = grass2.GetComponent<OpeningGrassAnimation>();
		grass2Script.AnimationComponent = grass2.GetComponent<Animation>();
		grass2Script.IdleClip = new[] { Clip(grass2Script.AnimationComponent, "GrassIdle1", 2f, WrapMode.Loop), Clip(grass2Script.AnimationComponent, "GrassIdle2", 2f, WrapMode.Loop) };

		GameObject character = top("OpeningCharacter", new[] { typeof(AudioSource), typeof(OpeningCharacter) });
		character.GetComponent<OpeningCharacter>().StartClip = new AudioClip { name = "OpeningStart" };
		character.transform.position = new Vector3(0, 0, 6);

		foreach (GameObject g in roots) LinkAudio(g);
		Engine.Activate(roots.ToArray());
	}

	static AnimationClip Clip(Animation anim, string name, float length, WrapMode mode)
	{
		AnimationClip clip = new AnimationClip(name) { length = length, wrapMode = mode };
		anim.clips.Add(clip);
		return clip;
	}

	// The main scene: the objects the scripts find by name, with their components and inspector references.
	public static void BuildMainScene()
	{
		List<GameObject> roots = new List<GameObject>();
		Func<string, Type[], GameObject> top = (name, comps) => { GameObject g = Make(name, null, comps); roots.Add(g); return g; };

		GameObject gameCamera = top("Main Camera", new[] { typeof(Camera), typeof(Skybox) });
		gameCamera.tag = "MainCamera";
		GameObject uiCamera = top("Camera", new[] { typeof(Camera) });
		// The interface camera and the screens placed at it stand apart from the game world, so the game camera's
		// rays never meet a widget's collider.
		uiCamera.transform.position = new Vector3(0f, 0f, -1000f);
		GameObject light = top("CenterLight", new[] { typeof(Light) });
		GameObject tile = top("TilePlane", new[] { typeof(MeshRenderer) });
		top("PreLoadingObject", new Type[0]);

		top("DataScriptObject", new[] { typeof(CharacterStateScript), typeof(GameItemDataScript), typeof(KeyStoreScript), typeof(CashStoreScript) });

		GameObject root = top("MainRoot", new[] { typeof(AudioSource), typeof(MySQLWrapper), typeof(SqlTableEditor), typeof(GameOptionManager),
			typeof(GambleManager), typeof(TutorialManager), typeof(CameraAroundRotate), typeof(MainRoot) });
		// The game camera turns with MainRoot (CameraAroundRotate), behind and above the player at the origin.
		gameCamera.transform.parent = root.transform;
		gameCamera.transform.localPosition = new Vector3(0f, 2f, -2.5f);
		gameCamera.transform.localRotation = Quaternion.Euler(5f, 0f, 0f);
		// The ground: a tap that meets no mob still swings.
		tile.AddComponent<BoxCollider>().size = new Vector3(60f, 0.1f, 60f);
		MainRoot main = root.GetComponent<MainRoot>();
		main.MainCamera = gameCamera.GetComponent<Camera>();
		main.audioSource = root.GetComponent<AudioSource>();
		main.TilePlane = tile.GetComponent<MeshRenderer>();
		CameraAroundRotate around = root.GetComponent<CameraAroundRotate>();
		around.MainGameSkyBox = gameCamera.GetComponent<Skybox>();
		around.SkyBoxMaterial = new Material { name = "SkyBoxMaterial" };
		around.SkyBoxSnowRushMaterial = new Material { name = "SkyBoxSnowRushMaterial" };
		around.CenterLight = light.GetComponent<Light>();

		GameObject shop = top("MainShopGUI", new[] { typeof(UISelectMainScene) });
		Make("CharacterTabGUI", shop.transform, typeof(UICharacterSelectTab));
		Make("ItemTabGUI", shop.transform, typeof(UIItemStoreTab));
		Make("CashStoreTabGUI", shop.transform, typeof(UICashStoreTab));
		Make("KeyStoreTabGUI", shop.transform, typeof(UIKeyStoreTab), typeof(UIParticleStar));
		GameObject thema = top("SelectedThemaGUI", new[] { typeof(UISelectThema) });
		GameObject level = top("SelectedLevelGUI", new[] { typeof(UISelectLevel) });
		GameObject game = top("MainGameGUI", new[] { typeof(UIMainGame) });
		GameObject wait = top("MainGameWaitGUI", new[] { typeof(UIMainGameWait) });
		GameObject success = top("SuccessGUI", new[] { typeof(UISuccess) });
		GameObject failed = top("FailedGUI", new[] { typeof(UIFailed) });
		GameObject menu = top("MainMenuGUI", new[] { typeof(UIMenu) });
		GameObject reconnect = top("ReconnectGUI", new[] { typeof(UIReconnect) });

		GameObject gui = top("MainGUIObject", new[] { typeof(DRAVINIA_UIManager) });
		DRAVINIA_UIManager manager = gui.GetComponent<DRAVINIA_UIManager>();
		manager.UiCamera = uiCamera.GetComponent<Camera>();
		manager.MainShopObject = shop;
		manager.SelectedThemaObject = thema;
		manager.SelectedLevelObject = level;
		manager.MainGameObject = game;
		manager.MainGameWaitObject = wait;
		manager.SuccessObject = success;
		manager.FailedObject = failed;
		manager.MainMenuObject = menu;
		manager.ReconnectObject = reconnect;

		GameObject sound = top("GUISound", new[] { typeof(AudioSource), typeof(GUISound) });
		GameObject addSound = top("AddGUISound", new[] { typeof(AudioSource), typeof(AddGUISound) });
		GameObject voice = top("PlayerVoice", new[] { typeof(AudioSource), typeof(PlayerVoiceSound) });
		GameObject damage = top("PlayerDamage", new[] { typeof(AudioSource), typeof(PlayerDamageSound) });
		foreach (GameObject g in new[] { sound, addSound, voice, damage }) LinkAudio(g);

		top("Player", new[] { typeof(PlayerManager) });
		GameObject monster = top("Monster", new[] { typeof(MobManager) });
		top("HouseAnimation", new[] { typeof(ProbHouseMain) });
		top("RushHouseAnimation", new[] { typeof(RushProbHouseMain) });
		// Six houses on an arc around the player, 20 degrees apart, so each of the camera's four stops (0 to 60
		// degrees) faces three. A mob comes out at MobObjectN before its door; rush mobs come from RushMobObjectN,
		// spread in front of the unturned camera. A spawn point's tag is three letters and the house number.
		for (int i = 1; i <= 6; i++)
		{
			float angle = -20f + 20f * (i - 1);
			GameObject house = top("HouseObject" + i, new Type[0]);
			house.tag = "House" + i;
			Place(house, angle, 13.5f);
			GameObject door = Make("House" + i, house.transform, typeof(Animation), typeof(HouseProcess));
			HouseProcess process = door.GetComponent<HouseProcess>();
			process.AnimationComponent = door.GetComponent<Animation>();
			process.OpenClip = Clip(process.AnimationComponent, "DoorOpen", 1f, WrapMode.Once);
			process.CloseClip = Clip(process.AnimationComponent, "DoorClose", 1f, WrapMode.Once);

			GameObject spawn = Make("MobObject" + i, monster.transform);
			spawn.tag = "Mob" + i;
			Place(spawn, angle, 12f);
			GameObject rush = Make("RushMobObject" + i, monster.transform);
			rush.tag = "Mob" + i;
			Place(rush, -25f + 10f * (i - 1), 14f);
		}

		Engine.Activate(roots.ToArray());
	}

	// Stands the object on the ground at the given distance and bearing (degrees from +z) from the origin, facing it.
	static void Place(GameObject go, float angle, float distance)
	{
		float a = angle * Mathf.Deg2Rad;
		go.transform.position = new Vector3(Mathf.Sin(a) * distance, 0f, Mathf.Cos(a) * distance);
		go.transform.rotation = Quaternion.Euler(0f, angle + 180f, 0f);
	}

	// An audioSource field left empty takes the AudioSource of its own object.
	static void LinkAudio(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			System.Reflection.FieldInfo f = mb.GetType().GetField("audioSource");
			if (f != null && f.GetValue(mb) == null) f.SetValue(mb, go.GetComponent<AudioSource>());
		}
	}
}
