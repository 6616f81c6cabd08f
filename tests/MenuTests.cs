/*
 * Tests of the splash screen and the menu: timing into the menu, the labels and icons shown for
 * the saved settings, the icons that flip inverted controls and step through modes, and which
 * inputs start scene 2. Settings are given through Play.Open's PlayerPrefs value and read back
 * from PlayerPrefs and from the game scene once it loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashOpensTheMenuAfterSixSecondsAndKeepsItsSettingsObject()
	{
		Application.targetFrameRate = -1;
		Play.Open(0);
		GameObject settings = GameObject.Find("Settings");
		Assert.Equal(60, Application.targetFrameRate);
		// 5.9 s and then 0.2 s bracket the six seconds the splash waits before the menu.
		Play.Run(5.9f);
		Assert.Equal(0, Play.Scene);
		Play.Run(0.2f);
		Assert.Equal(1, Play.Scene);
		Play.Run(0.1f, KeyCode.Space);
		Play.Run(0.1f);
		Assert.Equal(2, Play.Scene);
		// The settings object found in the splash is still alive after two scene loads.
		Assert.True(settings);
	}

	[Fact]
	public void MenuShowsVersionTitleAndTheSavedMode()
	{
		Play.Open(1, "SelectedMode", 3);
		Play.Run(0.1f);
		Assert.Equal(new[] { "V1.0 (1) ZQ 2021\nMUSIC BY NOVATONE", "ASTRO RUSH", "PRESS X TO PLAY", "WIREFRAME MODE 3" }, Play.Labels);
		Assert.Equal(new[] { "InvertedControls0", "SelectMode3" }, Play.Textures);
		Assert.Equal(Color.green, Play.Get<GUI_Start>("GUI").TextAndIconColor);
		Assert.Equal(Color.black, Play.Get<Camera>("Main Camera").backgroundColor);
		Transform meteorite = GameObject.Find("MeteoriteStart").transform;
		Assert.Same(Scenes.MeteoritePlayer[3], meteorite.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(Color.magenta, Scenes.MeteoritePlayer[3].GetColor("_V_WIRE_Color"));
		float before = meteorite.eulerAngles.x;
		Play.Run(0.2f);
		// The start meteorite turns about 10 degrees about x in 0.2 s.
		Assert.InRange(meteorite.eulerAngles.x - before, 9f, 11f);
	}

	[Fact]
	public void ControlsIconFlipsInvertedControlsForTheGame()
	{
		Play.Open(1);
		Play.Click(90, 990);
		Assert.Equal(1, PlayerPrefs.GetInt("InvertedControls"));
		Play.Run(0.1f);
		Assert.Contains("InvertedControls1", Play.Textures);
		Play.Run(0.1f, KeyCode.Space);
		Play.Run(0.1f);
		Assert.Equal(new[] { "RotationArrowInvertedLeft", "RotationArrowInvertedRight" }, Play.Textures);
		Assert.Equal(1, ControlScript.InvertedControls);
		// Reopening with the saved value 1 checks that the same click flips it back to 0.
		Play.Open(1, "InvertedControls", 1);
		Play.Click(90, 990);
		Assert.Equal(0, PlayerPrefs.GetInt("InvertedControls"));
	}

	[Fact]
	public void ModeIconStepsThroughTheModesAndTheGameFollows()
	{
		Play.Open(1);
		Play.Run(0.1f);
		Play.Click(1830, 990);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode"));
		Assert.Contains("WIREFRAME MODE 1", Play.Labels);
		Assert.Same(Scenes.MeteoritePlayer[1], Play.Get<Renderer>("MeteoriteStart").sharedMaterial);
		// Two more clicks reach mode 3, whose camera background is black. The fourth click wraps
		// back to mode 0.
		Play.Click(1830, 990);
		Play.Click(1830, 990);
		Assert.Equal(Color.black, Play.Get<Camera>("Main Camera").backgroundColor);
		Play.Click(1830, 990);
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedMode"));
		Assert.Contains("NORMAL MODE", Play.Labels);
		Play.Click(1830, 990);
		Play.Run(0.1f, KeyCode.Space);
		Play.Run(0.1f);
		Assert.Same(Scenes.MeteoritePlayer[1], Play.Get<Renderer>("MeteoritePlayer").sharedMaterial);
	}

	[Theory]
	[InlineData("key", KeyCode.Space, 0, 0, 2)]
	[InlineData("key", KeyCode.Return, 0, 0, 2)]
	[InlineData("key", KeyCode.KeypadEnter, 0, 0, 2)]
	[InlineData("click", KeyCode.None, 960, 700, 2)]
	[InlineData("touch", KeyCode.None, 960, 200, 2)]
	[InlineData("touch", KeyCode.None, 960, 150, 1)]
	[InlineData("click", KeyCode.None, 960, 500, 1)]
	public void MenuStartsPlayOutsideTheBottomSixth(string input, KeyCode key, float x, float y, int scene)
	{
		Play.Open(1);
		Play.Run(0.1f);
		if (input == "key")
		{
			Play.Run(0.1f, key);
		}
		if (input == "click")
		{
			Play.Click(x, y);
		}
		if (input == "touch")
		{
			Play.Touch(x, y, 0.1f);
		}
		Play.Run(0.1f);
		Assert.Equal(scene, Play.Scene);
	}
}
