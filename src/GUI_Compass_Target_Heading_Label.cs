/*
 * On the GUI_UpdateEvery schedule, writes the target's yaw as three digits, truncated toward zero,
 * so 7.9 shows "007".
 */
using UnityEngine;



public class GUI_Compass_Target_Heading_Label : GUI_UpdateEvery {



	UILabel label;



	void Awake()

	{

		label = GetComponent<UILabel>();

	}

	

	protected override void UpdateEvery()

	{

		int TargetHeading = (int)StateManager.ActiveStateManager.TargetEulerAngles.y;

		label.text = TargetHeading.ToString("000");

	}

}
