/*
 * Confirmation screen: Reset clears stored preferences, then both Reset and Back return to
 * Settings.
 */
using UnityEngine;

public class MenuViewReset : MenuView
{
    public MenuViewReset()
    {
    }

    public void Back()
    {
        MenuMaster.instance.LoadView("Settings");
    }

    public void Reset()
    {
        Master.ResetPrefs();
        MenuMaster.instance.LoadView("Settings");
    }
}
