using UnityEngine;




public class GUI_HUD_Compass : MonoBehaviour {

	

	// Update is called once per frame

	void Update () 

	{

		// Repeat keeps the heading in [0, 360), and the tape shifts 20 px per degree.
		float Heading = Mathf.Repeat(StateManager.ActiveStateManager.AircraftEulerAngles.y, 360.0F);

		transform.localPosition = new Vector3(-Heading * 20, 0, 0);



	}

}
