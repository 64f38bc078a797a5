/*
 * Tests that drive the mission manager through the start in example/. Begin resets the statics a
 * run can change and builds a fresh scene, so it must come before any Play. Example.Play then
 * plays moves a frame at a time. Each test checks the outcome: where the player stands, which
 * enemy groups remain, which panel shows, the saved unlock, timeScale, the GUI switch or the
 * helicopter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The manager's statics outlive a test as they outlive a scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MissionTests {
	/// <summary>
	/// Resets each static a test can change, since statics outlive a scene. timeScale matters most:
	/// a passed mission 1 leaves it at 0, and the next test's delays would then never run out in
	/// game time.
	/// </summary>
	static MISSITIONMANAGER Begin(int mission) {
		MISSITIONMANAGER.missionnumber = mission;
		MISSITIONMANAGER.enemykilled = 0;
		MISSITIONMANAGER.bulletfired = 0;
		MISSITIONMANAGER.headshot = false;
		Gamemanager.guienabled = true;
		Time.timeScale = 1;
		PlayerPrefs.SetInt("levelunlocked", 0);
		return Example.BuildScene();
	}

	/// <summary>
	/// Mission 1 expects groups 1, 2 and 8 to remain, not only its own group.
	/// </summary>
	[Theory]
	[InlineData(1, new[] { 1, 2, 8 })]
	[InlineData(2, new[] { 2 })]
	[InlineData(3, new[] { 3 })]
	[InlineData(4, new[] { 4 })]
	[InlineData(5, new[] { 5 })]
	[InlineData(6, new[] { 6 })]
	[InlineData(7, new[] { 7 })]
	[InlineData(8, new[] { 8 })]
	[InlineData(9, new[] { 9 })]
	[InlineData(10, new[] { 10 })]
	public void SetupPlacesThePlayerAndLeavesOnlyTheMissionsGroups(int mission, int[] left) {
		MISSITIONMANAGER manager = Begin(mission);
		// One frame is enough, since Start runs and any Destroy takes effect at the end of that
		// same frame.
		Example.Play(new string[0], 1);
		Transform spawn = manager.playerpositions[mission - 1].transform;
		Assert.Equal(spawn.position, manager.player.transform.position);
		Assert.Equal(spawn.rotation, manager.player.transform.rotation);
		// A group counts as gone once its enemies' destroyed parents compare equal to null through
		// the engine's == test.
		Assert.Equal(left, Example.GroupsLeft(manager));
	}

	[Fact]
	public void MissionTwoSendsItsEnemiesIntoHiding() {
		MISSITIONMANAGER manager = Begin(2);
		Example.Play(new string[0], 1);
		foreach (GameObject e in manager.enemieslevel2) {
			// The hiding point is the enemy's sibling under the same parent, at (20 + j, 0, 40).
			Assert.Equal(e.transform.parent.FindChild("hidingpoint").position, e.transform.position);
			Assert.Equal(NWEEMENYAI.Status.hiding, e.GetComponent<NWEEMENYAI>().cruttentStatus);
		}
	}

	[Theory]
	[InlineData("shot kill shot kill", "missionpasspanel", true)]
	[InlineData("shot shot shot", "missionfailpanel", false)]
	public void MissionSixShowsItsResultAfterTheDelay(string moves, string panel, bool unlocked) {
		MISSITIONMANAGER manager = Begin(6);
		// FramesAfter gives 30 frames of 0.1 s, which is 3 s of game time at timeScale 1 and so
		// past the 2-second delay.
		Example.Play(moves.Split(' '), Example.FramesAfter);
		Assert.Equal(panel, Example.Showing(manager));
		Assert.False(Gamemanager.guienabled);
		Assert.Equal(unlocked, PlayerPrefs.GetInt("levelunlocked") > 0);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MissionNineCallsInTheHelicopterAtTheSecondKill() {
		MISSITIONMANAGER manager = Begin(9);
		Example.Play(new[] { "kill" }, 5);
		Assert.False(manager.level9helicopter.activeSelf);
		Example.Play(new[] { "kill" }, 0);
		Assert.True(manager.level9helicopter.activeSelf);
	}

	[Fact]
	public void PanelsStayUntilTheDelayHasRun() {
		MISSITIONMANAGER manager = Begin(6);
		// Four move frames plus 15 more make 1.9 s, short of the delay; ten more frames make 2.9
		// s.
		Example.Play(new[] { "shot", "kill", "shot", "kill" }, 15);
		Assert.Equal("mainpanel", Example.Showing(manager));
		Assert.False(Gamemanager.guienabled);
		Assert.Equal(0, PlayerPrefs.GetInt("levelunlocked"));
		Example.Play(new string[0], 10);
		Assert.Equal("missionpasspanel", Example.Showing(manager));
	}

	[Fact]
	public void AMissionNumberOutOfRangeMovesAndDestroysNothing() {
		// Mission 11 has no spawn point, so the player stays at the origin.
		MISSITIONMANAGER manager = Begin(11);
		Example.Play(new[] { "shot", "kill" }, Example.FramesAfter);
		Assert.Equal(new Vector3(), manager.player.transform.position);
		Assert.Equal(10, Example.GroupsLeft(manager).Length);
		Assert.Equal("mainpanel", Example.Showing(manager));
	}

	[Fact]
	public void MissionOneIsJudgedOnlyWhileABulletExists() {
		MISSITIONMANAGER manager = Begin(1);
		// No "shot" has been played yet, so no object tagged Bullet exists.
		Example.Play(new[] { "headshot", "kill" }, Example.FramesAfter);
		Assert.Equal("mainpanel", Example.Showing(manager));
		Assert.True(Gamemanager.guienabled);
		Example.Play(new[] { "shot" }, Example.FramesAfter);
		Assert.Equal("missionpasspanel", Example.Showing(manager));
		// A passed mission 1 stops game time. Play still counts frames, so it keeps working.
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData("kill shot")]
	[InlineData("headshot shot")]
	public void MissionOneFailsWithoutTheHeadshotOrTheKill(string moves) {
		MISSITIONMANAGER manager = Begin(1);
		Example.Play(moves.Split(' '), Example.FramesAfter);
		Assert.Equal("missionfailpanel", Example.Showing(manager));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MissionFourShowsNoPanelForTwoKillsAfterFourShots() {
		MISSITIONMANAGER manager = Begin(4);
		// The counters are set directly, so no bullet object is created.
		MISSITIONMANAGER.enemykilled = 2;
		MISSITIONMANAGER.bulletfired = 4;
		Example.Play(new string[0], Example.FramesAfter);
		Assert.Equal("mainpanel", Example.Showing(manager));
		Assert.True(Gamemanager.guienabled);
	}

	[Theory]
	[InlineData(8, 4)]
	[InlineData(9, 6)]
	public void MissionsEightAndNinePassAtTheirKillsAndNeverFail(int mission, int kills) {
		MISSITIONMANAGER manager = Begin(mission);
		// The first kill played brings the count to the mission's target. 100 bullets show that
		// many shots do not cause a fail.
		MISSITIONMANAGER.enemykilled = kills - 1;
		MISSITIONMANAGER.bulletfired = 100;
		Example.Play(new[] { "shot" }, Example.FramesAfter);
		Assert.Equal("mainpanel", Example.Showing(manager));
		Example.Play(new[] { "kill" }, Example.FramesAfter);
		Assert.Equal("missionpasspanel", Example.Showing(manager));
	}
}
