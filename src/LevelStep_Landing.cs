/*
 * Completes the step, stops evidence and the GUI message, and advances the level once the aircraft
 * is in any of several landed states.
 */
using UnityEngine;

public class LevelStep_Landing : LevelStep {

    public LevelStep_Landing() {
        
    }

    public LevelStep_Landing(TextMessageEntity me) {
        Message = me;
    }

    public override void Update() {
        // Because && binds tighter than ||, the Velocita < 2 limit applies only to ATERRA;
        // ATTERRATOBASE, ATTERRATOHANGAR and APPONTATO pass at any speed.
        if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.ATERRA && Level.ActiveLevel.ActiveAircraft.Velocita < 2 || Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.ATTERRATOBASE || Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.ATTERRATOHANGAR || Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.APPONTATO) {
            Accomplished = true;
            StopEvidence();
            Level.ActiveLevel.GUIMessage.Stop();
            Level.ActiveLevel.NextStep();
        }
    }

}
