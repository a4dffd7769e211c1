/*
 * Back button that plays the click and returns to the main menu.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour
{
	public void Back ()
	{
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("MainMenu");
	}
}
