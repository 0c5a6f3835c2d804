/*
 * Launch step: after its message is displayed, it swaps to a second hint once the aircraft leaves
 * LANCIOPRONTO. It completes when the aircraft is in VOLO faster than 10 and farther than Distance
 * from the active carrier.
 */
using UnityEngine;


public class LevelStep_Launch : LevelStep
{
	protected bool step1passed;	

	public override void Update ()
	{
        base.Update();

        if(Displayed)
        {
            // step1passed makes the hint swap run once, so the message is not restarted on every
            // later frame.
            if(Level.ActiveLevel.ActiveAircraft.Stato != Aircraft.eAereoState.LANCIOPRONTO && !step1passed)
            {
                step1passed=true;
			    Level.ActiveLevel.GUIMessage.Stop();

			    StopEvidence();
                
                ResetEvidenceTarget();
                Message.evidenceTargetName = "Help";
                Message.evidenceVerb = "up";
			    Level.ActiveLevel.GUIMessage.DisplayMessage(Localization.Get("msg_tutorial00_40"), 2000);
			    ShowEvidence();
			}
            
            if(Level.ActiveLevel.ActiveAircraft.Stato==Aircraft.eAereoState.VOLO && Level.ActiveLevel.ActiveAircraft.Velocita>10)
		    {
                if((
                    Level.ActiveLevel.ActiveAircraft.transform.position -
                    Level.ActiveLevel.ActiveCarrier.transform.position).magnitude > Distance
                    )
                {
				    Accomplished = true;
				    Level.ActiveLevel.GUIMessage.Stop();
				    
				    StopEvidence();
				    Level.ActiveLevel.NextStep();
			    }
		    }
        }
	}

}
