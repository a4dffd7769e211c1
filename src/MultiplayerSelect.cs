/*
 * Online/local choice. Its static flags outlive scene loads and are read by Jogo, Grid and
 * OnlineMessage in the game scene.
 */
using UnityEngine;

public class MultiplayerSelect : MonoBehaviour {
	public static bool isOnline = false;
	public static bool replay = false;
	public static bool isServer;
	public static string connectionIP = string.Empty;

	public void Local() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Jogo.GAME_TYPE = Jogo.GAME_MULTI;
		// Both options clear replay, so rematch handling happens only after a later screen sets
		// it.
		isOnline = false;
		replay = false;
		Application.LoadLevel ("InGame");
	}// end Local
	
	/// <summary>
	/// Online does no networking itself; OnlineMessage.Awake starts matchmaking when the game scene
	/// loads.
	/// </summary>
	public void Online() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Jogo.GAME_TYPE = Jogo.GAME_MULTI;
		isOnline = true;
		replay = false;
		Application.LoadLevel ("InGame");
	}// end Online
}
