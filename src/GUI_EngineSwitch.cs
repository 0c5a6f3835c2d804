/*
 * Fires the active aircraft's engine at engineIndex on each switch event, whatever the value.
 */
using UnityEngine;
#region common
public class GUI_EngineSwitch : MonoBehaviour 
{
	public int engineIndex = 1;

	private void OnSwitch( bool value )
	{
		Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].FireEngine();
	}
}
#endregion
