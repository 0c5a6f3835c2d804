/*
 * While the game is playing, each physics step eases this object's rotation toward the active
 * aircraft's. In camera mode it also shifts the first child away from its rest position by the
 * aircraft's acceleration in local axes. Child particle emitters are switched on or off only when
 * the rain state changes. OnEnable snaps the rotation straight to the aircraft's.
 */
using UnityEngine;

public class CockpitOrientation : MonoBehaviour {

	public bool IsCamera = false;
	public Transform Target;
	public float SmoothFactor1=10;
	public float SmoothFactor2=20;
	public float SmoothFactor3=30;
	private Vector3 initPos = Vector3.zero;
	private bool isRaining = false;
	private ParticleSystem[] emitters;

	public void Start()
	{
		Target = Level.ActiveLevel.ActiveAircraft.transform;
		// Rest position of the first child, the base for the acceleration offset.
		initPos = transform.GetChild(0).localPosition;
		emitters = GetComponentsInChildren<ParticleSystem>(true);
	}

	public void OnEnable()
	{
		transform.rotation = Level.ActiveLevel.ActiveAircraft.transform.rotation;
	}

	void FixedUpdate () {

		if (Master.GameState == eGameState.PLAYING)
		{

			// Adding Accel to the position and inverse-transforming the point expresses the
			// acceleration in the aircraft's local frame.
			Vector3 g = Level.ActiveLevel.ActiveAircraft.transform.InverseTransformPoint(Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.Accel);
			if (IsCamera)
			{
				// The blend is SmoothFactor times deltaTime; e.g. 30 × 0.02 covers 0.6 of the
				// remaining rotation per step, and Lerp clamps anything above 1.
				transform.rotation = Quaternion.Lerp(transform.rotation, Target.transform.rotation, SmoothFactor3 * Time.deltaTime);
				// The offset is scaled by 1/1500, e.g. a local acceleration of (0, 15, 0) targets
				// 0.01 above the rest position.
				transform.GetChild(0).localPosition = Vector3.Lerp(transform.GetChild(0).localPosition, initPos + g/1500, SmoothFactor1 * Time.deltaTime);
			}
			else
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Target.transform.rotation, SmoothFactor2 * Time.deltaTime);
			}

			// isRaining holds the last applied state, so emitters are toggled once per transition
			// and not every step.
			if (RainFollow.instance != null && QualitySet.CockpitRain && RainFollow.instance.IsRaining != isRaining)
			{
				isRaining = RainFollow.instance.IsRaining;
				if (isRaining)
				{
					foreach (var emitter in emitters)
					{
						emitter.enableEmission = true;
						emitter.Play();
					}
				}
				else
				{
					foreach (var emitter in emitters)
					{
						emitter.enableEmission = false;
					}
				}
			}

		}
	}
}
