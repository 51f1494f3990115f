/*
 * Takes a snapshot of what is on screen as label and text pairs, and prints only what changed
 * since the previous snapshot. Read builds the dictionary from UI texts, chosen image alphas,
 * sprites, music, portraits, instantiated pictures, the player, the guards and the camera. Print
 * compares it with the snapshot it kept last time, prints new or changed values, and then keeps
 * the new snapshot.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a player would see, as lines "what: value"; Print shows the ones that changed since the
/// last call.
/// </summary>
public class View
{
	private Dictionary<string, string> shown = new Dictionary<string, string>();

	public void Print()
	{
		var now = Read();
		// Entries are reported as gone only within the same scene, so a scene load does not list
		// every object of the old scene.
		bool sameScene = shown.TryGetValue("scene", out var scene) && scene == now["scene"];
		foreach (var item in now.Where(i => !shown.TryGetValue(i.Key, out var before) || before != i.Value))
			System.Console.WriteLine(item.Key + ": " + item.Value);
		foreach (var gone in shown.Keys.Where(k => sameScene && !now.ContainsKey(k)))
			System.Console.WriteLine(gone + ": (gone)");
		shown = now;
	}

	public static Dictionary<string, string> Read()
	{
		var items = new Dictionary<string, string>();
		items["scene"] = Application.loadedLevelName;
		if (PlayerPrefs.HasKey("clearedStage"))
			items["clearedStage"] = PlayerPrefs.GetInt("clearedStage").ToString();
		foreach (var text in Object.FindObjectsOfType<Text>())
			items[Path(text.transform)] = text.text.Replace("\n", "\\n");
		foreach (var name in new[] { "Dim", "Canvas/back", "Canvas/SideMenu", "Canvas/Letter", "text_background", "Gimmick_Light" })
		{
			var image = GameObject.Find(name)?.GetComponent<Image>();
			if (image != null)
				items[name + " alpha"] = F(image.color.a);
		}
		foreach (var name in new[] { "logo", "Background", "sekaichizu_kai" })
		{
			var sprite = GameObject.Find(name)?.GetComponent<SpriteRenderer>();
			if (sprite != null)
				items[name] = (sprite.sprite == null ? "" : sprite.sprite.name) + " alpha " + F(sprite.color.a);
		}
		var bgm = (GameObject.Find("BGM") ?? GameObject.Find("BGMMannager"))?.GetComponent<AudioSource>();
		if (bgm != null && bgm.clip != null)
			items["BGM"] = bgm.clip.name + " volume " + F(bgm.volume);
		foreach (var person in Object.FindObjectsOfType<Person>())
		{
			var sprite = person.GetComponent<SpriteRenderer>();
			// Portraits are keyed by object name, so two portraits with the same name would share
			// one entry.
			items[person.name] = "x " + F(person.transform.position.x) + " alpha " + F(sprite.color.a) + (sprite.sprite == null ? "" : " " + sprite.sprite.name);
		}
		var staffRoll = GameObject.Find("Canvas/StaffRoll");
		if (staffRoll != null)
			items["Canvas/StaffRoll y"] = F(staffRoll.transform.position.y);
		// Pictures instantiated during play, seen through their material; the scenery tiles only
		// follow the camera.
		var clones = Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name.EndsWith("(Clone)")
			&& r.GetComponent<back_positioner>() == null && r.GetComponent<front_positioner>() == null);
		// Clones with the same name are numbered from 1 in the order FindObjectsOfType returns
		// them, and a single clone gets no number. The alpha shown is the renderer's alpha times
		// the material's alpha.
		foreach (var group in clones.GroupBy(r => r.name))
			foreach (var (picture, i) in group.Select((r, i) => (r, i)))
				items[group.Key + (group.Count() > 1 ? " " + (i + 1) : "")] = "x " + F(picture.transform.position.x) + " y " + F(picture.transform.position.y) + " alpha " + F(picture.color.a * picture.material.color.a);
		var avenger = GameObject.Find("Avenger")?.GetComponent<Avenger>();
		if (avenger != null)
			items["player"] = "x " + F(avenger.transform.position.x) + " y " + F(avenger.transform.position.y) + (avenger.IsDead ? " dead" : "") + " " + avenger.HidingState;
		foreach (var walker in Object.FindObjectsOfType<moving_AI>())
			items[walker.name] = "x " + F(walker.transform.position.x) + (walker.IsKilled ? " killed" : "");
		var camera = GameObject.Find("Main Camera");
		if (camera != null)
			items["camera"] = "x " + F(camera.transform.position.x) + " y " + F(camera.transform.position.y);
		return items;
	}

	private static string Path(Transform transform)
	{
		// The path is built from the root down, for example "Canvas/SideMenu/SideMenuText".
		return transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
	}

	private static string F(float value)
	{
		// The invariant culture always gives a point as the decimal mark, so 0.5 prints as "0.50".
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
