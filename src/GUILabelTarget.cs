/*
 * Re-sends StateManager's current target name to itself once, at start.
 */
using UnityEngine;

public class GUILabelTarget : MonoBehaviour {
	
	void Start () {
		StateManager.ActiveStateManager.SetTargetName(StateManager.ActiveStateManager.TargetName);
	}
	
}
