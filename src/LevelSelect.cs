/*
 * Difficulty menu: each button sets the AI's aim threshold in the static IAPlayer.DIFFICULTY,
 * which survives the scene change, then loads the game scene.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	public void Easy() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		IAPlayer.DIFFICULTY = IAPlayer.EASY;
		Application.LoadLevel ("InGame");
	}// end Easy

	public void Medium() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		IAPlayer.DIFFICULTY = IAPlayer.MEDIUM;
		Application.LoadLevel ("InGame");
	}// end Medium

	public void Hard() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		IAPlayer.DIFFICULTY = IAPlayer.HARD;
		Application.LoadLevel ("InGame");
	}// end Hard
	
	public void Back() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("MainMenu");
	}// end Back

	// Update is called once per frame
	void Update () {
		// The Escape key, which is also the Android back button, behaves like Back.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.Instance().PlaySound("BotaoInterface");
			Application.LoadLevel ("MainMenu");
		}
	} // end Update
}
