/*
 * Before each cull, sets the global shadow distance to value when realtime shadows are enabled.
 */
using UnityEngine;

public class ShadowsQualityCamera : MonoBehaviour {

    public float value = 60;

    protected virtual void OnPreCull() {
        if(QualitySet.RealtimeShadows) {
            QualitySettings.shadowDistance = value;
        }
    }

}
