/*
 * Uses the same proximity and altitude-ceiling checks as a fly-to step, but compares raw world y
 * with AltLimit instead of the aircraft's Altitude. It does not call base Update or stop evidence.
 */
using UnityEngine;

public class LevelStep_FlyToAbs : LevelStep {

    private float timeLeft;

    public LevelStep_FlyToAbs() {

    }

    public override void Init() {
        base.Init();
        timeLeft = 3;
    }

    public override void Update() {
        // TargetGO must already be set before the first Update, because it is dereferenced here
        // without a null check.
        if (Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, TargetGO.transform.position) < Distance) {
            Accomplished = true;
            Level.ActiveLevel.NextStep();
        }

        if (AltLimit > 0) {
            if (Level.ActiveLevel.ActiveAircraft.transform.position.y > AltLimit) {
                if (timeLeft<0) 
                    Level.ActiveLevel.GameOver(Localization.Get("msg_radarfailed"));
                else
                    timeLeft -= Time.deltaTime;
            }
            else {
                timeLeft = 3;
            } 
        }
    }

}
