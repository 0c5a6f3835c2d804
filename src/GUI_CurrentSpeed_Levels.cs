/*
 * Each frame, eases a value toward the converted speed divided by 100 and moves the object down
 * 100 units per unit of that value.
 */
using UnityEngine;




public class GUI_CurrentSpeed_Levels : MonoBehaviour {

	

	float value;



	// Update is called once per frame

	void Update () {

		value = Mathf.Lerp(value, StateManager.ActiveStateManager.Speed / StateManager.meterToKnotDivision / 100, Time.deltaTime / 0.5f);

		transform.localPosition = new Vector3(0, -value * 100, 0);

	}

}
