/*
 * On startup, sets sound defaults the first time the game runs and switches to a full-screen
 * resolution in a 2:3 ratio based on the current width.
 */
using UnityEngine;

public class InitialScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// GetInt returns 0 for a key that was never saved, so this runs only once and turns volume
		// on by default.
		if (PlayerPrefs.GetInt("SoundInitialized") == 0) {
			PlayerPrefs.SetInt("SoundInitialized", 1);
			PlayerPrefs.SetInt("volume", 1);
		}
		int width = 320;
		int height = 480;
		
		int resWidth = Screen.width;
		// Dividing by 2/3 multiplies by 1.5, so a 320-wide screen asks for 320×480.
		int resHeight = (int) (Screen.width / (2f/3f));
		Screen.SetResolution (resWidth, resHeight, true);
	}// end Start
}
