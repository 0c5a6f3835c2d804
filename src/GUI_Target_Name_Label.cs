/*
 * Copies the target name into the label only on enable, so later changes show only after it is
 * re-enabled.
 */
using UnityEngine;



public class GUI_Target_Name_Label : MonoBehaviour 

{



	UILabel label;



	void Awake()

	{

		label = GetComponent<UILabel>();

	}

	void OnEnable () 

	{

		label.text = StateManager.ActiveStateManager.TargetName;

	}

}
