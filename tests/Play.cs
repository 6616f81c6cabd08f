using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the engine stand-in, as its Program does.</summary>
static class Play
{
	/// <summary>
	/// Opens a scene with fresh PlayerPrefs holding the given value and a fixed seed, and runs its
	/// first frame.
	/// </summary>
	public static void Open(int index, string key = null, int value = 0, bool keyboard = true)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		if (key != null)
		{
			PlayerPrefs.SetInt(key, value);
		}
		Random.InitState(7);
		Application.targetFrameRate = 60;
		Scenes.keyboardControl = keyboard;
		// Statics that only a coroutine of an earlier scene would have cleared.
		ControlScript.ShowHowMuchScoreDouble = ControlScript.ShowHowMuchScoreSingle = ControlScript.SlowDown = false;
		// What the ad and leaderboard stand-ins kept from earlier tests.
		UnityEngine.Advertisements.Advertisement.shown.Clear();
		Social.scores.Clear();
		Social.shown = false;
		SceneManager.sceneBuilder = Scenes.Build;
		SceneManager.LoadScene(index);
		Engine.Frame();
		AudioSource.started.Clear();
		Engine.Frame();
	}

	public static void Run(float seconds, params KeyCode[] keys)
	{
		Input.held.UnionWith(keys);
		Engine.Run(seconds);
		Input.held.Clear();
	}

	public static void Touch(float x, float y, float seconds)
	{
		Input.touch = new Vector2(x, y);
		Engine.Run(seconds);
		Input.touch = null;
	}

	public static void Click(float x, float y)
	{
		GUI.click = new Vector2(x, y);
		Engine.Frame();
	}

	/// <summary>Runs frames until the condition holds, for at most the given time.</summary>
	public static void Until(System.Func<bool> condition, float seconds = 20)
	{
		for (float end = Time.time + seconds; !condition() && Time.time < end;)
		{
			Engine.Frame();
		}
	}

	public static int Scene => SceneManager.GetActiveScene().buildIndex;
	public static string[] Labels => GUI.drawn.Select(d => d.text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
	public static string[] Textures => GUI.drawn.Where(d => d.image).Select(d => d.image.name).ToArray();
	public static GameObject[] Checkpoints => GameObject.FindGameObjectsWithTag("Checkpoint uncleared");

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
