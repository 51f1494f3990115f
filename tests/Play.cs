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

	/// <summary>
	/// Runs frames, with the keys held, until the condition holds; fails after max frames.
	/// </summary>
	public static int Until(System.Func<bool> condition, int max = 10000, params KeyCode[] held)
	{
		int frames = 0;
		while (!condition())
		{
			Assert.True(frames++ < max, "condition not met in " + max + " frames");
			Frames(1, held);
		}
		return frames;
	}

	/// <summary>
	/// Presses the key once every 30 frames until the condition holds.
	/// </summary>
	public static void PressUntil(System.Func<bool> condition, KeyCode key, int max = 20000)
	{
		for (int i = 0; !condition(); i++)
		{
			Assert.True(i < max, "condition not met in " + max + " frames");
			if (i % 30 == 0)
				Frames(1, key);
			else
				Frames(1);
		}
	}

	public static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// A field's value, private ones included.
	/// </summary>
	public static object Field(object target, string name)
	{
		var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
		for (var type = target.GetType(); type != null; type = type.BaseType)
			if (type.GetField(name, flags) is System.Reflection.FieldInfo field)
				return field.GetValue(target);
		throw new System.ArgumentException(name);
	}
}
