/*
 * Completes when Stato is ATTERRATOHANGAR and AtterratoIn equals TargetName, so the step can pass
 * only if a matching target was supplied.
 */
using UnityEngine;

public class LevelStep_LandingHangar : LevelStep {

    public LevelStep_LandingHangar() {
    }

    public LevelStep_LandingHangar(TextMessageEntity me, string _target = null) {
        TargetName = _target;
        Message = me;
    }

    public override void Update() {
        if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.ATTERRATOHANGAR && Level.ActiveLevel.ActiveAircraft.AtterratoIn == TargetName) {
			Accomplished = true;
            // Adds one to a persistent LANDAIRBASE counter in PlayerPrefs, counting from 0 when
            // the key is absent.
            PlayerPrefs.SetInt("LANDAIRBASE", PlayerPrefs.GetInt("LANDAIRBASE",0) + 1);
            StopEvidence();
            Level.ActiveLevel.GUIMessage.Stop();
            Level.ActiveLevel.NextStep();
        }
    }
}
