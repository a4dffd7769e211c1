/*
 * Shows the game-over result. Start caches the child sprites and the play-again button by name,
 * then hides the whole subtree while keeping the root active, so TerminaJogo can turn on only the
 * pieces that fit the outcome. TerminaJogo compares the scores of player1, player2 and player2ia,
 * plays the win or lose music and shows a diamond, the stars and a text. Online, it then decides
 * the text again for each side, shifts the pieces, flags OnlineMessage.gameOver and loads MainMenu
 * eight seconds later.
 */
using UnityEngine;

public class PainelGameOver : MonoBehaviour {

	
	PackedSprite diamantePlayer1;
	PackedSprite diamantePlayer2;
	
	PackedSprite youWin;
	PackedSprite youLose;
	PackedSprite star1;
	PackedSprite star2;
	PackedSprite bg;
	UIButton btn;

	void PlayAgain(){
		// The replay flag is set before the restart so MultiplayerSelect can read it during the
		// restart.
		MultiplayerSelect.replay = true;
		Jogo.Instance().PlayAgain();
	}

	void Start () {
		diamantePlayer1 = transform.Find("diamantePlayer1").GetComponent<PackedSprite>();
		diamantePlayer2 = transform.Find("diamantePlayer2").GetComponent<PackedSprite>();
		youWin = transform.Find("textYouWin").GetComponent<PackedSprite>();
		youLose = transform.Find("textYouLose").GetComponent<PackedSprite>();
		star1 = transform.Find("star1").GetComponent<PackedSprite>();
		star2 = transform.Find("star2").GetComponent<PackedSprite>();
		bg = transform.Find("fundoYouWin").GetComponent<PackedSprite>();
		btn = transform.Find("playAgain").GetComponent<UIButton>();
		// Deactivating recursively and then reactivating only the root leaves every child hidden,
		// while this component stays active.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
	
	public void TerminaJogo(Jogo jogo){
		bg.active = true;
		btn.active = true;
		
		// In GAME_MULTI this branch is always taken, so the win sound and stars play whoever has
		// more points.
		if(jogo.player1.pontos > jogo.player2.pontos && jogo.player1.pontos > jogo.player2ia.pontos || Jogo.GAME_TYPE == Jogo.GAME_MULTI){
			Debug.Log("YOU WIN");
			SoundManager.Instance().PlaySound(SoundList.WIN,false,SoundType.MUSIC);
			
			// In GAME_MULTI with player 2 ahead or tied, the player 2 diamond is shown instead.
			if(jogo.player1.pontos > jogo.player2.pontos && jogo.player1.pontos > jogo.player2ia.pontos){
				diamantePlayer1.active = true;
			}else{
				diamantePlayer2.active = true;
			}
			star1.active	=	true;
			star2.active	=	true;
			youWin.active	=	true;
		}else{
			Debug.Log("YOU LOSE");
			SoundManager.Instance().PlaySound(SoundList.LOSE,false,SoundType.MUSIC);
			diamantePlayer2.active = true;
			if(Jogo.GAME_TYPE == Jogo.GAME_MULTI){
				star1.active	=	true;
				star2.active	=	true;
				youWin.active	=	true;
			}else{
				youLose.active	=	true;
			}
		}
		
		if(MultiplayerSelect.isOnline){
			youWin.active 	=	false;
			youLose.active 	=	false;
			
			// The server counts as player1 and a client as player2, so each side sees its own
			// result; a tie shows "lose" on both sides.
			if(jogo.player1.pontos > jogo.player2.pontos && Network.isServer == true){
				youWin.active 	=	true;
			}else if(jogo.player2.pontos > jogo.player1.pontos && Network.isServer == false){
				youWin.active 	=	true;
			}else{
				youLose.active 	=	true;
			}
			
			// Diamonds and texts drop by 1 unit, and the button moves 7000 units up, away from the
			// panel, because online games return to the menu rather than replay.
			diamantePlayer1.gameObject.transform.Translate(0,-1f,0);
			diamantePlayer2.gameObject.transform.Translate(0,-1f,0);
			youWin.gameObject.transform.Translate(0,-1f,0);
			youLose.gameObject.transform.Translate(0,-1f,0);
			btn.gameObject.transform.Translate(0,7000f,0);
			
			OnlineMessage.gameOver = true;
			
			// Invoke finds the method by its string name, so renaming Disconect would silently
			// stop the return to MainMenu.
			Invoke("Disconect",8f);
		}
		// Runs in every mode, online or not.
		OnlineMessage.Instance().gameObject.SetActiveRecursively(false);
	}
	
	void Disconect(){
		Application.LoadLevel("MainMenu");
	}
	
}
