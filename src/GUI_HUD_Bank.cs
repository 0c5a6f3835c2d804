/*
 * Counter-rotates a bank marker by the roll angle, wrapped so that 350 reads -10, then clamped to
 * ±45 degrees.
 */
using UnityEngine;




public class GUI_HUD_Bank : MonoBehaviour {



	void Update () 

	{

		float angle = StateManager.ActiveStateManager.AircraftEulerAngles.z;

		if(angle > 180)

		{

			angle -= 360;

		}

		transform.localEulerAngles = new Vector3(0, 0, Mathf.Clamp(-angle, -45.0F, 45.0F));	

	}



}
