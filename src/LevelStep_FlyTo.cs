/*
 * Completes when the active aircraft gets closer than Distance to TargetGO, then stops evidence
 * and advances the level. While AltLimit is positive, flying above it drains a countdown that ends
 * the game once it runs out.
 */
using UnityEngine;

public class LevelStep_FlyTo : LevelStep {

    private float timeLeft;

    public LevelStep_FlyTo() {

    }

    public LevelStep_FlyTo(TextMessageEntity me, string _target = null) {
        TargetName = _target;
        Message = me;
    }

    public override void Init() {
        base.Init();
        // The grace period before a too-high flight fails starts at 3 seconds here, but each frame
        // back under AltLimit refills it to 5.
        timeLeft = 3;
    }

    public override void Update() {
        base.Update();
        if (TargetGO != null) {
            if (Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, TargetGO.transform.position) < Distance) {
                Accomplished = true;
                StopEvidence();
                Level.ActiveLevel.NextStep();
            }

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
    }

}
