/*
 * Board cell. Start hides the number text, finds the "cubo" child and snaps it to the closed
 * rotation. AdicionaTilesAoRedor stores up to eight neighbours and counts the diamonds among them
 * to get the number to reveal. Update raycasts under the mouse when input is allowed, moves the
 * highlight there and opens the tile on a click. Open marks the tile open once, takes it out of
 * the grid's certas and erradas lists, scores diamonds, ends the game at half the grid's diamonds,
 * flood-opens around zero-count tiles, passes the turn after a clicked miss, then shows the number
 * and plays the sound and rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
enum ANIMATION_TYPE{ GEMA_VERDE = 1, DIAMANTE_AZUL = 2, DIAMANTE_VERMELHO = 3, ABRE = 4, FECHA = 5};
public class Tile : MonoBehaviour {

	/// <summary>
	/// Static, so setting it false stops input on every tile at once.
	/// </summary>
	public static bool clickEnabled = true;
	public int id;
	public bool gemaVerde;
	public bool diamante;
	public bool	open;
	public int totalDiamantesAoRedor;
	
	Jogo	jogo;
	 
	SpriteText	text;
	string		strNumeros = string.Empty;
	public List<Tile> tilesAoRedor; 
	
	protected Transform cubo;

	void Start(){
		open = false;
		jogo = Jogo.Instance();
		text = transform.GetComponentInChildren<SpriteText>();
		text.renderer.enabled = false;
		
		cubo = transform.Find("cubo");
		
		RotateCubo(ANIMATION_TYPE.FECHA);
	}
	public void ColocaDiamante(){
		diamante = true;
	}

	/// <summary>
	/// Null neighbours are allowed for edge cells and skipped in the count. The count reads
	/// diamante when this runs, so every diamond must already be placed.
	/// </summary>
	public void AdicionaTilesAoRedor(Tile t1,Tile t2,Tile t3,Tile t4,Tile t5,Tile t6,Tile t7,Tile t8){
		tilesAoRedor = new List<Tile>();
		tilesAoRedor.Add(t1);
		tilesAoRedor.Add(t2);
		tilesAoRedor.Add(t3);
		tilesAoRedor.Add(t4);
		tilesAoRedor.Add(t5);
		tilesAoRedor.Add(t6);
		tilesAoRedor.Add(t7);
		tilesAoRedor.Add(t8);
		
		int total = 0;
		for(int i=0;i<tilesAoRedor.Count;i++){
			if(tilesAoRedor[i] != null && tilesAoRedor[i].diamante){
				total++;
			}
		}
		totalDiamantesAoRedor = total;
		SetQuantidadeDiamantesAoRedor(total);
	}
	public void SetQuantidadeDiamantesAoRedor(int quantidade){
		string str = string.Empty;
		// Zero or a negative count gives empty text; for example, 3 gives "3".
		if(quantidade <= 0){
			str = "";
		}else if(quantidade > 0){
			str = quantidade.ToString();
		}
		
			
		strNumeros = str;
			
	}
	void  Update (){
		if(clickEnabled){
			// Input is read only on the local player's online turn, when the current player is
			// human outside GAME_MULTI, or in offline GAME_MULTI.
			if(Jogo.Instance().IsMyOnlineTurn() || (Jogo.GAME_TYPE != Jogo.GAME_MULTI && jogo.currentJogador.playerType == 1) || Jogo.GAME_TYPE == Jogo.GAME_MULTI && !MultiplayerSelect.isOnline){
				Ray ray = Camera.mainCamera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					// Every tile casts the same ray each frame, and only the tile whose collider
					// was hit reacts.
					if (hit.collider.gameObject == this.gameObject) {
						OnOverTile ();
						
						if (Input.GetMouseButtonDown (0)) {
							Open(true);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// FECHA sets time 0 so the closed pose snaps at once; the other poses animate with iTween's
	/// default duration.
	/// </summary>
	void RotateCubo(ANIMATION_TYPE animation){
		Hashtable rot = new Hashtable();
		if(animation == ANIMATION_TYPE.GEMA_VERDE){
			rot["rotation"] = new Vector3(270,180,0);
		}
		if(animation == ANIMATION_TYPE.DIAMANTE_AZUL){
			rot["rotation"] = new Vector3(0,270,0);
		}
		if(animation == ANIMATION_TYPE.DIAMANTE_VERMELHO){
			rot["rotation"] = new Vector3(0,90,0);
		}
		if(animation == ANIMATION_TYPE.ABRE){
			rot["rotation"] = new Vector3(90,180,0);
		}
		if(animation == ANIMATION_TYPE.FECHA){
			rot["rotation"] = new Vector3(0,180,0);
			rot["time"]		= 0f;
		}		
		
		iTween.RotateTo(cubo.gameObject,rot);
	}
	public void OnOverTile(){
		jogo.target.position = new Vector3(transform.position.x,transform.position.y,jogo.target.position.z);
		jogo.target.renderer.material.color = jogo.currentJogador.color;
	}
	public void Open(bool byClick){
		// Setting open before anything else stops the flood fill from looping, since neighbours
		// open each other.
		if(open){
			return;
		}	
		open = true;
		
		if(byClick){
			// Only a click is broadcast, for example id 12 sends "open!12". Opens from recursion
			// or from the network pass false and don't send it again.
			OnlineManager.Instance().SendMessage("open!"+id);		
		}
		for(int i=0;i < jogo.grid.certas.Count;i++){
			if(jogo.grid.certas[i] == this){
				jogo.grid.certas.RemoveAt(i);
				break;
			}
		}
		for(int i=0;i < jogo.grid.erradas.Count;i++){
			if(jogo.grid.erradas[i] == this){
				jogo.grid.erradas.RemoveAt(i);
				break;
			}
		}
		// Only non-diamond tiles go to removidas.
		if(!diamante){
			jogo.grid.removidas.Add(this);
		}
		
		
		if(diamante){
			// A gemaVerde diamond takes a point from the other player. For example, current 2 and
			// other 3 become 3 and 2.
			if(gemaVerde){
				jogo.outroJogador.pontos -= 1;
				jogo.currentJogador.pontos += 1;
				
			}else{
				jogo.currentJogador.pontos += 1;
			}	
			// Integer division: with 9 diamonds the limit is 4, so reaching 4 points ends the
			// game.
			if(jogo.currentJogador.pontos >= jogo.grid.diamantes/2){
				jogo.TerminaJogo();
			}
		}else{
			// Neighbours with a nonzero count open but don't spread further, so the fill stops at
			// numbered cells.
			if(totalDiamantesAoRedor == 0){
				for(int i=0;i<tilesAoRedor.Count;i++){
					if(tilesAoRedor[i] != null){
						tilesAoRedor[i].Open(false);
					}
				}
			}
			// Finding a diamond keeps the turn. Only a clicked miss passes it, and only for a
			// human player or in GAME_MULTI.
			if(byClick){
				if(jogo.currentJogador.playerType == 1 || Jogo.GAME_TYPE == Jogo.GAME_MULTI){
					jogo.ChangeJogador();
				}
			}
		}
		
		
		text.renderer.enabled = true;
		text.Text = strNumeros;
		if(gemaVerde){
				// A type-2 player in GAME_SINGLE gets the IA sound; in other modes it gets the
				// player sound.
				if(jogo.currentJogador.playerType == 2){
					if(Jogo.GAME_TYPE == Jogo.GAME_SINGLE){
					SoundManager.Instance().PlaySound(SoundList.ACHOU_DIAMANTE_IA);
					}else{
						SoundManager.Instance().PlaySound(SoundList.ACHOU_DIAMANTE_PLAYER);
					}
				}else{
					SoundManager.Instance().PlaySound(SoundList.ACHOU_DIAMANTE_PLAYER);
				}
				RotateCubo(ANIMATION_TYPE.GEMA_VERDE);
			}else if(diamante){
				if(jogo.currentJogador.playerType == 2){
						if(Jogo.GAME_TYPE == Jogo.GAME_SINGLE){
						SoundManager.Instance().PlaySound(SoundList.ACHOU_DIAMANTE_IA);
						}else{
							SoundManager.Instance().PlaySound(SoundList.ACHOU_DIAMANTE_PLAYER);
						}
					RotateCubo(ANIMATION_TYPE.DIAMANTE_VERMELHO);
				}else{
					SoundManager.Instance().PlaySound(SoundList.ACHOU_DIAMANTE_PLAYER);
					RotateCubo(ANIMATION_TYPE.DIAMANTE_AZUL);
				}
			}else{
				SoundManager.Instance().PlaySound(SoundList.ACHOU_NUMERO);
				RotateCubo(ANIMATION_TYPE.ABRE);
			}
	}
}
