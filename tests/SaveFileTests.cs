using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveFileTests : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory().FullName;

	public SaveFileTests()
	{
		Engine.Reset();
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(folder, true);
	}

	static PersistentFunctions StartPersistent()
	{
		var holder = new GameObject("PersistentGM") { tag = "Persistent" };
		holder.AddComponent<persistentDataScript>();
		PersistentFunctions functions = holder.AddComponent<PersistentFunctions>();
		Engine.Step();
		return functions;
	}

	[Fact]
	public void HighScoresAreSavedAndReadBack()
	{
		PersistentFunctions first = StartPersistent();
		Assert.Equal(new int[10], first.getHighScores());

		foreach (int score in new[] { 50, 30, 10, 40 })
			first.setHighScore(score);
		Assert.Equal(new[] { 50, 40, 30, 10, 0, 0, 0, 0, 0, 0 }, first.getHighScores());

		Engine.Reset();
		Assert.Equal(new[] { 50, 40, 30, 10, 0, 0, 0, 0, 0, 0 }, StartPersistent().getHighScores());
	}
}
