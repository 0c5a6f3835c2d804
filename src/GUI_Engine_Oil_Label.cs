/*
 * Gives the label the raw, unhalved oil reading of the engine at engineIndex.
 */
using UnityEngine;



public class GUI_Engine_Oil_Label : GUI_Engine_Label {



	protected override float getTargetValue01()

	{

		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].getCurrenOil();



	}



}
