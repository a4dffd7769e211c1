using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class OnlineTests {
	// An instance of the start program in its own process, driven by typed commands.
	class Instance : IDisposable {
		Process process;
		StringBuilder output = new StringBuilder();

		public Instance(string rooms) {
			ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
			start.Environment["MASTER_SERVER_DIR"] = rooms;
			start.Environment["PLAYERPREFS"] = Path.GetTempFileName();
			process = Process.Start(start);
			process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
		}

		public void Type(string command) {
			process.StandardInput.WriteLine(command);
			process.StandardInput.Flush();
		}

		// Waits for the text in what the program printed after the given point.
		public string Wait(string text, int from = 0) {
			for (int i = 0; i < 150; i++) {
				lock (output)
					if (output.ToString().IndexOf(text, from) >= 0)
						return output.ToString(from, output.Length - from);
				Thread.Sleep(100);
			}
			throw new Xunit.Sdk.XunitException("never printed " + text);
		}

		public bool Printed(string text) {
			lock (output)
				return output.ToString().Contains(text);
		}

		public string Look() {
			int from;
			lock (output)
				from = output.Length;
			Type("look");
			return Wait("end look", from);
		}

		public void Shows(Func<string, bool> seen) {
			for (int i = 0; !seen(Look()); i++)
				Assert.True(i < 50, "not shown" + output);
		}

		public void Dispose() {
			if (!process.HasExited)
				process.Kill();
		}
	}

	static string Closed(string look) {
		return Regex.Match(look, @"cubo at (\d+ \d+) rotation \(0, 180, 0\)").Groups[1].Value;
	}

	[Fact]
	public void TwoInstancesPlayOnlineAndEachMoveShowsOnTheOtherSide() {
		string rooms = Directory.CreateTempSubdirectory().FullName;
		using Instance host = new Instance(rooms), guest = new Instance(rooms);
		foreach (Instance side in new[] { host, guest }) {
			side.Wait("Loading level MainMenu");
			side.Type("tap MainMenu Multiplayer");
			side.Wait("Loading level MultiplayerSelect");
			side.Type("tap MultiplayerSelect Online");
			host.Shows(look => look.Contains(side == host ? "Wainting for player" : "Your turn!"));
		}
		// The host plays until a miss passes the turn to the other player ("humano"); each tile it opens opens on the other side.
		while (!host.Printed("humano")) {
			string tile = Closed(host.Look());
			host.Type("click " + tile);
			guest.Shows(seen => seen.Contains("cubo at " + tile + " rotation") && !seen.Contains("cubo at " + tile + " rotation (0, 180, 0)"));
			Thread.Sleep(300);
		}
		string move = Closed(guest.Look());
		guest.Type("click " + move);
		host.Shows(seen => !seen.Contains("cubo at " + move + " rotation (0, 180, 0)"));
		host.Dispose();
		guest.Shows(look => look.Contains("Player disconected!"));
	}

	// An online game here; a room listed with the given port and players, where players is not 0.
	static void Online(int port, int players) {
		string rooms = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("MASTER_SERVER_DIR", rooms);
		Play.Game("tap MainMenu Multiplayer", "tap MultiplayerSelect Online");
		string game = (string)typeof(OnlineManager).GetField("gameName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(OnlineManager.Instance());
		if (players > 0)
			File.WriteAllText(Path.Combine(rooms, Environment.ProcessId.ToString()), game + "\t127.0.0.1\t" + port + "\t" + players);
	}

	static string Status() { return OnlineMessage.Instance().text.Text; }

	// Hosts here and lets a bare connection join, as the other instance would.
	static TcpClient Hosted() {
		Online(0, 0);
		Play.Until(() => Network.isServer);
		TcpClient guest = new TcpClient();
		guest.Connect(IPAddress.Loopback, Network.port);
		Play.Until(() => OnlineManager.Instance().statusAtual == OnlineManager.STATUS_JOGANDO);
		return guest;
	}

	[Fact]
	public void AFullRoomIsPassedOverAndThisInstanceHostsItsOwn() {
		Online(1, 2);
		Play.Until(() => Network.isServer);
		Assert.Equal("Wainting for player", Status());
		HostData room = Assert.Single(MasterServer.PollHostList());
		Assert.Equal(Network.port, room.port);
		Assert.Equal(1, room.connectedPlayers);
	}

	[Fact]
	public void AFailedConnectionGoesBackToMatchmakingAndHostsOnceTheRoomIsGone() {
		TcpListener gone = new TcpListener(IPAddress.Loopback, 0);
		gone.Start();
		int port = ((IPEndPoint)gone.LocalEndpoint).Port;
		gone.Stop();
		Online(port, 1);
		Play.Until(() => Regex.Matches(Play.output.ToString(), "Could not connect to server").Count > 1);
		Assert.Equal(OnlineManager.STATUS_CONECTANDO_SE_AO_SERVIDOR, OnlineManager.Instance().statusAtual);
		File.Delete(Path.Combine(Environment.GetEnvironmentVariable("MASTER_SERVER_DIR"), Environment.ProcessId.ToString()));
		Play.Until(() => Network.isServer);
		Assert.Equal("Wainting for player", Status());
		Assert.Equal(Network.port, Assert.Single(MasterServer.PollHostList()).port);
	}

	[Fact]
	public void TheHostSendsTheDiamondsAndTheEndShowsThisSidesResult() {
		using TcpClient guest = Hosted();
		StreamReader reader = new StreamReader(guest.GetStream());
		Assert.StartsWith("ReceiveMessage\tpositions!" + Jogo.Instance().grid.diamondPosition, reader.ReadLine());
		Assert.Equal("Your turn!", Status());
		Jogo jogo = Jogo.Instance();
		for (int i = 0; i < 5; i++)
			Play.Click(jogo.grid.certas.Find(t => !t.gemaVerde));
		Assert.StartsWith("ReceiveMessage\topen!", reader.ReadLine());
		Assert.True(jogo.painelGameOver.transform.Find("textYouWin").gameObject.active);
		Assert.False(OnlineMessage.Instance().gameObject.active);
		Play.Until(() => Application.loadedLevelName == "MainMenu", 9);
	}

	[Fact]
	public void WhenTheOtherSideLeavesTheGameSaysSoAndReturnsToTheMenu() {
		Hosted().Close();
		Play.Until(() => Status() == "Player disconected!");
		Play.Until(() => Application.loadedLevelName == "MainMenu", 11);
		Play.Run(0.1f);
		Assert.False(Network.isServer);
	}
}
