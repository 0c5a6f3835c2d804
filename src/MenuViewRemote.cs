/*
 * Client search screen: InitView starts the network client and shows the local IP with help text.
 * Update waits for a server IP, announces it and goes Home one second later.
 */
using UnityEngine;

public class MenuViewRemote : MenuView
{
    public UILabel LblText;

    bool connected;

    public MenuViewRemote()
    {
    }

    public override void InitView()
    {
        base.InitView();
        connected = false;
        NetworkManager.ActiveNetworkManager.StartClient();
        LblText.text = string.Format(Localization.Get("serversearch"), UnityEngine.Network.player.ipAddress) + "\n\n" + Localization.Get("networkhelp");
    }

    public void Back()
    {
        NetworkManager.ActiveNetworkManager.StopClient();
        MenuMaster.instance.LoadView("Settings");
    }

    private void Update()
    {
        // A non-empty ServerIP counts as connected. The flag stops the message and the Invoke from
        // repeating every frame.
        if (!string.IsNullOrEmpty(NetworkManager.ActiveNetworkManager.ServerIP) && !connected)
        {
            connected = true;
            LblText.text = string.Format(Localization.Get("connectedto"), NetworkManager.ActiveNetworkManager.ServerIP);
            Invoke("Home", 1f);
        }
    }

    public void Home()
    {
        MenuMaster.instance.LoadView("Home");
    }
}
