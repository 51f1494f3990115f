using System.Linq;
using UnityEngine;

/// <summary>
/// The player and the guards of an action stage loaded with Play.
/// </summary>
public static class Stage
{
	public static Avenger Player { get { return Play.Get<Avenger>("Avenger"); } }
	public static float X { get { return Player.transform.position.x; } }
	public static float Y { get { return Player.transform.position.y; } }
	public static moving_AI Walker(int n) { return Play.Get<moving_AI>("Walker" + n); }
	public static float WalkerX(int n) { return Walker(n).transform.position.x; }

	/// <summary>
	/// The pictures instantiated from the prefab of that name.
	/// </summary>
	public static SpriteRenderer[] Clones(string name)
	{
		return Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == name + "(Clone)").ToArray();
	}

	/// <summary>
	/// Holds the arrow towards x until the player reaches it.
	/// </summary>
	public static void WalkTo(float x)
	{
		var key = x > X ? KeyCode.RightArrow : KeyCode.LeftArrow;
		Play.Until(() => key == KeyCode.RightArrow ? X >= x : X <= x, 5000, key);
	}
}
