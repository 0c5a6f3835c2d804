using UnityEngine;

/// <summary>
/// Velivolo del giocatore: stato di volo, carburante, danni e rifornimento in volo.
/// </summary>
public class Aircraft : MonoBehaviour
{
	public enum eAereoState
	{
		LANCIOPRONTO,
		VOLO,
		ATERRA,
		ATTERRATOBASE,
		ATTERRATOHANGAR,
		APPONTATO,
		AMMARATO
	}

	public eAereoState Stato = eAereoState.LANCIOPRONTO;
	/// <summary>
	/// Nome del luogo dove è atterrato.
	/// </summary>
	public string AtterratoIn = string.Empty;
	public bool Vertical;
	public float Flaps;
	public eGearState LandingGearState = eGearState.DOWN;
	public float StallSpeed = 60;
	/// <summary>
	/// Velocità data dalla catapulta al lancio.
	/// </summary>
	public float LaunchSpeed = 80;
	public float InitialFuel = 1000;
	public float FuelLeft = 1000;
	/// <summary>
	/// Carburante preso al secondo durante il rifornimento.
	/// </summary>
	public float RefuelRate = 100;
	public int Health = 100;
	public EngineManager[] goEngineManager = new EngineManager[0];
	public AircraftFlares AircraftFlares = new AircraftFlares();

	[HideInInspector]
	public Vector3 Accel;
	[HideInInspector]
	public bool RefuelingReady;

	private Vector3 lastVelocity;
	private bool refueling;
	/// <summary>
	/// Where the aircraft touched down: the state it takes once stopped there.
	/// </summary>
	private eAereoState landedState = eAereoState.ATERRA;

	public Vector3 Velocity
	{
		get { return GetComponent<Rigidbody>().velocity; }
	}

	public float Velocita
	{
		get { return Velocity.magnitude; }
	}

	public float Altitude
	{
		get { return transform.position.y; }
	}

	/// <summary>
	/// Flying below the stall speed.
	/// </summary>
	public bool Stallo
	{
		get { return Stato == eAereoState.VOLO && Velocita < StallSpeed; }
	}

	void FixedUpdate()
	{
		Accel = (Velocity - lastVelocity) / Time.deltaTime;
		lastVelocity = Velocity;
		if (refueling)
			FuelLeft = Mathf.Min(InitialFuel, FuelLeft + RefuelRate * Time.deltaTime);
		if (Stato == eAereoState.ATERRA && Velocita < 2)
			Stato = landedState;
	}

	/// <summary>
	/// Touch-down: ATERRA on what it touched; once stopped there, APPONTATO on the active carrier,
	/// AMMARATO on an object tagged "Water", ATTERRATOHANGAR in one tagged "Hangar".
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (Stato == eAereoState.VOLO)
		{
			Stato = eAereoState.ATERRA;
			AtterratoIn = collision.gameObject.name;
			if (IsPartOf(collision.transform, Level.ActiveLevel.ActiveCarrier))
				landedState = eAereoState.APPONTATO;
			else if (collision.gameObject.tag == "Water")
				landedState = eAereoState.AMMARATO;
			else if (collision.gameObject.tag == "Hangar")
				landedState = eAereoState.ATTERRATOHANGAR;
			else
				landedState = eAereoState.ATERRA;
		}
	}

	/// <summary>
	/// Lift-off after a touch-down: a touch and go.
	/// </summary>
	void OnCollisionExit(Collision collision)
	{
		if (Stato == eAereoState.ATERRA)
			Stato = eAereoState.VOLO;
	}

	/// <summary>
	/// Entering the current gate passes it; entering the tanker, once ready, starts refueling.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		LevelStep_Gate gate = Level.ActiveLevel.CurrentStep as LevelStep_Gate;
		LevelStep_Refuel refuel = Level.ActiveLevel.CurrentStep as LevelStep_Refuel;
		if (gate != null && IsPartOf(other.transform, gate.TargetGO))
			gate.Pass();
		if (refuel != null && RefuelingReady && IsPartOf(other.transform, refuel.TargetGO))
		{
			RefuelingReady = false;
			refuel.StartRefueling();
		}
	}

	/// <summary>
	/// The transform is the object or a part of it.
	/// </summary>
	private static bool IsPartOf(Transform part, GameObject whole)
	{
		for (; part != null; part = part.parent)
		{
			if (part.gameObject == whole)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Damage from a weapon of source; the aircraft destroyed ends the mission.
	/// </summary>
	public void Hit(string source, int damage)
	{
		Health -= damage;
		if (Health <= 0)
			Level.ActiveLevel.GameOver(string.Format(Localization.Get("msg_shotdown"), source));
	}

	public void PrepareRefueling(bool ready)
	{
		RefuelingReady = ready;
	}

	/// <summary>
	/// Flies with the tanker, on its heading and at its speed, from its place when placed is set,
	/// taking fuel up to InitialFuel.
	/// </summary>
	public void StartRefueling(Vector3 position, Vector3 euler, float speed, bool placed)
	{
		if (placed)
			transform.position = position;
		transform.eulerAngles = euler;
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
		refueling = true;
	}

	public void StopRefueling()
	{
		refueling = false;
	}
}
