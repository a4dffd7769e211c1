/*
 * Button handlers that play the interface click sound, then open a web page or go back to the main
 * menu scene.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
	public void GoToReload() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.OpenURL("http://www.studio.example/");
	}

	public void Back() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("MainMenu");
	}
}
