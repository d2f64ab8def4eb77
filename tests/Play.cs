using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine and save folder for each test, with the start's scenes registered.</summary>
public abstract class Play : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	protected string SaveFile => Path.Combine(folder, "player.pref");

	protected Play()
	{
		Engine.Reset();
		Application.persistentDataPath = folder;
		Scenes.Register();
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(folder, true);
	}

	protected static void Open(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	/// <summary>Types the commands as the start does and returns what they printed.</summary>
	protected static string Type(params string[] lines)
	{
		var output = new StringWriter();
		foreach (string line in lines)
			Commands.Run(line, output);
		return output.ToString();
	}

	/// <summary>The line that show printed for one object.</summary>
	protected static string Line(string shown, string name) =>
		shown.Split('\n').FirstOrDefault(l => l.StartsWith(name + ":")) ?? "";

	protected void Save(bool leftHanded, string scores) =>
		File.WriteAllText(SaveFile, "{\"isLeftHanded\":" + (leftHanded ? "true" : "false") + ",\"highScores\":[" + scores + "]}");
}
