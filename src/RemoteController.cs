using UnityEngine;

/// <summary>
/// Il telecomando: i suoi comandi sul secondo dispositivo.
/// </summary>
public class RemoteController : MonoBehaviour
{
	public static RemoteController instance;
	public GameObject Controls;

	void Awake()
	{
		instance = this;
	}
}
