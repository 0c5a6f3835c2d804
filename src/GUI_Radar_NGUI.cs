/*
 * When the radar key is pressed, sends OnClick to the control's child UIButton, as a click would.
 * This is skipped while the game is paused or the control is disabled.
 */
using UnityEngine;
#region common

/// <summary>
/// Class to enable or disable the radar display
/// </summary>
public class GUI_Radar_NGUI : MonoBehaviour 
{
	private SingleControlManager_Button control_switch;

	void Awake()
	{
		this.control_switch = GetComponent<SingleControlManager_Button>();
	}

	void Update()
	{
		if (Master.Paused) 
		{
			return;
		}
		
		if (Input.GetKeyDown(InputKeys.KeyRadar) && this.control_switch.ControlsDisabled == false)
		{
			this.control_switch.GetComponentInChildren<UIButton>().SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
#endregion
