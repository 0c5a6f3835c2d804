/*
 * Ends the game as soon as the aircraft is farther than Distance from TargetGO and applies a timed
 * AltLimit ceiling. Update never completes the step; completion happens only through Complete.
 */
using UnityEngine;

public class LevelStep_Follow : LevelStep {

    float timeLeft = 5;

    public LevelStep_Follow() {
        
    }

    public override void Update() {

        if (Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, TargetGO.transform.position) > Distance) {
            Level.ActiveLevel.GameOver(Localization.Get("msg_followfailed"));
        }

        
        // More than 5 seconds above AltLimit ends the game, and any frame below it refills the
        // timer.
        if (AltLimit > 0) {
            if (Level.ActiveLevel.ActiveAircraft.Altitude > AltLimit) {
                if (timeLeft < 0)
                    Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
                else
                    timeLeft -= Time.deltaTime;
            }
            else {
                timeLeft = 5;
            }
        }
    }

    public void Complete() {
        Accomplished = true;
        Level.ActiveLevel.NextStep();
    }

}
