/*
 * Each frame, rolls the HUD opposite to the aircraft's bank and shifts the inner scale vertically
 * by pitch multiplied by factor.
 */
using UnityEngine;




public class GUI_HUD : MonoBehaviour {



	public Transform InternalScale;

	public float factor = 24.0f;



	void Update () 

	{

		transform.localEulerAngles = new Vector3(0, 0, -StateManager.ActiveStateManager.AircraftEulerAngles.z);



		float angle =  StateManager.ActiveStateManager.AircraftEulerAngles.x;

		// Wraps pitch into the range -180 to 180, so 350 becomes -10 and moves the scale by -240
		// with factor 24.
		if( angle < -180)

		{

			angle += 360;

		}

		else if(angle > 180)

		{

			angle -= 360;

		}

		InternalScale.localPosition = new Vector3(0, angle * factor, 0);

	}



}
