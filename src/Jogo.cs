/*
 * Runs a match between player1 and either the AI or a second human, depending on GAME_TYPE. It
 * keeps currentJogador, shows turn indicators, updates the score labels, and syncs online status
 * through OnlineManager. A player's Play is called on each turn change, and TerminaJogo hands the
 * result to the game-over panel. The static Instance is only valid after this component's Awake
 * has run.
 */
using UnityEngine;

public class Jogo : MonoBehaviour {
	private static Jogo instance;
	
	public Grid grid;
	public Player player1, player2ia, player2, currentJogador;
	public SpriteText txtPlayer1, txtPlayer2;
	// 1 SINGLE
	// 2 MULTI
	public const int GAME_SINGLE = 1;
	public const int GAME_MULTI = 2;
	public static int GAME_TYPE = GAME_SINGLE;
	
	public GameObject turnBlue;
	public GameObject turnRed;
	public PainelGameOver painelGameOver;
	
	public Transform target;
	public GUIStyle style;
	
	public static Jogo Instance() {
		return instance;
	}
	
	void Awake () {
		instance = this;
	}// end Awake
	
	void FixedUpdate() {
		// Score labels are refreshed every physics step rather than on scoring events.
		txtPlayer1.Text = player1.pontos.ToString();
		
		// In single-player the second label shows the AI's score; otherwise it shows the human
		// player2's.
		if (GAME_TYPE == GAME_SINGLE)
			txtPlayer2.Text = player2ia.pontos.ToString();
		else
			txtPlayer2.Text = player2.pontos.ToString();
	} // end txt score

	public void GiveUP() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("MainMenu");
	} // end

	public void PlayAgain() {
		SoundManager.Instance().PlaySound("BotaoInterface");
		Application.LoadLevel ("InGame");
	} // end
	
	void HideTurns() {
		turnBlue.active = false;
		turnRed.active = false;
	}// end HideTurns
	
	void ShowTurn() {
		// Online, with no peer connected yet, no turn is announced.
		if (MultiplayerSelect.isOnline && Network.connections.Length < 1) {
			return;
		}
		if (GAME_TYPE == GAME_MULTI) { // mostra de quem é a vez caso nao for single player
			
			// The coloured turn indicators appear only in local multiplayer; online turns are
			// shown through status changes instead.
			if (!MultiplayerSelect.isOnline) {
			if (currentJogador.playerType == 1) {
				turnBlue.active = true;
			} else {
				turnRed.active = true;
			}
			}
			SoundManager.Instance().PlaySound("SwitchTurn", false, SoundType.MUSIC);
			if (MultiplayerSelect.isOnline) {
				// Turn ownership becomes STATUS_JOGANDO or STATUS_AGUARDA_MOVIMENTO_OPONENTE,
				// which OnlineMessage shows as text.
				if (IsMyOnlineTurn ()) {
					OnlineManager.Instance ().ChangeStatus (OnlineManager.STATUS_JOGANDO);
				} else {
					OnlineManager.Instance ().ChangeStatus (OnlineManager.STATUS_AGUARDA_MOVIMENTO_OPONENTE);
				}
			}
		}	
	}// end ShowTurn
	
	public Player outroJogador {
		get {
			// Returns the player who is not currentJogador, using the AI or player2 by game type.
			if (currentJogador == player1) {
				if (GAME_TYPE == GAME_SINGLE) {
					return player2ia;
				} else {
					return player2;
				}
			}
			return player1;
		}	
	}// end
	
	void Start() {
		Debug.Log ("GAME_TYPE = "+GAME_TYPE);
		// Clicks are re-enabled here because TerminaJogo turns them off and the static value
		// persists across scene loads.
		Tile.clickEnabled = true;
		MainMenu.CriaBanner ();
		HideTurns ();
		ShowTurn ();
		
		Invoke ("HideTurns", 1f);
		currentJogador.Play ();
	} // end Start
	
	public void ChangeJogador() {
		Debug.Log ("Change jogador");
		// playerType 1 is player1, and any other type hands the turn back to player1.
		if (currentJogador.playerType == 1) {
			if (GAME_TYPE == GAME_SINGLE) {
				currentJogador = player2ia;	
				Debug.Log ("ia");
			} else {
				currentJogador = player2;
				Debug.Log ("humano");
			}
		} else {
			currentJogador = player1;
			Debug.Log ("player 1");
		}
		// The indicator appears 0.5 s later and hides at 1.5 s, so it shows for about one second,
		// while the new player starts at once.
		Invoke ("ShowTurn", 0.5f);
		Invoke ("HideTurns", 1.5f);
		currentJogador.Play ();
	} // end Change Jogador
	
	public bool IsMyOnlineTurn() {
		// Status values at or above STATUS_INICIA_PARTIDA (3 through 6) mean a match exists. The
		// server owns playerType 1, and the non-server side owns the other player.
		if (OnlineManager.Instance ().statusAtual >= OnlineManager.STATUS_INICIA_PARTIDA) {
			if (GAME_TYPE == GAME_MULTI) {
				if (MultiplayerSelect.isOnline) {
					if ((currentJogador.playerType == 1 && Network.isServer) || (currentJogador.playerType != 1 && (Network.isClient || Network.isServer == false))) {
						return true;
					}// end if esta eh minha vez
				}// end if tem que ser jogo online
			}// end if tem que ser jogo multiplayer
		} // esta apto a receber mensagens
		return false;
	}// end IsMyOnlineTurn
	
	public void TerminaJogo() {
		// Clicks are blocked before the panel opens, so no tile can be opened after the game ends.
		Tile.clickEnabled = false;
		painelGameOver.TerminaJogo (this);
	}// end TerminaJogo
	
	void OnGUI() {
		float w = 120;
		float h = 45;
		// Button with empty content whose look comes entirely from style, centred at the top of
		// the screen, 120×45; pressing it gives up.
		if (GUI.Button (new Rect (Screen.width/2 - w/2, 0, w, h), string.Empty, style)) {
			GiveUP ();
		}
	}
}
