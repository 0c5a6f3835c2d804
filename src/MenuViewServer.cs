/*
 * Server setup screen: InitView starts a server when needed and shows the local IP with help text.
 * Update rewrites the label every frame, and Back closes the server before returning to Settings.
 */
using UnityEngine;

public class MenuViewServer : MenuView
{
    public UILabel LblText;

    public MenuViewServer()
    {
    }

    public override void InitView()
    {
        base.InitView();

        // StartServer is skipped only when the app is both remote controlled and already the
        // server.
        if (!Master.RemoteControlled || !UnityEngine.Network.isServer)
        {
            NetworkManager.ActiveNetworkManager.StartServer();
        }

        LblText.text = string.Format(Localization.Get("serverhelp"), UnityEngine.Network.player.ipAddress) + "\n\n" + Localization.Get("networkhelp");
    }

    public void Back()
    {
        NetworkManager.ActiveNetworkManager.CloseServer();
        MenuMaster.instance.LoadView("Settings");
    }

    void Update()
    {
        // Once remote controlled, the second paragraph also names the client's IP.
        if (Master.RemoteControlled)
        {
            LblText.text = string.Format(Localization.Get("serverhelp"), UnityEngine.Network.player.ipAddress) + "\n\n" + string.Format(Localization.Get("networkhelp2"), NetworkManager.ActiveNetworkManager.clientPlayer.ipAddress);
        }
        else
        {
            LblText.text = string.Format(Localization.Get("serverhelp"), UnityEngine.Network.player.ipAddress) + "\n\n" + Localization.Get("networkhelp");
        }
    }
}
