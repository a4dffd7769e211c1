/*
 * String names of audio clips. SoundManager.PlaySound matches them against each clip's name, so
 * each must equal its asset's name exactly.
 */
using UnityEngine;

public class SoundList : MonoBehaviour {
	public  const string INTERFACE_CLICK = "BotaoInterface";
	public  const string WIN = "WIN";
	public  const string LOSE = "LOSE";
	public	const string SWITCH_TURN = "SwitchTurn";	
	public	const string ACHOU_DIAMANTE_PLAYER = "AchouDiamante2";	
	public	const string ACHOU_DIAMANTE_IA = "AchouDiamante";	
	public	const string ACHOU_NUMERO = "AchouNumero";	
}
