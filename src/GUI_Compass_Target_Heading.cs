/*
 * Rotates a sprite on each fixed step by the difference between the aircraft's yaw and the
 * target's yaw, and shows the sprite only while IflolsState is above -2. Without a target name the
 * sprite stays visible at its last rotation. Without a state manager nothing changes.
 */
using UnityEngine;




public class GUI_Compass_Target_Heading : MonoBehaviour {



	UISprite sprite;



	void Awake()

	{

		sprite = GetComponent<UISprite>();

	}	

	

	void FixedUpdate () 

	{

		if (StateManager.ActiveStateManager != null)

		{

			if(StateManager.ActiveStateManager.IflolsState > -2)

			{

				sprite.enabled = true;



				Vector3 AircraftPosition = StateManager.ActiveStateManager.AircraftPosition;

				float AircraftHeading = StateManager.ActiveStateManager.AircraftEulerAngles.y;

				

				if(!string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName))

				{

					float TargetHeading = StateManager.ActiveStateManager.AircraftEulerAngles.y - StateManager.ActiveStateManager.TargetEulerAngles.y;

					transform.localEulerAngles = new Vector3(0, 0, TargetHeading);

				}

			}

			else

			{

				sprite.enabled = false;

			}

		}

	}

}
