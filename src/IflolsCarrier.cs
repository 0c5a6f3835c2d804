/*
 * Uses the base angles each step to drive a meatball marker's height and an alarm renderer.
 */
using UnityEngine;

public class IflolsCarrier : Iflols {

	public Transform Meatball;
	public Transform Alarm;

	public override bool IsCarrier
	{
		get
		{
			return true;
		}
	}

	protected override void FixedUpdate () {
		base.FixedUpdate();
		if (StateManager.ActiveStateManager.TargetName == TargetName)
		{
			// Height is -0.07 per degree, clamped to ±0.42; e.g. VAngle 4 gives -0.28, and VAngle
			// 10 clamps to -0.42.
			Meatball.localPosition = new Vector3(Meatball.localPosition.x, -1 * Mathf.Max(Mathf.Min(VAngle * 0.07f, 0.42f), -0.42f), Meatball.localPosition.z);
			if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.ATERRA)
			{
				// The alarm shows only in the ATERRA state, with VAngle above 4 or below -6.
				if (VAngle > 4 || VAngle < -6f)
				{
					Alarm.GetComponent<MeshRenderer>().enabled = true;
				}
				else
				{
					Alarm.GetComponent<MeshRenderer>().enabled = false;
				}
			}
			else
			{
				Alarm.GetComponent<MeshRenderer>().enabled = false;
			}
		}
	}
}
