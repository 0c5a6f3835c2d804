using UnityEngine;

/// <summary>
/// Rollio e beccheggio della nave, in gradi, con il loro periodo in secondi.
/// </summary>
public class RollioBeccheggio : MonoBehaviour
{
	public float Rollio = 1;
	public float Beccheggio = 0.5f;
	public float Periodo = 8;

	void FixedUpdate()
	{
		float fase = Time.time * 2 * Mathf.PI / Periodo;
		transform.localEulerAngles = new Vector3(Beccheggio * Mathf.Sin(fase / 2), transform.localEulerAngles.y, Rollio * Mathf.Sin(fase));
	}
}
