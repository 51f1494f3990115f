/*
 * Drives the title scene: a logo fades in and out, then a title manager clone appears whose
 * title_level follows the screens the tests step through (0 while the background fades, 1 at the
 * prompt, 2 in the side menu, 3 in stage select). Helpers read texts and image alphas by path, and
 * LastSE reads the clip of a sound effect clone. OpenMenu loads the scene, waits for the prompt
 * and presses Z to open the side menu, the starting point of most tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	private static titleManagement Manager { get { return Play.Get<titleManagement>("title_mannager(Clone)"); } }
	private static string Text(string path) { return Play.Get<Text>(path).text; }
	private static float Alpha(string path) { return Play.Get<Image>(path).color.a; }
	/// <summary>
	/// Last with a predicate throws if no SE_unit clone exists, so this may only be read after a
	/// sound has played.
	/// </summary>
	private static string LastSE { get { return Object.FindObjectsOfType<AudioSource>().Last(a => a.name == "SE_unit(Clone)").clip.name; } }
	private const string Menu = "Canvas/SideMenu/SideMenuText";
	private const string Abstract = "Canvas/SceneViewer/SceneAbstract";

	/// <summary>
	/// The optional value goes to Play.Load as the stored progress.
	/// </summary>
	private static void OpenMenu(int? clearedStage = null)
	{
		Play.Load("title", clearedStage);
		// The null check must come first: Manager looks the clone up and is only read once it
		// exists.
		Play.Until(() => GameObject.Find("title_mannager(Clone)") != null && Manager.title_level == 1);
		Play.Press(KeyCode.Z);
	}

	[Fact]
	public void LogoFadesInHoldsFadesOutThenGivesWayToTheTitleManager()
	{
		Play.Load("title");
		var logo = Play.Get<SpriteRenderer>("logo");
		Play.Frames(30);
		// Half alpha at 30 frames means a 60-frame fade in; full alpha is held until frame 180,
		// gone by 240, and the manager clone appears on frame 241.
		Assert.Equal(0.5f, logo.color.a, 3);
		Play.Frames(30 + 120);
		Assert.Equal(1f, logo.color.a);
		Play.Frames(60);
		Assert.Equal(0f, logo.color.a);
		Assert.Null(GameObject.Find("title_mannager(Clone)"));
		Play.Frames(1);
		Assert.Null(GameObject.Find("logo"));
		Assert.NotNull(GameObject.Find("title_mannager(Clone)"));
	}

	[Fact]
	public void TitleMenuOpensAfterTheBackgroundFadeAndNewGameDarkensThenAsksForStage1_0()
	{
		Play.Load("title");
		Play.Until(() => GameObject.Find("title_mannager(Clone)") != null);
		Play.Frames(120);
		Assert.Equal(0f, Alpha("Canvas/back"));
		Assert.Equal(1f, Manager.GetComponent<AudioSource>().volume, 3);
		// The background fade keeps title_level at 0 for 119 frames; it turns 1 on the next one.
		Play.Press(KeyCode.Z, 119);
		Assert.Equal(0, Manager.title_level);
		Assert.Equal("", Text(Menu));
		Assert.Equal(1f, Alpha("Canvas/back"));
		Play.Frames(1);
		Assert.Equal(1, Manager.title_level);

		Play.Until(() => Text("Canvas/pressAnyKey") != "", 92);
		Assert.Equal("Press Any Key to Start the Game", Text("Canvas/pressAnyKey"));
		// Play.Until's result is compared with 91, the number of frames the prompt text stays
		// shown before it blinks off.
		Assert.Equal(91, Play.Until(() => Text("Canvas/pressAnyKey") == ""));

		Play.Press(KeyCode.X);
		// The bold tag marks the selected item; New Game is selected first.
		Assert.Equal("\n<b>New Game</b>\n\n\nStage Select\n\n\nback", Text(Menu));
		Assert.Equal(0.5f, Alpha("Canvas/SideMenu"));
		Play.Press(KeyCode.Z, 59);
		Assert.Equal(0.5f, Alpha("Dim"), 2);
		// Once New Game is chosen, Dim goes from 0.5 to 1 over the next 60 frames, and the arrow
		// pressed meanwhile leaves the selection as it was.
		Play.Press(KeyCode.DownArrow, 59);
		Assert.Equal("\n<b>New Game</b>\n\n\nStage Select\n\n\nback", Text(Menu));
		Assert.Equal(1f, Alpha("Dim"));
		// Console.Error is redirected for the one frame in which the scene is asked for, and put
		// back before asserting, so the message can be read and later output goes to the usual
		// stream.
		var error = new System.IO.StringWriter();
		var standardError = System.Console.Error;
		System.Console.SetError(error);
		Play.Frames(1);
		System.Console.SetError(standardError);
		// No scene of that name is in this code: the stand-in reports the name and nothing loads.
		Assert.StartsWith("Scene 'Stage1-0' couldn't be loaded", error.ToString());
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void MenuWrapsAroundAndGoesBackToThePromptOnXOrBack()
	{
		OpenMenu();
		Play.Press(KeyCode.UpArrow);
		// Up from the first item wraps to back, and Down from back wraps to New Game.
		Assert.Equal("\nNew Game\n\n\nStage Select\n\n\n<b>back</b>", Text(Menu));
		Play.Press(KeyCode.DownArrow);
		Assert.Equal("\n<b>New Game</b>\n\n\nStage Select\n\n\nback", Text(Menu));
		Play.Press(KeyCode.UpArrow);
		// Choosing back plays title_se_0 and returns to the prompt, as X does from the side menu,
		// which also clears the menu text.
		Play.Press(KeyCode.Z);
		Assert.Equal(1, Manager.title_level);
		Assert.Equal("title_se_0", LastSE);
		Play.Press(KeyCode.UpArrow);
		Play.Press(KeyCode.X);
		Assert.Equal(1, Manager.title_level);
		Assert.Equal("", Text(Menu));
	}

	[Fact]
	public void StageSelectShowsTheScenesAndLoadsAnUnlockedOne()
	{
		// A stored progress of 6 unlocks Stage2-0, five steps to the right of Stage1-0 in the
		// scene list.
		OpenMenu(6);
		Play.Press(KeyCode.DownArrow);
		Play.Press(KeyCode.Z);
		Assert.Equal(3, Manager.title_level);
		Assert.Equal(1f, Alpha("Canvas/SceneViewer/SceneImage25"));
		Assert.StartsWith("Stage1-0\u3000：adv\n\n", Text(Abstract));
		for (int i = 0; i < 5; i++)
			Play.Press(KeyCode.RightArrow);
		Assert.StartsWith("Stage2-0\u3000：adv\n\nバロールの声", Text(Abstract));
		Play.Press(KeyCode.Z, 120);
		Assert.Equal("Stage2-0", Application.loadedLevelName);
		// The loaded scene runs the script component that belongs to Stage2-0.
		Assert.NotNull(GameObject.Find("AdvScript").GetComponent<AdvScript2_0>());
	}

	[Fact]
	public void StageSelectHoldsAtBothEndsAndRefusesLockedScenes()
	{
		OpenMenu();
		Assert.Equal(0, PlayerPrefs.GetInt("clearedStage"));
		Play.Press(KeyCode.DownArrow);
		Play.Press(KeyCode.Z);
		// With progress 0, Left on the first scene stays there, and the scene is shown as locked.
		Play.Press(KeyCode.LeftArrow);
		Assert.StartsWith("Stage1-0\n\n<未クリア>", Text(Abstract));
		Play.Press(KeyCode.Z);
		Assert.Equal("title_se_0", LastSE);
		// 26 steps reach Stage5-5b and stop there; choosing that locked scene leaves Dim at 0, and
		// X goes back to the side menu, level 2.
		for (int i = 0; i < 26; i++)
			Play.Press(KeyCode.RightArrow);
		Assert.Equal("Stage5-5b\n\n<未クリア>", Text(Abstract));
		Play.Press(KeyCode.Z, 120);
		Assert.Equal(0f, Alpha("Dim"));
		Play.Press(KeyCode.X);
		Assert.Equal(2, Manager.title_level);
	}

	[Fact]
	public void TrialBuildLocksEverySceneAtEachStart()
	{
		Play.Load("title", 25);
		var prefab = (GameObject)Play.Field(Play.Get<logoFaderPlusAlpha>("logo"), "_title_mannager");
		// The flag is set on the prefab the logo holds, before the manager clone is made, so it is
		// in place when the clone starts.
		Scenes.Set(prefab.GetComponent<titleManagement>(), "_isTaikenban", true);
		Play.Until(() => GameObject.Find("title_mannager(Clone)") != null && Manager.title_level == 1);
		// The trial flag sets the stored progress to -1 in place of the 25 loaded, so even
		// Stage1-0 stays locked.
		Assert.Equal(-1, PlayerPrefs.GetInt("clearedStage"));
		Play.Press(KeyCode.Z);
		Play.Press(KeyCode.DownArrow);
		Play.Press(KeyCode.Z);
		Play.Press(KeyCode.Z, 120);
		Assert.Equal("Stage1-0\n\n<未クリア>", Text(Abstract));
		Assert.Equal(0f, Alpha("Dim"));
	}
}
