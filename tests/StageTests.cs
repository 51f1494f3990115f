using Assets.Constants;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Stage;

public class StageTests
{
	private static moving_AI Walker1 { get { return Walker(1); } }
	private static Vector3 Camera { get { return GameObject.Find("Main Camera").transform.position; } }
	private static GameObject Knife { get { return GameObject.Find("knife(Clone)"); } }

	/// <summary>
	/// Loads the stage and lets the player land at its start.
	/// </summary>
	private static void Land(string scene = "Stage1-1")
	{
		Play.Load(scene);
		Play.Frames(20);
		Assert.Equal(0f, Y);
	}

	[Fact]
	public void PlayerWalksJumpsAndLandsOnTheGround()
	{
		Land();
		Play.Frames(60, KeyCode.RightArrow);
		Assert.Equal(-9f, X, 3);
		Play.Press(KeyCode.UpArrow, 0);
		Assert.Equal(0.57f, Y, 3);
		Play.Frames(20);
		Assert.True(Y > 5f);
		Play.Frames(25);
		Assert.Equal(0f, Y);
		Assert.Equal(-9f, X, 3);
	}

	[Fact]
	public void PlayerNeverStaysLeftOfTheWorldLimit()
	{
		Land();
		Play.Frames(100, KeyCode.LeftArrow);
		Assert.Equal(-20f, X);
	}

	[Fact]
	public void HidingBehindTheCoverBoxKeepsAnApproachingGuardFromSeeing()
	{
		Land();
		WalkTo(Scenes.CoverBoxX - 1.5f);
		Play.Frames(1, KeyCode.DownArrow);
		Assert.Equal(Scenes.CoverBoxX - 0.66f, X, 3);
		Assert.Equal(eHideState.HideOnLeft, Player.HidingState);
		// Q held: any shot would kill. The guard walks up to the box and past it, facing left.
		Play.Until(() => Walker1.transform.position.x < Scenes.CoverBoxX - 3f, 1000, KeyCode.DownArrow, KeyCode.Q);
		Assert.False(Player.IsDead);
		Assert.Equal(eHideState.HideOnLeft, Player.HidingState);
		Play.Frames(1);
		Assert.Equal(eHideState.NotHide, Player.HidingState);
	}

	[Fact]
	public void HidingNeedsTheBoxWithinReachAndCoversOnlyItsSide()
	{
		Land();
		WalkTo(Scenes.CoverBoxX - 1.95f);
		Play.Frames(5, KeyCode.DownArrow);
		Assert.Equal(eHideState.NotHide, Player.HidingState);
		WalkTo(Scenes.CoverBoxX + 0.05f);
		Play.Frames(1, KeyCode.DownArrow);
		Assert.Equal(eHideState.HideOnRight, Player.HidingState);
		Assert.Equal(Scenes.CoverBoxX + 0.66f, X, 3);
		// Hidden on the right, the guard coming from the right sees the player.
		Play.Until(() => Player.IsDead, 1000, KeyCode.DownArrow, KeyCode.Q);
		Assert.True(Walker1.transform.position.x - X <= 4f);
	}

	/// <summary>
	/// Walks through the guard, which stops to shoot while the player is in front of it, until the
	/// player is behind it by the distance given.
	/// </summary>
	private static void WalkBehindWalker1(float distance)
	{
		Play.Until(() => X > Walker1.transform.position.x + distance, 2000, KeyCode.RightArrow);
	}

	[Fact]
	public void StabFromBehindKillsTheGuard()
	{
		Land();
		WalkBehindWalker1(1f);
		Play.Press(KeyCode.LeftArrow, 0);
		Play.Press(KeyCode.Z, 0);
		Assert.True(Player.IsAttacking);
		Play.Until(() => Player.IsHiddenAttacking, 40);
		Play.Until(() => Walker1.IsKilled, 40);
		Play.Frames(1);
		Assert.Equal(2, Clones("dead_effect").Length);
	}

	[Fact]
	public void StabOnlyKillsAGuardFacingAwayWithinReach()
	{
		Land();
		// Facing the player: not killed.
		Play.Until(() => Walker1.transform.position.x - X < 7f, 1000, KeyCode.RightArrow);
		Play.Press(KeyCode.Z, 120);
		Assert.False(Walker1.IsKilled);
		Assert.False(Player.IsAttacking);
		// Facing away, but 10 or more ahead: not killed either.
		WalkBehindWalker1(10f);
		Play.Press(KeyCode.LeftArrow, 0);
		Play.Press(KeyCode.Z, 120);
		Assert.False(Walker1.IsKilled);
	}

