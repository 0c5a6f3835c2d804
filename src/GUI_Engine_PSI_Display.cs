/*
 * Feeds the gauge the PSI reading of the engine at engineIndex, unchanged.
 */
using UnityEngine;



public class GUI_Engine_PSI_Display : GUI_Engine_Display {



	public override float getTargetValue()

	{

		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].getCurrentPSI();



	}



}
