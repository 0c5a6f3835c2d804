/*
 * Checks the network menu views and the relay of game state to a remote device. Menu builds a menu
 * with MenuMaster, NetworkView and NetworkManager, plus Settings, Home and the view under test,
 * then runs a frame so the start menu takes effect. The server and remote views open and close
 * network sessions and return to Settings on Back. The remote-side views send their actions as
 * server RPCs, which are recorded in Host.Rpcs. StateManager calls fill the remote's labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RemoteTests
{
	/// <summary>
	/// A menu with its network manager and a Settings and a Home view, plus the view under test.
	/// </summary>
	static T Menu<T>(string name, string start = "") where T : MenuView
	{
		World.Build();
		GameObject menu = new GameObject("Menu", typeof(MenuMaster), typeof(NetworkView), typeof(NetworkManager));
		World.Child(menu, "Settings", typeof(MenuView));
		World.Child(menu, "Home", typeof(MenuView));
		T view = World.Child(menu, name, typeof(UILabel), typeof(UITexture)).AddComponent<T>();
		// The view starts inactive, so only LoadView shows it. The start argument names the active
		// menu, and an unknown name falls back to Home.
		view.gameObject.SetActive(false);
		Master.ActiveMenu = start;
		Host.Frame();
		return view;
	}

	static string Text(GameObject view) { return view.GetComponent<UILabel>().text; }

	[Fact]
	public void ServerShowsItsAddressAndThenTheRemotes()
	{
		// Starting on Home hides Settings. Loading the server view makes this device the server
		// and shows its address followed by the help text.
		MenuViewServer server = Menu<MenuViewServer>("Server", "Home");
		Assert.False(GameObject.Find("Menu/Settings"));
		Assert.True(GameObject.Find("Menu/Home"));
		server.LblText = server.GetComponent<UILabel>();
		MenuMaster.instance.LoadView("Server");
		Assert.True(Network.isServer);
		Assert.False(GameObject.Find("Menu/Settings"));
		Assert.Equal("This device is the game: 127.0.0.1\n\n" + Localization.Get("networkhelp"), Text(server.gameObject));
		// A player connecting turns remote control on and appends the player's address. Back shuts
		// the server down, clears remote control and returns to Settings.
		NetworkManager.ActiveNetworkManager.SendMessage("OnPlayerConnected", new NetworkPlayer("10.0.0.7"));
		Host.Frame();
		Assert.True(Master.RemoteControlled);
		Assert.EndsWith("Remote connected from 10.0.0.7.", Text(server.gameObject));
		server.Back();
		Assert.False(Network.isServer || Master.RemoteControlled);
		Assert.Equal("Settings", Master.ActiveMenu);
		Assert.True(GameObject.Find("Menu/Settings"));
	}

	[Fact]
	public void RemoteConnectsToTheServerSetting()
	{
		MenuViewRemote remote = Menu<MenuViewRemote>("Remote", "Lost");
		Assert.True(GameObject.Find("Menu/Home") && !GameObject.Find("Menu/Remote"));
		remote.LblText = remote.GetComponent<UILabel>();
		// The remote connects to the ServerAddress setting and reports success on the next frame.
		// It switches to Home between 0.9 s and 1.1 s after that.
		NetworkManager.ActiveNetworkManager.ServerAddress = "game.local";
		MenuMaster.instance.LoadView("Remote");
		Assert.True(Network.isClient);
		Assert.StartsWith("Searching for the game from 127.0.0.1", Text(remote.gameObject));
		Host.Frame();
		Assert.Equal("Connected to game.local", Text(remote.gameObject));
		Host.Run(0.9f);
		Assert.Equal("Remote", Master.ActiveMenu);
		Host.Run(0.2f);
		Assert.Equal("Home", Master.ActiveMenu);
		remote.Back();
		Assert.False(Network.isClient);
		Assert.Equal("Settings", Master.ActiveMenu);
	}

	[Fact]
	public void RemoteViewsDriveTheGameAndTheReplay()
	{
		MenuViewStartRemote start = Menu<MenuViewStartRemote>("Start");
		start.Background = start.GetComponent<UITexture>();
		start.Background.mainTexture = new Texture2D();
		// endblur passes the background texture to Master.LoadingTexture, which the Win view later
		// shows.
		start.SendMessage("endblur");
		Assert.Same(start.Background.mainTexture, Master.LoadingTexture);
		Master.Paused = true;
		// Calibration keeps the acceleration from the first StartLevel call, not the zero read by
		// the second, and the game is unpaused.
		Input.acceleration = new Vector3(0, -1, 0);
		start.StartLevel();
		Input.acceleration = Vector3.zero;
		start.StartLevel();
		Assert.False(Master.Paused);
		Assert.Equal(new Vector3(0, -1, 0), InputManager.ActiveInputManager.Calibration);

		MenuViewWinRemote win = World.Child(MenuMaster.instance.gameObject, "Win", typeof(UITexture)).AddComponent<MenuViewWinRemote>();
		win.Background = win.GetComponent<UITexture>();
		MenuMaster.instance.LoadView("Win");
		Assert.Same(Master.LoadingTexture, win.Background.mainTexture);
		// Restart restores a timescale of 1 and reloads the current scene. Home loads the menu
		// scene with no active menu.
		Application.LoadLevel("scene1");
		Time.timeScale = 0;
		win.Restart();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("scene1", Application.loadedLevelName);
		win.Replay();
		win.Home();
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(string.Empty, Master.ActiveMenu);
		MenuViewReplayRemote replay = World.Child(MenuMaster.instance.gameObject, "Replay").AddComponent<MenuViewReplayRemote>();
		replay.Back();
		replay.Restart();
		replay.PlayPause();
		replay.View();
		// Each remote action becomes one RPC to the server, in call order. Replay sends LoadReplay
		// and Home sends LoadNetworkMenu.
		Assert.Equal(new[] { "LoadReplay", "LoadNetworkMenu", "ReplayBack", "ReplayRestart", "ReplayPlayPause", "ReplayView" }, Host.Rpcs.Select(r => r.Name));
		Assert.All(Host.Rpcs, r => Assert.Equal(RPCMode.Server, r.Mode));

		World.Level.gameObject.AddComponent<ReplayManager>();
		GameObject server = NetworkManager.ActiveNetworkManager.gameObject;
		// On the server side, the same names start the replay, switch the camera, leave the replay
		// and return to the menu.
		server.SendMessage("LoadReplay");
		Assert.True(Master.Replay);
		server.SendMessage("ReplayView");
		Assert.Equal(1, World.Level.CameraView);
		server.SendMessage("ReplayBack");
		Assert.False(Master.Replay);
		Application.LoadLevel("scene1");
		server.SendMessage("LoadNetworkMenu");
		Assert.Equal("menu", Application.loadedLevelName);

		// Reset deletes the saved LANDAIRBASE key and returns to Settings.
		PlayerPrefs.SetInt("LANDAIRBASE", 3);
		MenuViewReset reset = World.Child(MenuMaster.instance.gameObject, "Reset").AddComponent<MenuViewReset>();
		reset.Reset();
		Assert.False(PlayerPrefs.HasKey("LANDAIRBASE"));
		Assert.Equal("Settings", Master.ActiveMenu);
	}

	[Fact]
	public void StateIsRelayedToTheRemoteAndShownThere()
	{
		World.Build();
		World.At("Alpha", 0, 0, 100);
		World.Level.Steps.Add(new LevelStep_FreeFlight { TargetName = "Alpha" });
		// With remote control on and a server running, one frame sends SetTargetName, SetAircraft
		// and SetTarget to the other peers. The first of these carries the step's target name.
		Master.RemoteControlled = true;
		Network.InitializeServer(1, 25000, false);
		Host.Frame();
		Assert.Equal(new[] { "SetTargetName", "SetAircraft", "SetTarget" }, Host.Rpcs.Select(r => r.Name));
		Assert.Equal("Alpha", Host.Rpcs[0].Args[0]);
		Assert.All(Host.Rpcs, r => Assert.Equal(RPCMode.Others, r.Mode));

		// Host.Reset clears the recorded RPCs, and the level is removed so the client side runs
		// without one.
		Host.Reset();
		Master.RemoteControlled = false;
		Level.ActiveLevel = null;
		StateManager state = new GameObject("StateManager", typeof(NetworkView)).AddComponent<StateManager>();
		RemoteController remote = new GameObject("Remote").AddComponent<RemoteController>();
		remote.Controls = new GameObject("Controls");
		UILabel name = World.Child(remote.Controls, "Target", typeof(UILabel), typeof(GUI_Target_Name_Label)).GetComponent<UILabel>();
		Transform compass = World.Child(remote.Controls, "Compass", typeof(GUI_HUD_Compass)).transform;
		Network.Connect("localhost", 25000);
		Host.Frame();
		// On the client, the received name fills the target label, and a heading of 90 moves the
		// compass to x −1800, which is 90 × −20. Nothing is sent back.
		state.SetTargetName("Bravo");
		state.SetAircraft(Vector3.zero, new Vector3(0, 90, 0), 100, 500, -2, -2, false, 1, 10);
		Host.Frame();
		Assert.Equal("Bravo", name.text);
		Assert.Equal(-1800, compass.localPosition.x, 1);
		Assert.Empty(Host.Rpcs);
	}
}
