/*
 * Online status overlay for the game scene. Awake starts matchmaking or a direct rematch
 * connection and subscribes to OnlineManager status events. OnChangeEvent shows a message for each
 * status and, on the host, places the diamonds and sends their positions. Offline, the whole
 * object is disabled.
 */
using UnityEngine;

public class OnlineMessage : MonoBehaviour {
	private static OnlineMessage instance;
	
	public SpriteText text;
	public Grid grid;
	public PackedSprite panel;
	public PackedSprite load;
	public static bool gameOver;

	public static OnlineMessage Instance() {
		return instance;
	}// end Instance
	
	void Awake () {
		instance = this;
		if (MultiplayerSelect.isOnline) {
		OnlineManager.Instance().AddEventListener (ChangeStatusEvent.CHANGE_STATUS_EVENT, OnChangeEvent);
		// On a replay host, the name ends in "replay", which OnlineManager.Connect uses to skip
		// the room search and host directly. A replay guest connects straight to the address saved
		// in connectionIP.
		if (MultiplayerSelect.replay && MultiplayerSelect.isServer) {
			OnlineManager.Instance ().Initialize ("com.selridor.diamondrush.replay", 2);
		} else if (MultiplayerSelect.replay && MultiplayerSelect.isServer == false) {
			// The one-second delay gives the rematch host time to start its server before the
			// guest connects.
			Invoke("TryConnectReplay", 1f);
		} else {
			OnlineManager.Instance ().Initialize ("com.selridor.diamondrush", 2);
		}
		// Called directly so the panel shows "Connecting" before OnlineManager raises any event.
		OnChangeEvent(new ChangeStatusEvent(OnlineManager.STATUS_CONECTANDO_SE_AO_SERVIDOR));
		} else {
			gameObject.SetActiveRecursively(false);
		}
	}// end Awake
	
	void TryConnectReplay() {
		Network.Connect(MultiplayerSelect.connectionIP, 25000);
		OnChangeEvent(new ChangeStatusEvent(OnlineManager.STATUS_CONECTANDO_SE_AO_SERVIDOR));
	}// end TryConnectReplay
	
	void OnFailedToConnect(NetworkConnectionError error) {
		Debug.Log("Could not connect to server: "+ error);
		// A rematch guest shows the waiting message and retries the same address at once, with no
		// limit on attempts.
		if (MultiplayerSelect.replay) {
			OnlineManager.Instance().ChangeStatus(OnlineManager.STATUS_AGUARDANDO_JOGADOR);
			TryConnectReplay();
		} else {
			// A listed room that could not be joined: back to matchmaking, which hosts when no room is free.
			OnlineManager.Instance ().Initialize ("com.selridor.diamondrush", 2);
		}
	}// end OnFailedToConnect
	
	void OnChangeEvent(TheEvent e) {
		Debug.Log ("OnChangeStatus");
		// After the match ends, status changes no longer reopen the panel.
		if (gameOver)
			return;
		panel.gameObject.active = true;
		text.renderer.active = true;
		load.renderer.active = true;
		ChangeStatusEvent evnt = e as ChangeStatusEvent;
		if (evnt.status == OnlineManager.STATUS_CONECTANDO_SE_AO_SERVIDOR) {
			text.Text = "Connecting to server";
		} else if (evnt.status == OnlineManager.STATUS_AGUARDANDO_JOGADOR) {
			text.Text = "Wainting for player";
		} else if (evnt.status == OnlineManager.STATUS_INICIA_PARTIDA) {
			text.Text = "Start game";
			// Only the server places diamonds and sends "positions!" plus the layout, then takes
			// the first turn. Its ChangeStatus reenters this handler with STATUS_JOGANDO.
			if (Network.isServer) {
				MultiplayerSelect.isServer = true;
				grid.AdicionaDiamantes();
				OnlineManager.Instance().SendMessage("positions!"+grid.diamondPosition);
				OnlineManager.Instance().ChangeStatus(OnlineManager.STATUS_JOGANDO);
			}
		} else if (evnt.status == OnlineManager.STATUS_JOGANDO) {
			// Stores the peer's address for a later rematch; this assumes at least one connection
			// exists.
			MultiplayerSelect.connectionIP = Network.connections[0].ipAddress;
			text.Text = "Your turn!";
			Invoke ("DesativaTexto", 1);
		} else if (evnt.status == OnlineManager.STATUS_AGUARDA_MOVIMENTO_OPONENTE) {
			text.Text = "Oponent's turn";
		} else if (evnt.status == OnlineManager.STATUS_PLAYER_DISCONECTED) {
			text.Text = "Player disconected!";
			// Returns to the menu 10 seconds after a disconnect.
			Invoke ("Exit", 10);
		}
		
	}// end OnChangeEvent
	
	void Exit() {
		Application.LoadLevel ("MainMenu");
	}
	
	void DesativaTexto() {
		panel.gameObject.active = false;
		text.renderer.active = false;
		load.renderer.active = false;
	}// end DesativaTexto

	void FixedUpdate() {
		// Spins the loading icon 1 degree per physics step, which is 50 degrees a second at a 0.02
		// s fixed step.
		load.transform.Rotate (0, 0, 1);
	}
}
