/*
 * Completes once the level's CameraView equals viewTarget (default 1), after its message is
 * displayed.
 */
using UnityEngine;

public class LevelStep_SwitchView : LevelStep
{
	private int viewTarget = 1;
	
	public LevelStep_SwitchView (TextMessageEntity me, string _target=null, int _viewTarget=1)
	{
		TargetName = _target;
		Message = me;
		viewTarget = _viewTarget;
	}
	
	public override void Init ()
	{
		base.Init ();
		
		// Clears Displayed after base.Init, so completion waits until Displayed is set again.
		Displayed = false;
	}
	
	public override void Update ()
	{
        base.Update();
		
		if (Displayed && Level.ActiveLevel.CameraView == viewTarget) {
			Accomplished = true;
			Level.ActiveLevel.GUIMessage.Stop();
			
			StopEvidence();
			Level.ActiveLevel.NextStep ();
		}
	}
}
