using UnityEngine;

public class GUIRadarTarget : MonoBehaviour {
	
	public float Factor = 50000;
	public float Limit = 0.06f;
	
	private void FixedUpdate() {
		if (StateManager.ActiveStateManager != null) {
			Vector3 aircraft = StateManager.ActiveStateManager.AircraftPosition;
			float yaircraft = StateManager.ActiveStateManager.AircraftEulerAngles.y;
			
			// Hidden every tick first, so the marker vanishes when there is no target name or the
			// target's radar radius is beyond Limit.
			GetComponent<Renderer>().enabled = false;
			
			if (!string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName)) {
				Vector3 target = StateManager.ActiveStateManager.TargetPosition;
				float ytarget = StateManager.ActiveStateManager.TargetEulerAngles.y;
				
				float dist = Vector3.Distance(aircraft, target);
				// Limit is compared with the radar radius, distance divided by Factor.
				if (dist/Factor < Limit) {
					float x = aircraft.x - target.x;
					float z = aircraft.z - target.z;
					float relativeAngle = Mathf.Atan2(x, z) * Mathf.Rad2Deg -270 - yaircraft;
					float relativeBearing = relativeAngle + 90;
					float angle = -ytarget + yaircraft + relativeBearing;
					
					transform.localEulerAngles = new Vector3(0, 0, angle);
					// Radius on the radar is distance divided by Factor; a distance of 2500 with
					// Factor 50000 places the marker 0.05 units from the centre.
					transform.localPosition = new Vector3(0, dist/Factor, 0);
					
					GetComponent<Renderer>().enabled = true;
				}
			}
		}
	}
	
}
