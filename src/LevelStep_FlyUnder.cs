/*
 * Waits for timeLeft to run out, then checks altitude: below AltLimit passes the step, and
 * anything else ends the game.
 */
using UnityEngine;

public class LevelStep_FlyUnder : LevelStep {

    /// <summary>
    /// Reduced by frame time on each Update; the altitude check runs on every frame once this value
    /// has gone negative.
    /// </summary>
    public float timeLeft = 10;

    public LevelStep_FlyUnder() {
    
    }

    public override void Update() {
        if (timeLeft < 0) {
            if (Level.ActiveLevel.ActiveAircraft.Altitude < AltLimit) {
                Accomplished = true;
                Level.ActiveLevel.NextStep();
            }
            else {
                Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
            }
        }
        else {
            timeLeft -= Time.deltaTime;
        }
    }

}
