using UnityEngine;

/// <summary>
/// Stato di un oggetto in un passo del replay.
/// </summary>
public class ObjectFrame
{
	public Vector3 Position;
	public Vector3 EulerAngles;
	public string Events = string.Empty;
}