	[Fact]
	public void ThrownKnifeKillsTheGuardAndMustBePickedUp()
	{
		Land();
		Play.Press(KeyCode.X, 0);
		Assert.True(Player.IsThrowing);
		Play.Frames(30);
		Assert.True(Walker1.IsKilled);
		float guardX = Walker1.transform.position.x;
		Play.Frames(89);
		Assert.Null(Knife);
		Play.Frames(1);
		Assert.Equal(new Vector3(guardX, 0f, -3f), Knife.transform.position);
		// Without the knife, Z and X do nothing.
		Play.Press(KeyCode.X);
		Play.Press(KeyCode.Z);
		Assert.False(Player.IsThrowing || Player.IsAttacking);
		WalkTo(guardX - 0.45f);
		Play.Frames(1);
		Assert.Null(Knife);
		Play.Press(KeyCode.X, 0);
		Assert.True(Player.IsThrowing);
	}

	[Fact]
	public void MissedKnifeLandsTwelveAheadWithinTheLimits()
	{
		Land();
		// Nobody to the left: the knife lands 12 ahead, but not left of -18.
		Play.Press(KeyCode.LeftArrow, 0);
		Play.Press(KeyCode.X, 44);
		Assert.Null(Knife);
		Play.Frames(1);
		Assert.Equal(new Vector3(-18f, 0f, -3f), Knife.transform.position);
		// A guard 30 or more ahead is missed.
		Land();
		Walker1.transform.position = new Vector3(X + 30f, 0f, 0f);
		Play.Press(KeyCode.X, 45);
		Assert.False(Walker1.IsKilled);
		Assert.Equal(new Vector3(-3f, 0f, -3f), Knife.transform.position);
	}

	[Fact]
	public void GuardsPatrolLookAroundAndShootThePlayerInSight()
	{
		Land();
		var walker = Walker1;
		Assert.Equal(Vector3.left, walker.LookDirection);
		// The player walks past the guard, out of its sight, and waits out of the next one's.
		WalkTo(10.3f);
		Play.Until(() => walker.transform.position.x <= -20f, 1000);
		Play.Frames(31);
		Assert.Equal(Vector3.right, walker.LookDirection);
		Play.Frames(30);
		Assert.Equal(Vector3.left, walker.LookDirection);
		Play.Frames(30);
		Assert.Equal(Vector3.right, walker.LookDirection);
		Play.Frames(20);
		Assert.True(walker.transform.position.x > -20f);
		// Back in front of it, within 4: it aims 15 frames, then shoots; with Q held that kills.
		Play.Until(() => X - walker.transform.position.x <= 4f, 1000);
		Play.Frames(14, KeyCode.Q);
		Assert.False(Player.IsDead);
		Play.Frames(2, KeyCode.Q);
		Assert.True(Player.IsDead);
	}

	[Fact]
	public void KilledGuardComesBackOnlyOnceThePlayerIsFarAway()
	{
		Land();
		WalkBehindWalker1(1f);
		Play.Press(KeyCode.LeftArrow, 0);
		Play.Press(KeyCode.Z, 100);
		Assert.True(Walker1.IsKilled);
		Play.Frames(300);
		Assert.True(Walker1.IsKilled);
		WalkTo(Walker1.transform.position.x + 12f);
		Play.Frames(120);
		Assert.False(Walker1.IsKilled);
	}

	[Fact]
	public void DeadPlayerRespawnsAtTheFurthestCheckpointPassed()
	{
		Land();
		Assert.Equal(2, PlayerPrefs.GetInt("clearedStage"));
		WalkTo(21f);
		WalkTo(15f);
		// Walker2 comes into sight; Q held, so its shot kills.
		Play.Until(() => Player.IsDead, 1000, KeyCode.Q);
		Play.Press(KeyCode.R, 29);
		Assert.Equal(29f / 30f, Play.Get<Image>("Dim").color.a, 3);
		Play.Frames(1);
		Assert.Equal(0f, Play.Get<Image>("Dim").color.a);
		Play.Frames(1);
		Assert.Equal(new Vector3(20f, 2f, 0f), Player.transform.position);
		Assert.False(Player.IsDead);
		Assert.Single(Object.FindObjectsOfType<Respawner>());
		// The stage message at -12 was passed already: it is gone.
		Play.Frames(1);
		Assert.Null(GameObject.Find("massagethrower"));
	}

