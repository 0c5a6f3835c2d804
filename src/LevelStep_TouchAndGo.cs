/*
 * Touch-and-go step in two phases: touched latches once Stato is ATERRA. Afterwards the step ends
 * when the aircraft is in VOLO above the current step's Distance height.
 */
using UnityEngine;

public class LevelStep_TouchAndGo : LevelStep
{
	private bool touched;
	
	public LevelStep_TouchAndGo ()
	{
	}
	
	public override void Update ()
	{
		if (touched) {
			// While touched, a Velocita below 50 calls GameOver on every frame it holds.
			if(Level.ActiveLevel.ActiveAircraft.Velocita<50){
				Level.ActiveLevel.GameOver (Localization.Get ("msg_speedfailed"));
			}
			
			if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.VOLO) {
				if (Level.ActiveLevel.ActiveAircraft.transform.position.y > Level.ActiveLevel.CurrentStep.Distance)
				{
					Accomplished = true;
					Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().AddAudioOkMessage();
					Level.ActiveLevel.NextStep();
				}
			}
		} else {
			if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.ATERRA) {
				touched = true;
			}
		}
	}
}
