using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays one level from standard input, a command a line, and prints what a player would see
/// after each. Arguments: desktop (the default), phone or iphone, then the scene number.
/// </summary>
static class program {

	const string help = "commands: hold KEY[+KEY...] [frames], click X Y, touch X Y [frames], wait [frames], background";

	static void Main (string[] args) {
		RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		if (args.Length > 0 && args[0] == "phone") platform = RuntimePlatform.Android;
		if (args.Length > 0 && args[0] == "iphone") platform = RuntimePlatform.IPhonePlayer;
		level l = level.build(platform, args.Length > 1 ? int.Parse(args[1]) : 1);
		Console.WriteLine("screen buttons: " + string.Join(", ", l.buttons.Select(b => b.Key + " " + b.Value.x + " " + b.Value.y)));
		Console.WriteLine(help);
		l.frames(1);
		Console.WriteLine(l.status());
		string line;
		// The next scene is the engine's, so play ends once a level load is asked for.
		while (Application.levelAsked < 0 && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				switch (w[0]) {
					case "hold": l.hold(w.Length > 2 ? int.Parse(w[2]) : 1, w[1].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray()); break;
					case "click": l.click(new Vector2(float.Parse(w[1]), float.Parse(w[2]))); break;
					case "touch": l.touch(new Vector2(float.Parse(w[1]), float.Parse(w[2])), w.Length > 3 ? int.Parse(w[3]) : 2); break;
					case "wait": l.frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
					case "background": l.background(); break;
					default: Console.WriteLine(help); continue;
				}
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.WriteLine(help);
				continue;
			}
			Console.WriteLine(l.status());
		}
	}
}
