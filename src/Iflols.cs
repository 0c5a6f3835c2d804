/*
 * When this object's TargetName matches the state manager's target, each physics step computes the
 * active aircraft's vertical angle and its horizontal angle from this object's forward axis. It
 * also flags an approach. Otherwise both angles are reset to zero.
 */
using UnityEngine;

public class Iflols : MonoBehaviour {
	public string TargetName;
	[HideInInspector]
	public float VAngle = 0;
	[HideInInspector]
	public float HAngle = 0;
	[HideInInspector]
	public bool Approach = false;

	public virtual bool IsCarrier
	{
		get
		{
			return false;
		}
	}

	protected virtual void FixedUpdate () {

		if (StateManager.ActiveStateManager.TargetName == TargetName)
		{
			Vector3 p = transform.position - Level.ActiveLevel.ActiveAircraft.transform.position;
			// p2 is p with the aircraft moved to height 27.2, so the angle between them measures
			// elevation relative to that height.
			Vector3 p2 = transform.position - new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x,27.2f,Level.ActiveLevel.ActiveAircraft.transform.position.z);

			VAngle = Vector3.Angle(p,p2);
			HAngle = Vector3.Angle(transform.forward, p2);
			// An approach needs the aircraft within 6000 units and less than 20 degrees off this
			// object's forward axis.
			if (Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position) < 6000f && HAngle < 20)
			{
				Approach = true;	
			}
			else
			{
				Approach = false;	
			}
			if (Level.ActiveLevel.ActiveAircraft.transform.position.y > 27.4f)
			{
				// Vector3.Angle is unsigned, so the sign is set here: positions above 27.4 give a
				// negative angle.
				VAngle = -VAngle;
			}
			// e.g. an aircraft at height 27.2 gives angle 0, which becomes 4.
			VAngle +=4;
		}
		else
		{
			VAngle = 0;
			HAngle = 0;
		}
	}
}
