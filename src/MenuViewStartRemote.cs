/*
 * Remote start screen: StartLevel calibrates and resumes input, and endblur hands the background
 * texture to Master for loading.
 */
using UnityEngine;

public class MenuViewStartRemote : MenuView
{
    public UITexture Background;

    bool started;

    public MenuViewStartRemote()
    {
    }

    public override void InitView()
    {
        base.InitView();
    }

    void endblur()
    {
        Master.LoadingTexture = Background.mainTexture;
    }

    public void StartLevel()
    {
        // The started flag makes repeated StartLevel calls do nothing after the first.
        if (!started)
        {
            started = true;

            InputManager.ActiveInputManager.SetCalibration();
            InputManager.ActiveInputManager.SetResumed();
        }
    }
}
