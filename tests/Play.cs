using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as the start does: a clean world, one scene loaded, frames run with
/// the keys held. No exception may escape the game's code.
/// </summary>
public static class Play
{
	static Play()
	{
		Scenes.Register();
	}

	public static void Load(string scene, int? clearedStage = null)
	{
		// Respawner keeps a static flag that only Discreation clears.
		GameObject.Find("Respawner")?.GetComponent<Respawner>().Discreation();
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		if (clearedStage != null)
			PlayerPrefs.SetInt("clearedStage", clearedStage.Value);
		Assert.True(Engine.LoadScene(scene));
	}

	public static void Frames(int count, params KeyCode[] held)
	{
		for (int i = 0; i < count; i++)
			Engine.RunFrame(held);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// The key goes down for one frame, then nothing is held for the frames given.
	/// </summary>
	public static void Press(KeyCode key, int after = 1)
	{
		Frames(1, key);
		Frames(after);
	}

	public static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
