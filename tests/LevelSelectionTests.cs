/*
 * Checks the level selection screen: which levels open from the saved unlock progress, what
 * choosing a level shows and sets, and when clicking 12 starts it. Each test drives a game started
 * by the base constructor with click commands. It then asserts on objects found by name, the
 * unlock value in PlayerPrefs and the Constants fields.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
	/// <summary>
	/// A level counts as locked when its first child is active.
	/// </summary>
	static bool Locked (int level)
	{
		return GameObject.Find ("Level" + level).transform.GetChild (0).gameObject.activeSelf;
	}

	[Fact]
	public void FirstRunSeedsProgressAndOpensTheUnlockedLevelsOnly ()
	{
		Run ("click Play");
		Assert.Equal (1, Progress);
		Assert.False (Locked (1));
		Assert.NotNull (Get<BoxCollider> ("Level1"));
		Assert.True (Locked (2));
		Assert.Null (Get<BoxCollider> ("Level2"));
	}

	[Fact]
	public void PickingALevelShowsItsObjectiveAloneAndSetsItsTimeLimit ()
	{
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 10);
		Run ("click Play");
		for (int level = 1; level <= 10; level++) {
			Run ("click " + level);
			for (int other = 1; other <= 10; other++)
				Assert.Equal (other == level, Active ("Objective" + other));
			// The limit falls by two per level, so level 1 gives 118 and level 10 gives 100.
			Assert.Equal (120 - 2 * level, Constants.Timer);
			Assert.Equal (level, Constants.LevelNumber);
		}
		Assert.True (Active ("Next"));
	}

	[Fact]
	public void ALockedLevelShowsNextButChangesNothing ()
	{
		Run ("click Play", "click 1", "click 2");
		Assert.Equal (1, Constants.LevelNumber);
		Assert.Equal (118, Constants.Timer);
		Assert.True (Active ("Objective1") && Active ("Next"));
		Assert.False (Active ("Objective2"));
	}

	[Fact]
	public void NextStartsAChosenUnlockedLevelOnly ()
	{
		PlayerPrefs.SetInt (Constants.Player_Last_Unlock, 2);
		Run ("click Play", "click 3", "click 12");
		Assert.Equal (1, Application.loadedLevel);
		Run ("click 1", "click 12");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, Constants.LevelNumber);
	}
}
