/*
 * Plays Stage1-1 through Play, one frame at a time, to check each gimmick. The player is walked to
 * the gimmick with the Stage helpers and C is pressed. The assertions then read what the game
 * leaves on components: material and image alpha, Animator parameters, audio clips, guard
 * positions and deaths, and the camera's input mode. Each test begins with Play.Load, which resets
 * the engine and saved settings, so no world carries over from one test to the next. The frame
 * counts and ranges in the assertions pin the game's per-frame rates and distances.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Stage;

public class GimmickTests
{
	/// <summary>
	/// Single throws unless exactly one pictogram clone stands at that exact x, so a wrong or
	/// shared x fails at once.
	/// </summary>
	private static SpriteRenderer Pictogram(float x) { return Clones("pictgram").Single(r => r.transform.position.x == x); }
	/// <summary>
	/// Read again on each use, so counts taken at different frames can differ, as the scenery test
	/// expects.
	/// </summary>
	private static Animator[] Fires { get { return Object.FindObjectsOfType<Animator>().Where(a => a.name == "fire(Clone)").ToArray(); } }
	private static string Message { get { return Play.Get<Text>("Text").text; } }
	private static InputController.eChaserInputState CameraInput { get { return Play.Get<InputController>("InputController").ChaserInput; } }

	[Fact]
	public void PictogramFadesInNearAGimmickWhereCOperatesItOnce()
	{
		Play.Load("Stage1-1");
		var battery = Play.Get<BatteryCore>("BatteryCore");
		WalkTo(Scenes.BatteryX - 2.5f);
		var pictogram = Pictogram(Scenes.BatteryX);
		Assert.Equal(0f, pictogram.material.color.a);
		// Within half the width: a tenth more each frame, eased by a cosine.
		Play.Until(() => pictogram.material.color.a > 0f, 10, KeyCode.RightArrow);
		// Until stops on the first frame that raises alpha, step one of ten; four more frames make
		// step five, halfway, where the eased value is 0.5 to three decimals; five more reach step
		// ten and full opacity.
		Play.Frames(4);
		Assert.Equal(0.5f, pictogram.material.color.a, 3);
		Play.Frames(5);
		Assert.Equal(1f, pictogram.material.color.a);
		// In the air, C does nothing.
		Play.Press(KeyCode.UpArrow, 0);
		Play.Press(KeyCode.C, 2);
		Assert.False(battery.Conductive);
		Play.Frames(40);
		Play.Press(KeyCode.C, 2);
		Assert.True(battery.Conductive);
		// Three left of the battery is out of range, so within ten frames the alpha falls back to
		// zero, checked to five decimals.
		WalkTo(Scenes.BatteryX - 3f);
		Play.Frames(10);
		Assert.Equal(0f, pictogram.material.color.a, 5);
	}

	[Fact]
	public void ConductingBatteryKillsInTheWetZoneAndOffKillsNobody()
	{
		Play.Load("Stage1-1");
		var battery = Play.Get<BatteryCore>("BatteryCore");
		WalkTo(Scenes.BatteryX);
		Play.Press(KeyCode.C, 2);
		// The clip name tells the lever's position: lever_1 once switched on, lever_0 once off, as
		// the second half checks.
		Assert.Equal("lever_1", Play.Get<AudioSource>("BatteryCore").clip.name);
		Assert.NotEmpty(Clones("lightning"));
		// The player goes on, out of the way of Walker2, which comes back through the zone.
		WalkTo(Scenes.WetZoneX + 8f);
		Play.Until(() => Walker(2).IsKilled, 2000);
		// xRange is the zone's full width: the guard walking in from the left dies on its edge.
		Assert.InRange(WalkerX(2), Scenes.WetZoneX - 3f, Scenes.WetZoneX - 2.95f);
		// The player in the zone dies too (Q held: every hit kills).
		WalkTo(Scenes.WetZoneX + 2.95f);
		Play.Frames(1, KeyCode.Q);
		Assert.True(Player.IsDead);

		// After a fresh load, a second C, 32 frames after the first, switches the battery back
		// off, which removes the lightning and sets lever_0.
		Play.Load("Stage1-1");
		WalkTo(Scenes.BatteryX);
		Play.Press(KeyCode.C, 2);
		Play.Press(KeyCode.C, 32);
		Assert.False(Play.Get<BatteryCore>("BatteryCore").Conductive);
		Assert.Empty(Clones("lightning"));
		Assert.Equal("lever_0", Play.Get<AudioSource>("BatteryCore").clip.name);
		WalkTo(Scenes.WetZoneX + 8f);
		// Walker2 crosses the whole zone, past three right of its centre, and stays alive.
		Play.Until(() => WalkerX(2) > Scenes.WetZoneX + 3f, 2000);
		Assert.False(Walker(2).IsKilled);
	}

	[Fact]
	public void SwitchedOffLightBlindsTheGuardsUntilThePowerComesBack()
	{
		Play.Load("Stage1-1");
		var battery = Play.Get<Battery2Core>("Battery2Core");
		// Walker3 walks to and fro just right of the switch, and shoots whenever it faces the player.
		WalkTo(Scenes.Battery2X);
		Play.Press(KeyCode.C, 30);
		Assert.False(battery.Conductive);
		Assert.Equal(0.8f, Play.Get<Image>("Gimmick_Light").color.a);
		// With Q held any hit kills, so staying alive until the power returns within 300 frames
		// shows that the guard did not shoot in the dark; a death within 200 frames after that
		// shows it shoots again.
		Play.Until(() => battery.Conductive, 300, KeyCode.Q);
		Assert.False(Player.IsDead);
		Play.Until(() => Player.IsDead, 200, KeyCode.Q);
	}

	[Fact]
	public void LightCountdownDarkensThenFlickersBackOn()
	{
		Play.Load("Stage1-1");
		var light = Play.Get<Light>("Gimmick_Light");
		var image = Play.Get<Image>("Gimmick_Light");
		WalkTo(Scenes.Battery2X);
		Play.Press(KeyCode.C, 2);
		Assert.Equal(298, light.remainAutoPowerOnTime);
		// Each pair is a countdown value and the alpha read one frame after that value is reached:
		// 0.5 at 40 between two readings of 0.8, 0.3 at 30, clear at 22, dark again at 21, and
		// clear at 0, when the power is back.
		foreach (var (remain, alpha) in new[] { (41, 0.8f), (40, 0.5f), (39, 0.8f), (30, 0.3f), (22, 0f), (21, 0.8f), (0, 0f) })
		{
			Play.Until(() => light.remainAutoPowerOnTime == remain, 300);
			Play.Frames(1);
			Assert.Equal(alpha, image.color.a);
		}
		Assert.True(Play.Get<Battery2Core>("Battery2Core").Conductive);
	}

	[Fact]
	public void ArmedBearTrapKillsTheGuardThatWalksIn()
	{
		Play.Load("Stage1-1");
		var trap = Play.Get<Animator>("BearTrapCore");
		WalkTo(Scenes.BearTrapX);
		Play.Press(KeyCode.C, 2);
		// State 1 is armed; 2 is sprung on a guard; 0 is open again.
		Assert.Equal(1, trap.GetInteger("state"));
		Assert.Equal("trap_0", Play.Get<AudioSource>("BearTrapCore").clip.name);
		// Out of the way of Walker4, which walks in from the right.
		WalkTo(Scenes.BearTrapX - 7f);
		Play.Until(() => Walker(4).IsKilled, 2000);
		// Walker4, coming from the right, is caught 0.95 to 1 right of the trap's x.
		Assert.InRange(WalkerX(4), Scenes.BearTrapX + 0.95f, Scenes.BearTrapX + 1f);
		Assert.Equal(2, trap.GetInteger("state"));
		// The trap stays sprung for 14 frames after the kill is seen and is back to 0 within two
		// more.
		Play.Frames(14);
		Assert.Equal(2, trap.GetInteger("state"));
		Play.Frames(2);
		Assert.Equal(0, trap.GetInteger("state"));
	}

	[Fact]
	public void BearTrapWillNotArmOverALiveGuard()
	{
		Play.Load("Stage1-1");
		var trap = Play.Get<Animator>("BearTrapCore");
		// Walker4 is let walk to within 0.5 right of the trap, and the player is put 1.5 right of
		// it, so C is pressed while a live guard stands on the trap.
		Play.Until(() => WalkerX(4) < Scenes.BearTrapX + 0.5f, 1000);
		Player.Respawn(new Vector3(Scenes.BearTrapX + 1.5f, 0f, 0f));
		Play.Frames(1);
		Play.Press(KeyCode.C, 2);
		Assert.Equal(0, trap.GetInteger("state"));
	}

	[Fact]
	public void BarriersHoldThePlayerUntilCBringsThemDown()
	{
		Play.Load("Stage1-1");
		WalkTo(Scenes.AntennaX + 2f);
		// Holding right for 20 frames from two past the antenna, the player stops 3 to 3.11 past
		// it, held by the barrier.
		Play.Frames(20, KeyCode.RightArrow);
		Assert.InRange(X, Scenes.AntennaX + 3f, Scenes.AntennaX + 3.11f);
		WalkTo(Scenes.AntennaX + 1.5f);
		Play.Press(KeyCode.C, 2);
		Assert.False(Play.Get<Animator>("AntenaCore").GetBool("isAlive"));
		Assert.Equal("thunder", Play.Get<AudioSource>("AntenaCore").clip.name);
		Assert.True(Play.Get<AudioSource>("AntenaCore").isPlaying);
		// The message appears within ten frames of the antenna going down.
		Play.Until(() => Message != "", 10);
		Assert.Equal("<color=red>バロール</color>: バリアが消えた。", Message);
		Assert.NotEmpty(Clones("spark"));
		WalkTo(Scenes.ControlMachineX + 2f);
		Play.Frames(20, KeyCode.RightArrow);
		Assert.InRange(X, Scenes.ControlMachineX + 3f, Scenes.ControlMachineX + 3.11f);
		WalkTo(Scenes.ControlMachineX + 1.5f);
		Play.Press(KeyCode.C, 2);
		WalkTo(Scenes.ControlMachineX + 5f);
		// Precision 1 compares to one decimal place: with both machines down the player reaches
		// five past the control machine.
		Assert.Equal(Scenes.ControlMachineX + 5f, X, 1);
	}

	[Fact]
	public void BarriersAreDownForAPlayerAlreadyPastThem()
	{
		Play.Load("Stage1-1");
		// Placed two up and already past the control machine, the player sees the antenna go down
		// within 70 frames without pressing C, and no message is shown.
		Player.Respawn(new Vector3(Scenes.ControlMachineX + 1f, 2f, 0f));
		Play.Frames(70);
		Assert.False(Play.Get<Animator>("AntenaCore").GetBool("isAlive"));
		WalkTo(Scenes.ControlMachineX + 5f);
		Assert.Equal("", Message);
	}

	[Fact]
	public void SnipeLocksOntoTheNearestGuardAndKillsItForGood()
	{
		Play.Load("Stage1-1");
		WalkTo(Scenes.SnipeX);
		Play.Press(KeyCode.C, 2);
		Assert.Single(Clones("snipe_scope"));
		// While the scope is out the arrows move it instead of the player: five frames of right
		// leave X unchanged and carry the scope one unit.
		Assert.Equal(InputController.eChaserInputState.CameraMoveModeNoMove, CameraInput);
		float x = X;
		float scopeX = Clones("snipe_scope")[0].transform.position.x;
		Play.Frames(5, KeyCode.RightArrow);
		Assert.Equal(x, X);
		Assert.Equal(scopeX + 1f, Clones("snipe_scope")[0].transform.position.x, 3);
		// Twenty-one frames after C the scope sits within 0.2 of Walker5, which is dead, and
		// SnipeCore is gone, so the gimmick is used only once.
		Play.Press(KeyCode.C, 21);
		var scope = Clones("snipe_scope")[0].transform.position;
		Assert.InRange(scope.x - WalkerX(5), -0.2f, 0.2f);
		Assert.True(Walker(5).IsKilled);
		Assert.Null(GameObject.Find("SnipeCore"));
		Play.Until(() => Message != "", 10);
		Assert.Equal("<color=red>バロール</color>: 狙撃成功だ。", Message);
		// Ninety frames on, the camera chases again and the scope has been removed.
		Play.Frames(90);
		Assert.Equal(InputController.eChaserInputState.ChaseAvenger, CameraInput);
		Assert.Empty(Clones("snipe_scope"));
		// Liberated, the guard does not come back: it is removed.
		Play.Frames(300);
		Assert.Null(GameObject.Find("Walker5"));
	}

	[Fact]
	public void SnipeWithNoGuardWithinReachJustEnds()
	{
		Play.Load("Stage1-1");
		WalkTo(Scenes.SnipeX);
		Play.Press(KeyCode.C, 2);
		// Ten frames of up take the scope away from Walker5; C then ends the snipe within one
		// frame, kills nobody and leaves SnipeCore in place.
		Play.Frames(10, KeyCode.UpArrow);
		Play.Press(KeyCode.C, 1);
		Assert.Equal(InputController.eChaserInputState.ChaseAvenger, CameraInput);
		Assert.False(Walker(5).IsKilled);
		Assert.NotNull(GameObject.Find("SnipeCore"));
	}

	[Fact]
	public void TutorialHintFadesInWithItsSoundNearIt()
	{
		Play.Load("Stage1-1");
		var sound = Play.Get<AudioSource>("tutorialGimmick");
		WalkTo(Scenes.TutorialX - 5.5f);
		// The hint picture stands four left of TutorialX.
		var hint = Clones("pictgram").Single(r => r.transform.position.x == Scenes.TutorialX - 4f);
		Assert.False(sound.isPlaying);
		// Within 5 across: a twentieth more each frame, and the sound as it starts.
		Play.Until(() => sound.isPlaying, 10, KeyCode.RightArrow);
		// Until stops on the frame the sound starts, the first twentieth; nine more frames make
		// ten twentieths, 0.5, and ten more make twenty, full.
		Play.Frames(9);
		Assert.Equal(0.5f, hint.material.color.a, 3);
		Play.Frames(10);
		Assert.Equal(1f, hint.material.color.a, 3);
		Play.Press(KeyCode.UpArrow, 10);
		Assert.True(hint.material.color.a < 0.5f);
	}

	[Fact]
	public void SceneryIsLaidOutAndFollowsTheCamera()
	{
		Play.Load("Stage1-1");
		Play.Frames(1);
		// Eighty ground clones 2.5 apart, from -20 for the first to 177.5 for the last.
		var ground = Object.FindObjectsOfType<Transform>().Where(t => t.name == "ground(Clone)").Select(t => t.position.x).ToArray();
		Assert.Equal(80, ground.Length);
		Assert.Equal(Enumerable.Range(0, 80).Select(i => 2.5f * i - 20f), ground);
		// Six fires exist after the first frame, each given a fire_anim_var from 1 to 5 by the
		// next frame; by frame 61 there are twelve.
		Assert.Equal(6, Fires.Length);
		Play.Frames(1);
		Assert.All(Fires, a => Assert.InRange(a.GetInteger("fire_anim_var"), 1, 5));
		Play.Frames(59);
		Assert.Equal(12, Fires.Length);
		// 61 frames have run since the load: the thunder is silent and the music's volume is
		// 61/120.
		Assert.Equal(0f, Play.Get<AudioSource>("thunderSilencer").volume);
		Assert.True(Play.Get<AudioSource>("BGMMannager").isPlaying);
		Assert.Equal(61f / 120f, Play.Get<AudioSource>("BGMMannager").volume, 3);
		WalkTo(10f);
		Play.Frames(1);
		var camera = GameObject.Find("Main Camera").transform.position.x;
		// With the camera at 10, the back unit at z 3 must be at -10 + 7.5 = -2.5 and the front
		// unit at -20 - 5 = -25: the back layer moves three quarters as far as the camera, and the
		// front layer half as far the other way.
		Assert.Equal(10f, camera, 3);
		var back = Clones("back_unit").First(b => b.transform.position.z == 3f).transform.position.x;
		Assert.Equal(-10f + camera * 3f / 4f, back, 3);
		var front = Clones("front_unit").First().transform.position.x;
		Assert.Equal(-20f - camera / 2f, front, 3);
		// Once the player has walked to 10, the thunder's volume has risen from 0 to full.
		Assert.Equal(1f, Play.Get<AudioSource>("thunderSilencer").volume);
	}
}
