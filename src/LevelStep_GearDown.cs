using UnityEngine;

public class LevelStep_GearDown : LevelStep {

    public LevelStep_GearDown() {
    
    }

    public LevelStep_GearDown(TextMessageEntity me, string _target = null) {
        TargetName = _target;
        Message = me;
    }

    public override void Update() {
        base.Update();
        // Hide the hint as soon as lowering starts, but the step completes only once the gear is
        // fully DOWN.
        if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.TODOWN) {
            StopEvidence();        
        }

        if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.DOWN) {
            Accomplished = true;
            StopEvidence();
            Level.ActiveLevel.GUIMessage.Stop();
            Level.ActiveLevel.NextStep();
        }
    }
}
