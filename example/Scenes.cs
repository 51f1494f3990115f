/*
 * Builds every scene in code and registers each builder under its scene name, so Engine.LoadScene
 * can run it after clearing the old objects. Obj creates named objects at a position, Prefab and
 * Picture make templates that stay out of the scene, and Add attaches a component and sets its
 * fields through Set, which finds fields by reflection on the type and its base types. Title,
 * Story and Stage build the three kinds of scene, and Next gives the scene that follows one in
 * List. Both the story scripts' _nextScene and the stage goals take their next scene from Next, so
 * the order of List decides where play goes.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as Unity would load them from the scene files: every object
/// the scripts find by name, every component they get, serialized fields set as a scene sets them
/// (private ones by reflection), prefabs where the code instantiates one. Art and sound are empty
/// named placeholders. Fields a scene would leave alone keep the code's defaults.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// titleManagement's list of scenes, numbered from 1.
	/// </summary>
	public static readonly string[] List =
	{
		"Stage1-0", "Stage1-1", "Stage1-2", "Stage1-3", "Stage1-4",
		"Stage2-0", "Stage2-1", "Stage2-2", "Stage2-3",
		"Stage3-0", "Stage3-1", "Stage3-2", "Stage3-3", "Stage3-4",
		"Stage4-0", "Stage4-1", "Stage4-2", "Stage4-3",
		"Stage5-0", "Stage5-1", "Stage5-2", "Stage5-3", "Stage5-4", "Stage5-5a", "Stage5-5b",
	};

	/// <summary>
	/// The action stages of the list, those whose description is tagged "act".
	/// </summary>
	public static readonly string[] ActionStages =
	{
		"Stage1-1", "Stage1-2", "Stage1-3", "Stage2-1", "Stage2-2", "Stage2-3", "Stage3-1", "Stage3-2",
		"Stage3-3", "Stage4-1", "Stage4-2", "Stage5-1", "Stage5-2", "Stage5-3", "Stage5-4",
	};

	/// <summary>
	/// Names of portrait objects; Story makes one Person for each name it is given, with nine
	/// sprites named after it.
	/// </summary>
	private const string Camisole = "avenger_adv_camisole";
	private const string Knife = "avenger_adv_knife";
	private const string Opened = "avenger_adv_standOpened";
	private const string Ordinal = "avenger_adv_standOrdinal";
	private const string Suffered = "avenger_adv_suffered";
	private const string Scar = "scar_adv";
	private const string Watcher = "watcher_adv";

	// Where the stage's parts stand along x; the player starts at PlayerStartX and walks right.
	public const float PlayerStartX = -15f;
	public const float MessageX = -12f;
	public const float CoverBoxX = -8f;
	public const float TutorialX = -3f;
	public const float BatteryX = 25f;
	public const float WetZoneX = 32f;
	public const float Battery2X = 60f;
	public const float BearTrapX = 75f;
	public const float SnipeX = 100f;
	public const float AntennaX = 115f;
	public const float ControlMachineX = 130f;
	public const float GoalX = 155f;
	/// <summary>
	/// Five points in x order, all at y 2; the first one is the player's start.
	/// </summary>
	public static readonly Vector3[] RespawnPoints =
	{
		new Vector3(-15f, 2f, 0f), new Vector3(20f, 2f, 0f), new Vector3(65f, 2f, 0f), new Vector3(105f, 2f, 0f), new Vector3(140f, 2f, 0f),
	};
	// Guards: where each starts, and how far it walks to the left and back (the code's 30 where 0).
	private static readonly (float x, float walk)[] Walkers = { (10f, 0f), (45f, 0f), (63f, 2f), (88f, 16f), (102f, 3f) };

	/// <summary>
	/// Must run before Engine.LoadScene, which only finds scenes registered here and compares names
	/// ignoring case.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("title", Title);
		// Each call names the portraits that script uses; Stage5-0 gets none.
		Story<AdvScript2_0>("Stage2-0", Camisole, Ordinal, Watcher);
		Story<AdvScript3_0>("Stage3-0", Camisole, Ordinal, Watcher);
		Story<AdvScript3_4>("Stage3-4", Opened, Ordinal, Watcher);
		Story<AdvScript4_0>("Stage4-0", Ordinal, Watcher);
		Story<AdvScript4_3>("Stage4-3", Opened, Ordinal, Watcher);
		Story<AdvScript5_0>("Stage5-0");
		Story<AdvScript5_5a>("Stage5-5a", Knife, Ordinal, Suffered, Scar);
		Story<AdvScript5_5b>("Stage5-5b", Knife, Ordinal, Scar);
		Story<AdvScriptTest>("AdvScriptTest", Camisole, Ordinal);
		// A foreach variable is new on each pass, so each lambda builds its own stage; "sandbox"
		// is not in List, and its goal gets no next scene.
		foreach (var stage in ActionStages.Append("sandbox"))
			Engine.RegisterScene(stage, () => Stage(stage));
	}

	/// <summary>
	/// The scene after this one in the list; "title" after the endings and for scenes not in it.
	/// </summary>
	public static string Next(string scene)
	{
		// An unknown scene gives IndexOf -1, so number is 0 and the result is "title". "Stage5-4"
		// is at index 22, so number is 23 and the result is "Stage5-5a". "Stage5-5a" gives 24 and
		// "Stage5-5b" gives 25, and both return "title".
		int number = Array.IndexOf(List, scene) + 1;
		return number == 0 || number >= 24 ? "title" : List[number];
	}

	private static void Title()
	{
		var canvas = Obj("Canvas");
		Add<Image>(Obj("back", canvas), "color", Color.clear);
		Add<Text>(Obj("pressAnyKey", canvas));
		var sideMenu = Obj("SideMenu", canvas);
		Add<Image>(sideMenu, "color", Color.clear);
		Add<Text>(Obj("SideMenuText", sideMenu));
		var sceneViewer = Obj("SceneViewer", canvas);
		Add<Image>(sceneViewer, "color", Color.clear);
		// Names run SceneImage01 to SceneImage25, one for each entry of List.
		for (int i = 1; i <= 25; i++)
			Add<Image>(Obj("SceneImage" + i.ToString("00"), sceneViewer), "sprite", new Sprite("SceneImage" + i.ToString("00")), "color", Color.clear);
		Add<Text>(Obj("SceneAbstract", sceneViewer));
		Add<Image>(Obj("Dim", canvas), "color", Color.clear);

		// The AudioSource sits on a prefab that titleManagement gets as a template; as a prefab it
		// gets no calls of its own.
		var seUnit = Prefab("SE_unit");
		Add<AudioSource>(seUnit);
		var manager = Prefab("title_mannager");
		Add<titleManagement>(manager, "_se_unit", seUnit, "_se", Clips("title_se", 2));
		Add<fader>(manager);
		Add<AudioSource>(manager, "clip", new AudioClip("title_bgm"));
		var logo = Obj("logo");
		Add<SpriteRenderer>(logo, "sprite", new Sprite("logo"));
		Add<logoFaderPlusAlpha>(logo, "_title_mannager", manager);
	}

	/// <summary>
	/// A story scene: AdvEngine's view objects, the portraits the script names, and the script.
	/// </summary>
	private static void Story<T>(string scene, params string[] portraits) where T : AdvEngine, new()
	{
		// The lambda runs on every load, so each visit gets new objects with starting values.
		Engine.RegisterScene(scene, () =>
		{
			var canvas = Obj("Canvas");
			var window = Obj("MessageWindow", canvas);
			Add<Text>(Obj("Name", window));
			Add<Text>(Obj("Message", window));
			// Letter starts transparent and only shows when viewLetter sets its alpha to 1.
			Add<Image>(Obj("Letter", canvas), "color", new Color(1f, 1f, 1f, 0f));
			// Dim starts opaque black, so the scene stays dark until the script runs totalFadeIn.
			Add<Image>(Obj("Dim", canvas), "color", new Color(0f, 0f, 0f, 1f));
			Add<SpriteRenderer>(Obj("Background", null, 0f, 0f, 10f));
			Add<SpriteRenderer>(Obj("BackgroundFade", null, 0f, 0f, 9f), "color", new Color(1f, 1f, 1f, 0f));
			Add<AudioSource>(Obj("BGM"));
			Add<AudioSource>(Obj("SE"));
			foreach (var portrait in portraits)
			{
				// x 30 is AdvEngine's outer position, and alpha 0 keeps the portrait hidden until
				// fadeInPict.
				var person = Obj(portrait, null, 30f, -1f);
				Add<SpriteRenderer>(person, "color", new Color(1f, 1f, 1f, 0f));
				Add<Person>(person, "_pictuers", Sprites(portrait, 9));
			}
			if (scene == "Stage5-0")
			{
				Add<SpriteRenderer>(Obj("sekaichizu_kai"), "sprite", new Sprite("sekaichizu_kai"));
				Add<SpriteRenderer>(Obj("back_01"));
				Add<SpriteRenderer>(Obj("back_02"));
			}
			if (scene.StartsWith("Stage5-5"))
			{
				// Starts 600 below the canvas origin.
				var staffRoll = Obj("StaffRoll", canvas, 0f, -600f);
				Add<Text>(staffRoll);
				Add<staffRollInitializer>(staffRoll);
			}
			// The array sizes bound the ids a script may pass: background 0 to 5, BGM 0 to 3, SE 0
			// to 5, letter 0 and 1.
			Add<T>(Obj("AdvScript"), "_nextScene", Next(scene), "_backpaper", Sprites(scene + "_back", 6),
				"_bgm", Clips(scene + "_bgm", 4), "_se", Clips(scene + "_se", 6), "_letter", Sprites("letter", 2));
		});
	}

	/// <summary>
	/// An action stage: the player, the camera, the guards and one of each gimmick along the way.
	/// </summary>
	private static void Stage(string scene)
	{
		// All eight entries refer to the same prefab.
		var deadEffects = Enumerable.Repeat(Picture("dead_effect"), 8).ToArray();
		var sparks = new[] { Picture("spark") };
		var seUnit = Prefab("SE_unit");
		Add<AudioSource>(seUnit);
		var pictgram = Picture("pictgram");

		var avenger = Obj("Avenger", null, PlayerStartX, 2f);
		Add<BoxCollider2D>(avenger, "size", new Vector2(0.8f, 1f));
		Add<Animator>(avenger);
		Add<AudioSource>(avenger);
		Add<Avenger>(avenger, "_knifePicture", Picture("knife"), "_se", Clips("avenger_se", 7));
		Add<InputController>(Obj("InputController"));

		// z -10 puts the camera behind the sprites, which all sit at z 0.
		var camera = Obj("Main Camera", null, -10f, 3f, -10f);
		var scope = Picture("snipe_scope");
		Add<scope_mover>(scope);
		Add<Chaser>(camera, "_snipeScope", scope);

		var goal = Obj("goal", null, GoalX);
		if (scene == "sandbox")
			Add<SceneAscending>(goal);
		else
			Add<SceneAscending>(goal, "_nextScene", scene == "Stage5-4" ? "stage5-5b" : "s" + Next(scene).Substring(1));
		// The last stage holds the branch, which turns its goal to stage5-5a.
		if (scene == "Stage5-4")
			Add<scenario_branch>(Obj("scenario_branch"));
		// ToArray hands Respawner its own copy. The stage number counts from 1 in List, so
		// "Stage1-1" gives 2 and "sandbox", which is not in List, gives 0.
		Add<Respawner>(Obj("Respawner"), "_respawnPoint", RespawnPoints.ToArray(), "_stageNumber", Array.IndexOf(List, scene) + 1);

		var canvas = Obj("Canvas");
		var light = Obj("Gimmick_Light", canvas);
		Add<Image>(light, "color", Color.clear);
		Add<Light>(light);
		var textBackground = Obj("text_background", canvas);
		Add<Image>(textBackground, "color", Color.clear);
		Add<text_background_blinker>(textBackground);
		var text = Obj("Text", canvas);
		Add<Text>(text);
		Add<massageviewer>(text);
		Add<Image>(Obj("Dim", canvas), "color", Color.clear);

		var ground = Prefab("ground");
		// The layer is set on the template, and Engine's Clone copies the layer, so every
		// instantiated tile is on Ground too.
		ground.layer = LayerMask.NameToLayer("Ground");
		Add<BoxCollider2D>(ground, "size", new Vector2(2.5f, 0.9f));
		var back = Picture("back_unit");
		Add<back_positioner>(back);
		var front = Picture("front_unit");
		Add<front_positioner>(front);
		Add<Setter>(Obj("Setter"), "ground_unit", ground, "number_of_ground_unit", 80, "back_unit", back, "front_unit", front,
			"number_of_back_unit", 10, "back_unit_altitude", 2f, "front_unit_altitude", -1f);

		// The guards are named Walker1 to Walker5, in the order of Walkers.
		for (int i = 0; i < Walkers.Length; i++)
		{
			var walker = Obj("Walker" + (i + 1), null, Walkers[i].x);
			Add<Animator>(walker);
			Add<AudioSource>(walker);
			// Every guard's _deadEffect gets the same shared array.
			var ai = Add<moving_AI>(walker, "_deadEffect", deadEffects, "_se", new AudioClip("shot"));
			// A walk of 0 leaves the component's own default distance in place.
			if (Walkers[i].walk > 0f)
				Set(ai, "_walkDistance", Walkers[i].walk);
		}
		Add<CoverBox>(Obj("CoverBox", null, CoverBoxX));
		Add<massagethrower>(Obj("massagethrower", null, MessageX), "WhoIsTalking", "バロール", "whatIsMassage", "見つからないように進むんだ。");

		var tutorial = Obj("tutorialGimmick", null, TutorialX);
		Add<AudioSource>(tutorial);
		Add<tutorialGimmick>(tutorial, "_tutorialPict", pictgram);

		var battery = Gimmick("BatteryCore", BatteryX, pictgram);
		Add<Animator>(battery);
		Add<BatteryCore>(battery, "_se", Clips("lever", 2));
		// The wet zone holds the battery object itself, not its component.
		Add<WetZoneCore>(Obj("WetZoneCore", null, WetZoneX), "_battery", battery, "_lightning", new[] { Picture("lightning") },
			"xRange", 6f, "yRange", 3f, "doesKillAvenger", true, "doesKillWalker", true);

		var battery2 = Gimmick("Battery2Core", Battery2X, pictgram);
		Add<Animator>(battery2);
		// The light's Image on the canvas is handed over as an object.
		Add<Battery2Core>(battery2, "_se", Clips("lever2", 2), "_autoPowerOnTime", 300, "_gimmick_Light", light);

		var bearTrap = Gimmick("BearTrapCore", BearTrapX, pictgram);
		Add<Animator>(bearTrap);
		Add<BearTrapCore>(bearTrap, "_se", Clips("trap", 2), "xRange", 2f, "yRange", 3f, "doesKillWalker", true);

		var snipe = Gimmick("SnipeCore", SnipeX, pictgram);
		Add<SnipeCore>(snipe, "_endMessage", EndMessage("狙撃成功だ。"), "_se", new AudioClip("snipe"), "_se_unit", seUnit);

		var antenna = Gimmick("AntenaCore", AntennaX, pictgram);
		Add<Animator>(antenna);
		Add<AntenaCore>(antenna, "_effectObject", sparks, "_endMessage", EndMessage("バリアが消えた。"), "_se", new AudioClip("thunder"));
		Add<ControlMachineCore>(Gimmick("ControlMachineCore", ControlMachineX, pictgram), "_effectObject", sparks, "_se", new AudioClip("thunder"));

		// Both setters take this single fire template.
		var fire = Prefab("fire");
		Add<Animator>(fire);
		Add<flame_randomizer>(fire);
		Add<fire_back_setter>(Obj("fire_back_setter", null, 5f), "fire_back", fire);
		Add<fire_front_setter>(Obj("fire_front_setter", null, 40f), "fire_front", fire);
		var thunder = Obj("thunderSilencer", null, 15f);
		Add<AudioSource>(thunder);
		Add<thunderSilencer>(thunder);
		var bgm = Obj("BGMMannager");
		Add<AudioSource>(bgm);
		// The clip name follows the scene, for example "Stage1-1_bgm".
		Add<BGMMannager>(bgm, "willFadeIn", true, "FadeInTime", 2f, "bgm", new AudioClip(scene + "_bgm"));
	}

	/// <summary>
	/// An object operated with C: the gimmick with its pictogram, and a sound source.
	/// </summary>
	private static GameObject Gimmick(string name, float x, GameObject pictgram)
	{
		// Every gimmick gets a 4 by 4 area and shares the one pictogram template.
		var gimmick = Obj(name, null, x);
		Add<AudioSource>(gimmick);
		Add<Gimmick>(gimmick, "_pictgram", pictgram, "_width", 4f, "_height", 4f);
		return gimmick;
	}

	private static GameObject EndMessage(string line)
	{
		// Each call makes its own template carrying a different line.
		var message = Prefab("end_message");
		Add<massagethrower>(message, "WhoIsTalking", "バロール", "whatIsMassage", line);
		return message;
	}

	private static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var o = new GameObject(name);
		// The position is set before the parent, so the given coordinates are world coordinates.
		o.transform.position = new Vector3(x, y, z);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	private static GameObject Prefab(string name)
	{
		// Marking it as a prefab keeps it out of the running scene; only copies made by
		// Instantiate take part.
		return Engine.Prefab(new GameObject(name));
	}

	/// <summary>
	/// A prefab that is only a blank picture.
	/// </summary>
	private static GameObject Picture(string name)
	{
		var picture = Prefab(name);
		Add<SpriteRenderer>(picture);
		return picture;
	}

	/// <summary>
	/// Adds a component and sets its fields, given as name and value pairs.
	/// </summary>
	private static T Add<T>(GameObject o, params object[] fields) where T : Component, new()
	{
		// Values are taken in pairs: an even index holds the field name and the next one holds its
		// value. The component is returned so the caller can set more fields later, as the guards
		// do.
		var component = o.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			Set(component, (string)fields[i], fields[i + 1]);
		return component;
	}

	public static void Set(object target, string name, object value)
	{
		// DeclaredOnly with NonPublic cannot see private fields of a base class, so the search
		// climbs BaseType. That is how AdvEngine's private _nextScene gets set on an AdvScript
		// subclass.
		for (var type = target.GetType(); type != null; type = type.BaseType)
		{
			var field = type.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field != null)
			{
				field.SetValue(target, value);
				return;
			}
		}
		// A misspelt field name fails here, when the scene is built.
		throw new ArgumentException("no field " + name + " in " + target.GetType());
	}

	private static Sprite[] Sprites(string name, int count)
	{
		// For example, Sprites("letter", 2) gives letter_0 and letter_1.
		return Enumerable.Range(0, count).Select(i => new Sprite(name + "_" + i)).ToArray();
	}

	private static AudioClip[] Clips(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new AudioClip(name + "_" + i)).ToArray();
	}
}
