/*
 * Feeds the ruler the current speed and the target speed, each divided by meterToKnotDivision.
 */
using UnityEngine;



public class GUI_Ruler_Speed : GUI_Ruler {

	protected override float getValue()

	{

		return StateManager.ActiveStateManager.Speed / StateManager.meterToKnotDivision;

	}



	protected override float getTargetValue()

	{

		return StateManager.ActiveStateManager.TargetSpeed / StateManager.meterToKnotDivision;

	}

}
