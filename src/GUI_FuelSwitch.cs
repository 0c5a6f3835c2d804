using UnityEngine;
#region common
/// <summary>
/// Class required to broke an engine
/// </summary>
public class GUI_FuelSwitch : MonoBehaviour 
{
	public int engineIndex = 1;

	/// <summary>
	/// The switch value is ignored, so every toggle breaks the engine.
	/// </summary>
	private void OnSwitch( bool value )
	{
		Level.ActiveLevel.ActiveAircraft.goEngineManager[this.engineIndex].BrokeEngine();
	}
}
#endregion
