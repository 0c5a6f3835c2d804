/*
 * Completes when, after its message is displayed, InputManager's Potenza drops below 0.3. It then
 * stops the message and highlight and advances the level.
 */
using UnityEngine;

public class LevelStep_ThrottleLow : LevelStep
{
	public LevelStep_ThrottleLow ()
	{
	}

	public LevelStep_ThrottleLow (TextMessageEntity me, string _target=null)
	{
		TargetName = _target;
		Message = me;
	}

	public override void Update ()
	{
		base.Update ();

		if (Displayed && InputManager.ActiveInputManager.Potenza < 0.3f) {
			Accomplished = true;
			Level.ActiveLevel.GUIMessage.Stop();
			
			StopEvidence();

			Level.ActiveLevel.NextStep ();
		}
	}
}
