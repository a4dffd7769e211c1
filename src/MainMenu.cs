/*
 * Main menu. On entry it drops any network session, resets online flags, and restores the saved
 * sound setting into the on/off buttons and SoundManager. Its buttons set Jogo.GAME_TYPE before
 * loading the next scene, which the game scene later reads.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public GameObject soundOn;
	public GameObject soundOff;
	
	public GameObject btnQuit;
	
	void Awake () {
	}// end Awake
	
	// Use this for initialization
	void Start () {
		// Disconnecting and clearing gameOver and isOnline keeps a finished online match from
		// affecting the next game.
		Network.Disconnect ();
		OnlineMessage.gameOver = false;
		MultiplayerSelect.isOnline = false;
		// volume 1 means sound on. InitialScene sets it to 1 on first run, and any other value
		// counts as off.
		if (PlayerPrefs.GetInt("volume") == 1) {
			soundOn.active = true;
			soundOff.active = false;
			SoundManager.Instance().SetSoundOn();
		} else {
			soundOn.active = false;
			soundOff.active = true;
			SoundManager.Instance().SetSoundOff();
		}
		AdMobAndroid.init ("YOUR_ADMOB_PUBLISHER_ID");
		CriaBanner ();
	}// end Start

	public void SwitchSound() {
		// The visible button is the source of truth for the current state: toggling flips both
		// buttons and SoundManager together.
		if (soundOn.active) {
			soundOn.active = false;
			soundOff.active = true;
			SoundManager.Instance().SetSoundOff();
		} else {
			soundOn.active = true;
			soundOff.active = false;
			SoundManager.Instance().SetSoundOn();
		}		
		SoundManager.Instance().PlaySound("BotaoInterface");
	}// end SwitchSound

	/// <summary>
	/// Static so the game scene can recreate the banner without a MainMenu instance.
	/// </summary>
	public static void CriaBanner() {
		AdMobAndroid.createBanner (AdMobAndroidAd.Banner, 0, Screen.height);
	}// end
	
	public void Play() {
		Debug.Log ("Play");
		SoundManager.Instance().PlaySound("BotaoInterface");
		// Single-player goes through LevelSelect to pick a difficulty before the game scene.
		Jogo.GAME_TYPE = Jogo.GAME_SINGLE;
		Application.LoadLevel ("LevelSelect");
	}// end Play
	
	public void Multiplayer() {
		Debug.Log ("Multiplayer");
		SoundManager.Instance().PlaySound("BotaoInterface");
		Jogo.GAME_TYPE = Jogo.GAME_MULTI;
		Application.LoadLevel ("MultiplayerSelect");
	}// end Multiplayer
	
	public void HowToPlay() {
		Debug.Log ("HowToPLay");
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("HowToPlay");
	}// end HowToPlay
	
	public void Credits() {
		Debug.Log ("Credits");
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("Credits");
	}// end Credits
	
	public void Quit() {
		Debug.Log ("Quit");
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.Quit ();
	}// end Quit
	
	public void Facebook() {
		Application.OpenURL ("http://www.facebook.com/pages/Example-Maker/0");
	}// end Facebook
	
	// Update is called once per frame
	void Update () {
		// Escape quits, playing the click once here and again inside Quit.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.Instance().PlaySound("BotaoInterface");
			Quit ();
		}
	}
}
