using UnityEngine;

/// <summary>
/// Matchmaking and messaging through the master server; status changes are dispatched as events.
/// </summary>
public class OnlineManager : EventListener {

	public const int STATUS_CONECTANDO_SE_AO_SERVIDOR = 1;
	public const int STATUS_AGUARDANDO_JOGADOR = 2;
	public const int STATUS_INICIA_PARTIDA = 3;
	public const int STATUS_AGUARDA_MOVIMENTO_OPONENTE = 4;
	public const int STATUS_JOGANDO = 5;
	public const int STATUS_PLAYER_DISCONECTED = 6;
	
	private static OnlineManager instance;
	
	private int remotePort = 25000;
	private bool useNAT = false;
	private bool connected = false;
	
	private string gameName;
	private int maxConnections;
	private float timeToConnect = 2f;
	public int statusAtual = STATUS_CONECTANDO_SE_AO_SERVIDOR;
	
	// GETTER INSTANCE
	public static OnlineManager Instance() {
		// Created lazily with its own NetworkView, needed for the RPCs.
		if (instance == null) {
			GameObject onlineManager = new GameObject("ONLINE MANAGER");
			instance = onlineManager.AddComponent<OnlineManager>();
			onlineManager.AddComponent<NetworkView>();
		}
		return instance;
	}// end instance

	public void Initialize(string gameName, int maxConnections) {
		this.gameName = gameName;
		this.maxConnections = maxConnections;
		CheckServers ();
	}// end Initialize

	// PROCURA SERVIDORES DISPONÍVEIS
	private void CheckServers() {
		ChangeStatus (STATUS_CONECTANDO_SE_AO_SERVIDOR);
		useNAT = !Network.HavePublicAddress ();
		Network.useNat = useNAT;
		MasterServer.RequestHostList (gameName);
		// Polls the host list after a fixed delay instead of waiting for a callback.
		Invoke ("Connect", timeToConnect);
	}// end CheckServers
	
	private void Connect() {
		// PEGA A LISTA DE SERVIDORES DISPONÍVEIS
		HostData[] availableRooms = MasterServer.PollHostList();
		string[] split = gameName.Split (new string[] {"."}, System.StringSplitOptions.None);
		// A game name ending in ".replay" always hosts, never joins.
		if (split [split.Length-1] != "replay" && availableRooms.Length > 0) {
			// SE HÁ SERVIDORES DISPONÍVEIS
			// ENTRA EM ALGUM QUE ESTEJA COM VAGA DISPONÍVEL
			for(int i=0;i<availableRooms.Length;i++) {
				// Joins the first room below maxConnections; hosts if none has room.
				if (availableRooms[i].connectedPlayers < maxConnections) {
					EnterRoom(availableRooms[i]);
					return;
				}// end if
			}// end for
			// SE NÃO HOUVER NENHUM DISPONÍVEL CRIA UMA NOVA
			CreateServer ();
		} else {
			// SE NÃO HOUVER JOGO DISPONÍVEIS CRIA UM NOVO SERVIDOR
			CreateServer();
		}
	}// end Connect
	
	private void CreateServer() {
		ChangeStatus (STATUS_AGUARDANDO_JOGADOR);
		Network.InitializeServer (maxConnections, remotePort, useNAT);
		MasterServer.RegisterHost (gameName, "Example Makers");
	}// end CreateServer
	
	private void EnterRoom(HostData room) {
		// The joining side starts by waiting for the host's move.
		ChangeStatus (STATUS_AGUARDA_MOVIMENTO_OPONENTE);
		Network.Connect (room.ip, room.port);
	}// end EnterRoom
	
	public void SendMessage(string msg) {
		// RPCMode.All also runs ReceiveMessage locally, so the sender handles its own message too.
		networkView.RPC ("ReceiveMessage", RPCMode.All, msg);
	}// end SendMessage
	
	void OnPlayerConnected(NetworkPlayer player) {
		ChangeStatus (STATUS_INICIA_PARTIDA);
	} // end OnPlayerConnected

	void OnDisconnectedFromServer(NetworkDisconnection info) {
		ChangeStatus (STATUS_PLAYER_DISCONECTED);
	} // end OnDisconnectedFromServer

	void OnPlayerDisconnected(NetworkPlayer player) {
		ChangeStatus (STATUS_PLAYER_DISCONECTED);
	} // end OnPlayerDisconnected

	public void ChangeStatus(int newStatus) {
		statusAtual = newStatus;
		Debug.Log ("dispachou o evento de status");
		DispatchEvent(new ChangeStatusEvent(newStatus));
	}// end ChangeStatus

	// RECEBE A MENSAGEM DO SERVIDOR / ALGUM OPONENTE
	[RPC]
	void ReceiveMessage(string msg) {
		DispatchEvent (new MessageEvent(msg));
	}// end ReceiveMessage
}
