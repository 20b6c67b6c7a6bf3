// The start: plays the engine's part. Builds the level given (0 "Main Menu" by default), then reads
// commands from standard input, one a line, runs the frames and prints the last frame's screen text:
//   hold KEY... SECONDS   keys held (left_ctrl for "left ctrl"; mouse0, mouse1; mousex=V, mousey=V)
//   click LABEL           clicks that button in the next frame
//   wait SECONDS
//   list                  each live object: name, tag, position
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

int shown = -1;
Levels.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
Engine.Frame();
Show();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	switch (words[0]) {
		case "hold":
			string[] held = words.Skip(1).SkipLast(1).ToArray();
			Engine.Hold(held.Where(key => !key.Contains('=')).Select(key => key.Replace('_', ' ')).ToArray());
			foreach (string axis in held.Where(key => key.Contains('='))) {
				float value = float.Parse(axis.Split('=')[1], CultureInfo.InvariantCulture);
				if (axis.StartsWith("mousex")) Engine.mouseX = value; else Engine.mouseY = value;
			}
			Engine.Run(float.Parse(words[^1], CultureInfo.InvariantCulture));
			Engine.Hold();
			break;
		case "click":
			Engine.Click(string.Join(" ", words.Skip(1)));
			Engine.Frame();
			Engine.Frame();
			break;
		case "wait":
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "list":
			foreach (GameObject go in Engine.scene) Console.WriteLine("{0} [{1}] {2}", go.name, go.tag, go.transform.position);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
	}
	Show();
}

void Show() {
	if (shown != Application.loadedLevel) {
		shown = Application.loadedLevel;
		Console.WriteLine("== level {0}: {1}", shown, Levels.names[shown]);
	}
	Console.WriteLine(string.Join(" | ", Engine.screen));
}
