// Stand-in for the game engine's legacy networking and its master server (UnityEngine, not rebuilt here), between
// instances of the game on this machine over loopback TCP. A server listens on 127.0.0.1; an RPC crosses as a line
// of text; connections, departures and RPCs reach the scripts on the main thread during a frame. The master
// server's room list is a folder of files, one a hosting process, that every instance here reads: MASTER_SERVER_DIR
// names it, else "masterserver" in the temp folder.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine {
	public enum RPCMode { All }
	public enum NetworkDisconnection { LostConnection }
	public enum NetworkConnectionError { NoError, ConnectionFailed }

	public class RPCAttribute : System.Attribute {
	}

	public struct NetworkPlayer {
		public string ipAddress;
	}

	public class HostData {
		public string ip;
		public int port;
		public int connectedPlayers;
	}

	public static class Network {
		class Peer {
			public TcpClient client;
			public StreamWriter writer;
			public NetworkPlayer player;
		}

		static List<Peer> peers = new List<Peer>();
		static ConcurrentQueue<System.Action> events = new ConcurrentQueue<System.Action>();
		static TcpListener listener;
		// Bumped by Disconnect, so that a connection still on its way is dropped.
		static int generation;
		internal static int port;
		public static bool isClient;
		public static bool useNat;

		public static bool isServer { get { return listener != null; } }
		public static NetworkPlayer[] connections { get { return peers.Select(p => p.player).ToArray(); } }

		public static bool HavePublicAddress() { return false; }

		static void Run(System.Action work) {
			new Thread(() => {
				try {
					work();
				} catch (System.Exception) {
				}
			}) { IsBackground = true }.Start();
		}// end Run

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			TcpListener server = new TcpListener(IPAddress.Loopback, listenPort);
			try {
				server.Start();
			} catch (SocketException) {
				// Another instance here holds the port, as another machine's server would: take a free one.
				server = new TcpListener(IPAddress.Loopback, 0);
				server.Start();
			}
			listener = server;
			port = ((IPEndPoint)server.LocalEndpoint).Port;
			int gen = generation;
			Run(() => {
				while (true) {
					TcpClient client = server.AcceptTcpClient();
					events.Enqueue(() => Joined(client, gen));
				}
			});
			return NetworkConnectionError.NoError;
		}// end InitializeServer

		public static NetworkConnectionError Connect(string IP, int remotePort) {
			int gen = generation;
			Run(() => {
				TcpClient client = new TcpClient();
				try {
					client.Connect(IP, remotePort);
				} catch (System.Exception) {
					events.Enqueue(() => {
						if (gen == generation)
							Engine.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
					});
					return;
				}
				events.Enqueue(() => Joined(client, gen));
			});
			return NetworkConnectionError.NoError;
		}// end Connect

		public static void Disconnect() {
			generation++;
			foreach (Peer p in peers)
				p.client.Close();
			peers.Clear();
			if (listener != null)
				listener.Stop();
			listener = null;
			isClient = false;
			MasterServer.Update();
		}// end Disconnect

		static void Joined(TcpClient client, int gen) {
			if (gen != generation) {
				client.Close();
				return;
			}
			Peer peer = new Peer { client = client, writer = new StreamWriter(client.GetStream()) { AutoFlush = true } };
			peer.player.ipAddress = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
			peers.Add(peer);
			StreamReader reader = new StreamReader(client.GetStream());
			Run(() => {
				try {
					for (string line; (line = reader.ReadLine()) != null;) {
						string[] rpc = line.Split('\t');
						events.Enqueue(() => Received(peer, rpc));
					}
				} finally {
					events.Enqueue(() => Left(peer));
				}
			});
			if (isServer) {
				MasterServer.Update();
				Engine.Broadcast("OnPlayerConnected", peer.player);
			} else {
				isClient = true;
			}
		}// end Joined

		static void Received(Peer peer, string[] rpc) {
			if (peers.Contains(peer))
				foreach (NetworkView view in Engine.All<NetworkView>())
					view.Call(rpc[0], rpc.Skip(1).ToArray());
		}// end Received

		static void Left(Peer peer) {
			if (!peers.Remove(peer))
				return;
			if (isServer) {
				MasterServer.Update();
				Engine.Broadcast("OnPlayerDisconnected", peer.player);
			} else {
				isClient = false;
				Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
			}
		}// end Left

		internal static void Send(string line) {
			foreach (Peer p in peers) {
				try {
					p.writer.WriteLine(line);
				} catch (IOException) {
				}
			}
		}// end Send

		internal static void Poll() {
			System.Action e;
			while (events.TryDequeue(out e))
				e();
		}// end Poll
	}

	public class NetworkView : Component {
		// RPCMode.All: here at once, and on the other instance when its frame reads the line.
		public void RPC(string name, RPCMode mode, params object[] args) {
			Call(name, args);
			Network.Send(name + "\t" + string.Join("\t", args));
		}// end RPC

		internal void Call(string name, object[] args) {
			foreach (Component c in gameObject.components) {
				System.Reflection.MethodInfo m = Engine.Method(c.GetType(), name, args.Length);
				if (m != null && m.IsDefined(typeof(RPCAttribute), true))
					Engine.Send(c, name, args);
			}
		}// end Call
	}

	public static class MasterServer {
		static string wanted;
		static string registered;

		static string Folder { get { return System.Environment.GetEnvironmentVariable("MASTER_SERVER_DIR") ?? Path.Combine(Path.GetTempPath(), "masterserver"); } }
		static string Room { get { return Path.Combine(Folder, System.Environment.ProcessId.ToString()); } }

		public static void RequestHostList(string gameTypeName) { wanted = gameTypeName; }

		// The rooms of the requested game whose hosting process still runs.
		public static HostData[] PollHostList() {
			List<HostData> rooms = new List<HostData>();
			foreach (string file in Directory.Exists(Folder) ? Directory.GetFiles(Folder) : new string[0]) {
				try {
					string[] room = File.ReadAllText(file).Split('\t');
					if (room[0] == wanted && !System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(file))).HasExited)
						rooms.Add(new HostData { ip = room[1], port = int.Parse(room[2]), connectedPlayers = int.Parse(room[3]) });
				} catch (System.Exception) {
				}
			}
			return rooms.ToArray();
		}// end PollHostList

		public static void RegisterHost(string gameTypeName, string gameName) {
			registered = gameTypeName;
			Update();
		}// end RegisterHost

		// The room counts the host among its players, and leaves the list when its server stops.
		internal static void Update() {
			if (registered != null && Network.isServer) {
				Directory.CreateDirectory(Folder);
				File.WriteAllText(Room + ".new", registered + "\t127.0.0.1\t" + Network.port + "\t" + (1 + Network.connections.Length));
				File.Move(Room + ".new", Room, true);
			} else {
				registered = null;
				if (File.Exists(Room))
					File.Delete(Room);
			}
		}// end Update
	}
}
