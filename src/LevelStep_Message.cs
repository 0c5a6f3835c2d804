/*
 * Completes once its message has been displayed and GUIMessage is no longer showing, then advances
 * the level.
 */
using UnityEngine;

public class LevelStep_Message : LevelStep
{
	public LevelStep_Message ()
	{
	}

	public LevelStep_Message (TextMessageEntity me, string _target=null)
	{
		TargetName = _target;
		Message = me;
	}

	public override void Update ()
	{
        base.Update();

		if (Displayed && !Level.ActiveLevel.GUIMessage.isShowing()) {
			Accomplished = true;
			
			StopEvidence();
			Level.ActiveLevel.NextStep ();
		}
	}
}
