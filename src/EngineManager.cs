using UnityEngine;

/// <summary>
/// Motore del velivolo: letture di olio, pressione e temperatura tra 0 e 1.
/// </summary>
public class EngineManager : MonoBehaviour
{
	public bool Running = true;
	/// <summary>
	/// Temperatura a lettura piena.
	/// </summary>
	public float TempScale = 900;

	private float oil;
	private float psi;
	private float temp;

	/// <summary>
	/// While running the readings follow the throttle, from 0.2 at idle; stopped, they fall to 0.
	/// Temperature moves slowest.
	/// </summary>
	void Update()
	{
		float target = Running ? 0.2f + 0.8f * InputManager.ActiveInputManager.Potenza : 0;
		oil = Mathf.Lerp(oil, target, Time.deltaTime);
		psi = Mathf.Lerp(psi, target, Time.deltaTime * 2);
		temp = Mathf.Lerp(temp, target, Time.deltaTime / 5);
	}

	public float getCurrenOil()
	{
		return oil;
	}

	public float getCurrentPSI()
	{
		return psi;
	}

	public float getCurrentTempFactor()
	{
		return temp;
	}

	public float getTempScale()
	{
		return TempScale;
	}

	public void FireEngine()
	{
		Running = true;
	}

	public void BrokeEngine()
	{
		Running = false;
	}
}
