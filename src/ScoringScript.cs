/*
 * Runs the game's score, lives, difficulty stages and color themes, with static fields that other
 * scripts read and write directly. Start resets the run state, applies the first palette and keeps
 * the view plain white for 0.2 seconds. Each frame, Update copies the current palette into the
 * shared materials, moves to the next ColorSet when ClearedWaypoints passes a threshold, and
 * raises both speeds. The ChangeColors coroutine writes each stage's palette, and some stages keep
 * flashing until the stage changes. When Life reaches zero, GameOverFunction runs once to save the
 * best score and show the game-over screen.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable()]
public class ScoringScript : MonoBehaviour {

	/// <summary>
	/// These are static, so they outlive a scene reload; Start resets all of them except BestScore
	/// and Point.
	/// </summary>
	public static int Score;
	public static int BestScore;
	public static int ClearedWaypoints;
	/// <summary>
	/// Starts at 2, and Update triggers game over as soon as it is zero or below.
	/// </summary>
	public static int Life;
	public static int Point;
	public static bool GameOver;
	public static bool ShowGameOverGUI;
	public static bool ShowGameOverAgainGUI;
	public static bool ShowLifeGUI;
	public Renderer Follower;
	public Renderer FollowerParticles;
	public Renderer Trail;
	public Camera Camera;
	public GameObject CameraGameObject;
	public Renderer MeteoriteSpawnedPrefab;
	/// <summary>
	/// Current stage, from 1 to 8. Update advances it, and ChangeColors reads it to pick a palette
	/// and to know when its flashing loops must stop.
	/// </summary>
	int ColorSet;
	public AudioSource BackgroundMusic;
	public GameObject CenterMeteorite;
	public ParticleSystem CenterMeteoriteExplosion;
	public static Color ArrowSpriteColor;
	public static Color FollowerColor;
	public Color FollowerParticlesColor;
	public Color TrailColor;
	/// <summary>
	/// Stays false during the white startup delay, so Update does not overwrite the camera's white
	/// clear color.
	/// </summary>
	bool CanChangeBackgroundColor;
	public Color BackgroundColor;
	public Color MeteoritesColor;
	public Material MaterialFollower;
	public Material MaterialFollowerWireframe1;
	public Material MaterialFollowerWireframe2;
	public Material MaterialFollowerWireframe3;
	public Material MaterialMeteoritePlayer;
	public Material MaterialMeteoritePlayerWireframe1;
	public Material MaterialMeteoritePlayerWireframe2;
	public Material MaterialMeteoritePlayerWireframe3;
	public Material MaterialMeteoriteSpawned;
	public Material MaterialMeteoriteSpawnedWireframe1;
	public Material MaterialMeteoriteSpawnedWireframe2;
	public Material MaterialMeteoriteSpawnedWireframe3;
	/// <summary>
	/// Read from PlayerPrefs. Modes 0 and 1 step through the staged palettes, while modes 2 and 3
	/// each keep a single fixed palette.
	/// </summary>
	int SelectedMode;


	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, which lets it wait before revealing the
	/// scene.
	/// </summary>
	public virtual IEnumerator Start() {
		SelectedMode=PlayerPrefs.GetInt("SelectedMode");
		Score=0;
		ClearedWaypoints=0;
		Life=2;
		GameOver=false;
		ShowGameOverGUI=false;
		ShowGameOverAgainGUI=false;
		ShowLifeGUI=false;
		CanChangeBackgroundColor=false;
		ColorSet=1;
		// ColorSet is already 1 here, so this call writes the stage-1 palette (or the fixed
		// palette for modes 2 and 3) before the first Update pushes it to the materials.
		StartCoroutine(ChangeColors());
		Camera.backgroundColor=Color.white;
		// A culling mask of 0 draws no layers, so only the white clear color shows; after the
		// wait, mask 1 draws the Default layer again.
		Camera.cullingMask=0;
		yield return new WaitForSeconds(0.2f);
		Camera.cullingMask=1;
		CanChangeBackgroundColor=true;
	}


	/// <summary>
	/// The materials are shared assets, so writing them every frame keeps every renderer in step
	/// with whatever ChangeColors wrote last. This matters because some stages change colors every
	/// 0.1 seconds.
	/// </summary>
	public virtual void Update() {
		MaterialFollower.SetColor("_Color", FollowerColor);
		MaterialFollowerWireframe1.SetColor("_Color", FollowerColor);
		MaterialFollowerWireframe2.SetColor("_Color", FollowerColor);
		MaterialFollowerWireframe3.SetColor("_Color", FollowerColor);
		MaterialMeteoriteSpawned.SetColor("_EmissionColor", MeteoritesColor);
		MaterialMeteoriteSpawnedWireframe1.SetColor("_Color", MeteoritesColor);
		MaterialMeteoriteSpawnedWireframe2.SetColor("_Color", MeteoritesColor);
		MaterialMeteoriteSpawnedWireframe3.SetColor("_Color", MeteoritesColor);
		Follower.sharedMaterial.SetColor("_Color", FollowerColor);
		FollowerParticles.sharedMaterial.SetColor("_Color", FollowerParticlesColor);
		Trail.sharedMaterial.SetColor("_Color", TrailColor);
		if (CanChangeBackgroundColor) {
			Camera.backgroundColor=BackgroundColor;
		}
		GUI_Game.FontColor=FollowerColor;
		ArrowSpriteColor=TrailColor;
		MeteoriteSpawnedPrefab.sharedMaterial.SetColor("_EmissionColor", MeteoritesColor);
		// Each step needs ColorSet to equal the previous stage, so it fires only once. Thresholds
		// are 10, 20, 30, 40, 50, 75 and 100 waypoints, with speed going from 55 up to 85. If
		// ClearedWaypoints jumps from 9 to 25 in one frame, the first two blocks both run in
		// order, leaving ColorSet at 3, speed at 60, and two coroutines started.
		if (ClearedWaypoints>=10&&ColorSet==1) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=55;
			FollowerScript.FollowerSpeed=55;
		}
		if (ClearedWaypoints>=20&&ColorSet==2) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=60;
			FollowerScript.FollowerSpeed=60;
		}
		if (ClearedWaypoints>=30&&ColorSet==3) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=65;
			FollowerScript.FollowerSpeed=65;
		}
		if (ClearedWaypoints>=40&&ColorSet==4) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=70;
			FollowerScript.FollowerSpeed=70;
		}
		if (ClearedWaypoints>=50&&ColorSet==5) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=75;
			FollowerScript.FollowerSpeed=75;
		}
		if (ClearedWaypoints>=75&&ColorSet==6) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=80;
			FollowerScript.FollowerSpeed=80;
		}
		if (ClearedWaypoints>=100&&ColorSet==7) {
			ColorSet++;
			StartCoroutine(ChangeColors());
			ControlScript.PlayerSpeed=85;
			FollowerScript.FollowerSpeed=85;
		}
		// At stage 4 this overrides the earlier background write each frame. PingPong over 0.5 s
		// gives t from 0 to 1; for example, Time.time 0.75 gives PingPong 0.25, so t is 0.5 and
		// the background is mid-grey.
		if (ColorSet==4) {
		if (SelectedMode==0||SelectedMode==1) {
			float duration=0.5f;
			float t=Mathf.PingPong(Time.time, duration)/duration;
			Camera.backgroundColor=Color.Lerp(Color.black, Color.white, t);
		}
		}
		// The material writes sit at the top of Update, so this pulsing green-to-cyan meteorite
		// color reaches the materials on the next frame.
		if (ColorSet==8) {
		if (SelectedMode==0||SelectedMode==1) {
			float duration=0.5f;
			float t=Mathf.PingPong(Time.time, duration)/duration;
			MeteoritesColor=Color.Lerp(Color.green, Color.cyan, t);
		}
		}

		// The GameOver flag makes sure GameOverFunction starts only once, even though Life stays
		// at zero or below on later frames.
		if (Life<=0 && !GameOver) {
			GameOver=true;
			StartCoroutine(GameOverFunction());
		}
	}


	public virtual IEnumerator GameOverFunction() {
		ControlScript.PlayerSpeed=0;
		BackgroundMusic.Stop();
		CenterMeteorite.active=false;
		Animation CameraGameOverAnim=CameraGameObject.GetComponent<Animation>();
		CameraGameOverAnim.Play("CameraGameOverAnim");
		// GetInt returns 0 when the key is absent. The stored best changes only when Score is
		// strictly greater; for example, a score of 12 against a best of 15 leaves 15.
		BestScore=PlayerPrefs.GetInt("BestScore");
		if (Score>BestScore) {
			PlayerPrefs.SetInt("BestScore", Score);
			BestScore=Score;
		}
		SubmitScores();
		// The camera animation plays during this wait, and then culling everything hides the scene
		// behind the game-over GUI.
		yield return new WaitForSeconds(1.5f);
		Camera.cullingMask=0;
		ShowGameOverGUI=true;
	}


	public virtual void SubmitScores() {
		// Sends the current run's Score, not BestScore, to the leaderboard with ID "BestScore";
		// the result of the callback is ignored.
		Social.ReportScore(Score, "BestScore", success => {});
	}


	/// <summary>
	/// The stage checks are separate ifs, not else-ifs. When a flashing loop ends because ColorSet
	/// moved on, that older coroutine falls through into the next stage's block, alongside the new
	/// coroutine that Update started.
	/// </summary>
	public virtual IEnumerator ChangeColors() {
		if (SelectedMode==0||SelectedMode==1) {
		// Sets the player meteorite material to the same grey, and the same black wire in mode 1,
		// that SelectMaterial_Start applies.
		if (ColorSet==1) {
			if (SelectedMode==0) {
				MaterialMeteoritePlayer.SetColor("_Color", new Color32(128,128,128,255));
			}
			if (SelectedMode==1) {
				MaterialMeteoritePlayerWireframe1.SetColor("_Color", new Color32(128,128,128,255));
				MaterialMeteoritePlayerWireframe1.SetColor("_V_WIRE_Color", Color.black);
			}
			FollowerColor=Color.white;
			FollowerParticlesColor=Color.white;
			TrailColor=Color.black;
			BackgroundColor=Color.red;
			MeteoritesColor=Color.red;
		}
		if (ColorSet==2) {
			FollowerColor=Color.black;
			FollowerParticlesColor=Color.black;
			TrailColor=Color.red;
			BackgroundColor=Color.white;
			MeteoritesColor=Color.grey;
		}
		if (ColorSet==3) {
			FollowerColor=Color.yellow;
			FollowerParticlesColor=Color.yellow;
			TrailColor=Color.cyan;
			BackgroundColor=Color.black;
			MeteoritesColor=Color.black;
			if (SelectedMode==1) {
				MeteoritesColor=Color.grey;
			}
		}
		if (ColorSet==4) {
			FollowerColor=Color.white;
			FollowerParticlesColor=Color.white;
			TrailColor=Color.black;
			BackgroundColor=Color.black;
			MeteoritesColor=Color.black;
			// Makes the camera clear to a solid color, so the black-to-white pulse in Update shows
			// as the background.
			Camera.clearFlags=CameraClearFlags.SolidColor;
		}
		if (ColorSet==5) {
			FollowerColor=Color.red;
			FollowerParticlesColor=Color.red;
			TrailColor=Color.white;
			BackgroundColor=Color.black;
			MeteoritesColor=Color.black;
			if (SelectedMode==1) {
				MeteoritesColor=Color.grey;
			}
			// This loop checks only ColorSet, so it keeps alternating red and yellow every 0.1 s
			// until stage 6 begins.
			while (ColorSet==5) {
				FollowerColor=Color.red;
				FollowerParticlesColor=Color.red;
				TrailColor=Color.white;
				BackgroundColor=Color.black;
				MeteoritesColor=Color.black;
				if (SelectedMode==1) {
					MeteoritesColor=Color.grey;
				}
				yield return new WaitForSeconds(0.1f);
				FollowerColor=Color.yellow;
				FollowerParticlesColor=Color.yellow;
				TrailColor=Color.white;
				BackgroundColor=Color.black;
				MeteoritesColor=Color.black;
				if (SelectedMode==1) {
					MeteoritesColor=Color.grey;
				}
				yield return new WaitForSeconds(0.1f);
			}
		}
		if (ColorSet==6) {
			FollowerColor=Color.yellow;
			FollowerParticlesColor=Color.magenta;
			TrailColor=Color.magenta;
			BackgroundColor=Color.green;
			MeteoritesColor=Color.green;
			// Alternates every 0.1 s until the stage changes or the game ends. If the game ends,
			// the block below writes one last still palette.
			while (ColorSet==6&&!GameOver) {
				FollowerColor=Color.green;
				TrailColor=Color.magenta;
				BackgroundColor=Color.yellow;
				MeteoritesColor=Color.yellow;
				yield return new WaitForSeconds(0.1f);
				FollowerColor=Color.yellow;
				TrailColor=Color.magenta;
				BackgroundColor=Color.green;
				MeteoritesColor=Color.yellow;
				yield return new WaitForSeconds(0.1f);
			}
			if (ColorSet==6&&GameOver) {
				FollowerColor=Color.magenta;
				TrailColor=Color.green;
				BackgroundColor=Color.yellow;
				MeteoritesColor=Color.green;
			}
		}
		if (ColorSet==7) {
			FollowerColor=Color.red;
			FollowerParticlesColor=Color.green;
			TrailColor=Color.green;
			BackgroundColor=Color.blue;
			MeteoritesColor=Color.red;
			while (ColorSet==7&&!GameOver) {
				FollowerColor=Color.red;
				TrailColor=Color.green;
				yield return new WaitForSeconds(0.1f);
				FollowerColor=Color.blue;
				TrailColor=Color.green;
				yield return new WaitForSeconds(0.1f);
			}
			if (ColorSet==7&&GameOver) {
				FollowerColor=Color.red;
			}
		}
		if (ColorSet==8) {
			FollowerColor=Color.magenta;
			FollowerParticlesColor=Color.white;
			TrailColor=Color.white;
			BackgroundColor=Color.black;
			MeteoritesColor=Color.green;
		}
		}
		// Modes 2 and 3 ignore ColorSet, so each stage change writes the same fixed palette and
		// wire colors again.
		if (SelectedMode==2) {
			MaterialMeteoritePlayerWireframe2.SetColor("_Color", Color.black);
			MaterialMeteoritePlayerWireframe2.SetColor("_V_WIRE_Color", Color.cyan);
			FollowerColor=Color.red;
			FollowerParticlesColor=Color.white;
			TrailColor=Color.white;
			BackgroundColor=Color.black;
			MeteoritesColor=Color.black;
		}
		if (SelectedMode==3) {
			MaterialMeteoritePlayerWireframe3.SetColor("_Color", Color.black);
			MaterialMeteoritePlayerWireframe3.SetColor("_V_WIRE_Color", Color.magenta);
			FollowerColor=Color.green;
			FollowerParticlesColor=Color.white;
			TrailColor=Color.white;
			BackgroundColor=Color.black;
			MeteoritesColor=Color.black;
		}
	}
}
