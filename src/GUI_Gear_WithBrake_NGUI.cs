/*
 * Drives the landing gear from a slider-and-switch control. OnSwitch starts the down or up
 * animation only in the WHEELS state when no change is running. It then keeps the control shown
 * for seven seconds until Update releases it. Otherwise it inverts Checked. Start and OnEnable set
 * the switch to whether the gear is down.
 */
using UnityEngine;

public class GUI_Gear_WithBrake_NGUI : MonoBehaviour 
{
	private bool isGearMoving;
	private float timeWhenFinishGearChanging;
	private SingleControlManager_Slider_And_Switch control_switch;

	void Awake()
	{
		control_switch = this.GetComponent<SingleControlManager_Slider_And_Switch>();
	}

	void Start()
	{
		control_switch.Checked = InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN;
	}
	
	void OnEnable()
	{
		// Checked is only written once the control reports it is initialized and an input manager
		// exists.
		if (InputManager.ActiveInputManager != null && control_switch.Inizialized)
		{
			control_switch.Checked = InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN;
		}
	}
	
	void Update()
	{
		if (Master.Paused) 
		{
			return;
		}
		
		if ( isGearMoving && Time.time > timeWhenFinishGearChanging )
		{
			isGearMoving = false;
			control_switch.ForceShow = false;
		}
	}

	private void OnSwitch()
	{
		Debug.Log("Switch");
		if ( InputManager.ActiveInputManager.StatoAereo == eStatoAereo.WHEELS &&
		     !isGearMoving )
		{
			isGearMoving = true;
			timeWhenFinishGearChanging = Time.time + 7;
			control_switch.ForceShow = true;

			if ( InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP )
			{
				InputManager.ActiveInputManager.AnimLandingGearDown();
			}
			else
			{
				InputManager.ActiveInputManager.AnimLandingGearUp();
			}
		}
		else
		{
			control_switch.Checked = !control_switch.Checked;
		}
	}
}
