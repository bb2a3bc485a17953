/*
 * Register binds each scene name to a builder with PlayerLoop, so loading a name runs MainMenu for
 * the menu or Play with the ModelID whose number is the name's index in ModeScenes. Both builders
 * create GameObjects and fill the public fields of the game's components directly, through the
 * helpers NewObject, NewImage, NewText, Canvas and Named. The menu canvas is built in the menu
 * scene and again in every mode scene, where it is made a prefab for LoadUIController. Objects
 * given to PlayerLoop.MakePrefab are templates for copies, such as the grounds that
 * InitializeGame.CreateMapNew instantiates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes that the game loads, as the engine would load them from the project: MainMenu,
/// and the ten mode scenes from one builder. Positions of UI are screen pixels (1080 x 1920); art
/// and sounds are blank placeholders with a name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The index of each name is the ModelID it is registered with and the slot of its wall sprite
	/// and mode button, so this order must follow the enum: 1Level at 0 through 10TableMode at 9.
	/// </summary>
	static readonly string[] ModeScenes = { "1Level", "2EndLess", "3Impossible", "4Zenmode", "5SpaceMode", "6FreeMode", "7ChallengeMode", "8CityMode", "9DroneMode", "10TableMode" };

	public static void Register()
	{
		PlayerLoop.RegisterScene("MainMenu", MainMenu);
		for (int i = 0; i < ModeScenes.Length; i++)
		{
			// The loop's i is one variable shared by every pass, so it is copied into a fresh
			// local that each lambda keeps; i = 7 registers 8CityMode to build
			// Play(ModelID.CityMode).
			ModelID mode = (ModelID)i;
			PlayerLoop.RegisterScene(ModeScenes[i], () => Play(mode));
		}
	}

	static void MainMenu()
	{
		// The objects that live across scenes; on a reload of the menu their copies go again.
		new GameObject("InitializeGame").AddComponent<InitializeGame>().listGround =
			new[] { Ground("Box", 2f), Ground("Table", 3f), Ground("Chair", 1.5f) };
		new GameObject("GameManager").AddComponent<GameManager>();
		GameObject music = new GameObject("MusicBackGround");
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = Named<AudioClip>("music");
		MusicBackGround sounds = music.AddComponent<MusicBackGround>();
		// The one AudioSource plays both the music and PlaySound's one-shot clips, so the sound
		// button's toggle silences both.
		sounds.MusicBg = source;
		sounds._alert = Named<AudioClip>("alert");
		sounds._buyBottle = Named<AudioClip>("buyBottle");
		sounds._fail = Named<AudioClip>("fail");
		sounds._win = Named<AudioClip>("win");
		new GameObject("GoogleAnalyticsV3").AddComponent<GoogleAnalyticsV3>();
		new GameObject("ShowAdmob").AddComponent<ShowAdmob>();
		new GameObject("NativeShare").AddComponent<NativeShare>();
		MenuCanvas();
	}

	/// <summary>
	/// The prefabs go into listGround in TypeGround order (Box, Table, Chair), the order
	/// CreateMapNew indexes by. The width is the collider's x size: Program's hit command halves
	/// size.x times scale.x, so a Table of 3 at scale 1 lets the bottle rest within 1.5 of its
	/// centre.
	/// </summary>
	static GameObject Ground(string name, float width)
	{
		GameObject ground = new GameObject(name);
		ground.AddComponent<Collider>().size = new Vector3(width, 1f, 1f);
		ground.AddComponent<GroundController>();
		PlayerLoop.MakePrefab(ground);
		return ground;
	}

	/// <summary>
	/// The menu's canvas; the game scenes load it as the UI prefab of LoadUIController.
	/// </summary>
	static GameObject MenuCanvas()
	{
		GameObject canvas = Canvas("MenuCanvas");
		MainMenuController menu = canvas.AddComponent<MainMenuController>();
		menu.canvasRect = canvas.GetComponent<RectTransform>();
		List<Sprite> walls = new List<Sprite>();
		foreach (string scene in ModeScenes)
		{
			// Wall sprite i belongs to ModeScenes[i], so its index is also that mode's ModelID
			// number.
			walls.Add(Named<Sprite>("wall " + scene));
		}
		menu.LisSprite = walls.ToArray();
		menu.Wall = NewImage(canvas, "Wall", 540, 960, "wall");
		menu.txtNameMode = NewText(canvas, "txtNameMode", 540, 1500);
		menu.txtScore = NewText(canvas, "txtScore", 540, 1400);
		menu.txtIsLevel = NewText(canvas, "txtIsLevel", 540, 1300);
		menu.txtHieghtScore = NewText(canvas, "txtHieghtScore", 540, 1200);
		// The buttons wait off the screen: showControl slides them in by 750 pixels.
		menu.btnExit = NewImage(canvas, "btnExit", 100, 1820 + 750, "exit").gameObject;
		menu.btnSoundMusic = NewImage(canvas, "btnSoundMusic", 980, 1820 + 750, "sound").gameObject;
		menu.SoundMusic = menu.btnSoundMusic.GetComponent<Image>();
		// This row starts at y 200 - 750 = -550, below the screen, with six buttons 120 pixels
		// apart from x 140 to 740.
		menu.btnShop = NewImage(canvas, "btnShop", 140, 200 - 750, "shop").gameObject;
		menu.btnRate = NewImage(canvas, "btnRate", 260, 200 - 750, "rate").gameObject;
		menu.btnMoreGame = NewImage(canvas, "btnMoreGame", 380, 200 - 750, "more games").gameObject;
		menu.btnScreeenShoot = NewImage(canvas, "btnScreeenShoot", 500, 200 - 750, "screenshot").gameObject;
		menu.btnChangeMode = NewImage(canvas, "btnChangeMode", 620, 200 - 750, "change mode").gameObject;
		menu.btnShare = NewImage(canvas, "btnShare", 740, 200 - 750, "share").gameObject;
		menu.panelShop = NewImage(canvas, "panelShop", 540, 960, "shop panel").gameObject;
		menu.ShopWall = NewImage(menu.panelShop, "ShopWall", 540, 960, "wall");
		menu.listImageBottle = new List<GameObject>();
		menu.listTextBottle = new List<Text>();
		// Six slots match the six bottles of InitializeGame.NewGame, spaced 120 pixels from x 240
		// to 840, each price 100 pixels under its image.
		for (int i = 0; i < 6; i++)
		{
			menu.listImageBottle.Add(NewImage(menu.panelShop, "bottleImage" + i, 240 + i * 120, 1000, "bottle " + i).gameObject);
			menu.listTextBottle.Add(NewText(menu.panelShop, "bottlePrice" + i, 240 + i * 120, 900));
		}
		menu.panelShop.SetActive(false);
		menu.PanelChangeMode = NewImage(canvas, "PanelChangeMode", 540, 960, "mode panel").gameObject;
		menu.ChangeModeWall = NewImage(menu.PanelChangeMode, "ChangeModeWall", 540, 960, "wall");
		// The mode buttons wait above the screen: opening the panel slides them down 1920 pixels.
		menu.ListbtnChangeMode = new GameObject[ModeScenes.Length];
		for (int i = 0; i < ModeScenes.Length; i++)
		{
			// Mode i starts at 1700 - 150 i + 1920, so mode 0 sits at 3620 and mode 9 at 2270;
			// after the slide they stand at 1700 down to 350.
			menu.ListbtnChangeMode[i] = NewImage(menu.PanelChangeMode, "btnMode" + i, 540, 1700 - i * 150 + 1920, "mode " + ModeScenes[i]).gameObject;
		}
		menu.PanelChangeMode.SetActive(false);
		menu.IMAGEMODES = NewImage(canvas, "IMAGEMODES", 980, 1500, "arrow").gameObject;
		menu.IMAGEMODES.transform.rotation = Quaternion.Euler(0, 0, 90);
		return canvas;
	}

	/// <summary>
	/// A mode's game scene: the camera, the bottle, the floor, the game's canvas, the in-game UI,
	/// decorations, and the wind or the drone of the modes that have them.
	/// </summary>
	static void Play(ModelID mode)
	{
		GameObject camera = new GameObject("Main Camera");
		// The camera sits 10 units in front of the z = 0.5 plane of the bottle and the grounds, 3
		// units up.
		camera.transform.position = new Vector3(0f, 3f, -10f);
		camera.AddComponent<CameraFollow>();

		// Program.Contact finds the bottle by this tag.
		GameObject bottle = new GameObject("Bottle") { tag = "Bottle" };
		bottle.transform.position = new Vector3(0f, 1f, 0.5f);
		// The host brought the bottle to rest on its ground; a throw's force starts it.
		bottle.AddComponent<Rigidbody>().Sleep();
		// A height of 1 puts the bottle's centre 0.5 above the top of what it stands on: a ground
		// at PositionY with height 1 and scale 1 has its top at PositionY + 0.5, so the centre is
		// at PositionY + 1, the PotisionBottle that CreateMap stores and GameController.Start
		// places the bottle at.
		bottle.AddComponent<Collider>().size = new Vector3(0.5f, 1f, 0.5f);
		bottle.AddComponent<AddForceForObject>();
		CheckEvenForBottle check = bottle.AddComponent<CheckEvenForBottle>();
		// NewObject sets world positions, so with the bottle's centre at y 1 the check point at y
		// 0.5 is the bottle's bottom face.
		check.groundCheck = new[] { NewObject(bottle, "GroundCheck", 0f, 0.5f).transform };
		check.groundCheckRadius = new Vector3(0.2f, 0.05f, 0.2f);
		check.patical = NewObject(bottle, "Particle", 0f, 1f);
		check.patical.SetActive(false);
		GameObject replay = NewObject(null, "Replay Bottle", 0f, 0f);
		PlayerLoop.MakePrefab(replay);
		bottle.AddComponent<ShowRecord>().tempBottle = replay;

		GameObject plane = new GameObject("Plane") { tag = "Plane" };
		plane.transform.position = new Vector3(0f, -2f, 0.5f);
		// The plane's top is at -1.9, below every ground, since CreateMap keeps PositionY at -0.5
		// or higher and a ground's bottom at PositionY - 0.5.
		plane.AddComponent<Collider>().size = new Vector3(2000f, 0.2f, 10f);

		GameObject canvas = Canvas("GameCanvas");
		GameController game = canvas.AddComponent<GameController>();
		// GameController.Start writes the flip count here, as in "0/50 Flip" for one bottle.
		game.txtScore = NewText(canvas, "hudFlip", 540, 1800);
		game.txtIsLevel = NewText(canvas, "hudIsLevel", 540, 1700);
		game.txtHieghtScore = NewText(canvas, "hudHieghtScore", 540, 1600);
		// These are the SCORE defaults; GameController.Start replaces them with LEVEL and the
		// level number for modes whose isLevel is true.
		game.txtIsLevel.text = "SCORE";
		game.txtHieghtScore.text = "0";
		game.txtTries = NewText(canvas, "hudTries", 540, 1500);
		game.panelWin = NewObject(canvas, "panelWin", 540, 960);
		// NewObject places by world position, so the star goes to y 1100 of the screen, 140 pixels
		// above the panel's 960, not 1100 above it.
		WinMove star = NewImage(game.panelWin, "winStar", 540, 1100, "star").gameObject.AddComponent<WinMove>();
		star.Time = 1f;
		star.Y = 100f;
		game.panelWin.SetActive(false);
		game.panelFail = NewImage(canvas, "panelFail", 540, 960, "fail").gameObject;
		game.panelFail.SetActive(false);
		SuggestController suggest = canvas.AddComponent<SuggestController>();
		suggest.ImageSuggest = NewImage(null, "Hand", 0, 0, "hand").gameObject;
		PlayerLoop.MakePrefab(suggest.ImageSuggest);
		suggest.PanelFirst = canvas.transform;

		GameObject ui = MenuCanvas();
		PlayerLoop.MakePrefab(ui);
		new GameObject("LoadUIController").AddComponent<LoadUIController>().UI = ui;

		MoveObj cloud = NewObject(null, "Cloud", -10f, 8f).AddComponent<MoveObj>();
		cloud.First = new Vector3(-10f, 8f, 5f);
		cloud.Second = new Vector3(30f, 8f, 5f);
		cloud.Time = 20f;

		if (mode == ModelID.CityMode)
		{
			// WindController adds this force every physics step while the bottle flies; at the
			// fixed step of 0.02 s that is 50 pushes a second.
			new GameObject("Wind").AddComponent<WindController>().windStrength = 20f;
		}
		if (mode == ModelID.DroneMode)
		{
			// The drone shares the GroundBox tag with the grounds that CreateMapNew builds.
			GameObject drone = new GameObject("Drone") { tag = "GroundBox" };
			drone.AddComponent<Collider>().size = new Vector3(1.5f, 0.4f, 1f);
			drone.AddComponent<GroundMove>();
			// Three paths named Drone, Drone2 and Drone3, two with two nodes and one with three,
			// all at the z of the bottle and the grounds.
			Path("Drone", new Vector3(1f, 1f, 0.5f), new Vector3(6f, 3f, 0.5f));
			Path("Drone2", new Vector3(2f, 3.5f, 0.5f), new Vector3(5f, 0.5f, 0.5f));
			Path("Drone3", new Vector3(1.5f, 2f, 0.5f), new Vector3(4f, 4f, 0.5f), new Vector3(6f, 2f, 0.5f));
		}
	}

	static void Path(string name, params Vector3[] nodes)
	{
		iTweenPath path = new GameObject("Path " + name).AddComponent<iTweenPath>();
		path.pathName = name;
		path.nodes = new List<Vector3>(nodes);
	}

	static GameObject Canvas(string name)
	{
		GameObject canvas = new GameObject(name);
		canvas.AddComponent<Canvas>();
		// The canvas rect is 720 by 1280, while UI positions here use the 1080 by 1920 of Screen.
		canvas.AddComponent<RectTransform>().rect = new Rect(0, 0, 720, 1280);
		return canvas;
	}

	static GameObject NewObject(GameObject parent, string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent == null ? null : parent.transform);
		// A child gets its (x, y) as a world position and only its z from the parent.
		go.transform.position = new Vector3(x, y, parent == null ? 0f : parent.transform.position.z);
		return go;
	}

	static Image NewImage(GameObject parent, string name, float x, float y, string sprite)
	{
		Image image = NewObject(parent, name, x, y).AddComponent<Image>();
		image.sprite = Named<Sprite>(sprite);
		return image;
	}

	static Text NewText(GameObject parent, string name, float x, float y)
	{
		return NewObject(parent, name, x, y).AddComponent<Text>();
	}

	static T Named<T>(string name) where T : Object, new()
	{
		// Only the name is set; the screen command prints it, as in "btnShop: [shop] at 140,-550".
		return new T { name = name };
	}
}
