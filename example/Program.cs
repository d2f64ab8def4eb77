// The start: builds the two scenes, loads scene 0 (or the scene given first) and plays the
// engine's and the headset's part from typed commands, one a line. A second argument is the
// folder of the save file.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length > 1)
	Application.persistentDataPath = args[1];
Console.WriteLine("save file: " + Path.Combine(Application.persistentDataPath, "player.pref"));
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
Engine.Step();

string line;
while (Engine.running && (line = Console.ReadLine()) != null)
{
	if (Console.IsInputRedirected)
		Console.WriteLine("> " + line);
	try
	{
		Commands.Run(line, Console.Out);
	}
	catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine(e.Message);
	}
}
if (Engine.running)
	Commands.Run("quit", Console.Out);
