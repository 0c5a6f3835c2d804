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
