using UnityEngine;

/// <summary>
/// Stato di un nemico: la sua mira e la sua animazione.
/// </summary>
public class EnBaseFrame : ObjectFrame
{
	public Quaternion Rotation;
	public string CurrentAnimation;
}
