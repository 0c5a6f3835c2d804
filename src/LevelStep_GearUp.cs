/*
 * Watches the gear the other way: evidence stops while the state is TOUP, and reaching UP marks
 * the step done, stops the GUI message and moves the level on.
 */
using UnityEngine;

public class LevelStep_GearUp : LevelStep {

    public LevelStep_GearUp() {
    }

    public LevelStep_GearUp(TextMessageEntity me, string _target = null) {
        TargetName = _target;
        Message = me;
    }

    public override void Update() {
        base.Update();
        if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.TOUP) {
            StopEvidence();        
        }

        if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.UP) {
            Accomplished = true;
            StopEvidence();
            Level.ActiveLevel.GUIMessage.Stop();
            Level.ActiveLevel.NextStep();
        }
    }
}
