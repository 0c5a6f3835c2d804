/*
 * Completes only when the aircraft's Stato is APPONTATO, then stops evidence and the GUI message
 * and advances the level; the stored TargetName is not checked.
 */
using UnityEngine;

public class LevelStep_LandingCarrier : LevelStep {

    public LevelStep_LandingCarrier() {
    }

    public LevelStep_LandingCarrier(TextMessageEntity me, string _target = null) {
        TargetName = _target;
        Message = me;
    }

    public override void Update() {
        if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.APPONTATO) {
            Accomplished = true;
            StopEvidence();
            Level.ActiveLevel.GUIMessage.Stop();
            Level.ActiveLevel.NextStep();
        }
    }
}
