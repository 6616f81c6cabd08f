/*
 * Saves "Screenshot.png" at four times the screen resolution when the object starts.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour {

	void Start() {
		ScreenCapture.CaptureScreenshot("Screenshot.png", 4);
	}
}
