/*
 * On the GUI_UpdateEvery schedule, shows the aircraft-to-target distance divided by 1852 with one
 * decimal, or "-" with no target name; a distance of 926 gives "0.5".
 */
using UnityEngine;



public class GUI_Target_Distance_Label : GUI_UpdateEvery_Label {



	protected override void UpdateEvery()

	{

		if(!string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName))

		{

			Vector3 AircraftPosition = StateManager.ActiveStateManager.AircraftPosition;

			Vector3 TargetPosition = StateManager.ActiveStateManager.TargetPosition;

			float distance = Vector3.Distance(AircraftPosition, TargetPosition);

			label.text = string.Format("{0:0.0}", distance/ 1852.0f);

		}

		else

		{

			label.text = "-";

		}

	}

}
