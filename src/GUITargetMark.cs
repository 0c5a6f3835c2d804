using UnityEngine;

/// <summary>
/// Segno di un obiettivo sul radar, al suo posto rispetto al velivolo.
/// </summary>
public class GUITargetMark : MonoBehaviour
{
	/// <summary>
	/// Metri per unità del radar.
	/// </summary>
	public float Factor = 50000;

	private TargetTag targetTag;

	public void SetTargetTag(TargetTag tag)
	{
		targetTag = tag;
	}

	/// <summary>
	/// Right of the aircraft is right on the radar, ahead is up.
	/// </summary>
	void FixedUpdate()
	{
		if (targetTag == null)
			return;
		Vector3 p = Level.ActiveLevel.ActiveAircraft.transform.InverseTransformPoint(targetTag.transform.position);
		transform.localPosition = new Vector3(p.x, p.z, 0) / Factor;
	}
}
