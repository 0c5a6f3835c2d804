/*
 * Links the game, as the server, with the remote control, as its client, and keeps
 * Master.RemoteControlled true while a client is connected. Each client-side method sends an RPC
 * to the server. The server-side handlers either reload the menu scene or drive
 * ReplayManager.instance, so the remote can start, pause, restart, leave or re-view a replay.
 */
using UnityEngine;

/// <summary>
/// Rete tra il gioco (server) e il telecomando (client).
/// </summary>
public class NetworkManager : MonoBehaviour
{
	public static NetworkManager ActiveNetworkManager;

	/// <summary>
	/// Indirizzo del server per il client: di base questa macchina.
	/// </summary>
	public string ServerAddress = "localhost";
	public int Port = 25000;
	[HideInInspector]
	public string ServerIP = string.Empty;
	[HideInInspector]
	public NetworkPlayer clientPlayer;

	void Awake()
	{
		ActiveNetworkManager = this;
	}

	public void StartServer()
	{
		// One connection only, on Port, without NAT punchthrough.
		Network.InitializeServer(1, Port, false);
	}

	public void CloseServer()
	{
		Network.Disconnect();
		Master.RemoteControlled = false;
	}

	public void StartClient()
	{
		ServerIP = string.Empty;
		// ServerIP stays empty until OnConnectedToServer fills it, so while empty the client is
		// not yet connected.
		Network.Connect(ServerAddress, Port);
	}

	public void StopClient()
	{
		Network.Disconnect();
		ServerIP = string.Empty;
	}

	void OnConnectedToServer()
	{
		ServerIP = ServerAddress;
	}

	void OnPlayerConnected(NetworkPlayer player)
	{
		clientPlayer = player;
		Master.RemoteControlled = true;
	}

	void OnPlayerDisconnected(NetworkPlayer player)
	{
		Master.RemoteControlled = false;
	}

	#region Richieste del telecomando al server
	public void LoadNetworkMenuServer()
	{
		GetComponent<NetworkView>().RPC("LoadNetworkMenu", RPCMode.Server);
	}

	public void LoadReplayServer()
	{
		GetComponent<NetworkView>().RPC("LoadReplay", RPCMode.Server);
	}

	public void ReplayBackServer()
	{
		GetComponent<NetworkView>().RPC("ReplayBack", RPCMode.Server);
	}

	public void ReplayRestartServer()
	{
		GetComponent<NetworkView>().RPC("ReplayRestart", RPCMode.Server);
	}

	public void ReplayPlayPauseServer()
	{
		GetComponent<NetworkView>().RPC("ReplayPlayPause", RPCMode.Server);
	}

	public void ReplayViewServer()
	{
		GetComponent<NetworkView>().RPC("ReplayView", RPCMode.Server);
	}
	#endregion

	#region Sul server
	[RPC]
	void LoadNetworkMenu()
	{
		// Cleared so that MenuMaster.Start, which opens the view named by ActiveMenu, does not
		// reopen the last one.
		Master.ActiveMenu = string.Empty;
		Application.LoadLevel("menu");
	}

	[RPC]
	void LoadReplay()
	{
		ReplayManager.instance.StartReplay();
	}

	[RPC]
	void ReplayBack()
	{
		ReplayManager.instance.Back();
	}

	[RPC]
	void ReplayRestart()
	{
		ReplayManager.instance.Restart();
	}

	[RPC]
	void ReplayPlayPause()
	{
		ReplayManager.instance.PlayPause();
	}

	[RPC]
	void ReplayView()
	{
		ReplayManager.instance.View();
	}
	#endregion
}
