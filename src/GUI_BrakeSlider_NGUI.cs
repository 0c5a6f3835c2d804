/*
 * Applies the air-brake value chosen on a child slider. OnSliderChange stores an eased target
 * rounded to three decimals. Each frame, Update moves the input manager's Airbrake toward that
 * target.
 */
using UnityEngine;
#region common
/// <summary>
/// Class to control the air brake
/// </summary>
public class GUI_BrakeSlider_NGUI : MonoBehaviour
{
	private float requestedAirBrakeValue;
	private UISlider slider;

	void Awake()
	{
		this.slider = this.GetComponentInChildren<UISlider> ();
	}

	void Start()
	{
		requestedAirBrakeValue = InputManager.ActiveInputManager.Airbrake;
	}
	
	void Update ()
	{
		if (InputManager.ActiveInputManager.Airbrake != requestedAirBrakeValue)
		{
			// Within 0.01 of the target it snaps straight to it, which ends the Lerp's endless
			// approach.
			if ( Mathf.Abs( InputManager.ActiveInputManager.Airbrake - requestedAirBrakeValue ) < 0.01f )
			{
				InputManager.ActiveInputManager.Airbrake = requestedAirBrakeValue;
			}
			else
			{
				// With factor deltaTime / 0.1, a 0.02 s frame closes a fifth of the remaining gap.
				InputManager.ActiveInputManager.Airbrake = Mathf.Lerp( InputManager.ActiveInputManager.Airbrake, requestedAirBrakeValue, Time.deltaTime / 0.1f );
			}
		}
	}

	public void OnSliderChange()
	{
		requestedAirBrakeValue = Mathf.Round(Easing.EaseIn(this.slider.value, EasingType.Quadratic) * 1000)/1000;
	}
}
#endregion