	[Fact]
	public void HitIgnoredWithoutQLeavesAnEarlierDeathSoRStillRespawns()
	{
		Land();
		WalkTo(Scenes.BatteryX);
		Play.Press(KeyCode.C, 2);
		WalkTo(Scenes.WetZoneX - 1f);
		Play.Frames(1, KeyCode.Q);
		Assert.True(Player.IsDead);
		// The live zone goes on hitting him with Q let go.
		Play.Frames(10);
		Assert.True(Player.IsDead);
		Play.Press(KeyCode.R, 31);
		Assert.Equal(20f, X);
	}

	[Fact]
	public void CameraFollowsWithinItsLimitsAndYFreesIt()
	{
		Land();
		Assert.Equal(new Vector2(-10f, 3f), (Vector2)Camera);
		WalkTo(0f);
		Play.Frames(1);
		Assert.Equal(X, Camera.x, 3);
		Play.Press(KeyCode.Y);
		Play.Frames(10, KeyCode.RightArrow);
		Assert.Equal(0f, X, 3);
		Assert.Equal(2f, Camera.x, 3);
		Play.Frames(20, KeyCode.UpArrow);
		Assert.Equal(6f, Camera.y);
		Play.Press(KeyCode.Y);
		Assert.Equal(new Vector2(X, 3f), (Vector2)Camera);
		// In the air the camera cannot be freed.
		Play.Press(KeyCode.UpArrow, 0);
		Play.Press(KeyCode.Y);
		Play.Frames(5, KeyCode.RightArrow);
		Play.Frames(1);
		Assert.Equal(X, Camera.x, 3);
	}

	[Fact]
	public void PassingTheGoalDarkensAndLoadsTheNextStage()
	{
		Land();
		WalkTo(Scenes.AntennaX);
		Play.Press(KeyCode.C);
		WalkTo(Scenes.ControlMachineX);
		Play.Press(KeyCode.C);
		WalkTo(Scenes.GoalX - 1f);
		Play.Until(() => Play.Get<Image>("Dim").color.a > 0f, 20, KeyCode.RightArrow);
		Play.Frames(29);
		Assert.Equal(1f, Play.Get<Image>("Dim").color.a);
		var respawner = GameObject.Find("Respawner");
		Play.Frames(1);
		Assert.Equal("Stage1-2", Application.loadedLevelName);
		// The old Respawner is discarded, so the new stage's own one takes over.
		Assert.NotSame(respawner, GameObject.Find("Respawner"));
		Assert.Equal(3, PlayerPrefs.GetInt("clearedStage"));
	}

	[Fact]
	public void GoalWaitsForTheMessageAndBranches()
	{
		// A message still showing holds the goal back.
		Play.Load("Stage5-4");
		Player.Respawn(new Vector3(Scenes.GoalX - 0.5f, 0f, 0f));
		Play.Get<massageviewer>("Text").enqueue("<color=red>バロール</color>: 待て。");
		Play.Frames(40, KeyCode.RightArrow);
		Assert.Equal("Stage5-4", Application.loadedLevelName);
		Play.Until(() => Application.loadedLevelName != "Stage5-4", 200);
		Assert.Equal("Stage5-5a", Application.loadedLevelName);
		// The trial build: stage3-0 becomes the trial ending, which this code has not.
		Play.Load("Stage2-3", -1);
		Player.Respawn(new Vector3(Scenes.GoalX + 1f, 0f, 0f));
		Play.Frames(60);
		Assert.Equal("taikenbanEnding", Play.Field(Play.Get<SceneAscending>("goal"), "_nextScene"));
		Assert.Equal("Stage2-3", Application.loadedLevelName);
	}

	[Fact]
	public void F12OrEscapeGoesBackToTheTitle()
	{
		foreach (var key in new[] { KeyCode.F12, KeyCode.Escape })
		{
			Land();
			Play.Press(key, 0);
			Assert.Equal("title", Application.loadedLevelName);
			Assert.Empty(Object.FindObjectsOfType<Respawner>());
		}
	}

	[Fact]
	public void StageMessageShowsFiveFramesACharacterThenClears()
	{
		Land();
		const string line = "<color=red>バロール</color>: 見つからないように進むんだ。";
		var text = Play.Get<Text>("Text");
		Play.Until(() => text.text != "", 100, KeyCode.RightArrow);
		Assert.Equal(line, text.text);
		Play.Frames(1);
		Assert.Equal(0.6f, Play.Get<Image>("text_background").color.a);
		Play.Frames(line.Length * 5 - 2);
		Assert.Equal(line, text.text);
		Play.Frames(2);
		Assert.Equal("", text.text);
		Assert.Equal(0f, Play.Get<Image>("text_background").color.a);
	}
}
