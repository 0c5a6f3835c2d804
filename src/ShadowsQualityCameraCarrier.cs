/*
 * Chooses a shadow distance from how far this object is from the active level's carrier:
 * OnCarrierShadowDistance within CarrierDistance, otherwise the inherited value.
 * checkCarrierDistance reschedules itself through Invoke, and OnPreCull applies the stored choice
 * without checking the realtime-shadows flag.
 */
using UnityEngine;

public class ShadowsQualityCameraCarrier : ShadowsQualityCamera {

    public float CarrierDistance = 400;
    public float OnCarrierShadowDistance = 400;
    private float currentValue;

	void Awake() {
        currentValue = OnCarrierShadowDistance;
        checkCarrierDistance();
	}

    public void Start() {
        this.Invoke("checkCarrierDistance", 2f);
    }

    protected override void OnPreCull() {
        QualitySettings.shadowDistance = currentValue;
    }

    private void checkCarrierDistance() {
        // Until a level and its carrier exist, it retries every second.
        if(Level.ActiveLevel == null || Level.ActiveLevel.ActiveCarrier == null) {
            this.Invoke("checkCarrierDistance", 1f);
            return;
        }
        float Distance = Vector3.Distance(transform.position, Level.ActiveLevel.ActiveCarrier.transform.position);
        if(Distance < CarrierDistance) {
            currentValue = OnCarrierShadowDistance;
        } else {
            currentValue = value;
        }
        // The next check comes later the farther away the carrier is: at 600 units it waits 3 s,
        // and under 200 units it waits 1 s.
        this.Invoke("checkCarrierDistance", Mathf.Max(1, Distance / 200));
    }

}
