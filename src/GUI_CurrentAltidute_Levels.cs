/*
 * Each frame, eases a value toward the converted altitude divided by 2000 and moves the object
 * down 50 units per unit of that value.
 */
using UnityEngine;




public class GUI_CurrentAltidute_Levels : MonoBehaviour {



	float value;

	

	// Update is called once per frame

	void Update () {

		value = Mathf.Lerp(value, StateManager.ActiveStateManager.Altitude / StateManager.meterToFeetDivision / 2000, Time.deltaTime / 0.5f);

		transform.localPosition = new Vector3(0, -value * 50, 0);

	}

}
