/*
 * Computer opponent. Play waits one second, then SelectTile picks a tile, highlights it, and opens
 * it half a second later. A diamond lets it play again, and a miss passes the turn through
 * Jogo.ChangeJogador.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPlayer : Player {
	public const int EASY	 	= 80;
	public const int MEDIUM		= 65;
	public const int HARD		= 50;
	
	public static int DIFFICULTY = EASY;
	
	private Tile selectedTile;
	
	public override void Play() {
		Invoke ("SelectTile", 1f);
	}// end Play

	private void SelectTile() {
		// jogar
		int chance = Random.Range (0, 100);
		List<Tile> arrayToCheck = null;
		int i = 0;
		selectedTile = null;

		if (chance > DIFFICULTY) { // lance valida
			arrayToCheck = jogo.grid.certas;
			// Prefers a closed diamond next to a tile in removidas. It lowers that tile's
			// remaining-diamond count and drops the tile once the count reaches zero. The inner
			// loop stops at the first diamond neighbour, open or not.
			if (jogo.grid.removidas.Count > 0) {
				for(i=0;i<jogo.grid.removidas.Count;i++) {
					for(int j=0;j<jogo.grid.removidas[i].tilesAoRedor.Count;j++) {
						if (jogo.grid.removidas[i] != null && jogo.grid.removidas[i].tilesAoRedor[j] != null) {
							if (jogo.grid.removidas[i].tilesAoRedor[j].diamante) {
								if (!jogo.grid.removidas[i].tilesAoRedor[j].open) {
									selectedTile = jogo.grid.removidas[i].tilesAoRedor[j];
									int newTotal = jogo.grid.removidas[i].totalDiamantesAoRedor - 1;
									jogo.grid.removidas[i].totalDiamantesAoRedor = newTotal;
									if (newTotal <= 0) {
										jogo.grid.removidas.RemoveAt(i);
									}
								}
								break;
							}
						}
					}
					if (selectedTile != null)
						break;
				}
			}
		} else { // lance inválida
			arrayToCheck = jogo.grid.erradas;
		}
		
		// With no neighbour hint found, it falls back to a random tile from certas for an aimed
		// move or from erradas for a miss.
		if (selectedTile == null) {
			int random = Random.Range(0, arrayToCheck.Count);
			selectedTile = arrayToCheck[random];
		}
		
		// Integer half of the diamonds: with 15 diamonds, the AI stops highlighting and opening
		// tiles once it has 7 points.
		if (pontos < jogo.grid.diamantes/2 ) {
			selectedTile.OnOverTile();
			Invoke ("OpenTile", 0.5f);
		}
	}
	
	void OpenTile() {
		selectedTile.Open (true);
		if (!selectedTile.diamante) {
			jogo.ChangeJogador();
		} else {
			Play();
		}
	}
}
