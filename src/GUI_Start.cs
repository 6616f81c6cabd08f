/*
 * Draws the start menu with Unity's immediate-mode GUI and keeps two settings in PlayerPrefs:
 * InvertedControls and SelectedMode. Start reads both, sizes the skin's three styles from the
 * screen height and calls SelectedModeFunction, which sets the mode text, colours and icon. OnGUI
 * runs on every GUI event. It lays out seven equal horizontal bands and draws the title, a play
 * button, two corner icon buttons and the mode name, and it loads build scene 2 on a click, a
 * touch or a key. MyStyleCenter is one shared style whose size and colour are reset before each
 * label, so the order of those assignments decides how each label looks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class GUI_Start : MonoBehaviour
{
    public bool ShowTestGUI;
    public GUISkin MySkin;
    public GUIStyle MyStyleCenter;
    public GUIStyle MyStyleLeft;
    public GUIStyle MyStyleRight;
    public Color FontColor;
    Rect GuiPosition;
    Rect GuiPosition1;
    Rect GuiPosition2;
    Rect GuiPosition3;
    Rect GuiPosition4;
    Rect GuiPosition5;
    Rect GuiPosition6;
    Rect GuiPosition7;
    public Texture ArrowTexture;
    public Texture LeaderboardTexture;
    Rect ArrowtextureGuiPosition;
    Rect LeaderboardtextureGuiPosition;
    public int InvertedControls;
    Texture InvertedControlsTexture;
    public Texture InvertedControls0Texture;
    public Texture InvertedControls1Texture;
    public int SelectedMode;
    string SelectedModeString;
    public Texture SelectModeButtonTexture;
    public Texture SelectModeButtonTexture1;
    public Texture SelectModeButtonTexture2;
    public Texture SelectModeButtonTexture3;
    Rect SelectModeButtonTextureGuiPosition;
    Rect SelectModeButtonGuiPosition;
    public GameObject MeteoriteStart;
    public Color TextAndIconColor;
    public Camera Camera;
    public virtual void Start()
    {
        MyStyleCenter = MySkin.GetStyle("MyStyleCenter");
        MyStyleLeft = MySkin.GetStyle("MyStyleLeft");
        MyStyleRight = MySkin.GetStyle("MyStyleRight");
        FontColor = Color.white;
        // Integer division: a 1080-pixel screen gives 72. OnGUI resizes MyStyleCenter before each
        // label, so in this code the value lasts only for the left and right styles.
        MyStyleCenter.fontSize = Screen.height / 15;
        MyStyleLeft.fontSize = Screen.height / 15;
        MyStyleRight.fontSize = Screen.height / 15;
        // A missing key reads as 0, so the first run shows the non-inverted icon; only 0 and 1
        // pick a texture.
        InvertedControls = PlayerPrefs.GetInt("InvertedControls");
        if (InvertedControls == 0)
        {
            InvertedControlsTexture = InvertedControls0Texture;
        }
        if (InvertedControls == 1)
        {
            InvertedControlsTexture = InvertedControls1Texture;
        }
        // Needs Camera assigned, since every mode sets its background colour.
        SelectedModeFunction();
    }
    /// <summary>
    /// Applies the saved mode: its name, text and icon colour, camera colour and icon. Start and
    /// the mode button share it.
    /// </summary>
    public virtual void SelectedModeFunction()
    {
        // A missing key gives 0, normal mode; values outside 0 to 3 match no branch and leave the
        // previous settings in place.
        SelectedMode = PlayerPrefs.GetInt("SelectedMode");
        if (SelectedMode == 0)
        {
            SelectedModeString = "NORMAL MODE";
            TextAndIconColor = Color.white;
            Camera.backgroundColor = Color.red;
            SelectModeButtonTexture = SelectModeButtonTexture1;
        }
        // Mode 1 differs from mode 0 only in its name.
        if (SelectedMode == 1)
        {
            SelectedModeString = "WIREFRAME MODE 1";
            TextAndIconColor = Color.white;
            Camera.backgroundColor = Color.red;
            SelectModeButtonTexture = SelectModeButtonTexture1;
        }
        if (SelectedMode == 2)
        {
            SelectedModeString = "WIREFRAME MODE 2";
            TextAndIconColor = Color.red;
            Camera.backgroundColor = Color.black;
            SelectModeButtonTexture = SelectModeButtonTexture2;
        }
        if (SelectedMode == 3)
        {
            SelectedModeString = "WIREFRAME MODE 3";
            TextAndIconColor = Color.green;
            Camera.backgroundColor = Color.black;
            SelectModeButtonTexture = SelectModeButtonTexture3;
        }
    }
    public virtual void OnGUI()
    {
        // Rebuilt on every GUI event so the bands follow the current screen size; a 1080-pixel
        // height gives bands 154 pixels tall, starting at 0, 154 and so on up to 924.
        GuiPosition1 = new Rect(0, 0, Screen.width, Screen.height / 7);
        GuiPosition2 = new Rect(0, Screen.height / 7, Screen.width, Screen.height / 7);
        GuiPosition3 = new Rect(0, Screen.height / 7 * 2, Screen.width, Screen.height / 7);
        GuiPosition4 = new Rect(0, Screen.height / 7 * 3, Screen.width, Screen.height / 7);
        GuiPosition5 = new Rect(0, Screen.height / 7 * 4, Screen.width, Screen.height / 7);
        GuiPosition6 = new Rect(0, Screen.height / 7 * 5, Screen.width, Screen.height / 7);
        GuiPosition7 = new Rect(0, Screen.height / 7 * 6, Screen.width, Screen.height / 7);
        if (ShowTestGUI)
        {
            MyStyleCenter.fontSize = Screen.height / 15;
            GUI.Label(GuiPosition1, "GuiPosition1", MyStyleCenter);
            GUI.Label(GuiPosition2, "GuiPosition2", MyStyleCenter);
            GUI.Label(GuiPosition3, "GuiPosition3", MyStyleCenter);
            GUI.Label(GuiPosition4, "GuiPosition4", MyStyleCenter);
            GUI.Label(GuiPosition5, "GuiPosition5", MyStyleCenter);
            GUI.Label(GuiPosition6, "GuiPosition6", MyStyleCenter);
            GUI.Label(GuiPosition7, "GuiPosition7", MyStyleCenter);
        }
        // Each label first sets the shared style's size and colour; at 1080 pixels this gives 32
        // here, 144 for the title, 96 for the play text and 48 for the mode name.
        MyStyleCenter.fontSize = (int)(Screen.height / 33.75f);
        MyStyleCenter.normal.textColor = TextAndIconColor;
        // Needs a VersionNumberScript on this same GameObject.
        GUI.Label(GuiPosition1, this.gameObject.GetComponent<VersionNumberScript>().CurrentVersionNumber + " ZQ 2021" + "\n" + "MUSIC BY NOVATONE", MyStyleCenter);
        MyStyleCenter.fontSize = (int)(Screen.height / 7.5f);
        MyStyleCenter.normal.textColor = TextAndIconColor;
        GUI.Label(GuiPosition3, "ASTRO RUSH", MyStyleCenter);
        MyStyleCenter.fontSize = (int)(Screen.height / 11.25f);
        MyStyleCenter.normal.textColor = TextAndIconColor;
        if (GUI.Button(GuiPosition5, "PRESS X TO PLAY", MyStyleCenter))
        {
            Application.LoadLevel(2);
        }
        // Tints both corner textures with the mode colour; it is not reset afterwards.
        GUI.color = TextAndIconColor;
        // A square with sides of height/6, 180 pixels at 1080, in the bottom-left corner.
        ArrowtextureGuiPosition = new Rect(0, Screen.height - Screen.height / 6, Screen.height / 6, Screen.height / 6);
        GUI.DrawTexture(ArrowtextureGuiPosition, InvertedControlsTexture);
        // A button with empty text over the same rect makes the drawn icon clickable.
        if (GUI.Button(ArrowtextureGuiPosition, string.Empty, MyStyleCenter))
        {
            // The second test reads this field, not the value just saved, so one click flips 0 to
            // 1 or 1 to 0 exactly once.
            InvertedControls = PlayerPrefs.GetInt("InvertedControls");
            if (InvertedControls == 0)
            {
                PlayerPrefs.SetInt("InvertedControls", 1);
                InvertedControlsTexture = InvertedControls1Texture;
            }
            if (InvertedControls == 1)
            {
                PlayerPrefs.SetInt("InvertedControls", 0);
                InvertedControlsTexture = InvertedControls0Texture;
            }
        }
        // The mode icon mirrors the controls icon in the bottom-right corner. A click moves to the
        // next mode, 3 going back to 0, and recolours the menu meteorite.
        SelectModeButtonTextureGuiPosition = new Rect(Screen.width - Screen.height / 6, Screen.height - Screen.height / 6, Screen.height / 6, Screen.height / 6);
        GUI.DrawTexture(SelectModeButtonTextureGuiPosition, SelectModeButtonTexture);
        if (GUI.Button(SelectModeButtonTextureGuiPosition, string.Empty, MyStyleCenter))
        {
            PlayerPrefs.SetInt("SelectedMode", (SelectedMode + 1) % 4);
            // Must follow SetInt, because it reads the mode back from PlayerPrefs.
            SelectedModeFunction();
            // MeteoriteStart needs a SelectMaterial_Start component.
            MeteoriteStart.GetComponent<SelectMaterial_Start>().SelectMaterial_StartFunction();
        }
        MyStyleCenter.fontSize = (int)(Screen.height / 22.5f);
        MyStyleCenter.normal.textColor = TextAndIconColor;
        GUI.Label(GuiPosition7, SelectedModeString, MyStyleCenter);
        // Touch y counts up from the bottom of the screen, so a single new touch above the bottom
        // sixth starts the game, while taps on the corner icons do not.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(0).position.y > Screen.height / 6)
                {
                    SceneManager.LoadScene(2);
                }
            }
        }
        if (Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(2);
        }
        // Space and Return fire once per press through GetKeyDown; KeypadEnter uses GetKey, which
        // stays true on every event while the key is held.
        if (Input.GetKey(KeyCode.KeypadEnter))
        {
            SceneManager.LoadScene(2);
        }
    }
}
