using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Looks up "Main Camera" anew on each use, so it still finds the camera after a scene is
	/// reopened.
	/// </summary>
	static Camera Camera => Play.Get<Camera>("Main Camera");

	[Fact]
	public void RunFlashesWhiteThenStepsColoursAndSpeedAtTenCheckpoints()
	{
		Play.Open(2);
		Play.Run(0.1f);
		// For the first frames the camera shows white with culling mask 0. By 0.3 s it switches to
		// red with mask 1.
		Assert.Equal(Color.white, Camera.backgroundColor);
		Assert.Equal(0, Camera.cullingMask);
		Play.Run(0.2f);
		Assert.Equal(1, Camera.cullingMask);
		Assert.Equal(Color.red, Camera.backgroundColor);
		// Setting the count directly skips scoring; the next frames react as if ten checkpoints
		// were cleared.
		ScoringScript.ClearedWaypoints = 10;
		Play.Run(0.1f);
		Assert.Equal(55, ControlScript.PlayerSpeed);
		Assert.Equal(55, FollowerScript.FollowerSpeed);
		Assert.Equal(Color.white, Camera.backgroundColor);
		Assert.Equal(Color.black, GUI_Game.FontColor);
		Assert.Equal(Color.black, Scenes.Follower[0].color);
		Assert.Equal(Color.grey, Scenes.MeteoriteSpawned[0].GetColor("_EmissionColor"));
	}

	[Fact]
	public void ColourStepsFireInOrderAndAJumpFiresTheRest()
	{
		Play.Open(2);
		Play.Run(0.3f);
		ScoringScript.ClearedWaypoints = 39;
		Play.Run(0.1f);
		Assert.Equal(65, ControlScript.PlayerSpeed);
		Assert.Equal(CameraClearFlags.SolidColor, Camera.clearFlags);
		Color flash = Camera.backgroundColor;
		// One more frame moves the background away from the flash colour of the step just taken.
		Engine.Frame();
		Assert.NotEqual(flash, Camera.backgroundColor);
		ScoringScript.ClearedWaypoints = 40;
		Play.Run(0.1f);
		Assert.Equal(70, ControlScript.PlayerSpeed);
		// Jumping from 40 to 100 in one go checks that all the steps in between are still applied,
		// ending with the follower at 85.
		ScoringScript.ClearedWaypoints = 100;
		Play.Run(0.1f);
		Assert.Equal(85, FollowerScript.FollowerSpeed);
	}

	[Fact]
	public void WireframeModesTwoAndThreeKeepOneScheme()
	{
		Play.Open(2, "SelectedMode", 3);
		Play.Run(0.3f);
		ScoringScript.ClearedWaypoints = 20;
		Play.Run(0.1f);
		Assert.Equal(60, ControlScript.PlayerSpeed);
		Assert.Equal(Color.black, Camera.backgroundColor);
		Assert.Equal(Color.green, GUI_Game.FontColor);
		Assert.Equal(Color.magenta, Scenes.MeteoritePlayer[3].GetColor("_V_WIRE_Color"));
	}

	[Theory]
	[InlineData(5, 7)]
	[InlineData(9, 9)]
	public void GameOverStopsTheRunAndSavesOnlyABetterScore(int best, int saved)
	{
		Play.Open(2, "BestScore", best);
		Play.Run(3.2f);
		ScoringScript.Score = 7;
		ScoringScript.Life = 0;
		Play.Run(0.1f);
		Assert.Equal(0, ControlScript.PlayerSpeed);
		Assert.False(Play.Get<AudioSource>("BackgroundMusic").isPlaying);
		Assert.Null(GameObject.Find("CenterMeteorite"));
		Assert.True(Play.Get<Animation>("Main Camera").IsPlaying("CameraGameOverAnim"));
		Assert.Equal(saved, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(new[] { "7" }, Play.Labels);
		Play.Run(1.5f);
		// The full game-over screen appears only after another 1.5 s; at first only the score
		// label is drawn.
		Assert.Equal(new[] { "7", "BEST " + saved, "GAME OVER", "PRESS X TO PLAY AGAIN", ">>> WATCH AD <<<" }, Play.Labels);
		Assert.Equal(new[] { "Arrow", "Leaderboard", "WatchAd" }, Play.Textures);
		Assert.Equal(0, Camera.cullingMask);
		Assert.Equal(7, Social.scores["BestScore"]);
	}

	/// <summary>
	/// Plays past the start, ends the run by setting life to 0, and waits 1.6 s until the game-over
	/// screen is drawn. The optional click at (960, 990) presses the watch-ad button.
	/// </summary>
	static void GameOver(bool rewarded = false)
	{
		Play.Open(2);
		Play.Run(3.2f);
		ScoringScript.Life = 0;
		Play.Run(1.6f);
		if (rewarded)
		{
			Play.Click(960, 990);
		}
	}

	[Theory]
	[InlineData(KeyCode.Space, 2)]
	[InlineData(KeyCode.Return, 2)]
	[InlineData(KeyCode.JoystickButton0, 2)]
	[InlineData(KeyCode.JoystickButton1, 1)]
	public void AfterGameOverKeysPlayAgainOrGoBack(KeyCode key, int scene)
	{
		GameOver();
		Play.Run(0.1f, key);
		Play.Run(0.1f);
		Assert.Equal(scene, Play.Scene);
		// Scene 1 means the menu was opened. Otherwise the game was restarted and the game-over
		// GUI is hidden.
		Assert.True(scene == 1 || !ScoringScript.ShowGameOverGUI);
	}

	[Fact]
	public void AfterGameOverTheCornerIconsOpenTheLeaderboardAndTheMenu()
	{
		GameOver();
		// The right corner icon opens the leaderboard without leaving scene 2; the left one
		// returns to the menu.
		Play.Click(1830, 990);
		Assert.True(Social.shown);
		Assert.Equal(2, Play.Scene);
		Play.Click(90, 990);
		Play.Run(0.1f);
		Assert.Equal(1, Play.Scene);
	}

	[Theory]
	[InlineData(false, 960, 500, true)]
	[InlineData(false, 960, 100, false)]
	[InlineData(true, 960, 100, true)]
	[InlineData(true, 100, 100, false)]
	public void RetryTapAreaWidensOnceRewarded(bool rewarded, float x, float y, bool again)
	{
		GameOver(rewarded);
		Play.Touch(x, y, 0.1f);
		Play.Run(0.1f);
		Assert.Equal(again, !ScoringScript.ShowGameOverGUI);
	}

	[Fact]
	public void WatchAdLinesAlternateEverySecondAndTheAdButtonRewards()
	{
		GameOver();
		GUI_Game gui = Play.Get<GUI_Game>("GUI");
		Assert.Equal(">>> WATCH AD <<<", gui.WatchAdString);
		Play.Run(1);
		Assert.Equal("TO SUPPORT THIS GAME", gui.WatchAdString);
		Play.Click(960, 990);
		Assert.Equal(new[] { "rewardedVideo" }, Advertisement.shown);
		Play.Run(1);
		// After the rewarded ad, the watch-ad texture is gone and the last label is one of the
		// thank-you lines.
		Assert.DoesNotContain("WatchAd", Play.Textures);
		Assert.Contains(Play.Labels.Last(), new[] { "THANKS FOR YOUR SUPPORT!", "MANY THANKS!", "GRATEFUL FOR YOUR SUPPORT!", "THANKS A MILLION!", "THANK YOU KINDLY!" });
	}

	[Fact]
	public void HudShowsArrowsBeforeStartDirectionArrowsAndTestBands()
	{
		Play.Open(2);
		Play.Run(0.1f);
		Assert.Equal(new[] { "RotationArrowNormalLeft", "RotationArrowNormalRight" }, Play.Textures);
		Assert.Empty(Play.Labels);
		Play.Run(3);
		Assert.Empty(Play.Textures);
		GUI_Game.ShowDirectionArrows = true;
		Play.Run(2.9f);
		Assert.Contains(" <", Play.Labels);
		Assert.Contains("> ", Play.Labels);
		Play.Run(0.2f);
		Assert.False(GUI_Game.ShowDirectionArrows);
		Assert.DoesNotContain(" <", Play.Labels);
		GUI_Game.ShowDirectionArrows = true;
		Play.Run(3.1f);
		Assert.False(GUI_Game.ShowDirectionArrows);
		Play.Get<GUI_Game>("GUI").ShowTestGUI = true;
		Play.Run(0.1f);
		// With the test GUI on, the first seven labels are GuiPosition1 to GuiPosition7 in order.
		Assert.Equal(Enumerable.Range(1, 7).Select(i => "GuiPosition" + i), Play.Labels.Take(7));
	}

	[Fact]
	public void CameraFollowsAndSceneryIsBuiltAroundThePlayer()
	{
		Play.Open(2, "SelectedMode", 2);
		Play.Run(0.1f);
		PlayerSphereScript.CanCollide = false;
		Play.Run(5);
		Transform player = GameObject.Find("Player").transform, camera = Camera.transform;
		Vector3 offset = camera.position - player.position;
		// A squared horizontal distance of 99 to 101 means the camera keeps about 10 units from
		// the player.
		Assert.InRange(offset.x * offset.x + offset.z * offset.z, 99, 101);
		Vector3 look = camera.forward, toPlayer = (player.position - camera.position) / System.MathF.Sqrt(offset.sqrMagnitude);
		// Both vectors have unit length, so a dot product near 1 means the camera looks straight
		// at the player.
		Assert.Equal(1, look.x * toPlayer.x + look.y * toPlayer.y + look.z * toPlayer.z, 3);

		Transform meteoroids = GameObject.Find("Meteoroids").transform;
		// Radius in the x–y plane for the first 20 meteoroids: the first ten lie on a ring of 75,
		// the next ten on a ring of 150.
		float[] radii = Enumerable.Range(0, 20).Select(i => meteoroids.GetChild(i).localPosition).Select(v => System.MathF.Sqrt(v.x * v.x + v.y * v.y)).ToArray();
		Assert.All(radii.Take(10), r => Assert.Equal(75, r, 1));
		Assert.All(radii.Skip(10), r => Assert.Equal(150, r, 1));
		Assert.Same(Scenes.MeteoriteSpawned[2], meteoroids.GetChild(0).GetComponent<Renderer>().sharedMaterial);
		Assert.Same(Scenes.Follower[2], Play.Get<Renderer>("Follower").sharedMaterial);
		Transform trails = GameObject.Find("Trails").transform;
		// A squared length of 400 puts the hundredth trail piece 20 units from its parent.
		Assert.Equal(400, trails.GetChild(99).localPosition.sqrMagnitude, 1);

		Color[] blink = new[] { "Trail1", "Trail2", "Trail3" }.Select(n => Play.Get<Renderer>(n).sharedMaterial.color).ToArray();
		Assert.Contains(blink[0], new TrailBlinkScript().ColorArray);
		Assert.All(blink, c => Assert.Equal(blink[0], c));

		Transform meteorite = GameObject.Find("MeteoritePlayer").transform;
		Quaternion before = meteorite.localRotation;
		Play.Run(0.1f);
		Quaternion after = meteorite.localRotation;
		float dot = before.x * after.x + before.y * after.y + before.z * after.z + before.w * after.w;
		// The angle between two rotations is 2·acos(|dot|). 14 to 16 degrees in 0.1 s is about 150
		// degrees a second.
		Assert.InRange(2 * System.MathF.Acos(System.Math.Abs(dot)) * 180 / System.MathF.PI, 14, 16);
		Assert.Contains("Screenshot.png x4", ScreenCapture.requests);
	}
}
