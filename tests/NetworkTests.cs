/*
 * Exercises the multiplayer lobby and match in the race scene through Network and MasterServer:
 * creating and registering a server, listing and joining hosts, direct connect, the shared
 * countdown, leaving players, and a remote car copy following its owner. Lobby starts with
 * isMultiplayer 1, so the lobby GUI shows instead of a race. Cars spawn only after Create or
 * Connect, and results are read from logged network calls and GUI texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	static Host Lobby() { return Play.Start("race", ("isMultiplayer", 1), ("botsCount", 1)); }
	static mainSceneScript Scene() { return Host.Race(); }

	[Fact]
	public void CreateStartsARegisteredServerWithItsOwnCarAndCamera()
	{
		Host host = Lobby();
		// With the default fields the lobby shows these labels in this order; empty strings are
		// dropped before comparing.
		Assert.Equal(new[] { "Create Game", "Name", "MyServer", "Create", "Direct Connect", "Address", "127.0.0.1", "Port", "5300", "Connect", "Join server", "Back" }, Play.Texts().Where(t => t != "").ToArray());
		// Typing replaces the name and port fields, so the server starts as Derby on 5301 instead
		// of MyServer on 5300.
		host.Run("type 400 110 Derby");
		host.Run("type 640 300 5301");
		string screen = host.Run("click 800 110");
		Assert.True(Network.isServer);
		Assert.Contains("log: server on port 5301", screen);
		MasterServer.RequestHostList("tricks5multi");
		HostData server = MasterServer.PollHostList().Single();
		// The server registers under game type tricks5multi, with the track as its comment and a
		// limit of five players.
		Assert.Equal(("Derby", "track1", 5301, 5), (server.gameName, server.comment, server.port, server.playerLimit));
		GameObject car = Scene().currentVhicle;
		// The host's car spawns at the origin, human and server-owned. The spare camera follows it
		// while the main camera and its listener are off.
		Assert.Equal(Vector3.zero, car.transform.position);
		Assert.True(car.GetComponent<CarControl>().human && car.GetComponent<CarControl>().isServer);
		Assert.Same(car.transform, Host.Lookup("tempCamera").GetComponent<CarCameras>().target);
		Assert.False(GameObject.Find("camera").GetComponent<Camera>().enabled || GameObject.Find("camera").GetComponent<AudioListener>().enabled);
		Assert.True(Play.Shown("minimapCamera"));
		Assert.Contains("Connected players: 1", Play.Texts());
		Assert.Contains("Start Game", Play.Texts());
	}

	[Fact]
	public void TheHostListIsAskedEveryTwoSecondsAndItsConnectJoins()
	{
		Host host = Lobby();
		host.Run("type 400 110 ");
		host.Run("click 800 110");
		MasterServer.RegisterHost("otherGame", "Other", "track2");
		// After another level loads, the listing shows only hosts of the lobby's game type, each
		// with its address, port and track.
		Application.LoadLevel("loading");
		host.Run("wait 0.04");
		Assert.Contains("MyServer 1 / 5", Play.Texts());
		Assert.Contains("[127.0.0.1:5300 ]", Play.Texts());
		Assert.Contains("track1", Play.Texts());
		Assert.DoesNotContain("Other 1 / 5", Play.Texts());
		// A host registered later is absent after 1 s but present after 2.1 s, consistent with the
		// list being requested every two seconds.
		MasterServer.RegisterHost("tricks5multi", "Late", "track1");
		host.Run("wait 1");
		Assert.DoesNotContain("Late 1 / 5", Play.Texts());
		host.Run("wait 1.1");
		Assert.Contains("Late 1 / 5", Play.Texts());
		// Connect joins as client 1, whose car spawns one slot further at (0, 0, 10), and a
		// playersCount RPC goes to all.
		string screen = host.Run("press Connect");
		Assert.True(Network.isClient);
		Assert.Equal(1, Scene().clientRespNumber);
		Assert.Equal(new Vector3(0, 0, 10), Scene().currentVhicle.transform.position);
		Assert.Contains("log: connected to 127.0.0.1:5300", screen);
		Assert.Contains("log: RPC playersCount(1) to All", screen);
	}

	[Fact]
	public void DirectConnectNeedsANumberPortAndBackLoadsGarage()
	{
		Host host = Lobby();
		// A non-numeric port throws a FormatException inside OnGUI and leaves the lobby
		// unconnected. A numeric port with no server behind it only logs.
		host.Run("type 640 300 abc");
		Assert.Contains("log: FormatException in mainSceneScript.OnGUI", host.Run("click 800 300"));
		Assert.False(Network.isClient);
		Assert.Contains("Direct Connect", Play.Texts());
		host.Run("type 640 300 5302");
		host.Run("type 300 300 localhost");
		Assert.Contains("log: no server at localhost:5302", host.Run("click 800 300"));
		Assert.False(Network.isClient);
		Assert.Contains("Direct Connect", Play.Texts());
		host.Run("click 100 590");
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void StartGameCountsDownOnEveryPeerAndHandsTheButtonsAtGo()
	{
		Host host = Lobby();
		host.Run("click 800 110");
		CarControl car = Scene().currentVhicle.GetComponent<CarControl>();
		// Start Game sends StartCountDown to all and hides itself. The buttons stay hidden until
		// StartGame at GO, after which the car's throttleButton is the scene's buttonUp.
		Assert.Contains("log: RPC StartCountDown() to All", host.Run("click 480 250"));
		Assert.True(car.isCountDownStart);
		Assert.DoesNotContain("Start Game", Play.Texts());
		Assert.False(Play.Shown("buttonUp"));
		string said = host.Run("wait 3.5");
		Assert.Contains("Label GO!!!", said);
		Assert.Contains("log: RPC StartGame() to All", said);
		Assert.True(car.isGameStart && Play.Shown("buttonUp") && Play.Shown("buttonLeft"));
		Assert.Same(Scene().buttonUp, car.throttleButton);
		host.Run("wait 1");
		// Pause and then Garage save the stunt score 12 as money and load the garage.
		host.Run("click 900 110");
		Assert.Contains("Pause", Play.Texts());
		car.GetComponent<StuntDetect>().score = 12;
		host.Run("click 580 420");
		Assert.Equal(12, PlayerPrefs.GetInt("playerMoney"));
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void AClientWaitsForPlayersOnceTheServersLevelReachesIt()
	{
		Host host = Lobby();
		host.Run("click 800 110");
		// After race is reloaded, the buffered SetLevel RPC reaches a joining client. That client
		// then shows Waiting for players with no Start button, and its car sits at the origin.
		Application.LoadLevel("race");
		host.Run("wait 0.02");
		Assert.Contains("log: buffered RPC SetLevel(0) reaches mainSceneObject", host.Run("click 800 300"));
		Assert.True(Network.isClient);
		host.Run("wait 0.02");
		Assert.Contains("Waiting for players...", Play.Texts());
		Assert.DoesNotContain("Start Game", Play.Texts());
		Assert.Equal(Vector3.zero, Scene().currentVhicle.transform.position);
	}

	[Fact]
	public void ALeavingPlayerIsRemovedAndLosingTheServerReloads()
	{
		Host host = Lobby();
		host.Run("click 800 110");
		// A copy owned by a second player buffers a StartGame call. On that player's disconnect,
		// the copy and its one buffered RPC are removed, the host's car stays, and the count falls
		// from 2 to 1.
		var other = new NetworkPlayer(1);
		GameObject copy = (GameObject)Object.Instantiate(Scene().currentVhicle);
		copy.GetComponent<NetworkView>().owner = other;
		copy.GetComponent<NetworkView>().RPC("StartGame", RPCMode.OthersBuffered);
		Scene().connectedPlayers = 2;
		int buffered = Network.buffered.Count;
		GameObject.Find("mainSceneObject").SendMessage("OnPlayerDisconnected", other);
		host.Run("wait 0.02");
		Assert.False(copy);
		Assert.Equal(buffered - 1, Network.buffered.Count);
		Assert.True(Scene().currentVhicle);
		Assert.Equal(1, Scene().connectedPlayers);

		// Setting _visible shows a dialog with the connection count. Disconnecting there returns
		// to the lobby with the main camera on, and the old address no longer answers.
		Scene()._visible = true;
		host.Run("wait 0.02");
		Assert.Contains("Connected: 0", Play.Texts());
		string screen = host.Run("click 480 350");
		Assert.Contains("log: disconnected", screen);
		Assert.False(Network.isServer);
		Assert.Contains("Create Game", Play.Texts());
		Assert.True(GameObject.Find("camera").GetComponent<Camera>().enabled);
		Assert.Contains("log: no server at 127.0.0.1:5300", host.Run("click 800 300"));
		// A second lobby creates a server again, and the other dialog button quits the
		// application.
		Lobby().Run("click 800 110");
		Scene()._visible = true;
		host.Run("wait 0.02");
		host.Run("click 480 420");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ARemoteCopyFollowsTheOwnersCarAndReadsNoInput()
	{
		Host host = Lobby();
		host.Run("click 800 110");
		// A send rate of 5 gives one state send every 0.2 s, the pace the position checks at the
		// end expect.
		Network.sendRate = 5;
		CarControl mine = Scene().currentVhicle.GetComponent<CarControl>();
		GameObject remote = (GameObject)Object.Instantiate(mine.gameObject);
		remote.GetComponent<NetworkView>().owner = new NetworkPlayer(1);
		// Both cars are released, but only the locally owned one reads the Accel axis. The copy's
		// camera and listener stay off.
		mine.isGameStart = remote.GetComponent<CarControl>().isGameStart = true;
		host.Run("axis Accel 1");
		host.Run("wait 0.5");
		Assert.Equal(1f, mine.GetComponent<VehicleParent>().accelInput);
		Assert.Equal(0f, remote.GetComponent<VehicleParent>().accelInput);
		Assert.False(remote.GetComponent<CarControl>().camera.GetComponent<Camera>().enabled);
		Assert.False(remote.GetComponent<CarControl>().camera.GetComponent<AudioListener>().enabled);
		Assert.True(mine.camera.GetComponent<Camera>().enabled);

		// The state is written as position, rotation and hit points, so the reader must call
		// Serialize in that same order to get the values back.
		var written = new BitStream();
		mine.SendMessage("OnSerializeNetworkView", written, new NetworkMessageInfo());
		var read = new BitStream(written);
		Vector3 position = Vector3.zero;
		Quaternion rotation = Quaternion.identity;
		float hitPoints = 0;
		read.Serialize(ref position);
		read.Serialize(ref rotation);
		read.Serialize(ref hitPoints);
		Assert.Equal((mine.transform.position, 1000f), (position, hitPoints));

		// The loop waits up to 12 frames of 0.02 s for a send. Hit points and rotation then apply
		// at once, while the position starts at zero and is expected near 10 after 0.1 s and 20
		// after 0.2 s.
		mine.transform.position = new Vector3(0, 0, 20);
		mine.transform.rotation = Quaternion.Euler(0, 90, 0);
		mine.hitPoints = 700;
		for (int frame = 0; frame < 12 && remote.GetComponent<CarControl>().hitPoints != 700; frame++)
			host.Run("wait 0.02");
		Assert.Equal(700f, remote.GetComponent<CarControl>().hitPoints);
		Assert.Equal(new Vector3(0, 90, 0).ToString(), remote.transform.eulerAngles.ToString());
		Assert.Equal(Vector3.zero, remote.transform.position);
		host.Run("wait 0.1");
		Assert.Equal(10f, remote.transform.position.z, 1);
		host.Run("wait 0.1");
		Assert.Equal(20f, remote.transform.position.z, 1);
	}
}
