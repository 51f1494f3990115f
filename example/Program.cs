// The start. It plays the host's part, as Unity would: loads SCENE (default "title") and reads
// standard input, each line "N [KEY ...]" holding those KeyCode names for N frames. After each line
// it prints what a player would see change.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
if (!Engine.LoadScene(args.Length > 0 ? args[0] : "title"))
	return 1;
var view = new View();
view.Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	KeyCode key = default;
	var bad = words.Skip(1).FirstOrDefault(w => !Enum.TryParse(w, out key));
	if (!int.TryParse(words[0], out var frames) || bad != null)
	{
		Console.Error.WriteLine("expected: N [KEY ...], with KeyCode names: " + string.Join(" ", Enum.GetNames<KeyCode>()));
		continue;
	}
	var keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
	for (int i = 0; i < frames; i++)
		Engine.RunFrame(keys);
	Console.WriteLine("-- frame " + Engine.FrameCount);
	view.Print();
}
return 0;
