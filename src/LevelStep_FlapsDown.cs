/*
 * Once its message has been displayed and the active aircraft's Flaps value is above 35, marks the
 * step done, stops the GUI message and evidence, and advances the level.
 */
using UnityEngine;

public class LevelStep_FlapsDown : LevelStep {

    public LevelStep_FlapsDown() {
    
    }

    public LevelStep_FlapsDown(TextMessageEntity me, string _target = null) {
        TargetName = _target;
        Message = me;
    }

    public override void Update() {
        base.Update();
        if (Displayed && Level.ActiveLevel.ActiveAircraft.Flaps > 35) {
            Accomplished = true;
            Level.ActiveLevel.GUIMessage.Stop();
            StopEvidence();
            Level.ActiveLevel.NextStep();        
        }
    }

}
