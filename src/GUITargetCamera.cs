/*
 * Places an inset camera at the active aircraft, aimed at the current step's target object.
 */
using UnityEngine;

public class GUITargetCamera : MonoBehaviour {
	
	void Start () {
		// Height is scaled by the aspect ratio so that the inset viewport is square in pixels.
		GetComponent<Camera>().rect = new Rect(0.84f, 0.7f, 0.15f, 0.15f * Screen.width / Screen.height);
	}
	
	void OnEnable() {
		GetComponent<Camera>().enabled = true;
	}
	
	void OnDisable() {
		GetComponent<Camera>().enabled = false;
	}
	
	void FixedUpdate () {
		if (Level.ActiveLevel.CurrentStep != null && Level.ActiveLevel.CurrentStep.TargetGO != null) {
			transform.position = Level.ActiveLevel.ActiveAircraft.transform.position;
			GetComponent<Camera>().transform.LookAt(Level.ActiveLevel.CurrentStep.TargetGO.transform.position);
		}
	}
	
}
