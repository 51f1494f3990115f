/*
 * Drives story scenes through Play: each test loads a scene, runs frames with keys held or
 * pressed, then reads the message window's name and message texts, the alpha of the Dim image,
 * sprite renderers by name and the "clearedStage" PlayerPrefs key. The helpers look their objects
 * up by hierarchy path on every call, so each read reflects the frame just run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
	private static string Speaker { get { return Play.Get<Text>("Canvas/MessageWindow/Name").text; } }
	private static string Line { get { return Play.Get<Text>("Canvas/MessageWindow/Message").text; } }
	private static float Dim { get { return Play.Get<Image>("Dim").color.a; } }
	private static SpriteRenderer Sprite(string name) { return Play.Get<SpriteRenderer>(name); }

	/// <summary>
	/// Each row gives the scene, a key that advances it, the progress it should store on start, and
	/// the scene it ends in.
	/// </summary>
	[Theory]
	[InlineData("Stage2-0", KeyCode.Z, 6, "Stage2-1")]
	[InlineData("Stage3-0", KeyCode.Z, 10, "Stage3-1")]
	[InlineData("Stage3-4", KeyCode.KeypadEnter, 14, "Stage4-0")]
	[InlineData("Stage4-0", KeyCode.Space, 15, "Stage4-1")]
	[InlineData("Stage4-3", KeyCode.Z, 18, "Stage5-0")]
	[InlineData("Stage5-0", KeyCode.Z, 19, "Stage5-1")]
	[InlineData("Stage5-5a", KeyCode.Return, 24, "title")]
	[InlineData("Stage5-5b", KeyCode.Space, 25, "title")]
	[InlineData("AdvScriptTest", KeyCode.Return, 0, "title")]
	public void EveryStoryScenePlaysOnItsKeysToItsNextScene(string scene, KeyCode key, int cleared, string next)
	{
		Play.Load(scene);
		Play.Frames(600);
		// The line read after 600 frames must still show after 600 more, so the scene stops on a
		// line until a key comes rather than moving on by itself.
		var waiting = Line;
		Play.Frames(600);
		Assert.Equal(waiting, Line);
		// PlayerPrefs.GetInt gives 0 for a missing key, which is why the AdvScriptTest row reads
		// 0: that scene stores nothing, as the progress test checks.
		Assert.Equal(cleared, PlayerPrefs.GetInt("clearedStage"));
		Play.PressUntil(() => Application.loadedLevelName != scene, key);
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void EachPressShowsOneLineAndAHeldKeyDoesNotSkip()
	{
		Play.Load("Stage2-0");
		Play.Until(() => Line != "");
		Assert.Equal("バロール", Speaker);
		Assert.Equal("ロッティ、起きろ！", Line);
		// Holding Z for 120 frames moves on by only one line: a held key does not keep advancing.
		Play.Frames(120, KeyCode.Z);
		Assert.Equal("シャルロッテ", Speaker);
		Assert.Equal("ふぁ……、なんだ？", Line);
		// X is not an advance key, so the line stays; Space is, and shows the next one.
		Play.Press(KeyCode.X, 60);
		Assert.Equal("ふぁ……、なんだ？", Line);
		Play.Press(KeyCode.Space, 60);
		Assert.Equal("敵の襲撃だ！", Line);
	}

	[Fact]
	public void ProgressIsRaisedOnStartButNeverLowered()
	{
		// Stage3-0 stores 10 in the row above, so starting from 25 the stored value stays 25; from
		// -1, Stage2-0 leaves it at -1 instead of writing 6.
		Play.Load("Stage3-0", 25);
		Play.Frames(1);
		Assert.Equal(25, PlayerPrefs.GetInt("clearedStage"));
		Play.Load("Stage2-0", -1);
		Play.Frames(1);
		Assert.Equal(-1, PlayerPrefs.GetInt("clearedStage"));
		Play.Load("AdvScriptTest");
		Play.Frames(1);
		Assert.False(PlayerPrefs.HasKey("clearedStage"));
	}

	[Fact]
	public void EndingScrollsTheStaffRollUpThenLoadsTheTitle()
	{
		Play.Load("Stage5-5a");
		Play.Frames(1);
		var roll = GameObject.Find("Canvas/StaffRoll").transform;
		// The starting height is taken after one frame, before any key.
		float start = roll.position.y;
		Assert.EndsWith("\nThank you for playing!\n\npresented by\n", Play.Get<Text>("Canvas/StaffRoll").text);
		Play.PressUntil(() => roll.position.y != start, KeyCode.Return);
		Assert.Equal(1f, Dim);
		Play.Until(() => Application.loadedLevelName == "title", 3600);
		// The roll moves one unit a frame: 3600 frames until the title loads put it 3600 above
		// where it started.
		Assert.Equal(start + 3600f, roll.position.y);
	}

	[Fact]
	public void EngineFadesMovesPortraitsAndErasesTheMessage()
	{
		Play.Load("AdvScriptTest");
		// Held from the start so the same renderer is followed while the script moves and fades
		// it.
		var camisole = Sprite("avenger_adv_camisole");
		Play.Press(KeyCode.Return);
		Assert.Equal(1f, Play.Get<Image>("Canvas/Letter").color.a);
		Assert.Equal("AdvScriptTest_se_0", Play.Get<AudioSource>("SE").clip.name);
		Play.Press(KeyCode.Return, 120);
		Assert.Equal(0f, Play.Get<Image>("Canvas/Letter").color.a);
		Assert.Equal(("System", "this is test message"), (Speaker, Line));
		Assert.Equal(0f, Dim);
		Assert.Equal("AdvScriptTest_back_1", Sprite("Background").sprite.name);
		Assert.Equal(-5f, camisole.transform.position.x);
		Assert.Equal(1f, camisole.color.a);
		// This step erases both texts, changes the music, fades the camisole portrait out and
		// moves it to x 30, while the standing portrait takes its place at -5.
		Play.Press(KeyCode.Z, 32);
		Assert.Equal(("", ""), (Speaker, Line));
		Assert.Equal("AdvScriptTest_bgm_1", Play.Get<AudioSource>("BGM").clip.name);
		Assert.Equal(0f, camisole.color.a);
		Assert.Equal(30f, camisole.transform.position.x);
		Assert.Equal(-5f, Sprite("avenger_adv_standOrdinal").transform.position.x);
		Play.Press(KeyCode.Space, 60);
		Assert.Equal("avenger_adv_standOrdinal_3", Sprite("avenger_adv_standOrdinal").sprite.name);
		Assert.Equal(1f, Dim);
	}

	[Fact]
	public void BackgroundCrossFadeEndsOnTheNewPicture()
	{
		Play.Load("Stage3-4");
		// BackgroundFade lies over Background: as soon as its alpha rises, it carries the new
		// picture while Background still shows the old one; 30 frames later Background holds the
		// new picture and the upper layer is clear again.
		var front = Sprite("BackgroundFade");
		Play.PressUntil(() => front.color.a > 0f, KeyCode.Z);
		Assert.Equal("Stage3-4_back_1", Sprite("Background").sprite.name);
		Assert.Equal("Stage3-4_back_2", front.sprite.name);
		Play.Frames(30);
		Assert.Equal("Stage3-4_back_2", Sprite("Background").sprite.name);
		Assert.Equal(0f, front.color.a);
	}

	[Fact]
	public void WorldMapFadesOutAndTwoBackgroundsCrossThePicture()
	{
		Play.Load("Stage5-0");
		Play.Until(() => Line != "");
		Play.Press(KeyCode.Z, 120);
		Assert.Equal(0f, Sprite("sekaichizu_kai").color.a);
		Play.Press(KeyCode.Z, 300);
		Assert.Equal("Stage5-0_back_0", Sprite("back_01").sprite.name);
		Assert.Equal("Stage5-0_back_1", Sprite("back_02").sprite.name);
		Assert.Equal(0.5f, Sprite("back_01").color.a);
		// back_02 is expected to start at y -6 and rise 0.01 a frame, so after the 300 frames it
		// stands at -6 + 3 = -3.
		Assert.Equal(-6f + 300 * 0.01f, Sprite("back_02").transform.position.y, 3);
		Play.Frames(900);
		Assert.Equal(0f, Sprite("back_01").color.a, 5);
		Assert.Equal(0f, Sprite("back_02").color.a, 5);
	}
}
