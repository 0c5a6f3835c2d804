using UnityEngine;

/// <summary>
/// Effetto di pioggia o tempesta: segue il velivolo.
/// </summary>
public class RainFollow : MonoBehaviour
{
	public static RainFollow instance;
	public bool IsRaining = true;

	void Awake()
	{
		instance = this;
	}

	void LateUpdate()
	{
		transform.position = Level.ActiveLevel.ActiveAircraft.transform.position;
	}
}
