/*
 * Menu view with three button actions: Home and Replay go through the active NetworkManager, and
 * Restart reloads the current level after resetting the time scale.
 */
using UnityEngine;


public class MenuViewWinRemote : MenuView
{
	public UITexture Background;
	public override void InitView () {
		base.InitView();
		
		Background.mainTexture = Master.LoadingTexture;
	}
	
	
	public void Home ()
	{
		NetworkManager.ActiveNetworkManager.LoadNetworkMenuServer();
					
		Master.ActiveMenu = string.Empty;
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		Application.LoadLevel("menu");
	}
	public void Restart ()
	{
		// Time.timeScale carries over between level loads, so it is reset to normal speed before
		// reloading.
		Time.timeScale = 1.0f;
		Application.LoadLevel(Application.loadedLevelName);		
	}
	public void Replay ()
	{		
		NetworkManager.ActiveNetworkManager.LoadReplayServer();
	}
}
