/*
 * Feeds the ruler the converted altitude truncated to a whole number, and the converted target
 * altitude without rounding.
 */
using UnityEngine;



public class GUI_Ruler_Alt : GUI_Ruler {



	protected override float getValue()

	{

		return (int)(StateManager.ActiveStateManager.Altitude / StateManager.meterToFeetDivision);



	}

	

	protected override float getTargetValue()

	{

		return StateManager.ActiveStateManager.TargetAlt / StateManager.meterToFeetDivision;

	}

}
