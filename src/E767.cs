using UnityEngine;

/// <summary>
/// Aereo cisterna: una volta abilitato vola dritto alla sua velocità.
/// </summary>
public class E767 : MonoBehaviour
{
	public float Speed = 120;

	void FixedUpdate()
	{
		if (Master.GameState == eGameState.PLAYING)
			transform.Translate(0, 0, Speed * Time.deltaTime);
	}
}
