/*
 * Tests of the flight in scene 2: each one opens the scene through Play.Open with fresh
 * PlayerPrefs and a fixed seed, then advances time with Play.Run, Until, Touch or Click. The
 * checks read the static fields of the game's scripts and objects found by name or tag. Those
 * statics outlive a test and are only partly reset by Play.Open, so tests run one at a time and
 * must not count on values left behind by an earlier test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
	/// <summary>
	/// Gathers the z of every active object tagged as a waypoint or as a checkpoint in either
	/// state. FindGameObjectsWithTag skips inactive objects, so hidden ones are not counted.
	/// </summary>
	static float[] WaypointsZ() => new[] { "Waypoint", "Checkpoint uncleared", "Checkpoint cleared" }
		.SelectMany(GameObject.FindGameObjectsWithTag).Select(o => o.transform.position.z).ToArray();

	[Fact]
	public void TrackGoesOnFromWhereTheLastTenEnded()
	{
		Play.Open(2);
		Assert.Equal(500, LoadWaypoints.LastWaypointPosition.z);
		// Until stops after 20 seconds of game time by default. If the condition never holds, the
		// next assert fails instead of the test hanging.
		Play.Until(() => LoadWaypoints.LastWaypointPosition.z > 500);
		Assert.Equal(1000, LoadWaypoints.LastWaypointPosition.z);
		// Both 450 and 500 are still present after the next batch reaches 1000, so the earlier
		// batch's last waypoints stay in place while the new ones are added.
		Assert.Contains(450, WaypointsZ());
		Assert.Contains(500, WaypointsZ());
		Play.Run(10);
		Assert.True(LoadWaypoints.LastWaypointPosition.z >= 1500);
	}

	[Fact]
	public void StraightforwardTurnsOnForThreeSecondsWithAStyle()
	{
		Play.Open(2);
		Play.Until(() => LoadWaypoints.Straightforward, 31);
		Assert.True(LoadWaypoints.Straightforward);
		Assert.InRange(LoadWaypoints.StraightforwardStyle, 1, 3);
		// 2.9 s and then 0.2 s bracket the three seconds the flag should stay on, measured from
		// the frame it first held.
		Play.Run(2.9f);
		Assert.True(LoadWaypoints.Straightforward);
		Play.Run(0.2f);
		Assert.False(LoadWaypoints.Straightforward);
	}

	[Fact]
	public void GuideTurnsWaypointsIntoCheckpointsWithGates()
	{
		Play.Open(2);
		Play.Run(1.5f);
		Transform guide = GameObject.Find("Follower").transform;
		Assert.Equal(2, Play.Checkpoints.Length);
		Transform gate = Play.Checkpoints[1].transform.GetChild(0);
		// Children 0 and 1 of the first child are the gates; here both stand open on the second
		// checkpoint.
		Assert.True(gate.GetChild(0).gameObject.active && gate.GetChild(1).gameObject.active);
		Vector3 start = guide.position;
		Play.Run(0.2f);
		// Comparing squared lengths avoids a square root. About 10 units in 0.2 s is roughly 50
		// units a second.
		Assert.InRange((guide.position - start).sqrMagnitude, 9.8f * 9.8f, 10.1f * 10.1f);
		ScoringScript.Life = 1;
		Play.Run(1);
		start = guide.position;
		Play.Run(0.2f);
		// 12.3 to 12.6 units in 0.2 s is about 62 units a second, which is faster than the guide's
		// speed before life was set to 1.
		Assert.InRange((guide.position - start).sqrMagnitude, 12.3f * 12.3f, 12.6f * 12.6f);
		// Find gives null when no active object has that name, and the implicit bool turns null
		// into false.
		Assert.False(GameObject.Find("FollowerTrail"));
		gate = Play.Checkpoints.Last().transform.GetChild(0);
		Assert.Equal(2, Enumerable.Range(0, 3).Count(i => gate.GetChild(i).gameObject.active));
	}

	[Fact]
	public void PlayerWaitsThenFliesTowardsTheNextCheckpoint()
	{
		Play.Open(2);
		Transform player = GameObject.Find("Player").transform;
		AudioSource music = Play.Get<AudioSource>("BackgroundMusic");
		Play.Run(2.4f);
		Assert.Equal(-50, player.position.z);
		Assert.False(music.isPlaying);
		Play.Run(0.2f);
		Assert.Equal(50, ControlScript.PlayerSpeed);
		Assert.True(music.isPlaying);
		// The left arrow is held while the player is still waiting, so the roll must stay at 0 and
		// the run must not have started yet.
		Play.Run(0.1f, KeyCode.LeftArrow);
		Assert.False(ControlScript.Started);
		Assert.Equal(0, player.eulerAngles.z);
		Play.Run(0.4f);
		Assert.True(ControlScript.Started);
		Play.Run(1.5f);
		ControlScript.SlowDown = true;
		Vector3 start = player.position;
		Play.Run(0.2f);
		// 4.7 to 5.1 units in 0.2 s is about 25 units a second, half of the earlier 50.
		Assert.InRange((player.position - start).sqrMagnitude, 4.7f * 4.7f, 5.1f * 5.1f);
		Assert.Equal(0.75f, Play.Get<AudioSource>("StartSound").pitch);
		Play.Run(1.4f);
		Assert.False(ControlScript.SlowDown);
		ControlScript.SlowDown = true;
		Play.Run(1.6f);
		Assert.False(ControlScript.SlowDown);
	}

	[Theory]
	[InlineData(true, 0, KeyCode.LeftArrow, 0, -60)]
	[InlineData(true, 1, KeyCode.LeftArrow, 0, 60)]
	[InlineData(true, 0, KeyCode.RightArrow, 0, 60)]
	[InlineData(false, 1, KeyCode.None, 1800, -50)]
	[InlineData(false, 0, KeyCode.JoystickButton11, 0, -50)]
	[InlineData(false, 0, KeyCode.None, 960, 0)]
	public void RollFollowsInputAndInvertedControls(bool keyboard, int inverted, KeyCode key, float touchX, float roll)
	{
		Play.Open(2, "InvertedControls", inverted, keyboard);
		Play.Run(3.1f);
		Transform player = GameObject.Find("Player").transform;
		if (touchX > 0)
		{
			Play.Touch(touchX, 540, 0.2f);
		}
		else
		{
			Play.Run(0.2f, key);
		}
		// Maps eulerAngles.z from 0..360 to -180..180 before comparing. For example, 300 gives
		// (480 % 360) - 180 = -60.
		Assert.Equal(roll, (player.eulerAngles.z + 180) % 360 - 180, 1);
	}

	[Fact]
	public void CheckpointScoresShowsPlusTwoAndBlinks()
	{
		Play.Open(2);
		Play.Until(() => ScoringScript.Score > 0);
		Assert.Equal("Checkpoint cleared", GameObject.Find("Waypoint0").tag);
		Assert.Equal(2, ScoringScript.Score);
		Assert.Equal(1, ScoringScript.ClearedWaypoints);
		Assert.Equal(new[] { "+2", "2" }, Play.Labels);
		Assert.Contains("ClearedSound", AudioSource.started);
		Assert.Equal(Color.white, Scenes.MeteoritePlayer[0].color);
		Play.Run(0.2f);
		// The Color32 of 128 grey is converted to a float Color so it can be compared with the
		// material's colour.
		Assert.Equal(new Color32(128, 128, 128, 255), (Color)Scenes.MeteoritePlayer[0].color);
	}

	[Fact]
	public void ScorePopupShowsThreeTimesPerLifeLevel()
	{
		Play.Open(2);
		Play.Run(0.1f);
		PlayerSphereScript.CanCollide = false;
		int shown = 0;
		// Advances one frame per pass and counts rising edges only. A popup that stays on for many
		// frames counts once.
		for (bool was = false; ScoringScript.ClearedWaypoints < 5; Engine.Frame())
		{
			shown += ControlScript.ShowHowMuchScoreDouble && !was ? 1 : 0;
			was = ControlScript.ShowHowMuchScoreDouble;
		}
		Assert.Equal(3, shown);
		ScoringScript.Life = 1;
		shown = 0;
		for (bool was = false; ScoringScript.ClearedWaypoints < 9; Engine.Frame())
		{
			shown += ControlScript.ShowHowMuchScoreSingle && !was ? 1 : 0;
			was = ControlScript.ShowHowMuchScoreSingle;
		}
		Assert.Equal(3, shown);
		Assert.Equal(14, ScoringScript.Score);
	}

	[Fact]
	public void GateHitCostsALifeAndRepicksTheGates()
	{
		Play.Open(2);
		Play.Run(3.2f);
		GameObject sphere = GameObject.Find("Sphere");
		PlayerSphereScript script = sphere.GetComponent<PlayerSphereScript>();
		// Moving a gate of the first checkpoint onto the sphere's position makes the next frames
		// register a hit.
		Play.Checkpoints[0].transform.GetChild(0).GetChild(0).position = sphere.transform.position;
		Play.Run(0.1f);
		Assert.Equal(1, ScoringScript.Life);
		Assert.Contains("UnclearedSound", AudioSource.started);
		Assert.True(script.SphereR_explosion.gameObject.active && script.SphereL_explosion.gameObject.active);
		foreach (GameObject checkpoint in Play.Checkpoints)
		{
			Transform gate = checkpoint.transform.GetChild(0);
			// After the hit, the third child of each checkpoint is active and exactly one of the
			// first two gates is.
			Assert.True(gate.GetChild(2).gameObject.active && gate.GetChild(0).gameObject.active != gate.GetChild(1).gameObject.active);
		}
		Play.Run(3);
		Assert.False(script.SphereR_explosion.gameObject.active);
		Assert.False(PlayerSphereScript.CanCollide);
		Play.Run(1);
		Assert.True(PlayerSphereScript.CanCollide);
	}

	[Fact]
	public void SphereTakesALaneAtOneLife()
	{
		Play.Open(2);
		Play.Run(3.1f);
		ScoringScript.Life = 1;
		Transform sphere = GameObject.Find("Sphere").transform;
		Play.Run(0.1f, KeyCode.LeftArrow);
		Assert.Equal(-3, sphere.localPosition.x);
		Play.Run(0.1f, KeyCode.RightArrow);
		Assert.Equal(3, sphere.localPosition.x);
		Play.Run(0.1f);
		Assert.Equal(0, sphere.localPosition.x);
		Assert.Equal(0, GameObject.Find("Player").transform.eulerAngles.z);
	}

	[Fact]
	public void PassedGatesPlayTheClearedSoundAndAreRemoved()
	{
		Play.Open(2);
		Play.Run(0.1f);
		PlayerSphereScript.CanCollide = false;
		Play.Until(() => ScoringScript.ClearedWaypoints == 1);
		Play.Run(0.1f);
		// Play.Open cleared the started list after the first frame, so both ClearedSound entries
		// come from this run.
		Assert.Equal(2, AudioSource.started.Count(s => s == "ClearedSound"));
		Play.Until(() => GameObject.Find("Player").transform.position.z > 60);
		Play.Run(0.1f);
		// Assert.Null checks the plain reference, so this passes only once Find stops returning
		// the object, not merely when the object counts as destroyed.
		Assert.Null(GameObject.Find("Waypoint0"));
		Assert.NotNull(GameObject.Find("Waypoint2"));
	}
}
