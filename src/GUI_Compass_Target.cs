/*
 * Rotates a compass pointer toward the current target on each fixed step, using the aircraft's
 * position and heading, and hides the pointer sprite when there is no target name. The unclamped
 * angle is stored in the static EffectiveAngle so hasCorrectHeading can be asked without an
 * instance. The drawn angle is kept out of the band between the two limits.
 */
using UnityEngine;



public class GUI_Compass_Target : MonoBehaviour

{

	public UISprite PointTo;

	public float compassLimitLow = 65.0f; // targets are blocked to appear between these two values

	public float compassLimitHigh = 295.0f;

	[HideInInspector]

	public float TargetAngle;

	public static float EffectiveAngle = 0;



	public static bool hasCorrectHeading() {

		// Checks the fixed 65 to 295 band, not the instance limits, and returns true when the
		// unclamped angle lies outside that band.
		return !(EffectiveAngle < 295.0f && EffectiveAngle > 65.0f);

	}



	void FixedUpdate ()

	{

		if (StateManager.ActiveStateManager == null) return;



		Vector3 AircraftPosition = StateManager.ActiveStateManager.AircraftPosition;

		float AircraftHeading = StateManager.ActiveStateManager.AircraftEulerAngles.y;

		if(!string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName))

		{

			PointTo.enabled = true;

			Vector3 TargetPosition = StateManager.ActiveStateManager.TargetPosition;

			float deltaX = AircraftPosition.x - TargetPosition.x;

			float deltaZ = AircraftPosition.z - TargetPosition.z;

			float bearing = Mathf.Atan2(deltaX, deltaZ) * Mathf.Rad2Deg;

			float relativeAngle = bearing - 270 - AircraftHeading;

			// C# % keeps the sign of the dividend, so the result lies between -360 and 360, and
			// negative results never fall inside the blocked band.
			EffectiveAngle = TargetAngle = -((relativeAngle + 90) % 360);



			// An angle inside the blocked band snaps to an edge: above 180 it goes to the high
			// limit, otherwise to the low limit. Equal limits turn this clamping off.
			if (compassLimitHigh != compassLimitLow && TargetAngle < compassLimitHigh && TargetAngle > compassLimitLow) {

				if (TargetAngle > 180) {

					TargetAngle = compassLimitHigh;

				} else {

					TargetAngle = compassLimitLow;

				}

			}



			transform.localEulerAngles = new Vector3(0, 0, TargetAngle);

		}

		else

		{

			PointTo.enabled = false;

		}

	}

}
