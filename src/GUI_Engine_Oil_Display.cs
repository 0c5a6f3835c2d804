/*
 * Feeds the gauge half of the engine's oil reading, so a reading of 1 fills it halfway.
 */
using UnityEngine;



public class GUI_Engine_Oil_Display : GUI_Engine_Display {



	public override float getTargetValue()

	{

		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].getCurrenOil()* .5f;



	}



}
