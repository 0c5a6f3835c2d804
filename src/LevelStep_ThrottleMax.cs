using UnityEngine;

public class LevelStep_ThrottleMax : LevelStep
{
	public LevelStep_ThrottleMax ()
	{
	}

	public LevelStep_ThrottleMax (TextMessageEntity me, string _target=null)
	{
		TargetName = _target;
		Message = me;
	}

	/// <summary>
	/// Completes only at full throttle, however long the message plays.
	/// </summary>
	public override void Update ()
	{
		base.Update ();
		

		// The throttle has to be above 0.95, close to full.
		if (Displayed && InputManager.ActiveInputManager.Potenza > 0.95f) {
			Accomplished = true;
			Level.ActiveLevel.GUIMessage.Stop();
			
			StopEvidence();
			Level.ActiveLevel.NextStep ();
		}
	}
}
