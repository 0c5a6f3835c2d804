/*
 * While playing, eases this HUD marker toward the screen point of the aircraft's direction of
 * travel.
 */
using UnityEngine;

public class hudfpm : MonoBehaviour {

	void FixedUpdate () {
		if (Master.GameState == eGameState.PLAYING)
		{
			Vector3 pp;
			if (Level.ActiveLevel.ActiveAircraft.Velocity.magnitude > 1)
			{
				// Projects a point 30000 units ahead along the velocity; below speed 1 the marker
				// aims at screen centre instead.
				pp = Level.ActiveLevel.CockpitCamera.GetComponent<Camera>().WorldToScreenPoint(Level.ActiveLevel.ActiveAircraft.transform.position + 30000 * Level.ActiveLevel.ActiveAircraft.Velocity.normalized);
				pp = new Vector3(pp.x, pp.y, 0);
			}
			else
			{
				pp = new Vector3(Screen.width/2f, Screen.height/2f, 0);
			}
			// Subtracting half the screen size turns the point into an offset from centre; each
			// step covers 5 × deltaTime of the gap.
			transform.localPosition = Vector3.Lerp(transform.localPosition, pp - new Vector3(Screen.width/2f, Screen.height/2f, 0),Time.deltaTime * 5);
		}
	}
}
