/*
 * Gives the label the engine's temperature factor; Start sets the inherited scale from the
 * engine's temperature scale, truncated to an int.
 */
using UnityEngine;



public class GUI_Engine_Temp_Label : GUI_Engine_Label {



	void Start()

	{

		scale = (int)Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].getTempScale();

	}

	protected override float getTargetValue01()

	{

		return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].getCurrentTempFactor();



	}



}
