using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void RingsScoreInnermostFirst()
	{
		Open(1);
		Type("wait 3.1");
		// Each hit adds to a running total, so the steps of 50, 25, 10 and 5 are what center,
		// inner, outer and none are worth.
		string[] scores = new[] { "center", "inner", "outer", "none" }.Select(ring => Line(Type("back " + ring, "show"), "ScoreText")).ToArray();
		Assert.Equal(new[] { "0000000050", "0000000075", "0000000085", "0000000090" }, scores.Select(s => s.Split('"')[1]));
	}

	[Fact]
	public void SpawnIntervalsCountDownTheLastRepeatsAndBallsStopAtMaxBallCount()
	{
		Open(1);
		Type("wait 3.1");
		var balls = new List<int>();
		for (int hit = 1; hit <= 13; hit++)
			balls.Add(Type("back none", "show").Split('\n').Count(l => l.StartsWith("Ball(Clone):")));
		// New balls come at hits 2, 4, 7 and 10, and the gap of three then repeats, but hit 13
		// adds none once five are out.
		Assert.Equal(new[] { 1, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5, 5 }, balls);
	}

	[Fact]
	public void EmptyMeterLocksSlowTimeUntilItRefills()
	{
		Open(1);
		Assert.Contains("Ball(Clone): speed 3.00", Type("wait 6.1", "slow 1", "show"));
		// The meter has run dry, so speed is back to 4 while slow is still held, and it stays
		// locked for more than three seconds.
		Assert.Contains("Ball(Clone): speed 4.00", Type("wait 2.1", "show"));
		Assert.Contains("Ball(Clone): speed 4.00", Type("wait 3", "show"));
		Assert.Contains("Ball(Clone): speed 3.00", Type("wait 1.1", "show"));
	}

	[Theory]
	[InlineData(FlexibleGridLayout.FitType.Uniform, 4, 4, 100, 75)]
	[InlineData(FlexibleGridLayout.FitType.Width, 3, 4, 100, 100)]
	[InlineData(FlexibleGridLayout.FitType.Height, 4, 3, 400 / 3f, 75)]
	[InlineData(FlexibleGridLayout.FitType.FixedRows, 2, 5, 80, 150)]
	[InlineData(FlexibleGridLayout.FitType.FixedColumns, 5, 2, 200, 60)]
	public void GridFitTypes(FlexibleGridLayout.FitType fit, int rows, int columns, float width, float height)
	{
		var grid = new GameObject("Grid");
		grid.AddComponent<RectTransform>().rect = new Rect(0, 0, 400, 300);
		FlexibleGridLayout layout = grid.AddComponent<FlexibleGridLayout>();
		layout.fitType = fit;
		// Fixed fits keep this count of two and derive the other: 10 cells in 2 rows take 5
		// columns, each 400 / 5 = 80 wide.
		layout.rows = layout.columns = 2;
		layout.fitX = layout.fitY = true;
		RectTransform last = null;
		for (int i = 0; i < 10; i++)
		{
			var cell = new GameObject("Cell");
			last = cell.AddComponent<RectTransform>();
			cell.transform.SetParent(grid.transform);
		}
		Engine.Step();

		Assert.Equal((rows, columns), (layout.rows, layout.columns));
		Assert.Equal(9 % columns * width, last.rect.x, 3);
		Assert.Equal(9 / columns * height, last.rect.y, 3);
		Assert.Equal((width, height), (last.rect.width, last.rect.height));
	}

	[Fact]
	public void EveryFirstSongAndEveryScrollingDigitCanCome()
	{
		var firstSongs = new HashSet<string>();
		for (int i = 0; i < 40; i++)
		{
			Engine.Reset();
			Open(0);
			firstSongs.Add(Line(Type("show"), "PersistentGM"));
		}
		Assert.Equal(3, firstSongs.Count);

		var digits = new HashSet<char>();
		for (int i = 0; i < 3; i++)
			digits.UnionWith(Line(Type("wait 11", "show"), "ScoreAttackText").Where(char.IsDigit));
		Assert.Equal("0123456789", string.Concat(digits.OrderBy(c => c)));
	}
}
