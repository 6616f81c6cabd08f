/*
 * Draws the in-game IMGUI overlay and handles game-over input. OnGUI rebuilds seven horizontal
 * bands, each one seventh of the screen height, on every call. Static flags from ControlScript and
 * ScoringScript decide what it shows: score popups, pre-start steering arrows, direction hints,
 * the score, and the game-over screen with back, leaderboard and rewarded-ad buttons. Update
 * starts the alternating ad text and maps touch, keyboard and joystick input to scene loads. A
 * finished rewarded ad calls RewardThePlayer, which removes the ad button and switches the text to
 * thank-you lines.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;

[System.Serializable]


public class GUI_Game : MonoBehaviour
{
	public bool ShowTestGUI;
		public GUISkin MySkin;
	public GUIStyle MyStyleCenter;
	public GUIStyle MyStyleLeft;
	public GUIStyle MyStyleRight;
	/// <summary>
	/// One colour for all text and textures drawn here, set to white in Start.
	/// </summary>
	public static Color FontColor;
	
	private Rect GuiPosition;
	private Rect GuiPosition1;
	private Rect GuiPosition2;
	private Rect GuiPosition3;
	private Rect GuiPosition4;
	private Rect GuiPosition5;
	private Rect GuiPosition5_2;
	private Rect GuiPosition6;
	private Rect GuiPosition7;
	
	
	public Texture ArrowTexture;
	public Texture LeaderboardTexture;
	private Rect ArrowtextureGuiPosition;
	private Rect LeaderboardtextureGuiPosition;
	
	public Texture RotationArrowNormalLeft;
	public Texture RotationArrowNormalRight;
	public Texture RotationArrowInvertedLeft;
	public Texture RotationArrowInvertedRight;	

	/// <summary>
	/// Static, so it can be raised from outside; once true, a 3-second coroutine clears it again.
	/// </summary>
	public static bool ShowDirectionArrows;
	bool AlreadyShowingDirectionArrows;
	
	/// <summary>
	/// Set only by RewardThePlayer; it hides the ad strip and widens the area where a tap restarts.
	/// </summary>
	public bool AlreadyRewarded;
	/// <summary>
	/// Rewritten every second by WatchAdStringLoop and drawn in the bottom band.
	/// </summary>
	public string WatchAdString;
	public bool StartedWatchAdStringLoop;
	
	public Texture WatchAdButtonTexture;
	private Rect WatchAdButtonTextureGuiPosition;

	
	public Camera Camera;

	public virtual void Start()
	{
	
		MyStyleCenter = MySkin.GetStyle("MyStyleCenter");
		MyStyleLeft = MySkin.GetStyle("MyStyleLeft");
		MyStyleRight = MySkin.GetStyle("MyStyleRight");

		FontColor = Color.white;

		// Height/15, e.g. 72 px at a height of 1080; OnGUI resets sizes before each label it
		// draws.
		MyStyleCenter.fontSize = Screen.height/15;
		MyStyleLeft.fontSize = Screen.height/15;
		MyStyleRight.fontSize = Screen.height/15;
		
		ShowDirectionArrows = false;
		AlreadyShowingDirectionArrows = false;
		
		AlreadyRewarded = false;
		
		StartedWatchAdStringLoop = false;
	}
	
	public virtual void OnGUI ()
	{
		
		// Integer division: at a height of 1080 each band is 154 px, starting at 0, 154, 308 and
		// so on.
		GuiPosition1 = new Rect(0, 0, Screen.width, Screen.height/7);
		GuiPosition2 = new Rect(0, Screen.height/7, Screen.width, Screen.height/7);
		GuiPosition3 = new Rect(0, Screen.height/7 * 2, Screen.width, Screen.height/7);
		GuiPosition4 = new Rect(0, Screen.height/7 * 3, Screen.width, Screen.height/7);
		GuiPosition5 = new Rect(0, Screen.height/7 * 4, Screen.width, Screen.height/7);
		// The integer band height is multiplied by 4.5, e.g. 154 × 4.5 = 693, halfway between
		// bands 5 and 6.
		GuiPosition5_2 = new Rect(0, (float)(Screen.height/7 * 4.5), Screen.width, Screen.height/7);
		GuiPosition6 = new Rect(0, Screen.height/7 * 5, Screen.width, Screen.height/7);
		GuiPosition7 = new Rect(0, Screen.height/7 * 6, Screen.width, Screen.height/7);
		
			if (ShowTestGUI)
			{

				
				MyStyleCenter.fontSize = Screen.height/15;
				
				
				GUI.Label(GuiPosition1, "GuiPosition1", MyStyleCenter);
				GUI.Label(GuiPosition2, "GuiPosition2", MyStyleCenter);
				GUI.Label(GuiPosition3, "GuiPosition3", MyStyleCenter);
				GUI.Label(GuiPosition4, "GuiPosition4", MyStyleCenter);
				GUI.Label(GuiPosition5, "GuiPosition5", MyStyleCenter);
				GUI.Label(GuiPosition6, "GuiPosition6", MyStyleCenter);
				GUI.Label(GuiPosition7, "GuiPosition7", MyStyleCenter);
			}
			
			
		
			// Score popups go in band 2 with a large font, 144 px at a height of 1080.
			if (ControlScript.ShowHowMuchScoreDouble && !ScoringScript.ShowGameOverGUI)
			{
				MyStyleCenter.fontSize = (int)(Screen.height / 7.5f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition2, "+2", MyStyleCenter);
			}
			
			if (ControlScript.ShowHowMuchScoreSingle && !ScoringScript.ShowGameOverGUI)
			{
				MyStyleCenter.fontSize = (int)(Screen.height / 7.5f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition2, "+1", MyStyleCenter);
			}
			
	
			
			// Before Started, arrow squares of side height/3.75 sit at the left and right edges,
			// 288 px with the top at 405 px for a height of 1080. InvertedControls 1 swaps in the
			// inverted textures.
			if (!ControlScript.Started)
			{
							
				GUI.color = FontColor;
			
				Rect RotationArrowNormalLeftTextureGuiPosition = new Rect(0, Screen.height/2 - Screen.height/8, Screen.height/3.75f, Screen.height/3.75f);
				Rect RotationArrowNormalRightTextureGuiPosition = new Rect(Screen.width - Screen.height/3.75f, Screen.height/2 - Screen.height/8, Screen.height/3.75f, Screen.height/3.75f);
			
			if (ControlScript.InvertedControls == 0)
			{
				GUI.DrawTexture(RotationArrowNormalLeftTextureGuiPosition, RotationArrowNormalLeft);
				GUI.DrawTexture(RotationArrowNormalRightTextureGuiPosition, RotationArrowNormalRight);
			}
			
			if (ControlScript.InvertedControls == 1)
			{
				GUI.DrawTexture(RotationArrowNormalLeftTextureGuiPosition, RotationArrowInvertedLeft);
				GUI.DrawTexture(RotationArrowNormalRightTextureGuiPosition, RotationArrowInvertedRight);
			}
			
			}
				
	
			
		
			// The guard starts one timer per showing, so the arrows stay up for three seconds.
			if (ShowDirectionArrows && !AlreadyShowingDirectionArrows)
			{
				AlreadyShowingDirectionArrows = true;
				StartCoroutine(ShowDirectionArrowsForThreeSeconds());
			}
			
			if (ShowDirectionArrows && !ScoringScript.ShowGameOverGUI)
			{
				MyStyleLeft.fontSize = (int)(Screen.height / 3.75f);
				MyStyleLeft.normal.textColor = FontColor;
				GUI.Label(GuiPosition4, " <", MyStyleLeft);
				
				MyStyleRight.fontSize = (int)(Screen.height / 3.75f);
				MyStyleRight.normal.textColor = FontColor;
				GUI.Label(GuiPosition4, "> ", MyStyleRight);
			}
			
			
			
			// The score stays hidden while it is still 0 during play.
			if (ScoringScript.Score > 0 || ScoringScript.ShowGameOverGUI)
			{
				MyStyleCenter.fontSize = (int)(Screen.height / 11.25f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition1, "" + ScoringScript.Score, MyStyleCenter);
			}
			
			
			
				if (ScoringScript.ShowGameOverGUI)
			{
				MyStyleCenter.fontSize = (int)(Screen.height / 11.25f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition2, "BEST " + ScoringScript.BestScore, MyStyleCenter);
			}
			
			
			
			if (ScoringScript.ShowGameOverGUI)
			{
				MyStyleCenter.fontSize = (int)(Screen.height / 7.5f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition4, "GAME OVER", MyStyleCenter);
			}
			
			if (ScoringScript.ShowGameOverGUI)
			{
				MyStyleCenter.fontSize = (int)(Screen.height / 11.25f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition5_2, "PRESS X TO PLAY AGAIN", MyStyleCenter);
			}
			
			
			
			if (ScoringScript.ShowGameOverGUI)
			{
				// Bottom-left square with side height/6, 180 px at 1080. A button with an empty
				// label covers the drawn texture and loads scene 1.
				ArrowtextureGuiPosition = new Rect(0, Screen.height - Screen.height/6, Screen.height/6, Screen.height/6);
			
				GUI.color = FontColor;
				GUI.DrawTexture(ArrowtextureGuiPosition, ArrowTexture);
			
				if (GUI.Button(ArrowtextureGuiPosition, "", MyStyleCenter))
				{
					
						SceneManager.LoadScene(1);
						
				}
				
				// Bottom-right square, mirroring the arrow.
				LeaderboardtextureGuiPosition = new Rect(Screen.width - Screen.height/6, Screen.height - Screen.height/6, Screen.height/6, Screen.height/6);
				GUI.DrawTexture(LeaderboardtextureGuiPosition, LeaderboardTexture);
				if (GUI.Button(LeaderboardtextureGuiPosition, "", MyStyleCenter))
				{
					Social.ShowLeaderboardUI();
				}
				
				// The strip between the two corner squares, until the player is rewarded.
				if (!AlreadyRewarded)
				{
					// The ad strip starts height/6 from the left and is width − 2 × height/6 wide,
					// filling the gap between the corner squares.
					WatchAdButtonTextureGuiPosition = new Rect(Screen.height/6, Screen.height - Screen.height/6, Screen.width - Screen.height/6 * 2, Screen.height/6);
					GUI.DrawTexture(WatchAdButtonTextureGuiPosition, WatchAdButtonTexture);
					if (GUI.Button(WatchAdButtonTextureGuiPosition, "", MyStyleCenter))
					{
						// RewardThePlayer runs only when the ad reports Finished; a skipped or
						// failed ad leaves the button in place.
						Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result => { if (result == ShowResult.Finished) RewardThePlayer(); } });
					}
				}
				
				MyStyleCenter.fontSize = (int)(Screen.height / 22.5f);
				MyStyleCenter.normal.textColor = FontColor;
				GUI.Label(GuiPosition7, WatchAdString, MyStyleCenter);
			}
	}
	
	
	
	/// <summary>
	/// Clears the flag and its guard after 3 seconds so the arrows can be shown again.
	/// </summary>
	public virtual IEnumerator ShowDirectionArrowsForThreeSeconds ()
	{
		yield return new WaitForSeconds(3);
		ShowDirectionArrows = false;
		AlreadyShowingDirectionArrows = false;
	}
	
	
	public virtual void Update ()
	{
	
			//Retry
			
			if (ScoringScript.ShowGameOverGUI)
			{	
				
				// The ad lines start alternating once the game-over screen shows.
				if (!StartedWatchAdStringLoop)
				{
					StartedWatchAdStringLoop = true;
					StartCoroutine(WatchAdStringLoop());
				}
				
				// Touch y counts up from the bottom of the screen, so y > height/6 means above the
				// button row. Before the reward, only taps above the row restart, leaving the
				// three buttons to handle their own taps. After the reward, taps in the middle of
				// the row restart too, since the ad button is gone.
				if (Input.touchCount == 1) 
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
					
					if (AlreadyRewarded)
					{
						if (Input.GetTouch(0).position.y > Screen.height/6 || (Input.GetTouch(0).position.x > Screen.height/6 && Input.GetTouch(0).position.x < Screen.width - Screen.height/6))
						{
							PlayAgain();
						}
					}
					
					
					
					
					if (!AlreadyRewarded)
					{
						if (Input.GetTouch(0).position.y > Screen.height/6)
						{
							PlayAgain();
						}
					}
					
					}
					
					
					
				}
				
			
				// Space, Return and joystick button 0 load scene 2, like PlayAgain; joystick
				// button 1 loads scene 1, like the arrow button.
				if (Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.Return))
				{
					
						SceneManager.LoadScene(2);
						
				}
				
				
				if (Input.GetKey (KeyCode.JoystickButton0))
				{
					
						SceneManager.LoadScene(2);
					
				}
				
				
				if (Input.GetKey (KeyCode.JoystickButton1))
				{
					
						SceneManager.LoadScene(1);
					
				}
				
			}
		
	}

	public virtual void PlayAgain ()
	{	
	
		SceneManager.LoadScene(2);
	
	}
	
	/// <summary>
	/// Picks one line from each array once, so the same pair alternates for the rest of the
	/// game-over screen. Random.Range with ints excludes the maximum, so the index is always valid.
	/// The loop never ends on its own.
	/// </summary>
	public virtual IEnumerator WatchAdStringLoop ()
	{
		
		string[] ThankYouStringArray1 = new string[]{"THANKS FOR YOUR SUPPORT!", "MANY THANKS!", "GRATEFUL FOR YOUR SUPPORT!", "THANKS A MILLION!", "THANK YOU KINDLY!"};
		string[] ThankYouStringArray2 = new string[]{"YOU ARE AMAZING!", "YOU ARE A GEM!", "I LOVE YOU!", "YOU ARE THE BEST!", "YOU ARE GREAT!"};
		
		

		int i1 = Random.Range(0,ThankYouStringArray1.Length);
		string RandomString1 = ThankYouStringArray1[i1];

		
		int i2 = Random.Range(0,ThankYouStringArray2.Length);
		string RandomString2 = ThankYouStringArray2[i2];
		
		
		
		while (true)
		{
		
			
			
			// Each second it switches between two lines. A reward granted mid-cycle shows at the
			// next switch, replacing the ad prompt with the thank-you pair.
			if (!AlreadyRewarded)
			{
				WatchAdString = ">>> WATCH AD <<<";
			}
			
			if (AlreadyRewarded)
			{
				
				WatchAdString = RandomString1;
			}
			
			
			
			
			yield return new WaitForSeconds(1);
			
			
			
			
			if (!AlreadyRewarded)
			{
				WatchAdString = "TO SUPPORT THIS GAME";
			}
			
			if (AlreadyRewarded)
			{
				WatchAdString = RandomString2;
			}
			
			
			yield return new WaitForSeconds(1);
		}
		
	}
	
	
	
	/// <summary>
	/// Called from the rewarded ad's result callback when the ad finishes.
	/// </summary>
	public virtual void RewardThePlayer ()
	{
		
		AlreadyRewarded = true;
		
	}
}
