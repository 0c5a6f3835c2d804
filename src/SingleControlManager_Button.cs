using UnityEngine;

/// <summary>
/// Pulsante dei comandi.
/// </summary>
public class SingleControlManager_Button : MonoBehaviour
{
	public bool ControlsDisabled;
}
