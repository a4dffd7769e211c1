/*
 * Base player component with a score, colour, game reference and type, plus an empty virtual Play
 * hook.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public const int myID = 1;
	
	private int _pontos;
	public Color color;
	public Jogo jogo; 
	public int playerType;

	public int pontos {
		get { return _pontos; }
		set { _pontos = value; }
	}
	public virtual void Play(){
		
	}
}
