/*
 * Builds a rows×cols board of tiles and places diamantes diamonds on distinct tile ids. Ids run
 * row by row, so tile (i, j) gets id i*cols + j. Offline, the diamonds are placed right away.
 * Online, the host places them when the match starts and broadcasts a "positions!" message, which
 * receivers validate and apply. After placement, erradas keeps only the empty tiles, and each
 * empty tile is told its eight neighbours. An "open!" message opens the tile with the given id.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : MonoBehaviour {
	public const float TILE_SIZE = 1.1f;

	public GameObject tilePrefab;
	public GameObject borda;
	public int diamantes;
	public int cols;
	public int rows;

	private float largura;
	private float altura;

	public List<Tile> certas;
	public List<Tile> erradas;
	public List<Tile> removidas;
	public string diamondPosition;

	private List<Tile> listaDiamantes;
	private List<Tile> allTiles;
	private Dictionary<string, Tile> dic;

	void Start() {
		Init (rows, cols, diamantes);
		OnlineManager.Instance().AddEventListener (MessageEvent.MESSAGE_EVENT, OnReceiveMessage);
	}// end Start

	void OnReceiveMessage(TheEvent e) {
		
		MessageEvent messageEvent = e as MessageEvent;
		// Messages have the form "command!argument", so partes[0] selects the action and partes[1]
		// carries its data.
		string[] partes = messageEvent.message.Split(new string[]{"!"}, System.StringSplitOptions.None);
		
		if (partes [0] == "positions") {
			// A malformed position list is dropped before it can overwrite diamondPosition or
			// index past listaDiamantes.
			if (partes.Length < 2 || !PosicoesValidas (partes[1]))
				return;
			diamondPosition = partes[1];
			AdicionaDiamantes ();
			// A replay guest that has just received the layout now waits for the opponent's move.
			if (MultiplayerSelect.replay)
				OnlineManager.Instance().ChangeStatus(OnlineManager.STATUS_AGUARDA_MOVIMENTO_OPONENTE);
		} else if (partes [0] == "open") {
			int id;
			if (partes.Length < 2 || !int.TryParse(partes[1], out id))
				return;
			// Ids equal list indices as built in Init, but the loop matches on id and stops at the
			// first hit.
			for(int i=0;i<allTiles.Count;i++) {
				if (allTiles[i].id == id) {
					allTiles[i].Open(true);
					break;
				}
			}
		}
	}// end OnReceiveMessage

	/// <summary>
	/// Checks only the first diamantes entries: each must parse, fall within 0..tile count-1 and
	/// not repeat. Extra entries, such as the empty one after the trailing ';', are ignored. With
	/// diamantes 3, "4;9;2;" passes and "4;9;4;" fails on the repeated 4.
	/// </summary>
	private bool PosicoesValidas(string posicoes) {
		string[] positions = posicoes.Split (new string[]{";"}, System.StringSplitOptions.None);
		if (positions.Length < diamantes)
			return false;
		List<int> vistos = new List<int> ();
		for (int i=0; i<diamantes; i++) {
			int iD;
			if (!int.TryParse (positions[i], out iD) || iD < 0 || iD >= listaDiamantes.Count || vistos.Contains (iD))
				return false;
			vistos.Add (iD);
		}
		return true;
	}// end PosicoesValidas
	
	public void Init(int rows, int cols, int diamantes) {
		this.rows = rows;
		this.cols = cols;
		this.diamantes = diamantes;
		
		// The board measures 1.1 units per tile, so 8 columns give 8.8 units; the border below is
		// scaled 0.2 larger, to 9.0.
		largura = cols * TILE_SIZE;
		altura = rows * TILE_SIZE;

		allTiles = new List<Tile> ();
		certas = new List<Tile> ();
		erradas = new List<Tile> ();
		removidas = new List<Tile> ();
		listaDiamantes = new List<Tile> ();
		dic = new Dictionary<string, Tile> ();

		int j, i;
		int idCount = 0;
		for (i=0; i<rows; i++) {
			for (j=0; j<cols; j++) {
				GameObject tileGameObject = Instantiate (tilePrefab) as GameObject;
				Tile tileObj = tileGameObject.GetComponent("Tile") as Tile;
				Vector3 pos = new Vector3 (j * TILE_SIZE, i * TILE_SIZE, 0);
				tileObj.transform.localPosition = pos;
				tileObj.transform.parent = transform;
				tileObj.id = idCount;
				idCount ++;
				// listaDiamantes is in id order, so listaDiamantes[id] turns a position id into
				// its tile.
				listaDiamantes.Add(tileObj);
				// Every tile starts as a wrong pick; NormalizaGrid removes the diamond tiles
				// later.
				erradas.Add(tileObj);
				allTiles.Add(tileObj);
				// Keys are "row,col" strings, so NormalizaGrid can look up neighbours and treat
				// missing keys as off-board.
				dic[i+","+j] = tileObj;
			}
		}
		transform.position = new Vector3 (-5, -5.5f, 0);
		transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
		
		borda.transform.localScale = new Vector3 (largura+0.2f, altura+0.2f, 1);
		borda.renderer.material.color = new Color (0.1f, 0.1f, 0.1f);
		borda.transform.localPosition = new Vector3 (3.85f, 4.95f, 2);
		RandomizaDiamantes ();
	}// end Init
	
	/// <summary>
	/// Draws diamantes distinct ids without replacement by removing each pick from the free list.
	/// With 3 diamonds the result looks like "17;4;30;", always ending in ';'.
	/// </summary>
	public void RandomizaDiamantes() {
		diamondPosition = string.Empty;
		int i = 0;
		List<int> idsLivres = new List<int> ();
		int count = 0;
		for (int y=0; y<rows; y++) {
			for(int x=0;x<cols;x++) {
				idsLivres.Add (count);
				count++;
			}
		}
		while(i < diamantes) {
			int randomNumber = Random.Range (0, idsLivres.Count);
			diamondPosition += idsLivres[randomNumber]+";";
			idsLivres.RemoveAt (randomNumber);
			i++;
		}
		// Online, this layout is placed only if OnlineMessage's host path calls AdicionaDiamantes
		// and sends it; guests use the layout they receive instead.
		if (MultiplayerSelect.isOnline == false) {
			AdicionaDiamantes ();
		}
	}// end RandomizaDiamantes
	
	public void AdicionaDiamantes() {
		int i = 0;
		string[] positions = diamondPosition.Split (new string[]{";"}, System.StringSplitOptions.None);
		while (i < diamantes) {
			// int.Parse relies on diamondPosition holding at least diamantes numeric entries,
			// which RandomizaDiamantes and PosicoesValidas provide.
			int iD = int.Parse (positions[i]);
			Tile t = listaDiamantes[iD];
			t.ColocaDiamante ();
			// Only the first listed diamond is flagged gemaVerde.
			if (i == 0)
				t.gemaVerde = true;
			i++;
			certas.Add (t);
		}
		NormalizaGrid ();
	}// end AdicionaDiamantes
	
	public void NormalizaGrid() {
		// Removes each diamond tile from erradas, leaving only the empty tiles for wrong picks.
		for(int i=0;i<certas.Count;i++) {
			for(int j=0;j<erradas.Count;j++) {
				if (certas[i] == erradas[j]) {
					erradas.RemoveAt(j);
					break;
				}
			}
		}

		for(int i=0;i<rows;i++) {
			for(int j=0;j<cols;j++) {
				Tile tile = dic[i+","+j];
				// Only empty tiles get neighbour lists. The order is (i-1,j), (i+1,j), (i,j-1),
				// (i,j+1), then the diagonals (i-1,j+1), (i+1,j+1), (i+1,j-1), (i-1,j-1).
				// Neighbours off the board stay null, so corner tile (0,0) gets only tile2, tile4
				// and tile6.
				if (tile.diamante == false) {
					Tile tile1 = null;
					Tile tile2 = null;
					Tile tile3 = null;
					Tile tile4 = null;
					Tile tile5 = null;
					Tile tile6 = null;
					Tile tile7 = null;
					Tile tile8 = null;

					if (dic.ContainsKey((i-1)+","+j))
						tile1 = dic[(i-1)+","+j];
					if (dic.ContainsKey((i+1)+","+j))
						tile2 = dic[(i+1)+","+j];
					if (dic.ContainsKey(i+","+(j-1)))
						tile3 = dic[i+","+(j-1)];
					if (dic.ContainsKey(i+","+(j+1)))
						tile4 = dic[i+","+(j+1)];
					if (dic.ContainsKey((i-1)+","+(j+1)))
						tile5 = dic[(i-1)+","+(j+1)];
					if (dic.ContainsKey((i+1)+","+(j+1)))
						tile6 = dic[(i+1)+","+(j+1)];
					if (dic.ContainsKey((i+1)+","+(j-1)))
						tile7 = dic[(i+1)+","+(j-1)];
					if (dic.ContainsKey((i-1)+","+(j-1)))
						tile8 = dic[(i-1)+","+(j-1)];
					
					tile.AdicionaTilesAoRedor(tile1, tile2, tile3, tile4, tile5, tile6, tile7, tile8);
				}
			}
		}
	}// end NormalizaGrid
}
