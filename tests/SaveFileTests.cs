using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveFileTests : Play
{
	static PersistentFunctions StartPersistent(bool clearOnLoad = false)
	{
		var holder = new GameObject("PersistentGM") { tag = "Persistent" };
		holder.AddComponent<persistentDataScript>().debug_ClearDataOnLoad = clearOnLoad;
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
		// Scores are kept highest first in ten slots, with empty slots as zero.
		Assert.Equal(new[] { 50, 40, 30, 10, 0, 0, 0, 0, 0, 0 }, first.getHighScores());

		// Reset keeps the save file, so a fresh instance reads back the same table.
		Engine.Reset();
		Assert.Equal(new[] { 50, 40, 30, 10, 0, 0, 0, 0, 0, 0 }, StartPersistent().getHighScores());
	}

	[Fact]
	public void MissingOrUnreadableFileGivesDefaultsAndLogsAnError()
	{
		var errors = new List<string>();
		Application.LogCallback collect = (message, stack, type) => { if (type == LogType.Error) errors.Add(message); };
		Application.logMessageReceived += collect;
		try
		{
			Assert.Equal(new int[10], StartPersistent().getHighScores());
			File.WriteAllText(SaveFile, "not a save");
			Engine.Reset();
			PersistentFunctions unreadable = StartPersistent();
			Assert.Equal(new int[10], unreadable.getHighScores());
			Assert.False(unreadable.getHand());
		}
		finally { Application.logMessageReceived -= collect; }
		// The errors come in this order: no file on the first start, then unreadable text on the
		// second.
		Assert.Collection(errors, e => Assert.StartsWith("Save file not found", e), e => Assert.StartsWith("Save file could not be read", e));
	}

	[Fact]
	public void InsertKeepsTheLengthAndRefusesWhatMissesTheTable()
	{
		// A twelve-entry table keeps its length, a score equal to the lowest is refused, and 45
		// pushes the last 10 out.
		Save(false, "50,40,30,20,10,10,10,10,10,10,10,10");
		PersistentFunctions functions = StartPersistent();

		Assert.False(functions.setHighScore(10));
		Assert.False(functions.setHighScore(5));
		Assert.True(functions.setHighScore(45));
		int[] expected = { 50, 45, 40, 30, 20, 10, 10, 10, 10, 10, 10, 10 };
		Assert.Equal(expected, functions.getHighScores());
		Assert.Contains("[" + string.Join(",", expected) + "]", File.ReadAllText(SaveFile));
	}

	[Fact]
	public void DebugClearAndDebugScore()
	{
		Save(true, "50,40,30,20,10,0,0,0,0,0");
		PersistentFunctions functions = StartPersistent(clearOnLoad: true);
		Assert.Equal(new int[10], functions.getHighScores());
		Assert.False(functions.getHand());

		// The toggle clears itself after one step and sets one slot to a value from 1 to 999.
		functions.Debug_Toggle = true;
		Engine.Step();
		Assert.False(functions.Debug_Toggle);
		Assert.InRange(functions.getHighScores()[0], 1, 999);
		Assert.Equal(9, functions.getHighScores().Count(s => s == 0));
	}
}
