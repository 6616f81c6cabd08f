// The example host: plays the part of Unity's player. It starts at scene 0, reads input lines
// from standard input until it ends, runs frames on simulated time and prints the screen as text.
//   <seconds> [key...]     run that long holding the keys
//   touch <x> <y> <seconds> hold one touch at screen pixel x,y (y from the bottom)
//   click <x> <y>          click at GUI pixel x,y (y from the top) in the next frame
// Options: --touch (KeyboardControl off: touch and joystick steering), --seed N.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var keys = new Dictionary<string, KeyCode>
{
	["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["space"] = KeyCode.Space,
	["return"] = KeyCode.Return, ["enter"] = KeyCode.KeypadEnter, ["button0"] = KeyCode.JoystickButton0,
	["button1"] = KeyCode.JoystickButton1, ["button9"] = KeyCode.JoystickButton9, ["button11"] = KeyCode.JoystickButton11,
};
Scenes.keyboardControl = Array.IndexOf(args, "--touch") < 0;
int seed = Array.IndexOf(args, "--seed");
if (seed >= 0)
{
	UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
}
PlayerPrefs.path = "PlayerPrefs.txt";
SceneManager.sceneBuilder = Scenes.Build;
SceneManager.LoadScene(0);
Engine.Frame();

for (string line; (line = Console.ReadLine()) != null;)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
	{
		continue;
	}
	if (words[0] == "click")
	{
		GUI.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
		Engine.Frame();
	}
	else if (words[0] == "touch")
	{
		Input.touch = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
		Engine.Run(float.Parse(words[3]));
		Input.touch = null;
	}
	else
	{
		for (int i = 1; i < words.Length; i++)
		{
			Input.held.Add(keys[words[i]]);
		}
		Engine.Run(float.Parse(words[0]));
		Input.held.Clear();
	}

	Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
	foreach ((Rect rect, string text, Texture image) in GUI.drawn)
	{
		if (!string.IsNullOrEmpty(text))
		{
			Console.WriteLine("  label: " + text.Replace("\n", " / "));
		}
		else if (image)
		{
			Console.WriteLine("  texture: " + image.name);
		}
	}
	Console.WriteLine("  camera: " + GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor);
	foreach (string sound in AudioSource.started)
	{
		Console.WriteLine("  sound: " + sound);
	}
	AudioSource.started.Clear();
	foreach (string placement in Advertisement.shown)
	{
		Console.WriteLine("  ad: " + placement);
	}
	Advertisement.shown.Clear();
	if (Social.shown)
	{
		foreach ((string board, long best) in Social.scores)
		{
			Console.WriteLine("  leaderboard: " + board + " " + best);
		}
		Social.shown = false;
	}
}
