using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Comandi del pilota: manetta, aerofreno, carrello, lancio e radar.
/// </summary>
public class InputManager : MonoBehaviour
{
	public static InputManager ActiveInputManager;

	public float Potenza;
	public float Airbrake;
	public eStatoAereo StatoAereo = eStatoAereo.WHEELS;
	/// <summary>
	/// Secondi per alzare o abbassare il carrello.
	/// </summary>
	public float GearTime = 3;
	[HideInInspector]
	public Vector3 Calibration;

	void Awake()
	{
		ActiveInputManager = this;
	}

	public eGearState StatoLandingGear
	{
		get { return Level.ActiveLevel.ActiveAircraft.LandingGearState; }
		set { Level.ActiveLevel.ActiveAircraft.LandingGearState = value; }
	}

	public void AnimLandingGearDown()
	{
		StatoLandingGear = eGearState.TODOWN;
		Invoke("LandingGearDown", GearTime);
	}

	public void AnimLandingGearUp()
	{
		StatoLandingGear = eGearState.TOUP;
		Invoke("LandingGearUp", GearTime);
	}

	private void LandingGearDown()
	{
		StatoLandingGear = eGearState.DOWN;
	}

	private void LandingGearUp()
	{
		StatoLandingGear = eGearState.UP;
	}

	/// <summary>
	/// From the catapult only: the carrier launches, and the aircraft flies off at its launch speed.
	/// </summary>
	public void SetLancio()
	{
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		if (aircraft.Stato == Aircraft.eAereoState.LANCIOPRONTO)
		{
			Level.ActiveLevel.ActiveCarrier.GetComponent<Carrier>().Launch();
			aircraft.Stato = Aircraft.eAereoState.VOLO;
			aircraft.transform.parent = null;
			aircraft.GetComponent<Rigidbody>().isKinematic = false;
			aircraft.GetComponent<Rigidbody>().velocity = aircraft.transform.forward * aircraft.LaunchSpeed;
		}
	}

	/// <summary>
	/// The next enabled target tag becomes the radar waypoint and the target.
	/// </summary>
	public void NextRadarTarget()
	{
		List<TargetTag> tags = Level.ActiveLevel.TargetTags.Where(t => t.enabled).ToList();
		if (tags.Count == 0)
			return;
		TargetTag next = tags[(tags.FindIndex(t => t.gameObject == Level.ActiveLevel.RadarCurrentWaypoint) + 1) % tags.Count];
		Level.ActiveLevel.RadarCurrentWaypoint = next.gameObject;
		StateManager.ActiveStateManager.SetTargetName(next.Name);
	}

	/// <summary>
	/// The device's present tilt becomes level.
	/// </summary>
	public void SetCalibration()
	{
		Calibration = Input.acceleration;
	}

	public void SetResumed()
	{
		Master.Paused = false;
	}
}
