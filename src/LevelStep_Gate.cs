/*
 * Only enforces an altitude ceiling: while AltLimit is positive, more than 3 seconds with world y
 * above it ends the game.
 */
using UnityEngine;

public class LevelStep_Gate : LevelStep {

    private float timeLeft;

    public LevelStep_Gate() {

    }

    public override void Init() {
        base.Init();
        timeLeft = 3;
    }

    public override void Update() {
        
        if (AltLimit > 0) {
            if (Level.ActiveLevel.ActiveAircraft.transform.position.y > AltLimit) {
                if (timeLeft < 0)
                    Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
                else
                    timeLeft -= Time.deltaTime;
            }
            else {
                timeLeft = 3;
            }
        }
    }

    /// <summary>
    /// Completion comes only through this public call, which marks the step done and advances the
    /// level.
    /// </summary>
    public void Pass() {
        Accomplished = true;
        Level.ActiveLevel.NextStep();
    }
}
