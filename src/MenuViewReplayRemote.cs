/*
 * Remote replay controls: each button handler forwards one replay command (back, restart, play or
 * pause, view) to the active network manager and does nothing else locally.
 */
using UnityEngine;

public class MenuViewReplayRemote : MenuView
{
    public MenuViewReplayRemote()
    {
    }

    public override void InitView()
    {
        base.InitView();
    }

    public void Back()
    {
        NetworkManager.ActiveNetworkManager.ReplayBackServer();
    }

    public void Restart()
    {
        NetworkManager.ActiveNetworkManager.ReplayRestartServer();
    }

    public void PlayPause()
    {
        NetworkManager.ActiveNetworkManager.ReplayPlayPauseServer();
    }

    public void View()
    {
        NetworkManager.ActiveNetworkManager.ReplayViewServer();
    }
}
