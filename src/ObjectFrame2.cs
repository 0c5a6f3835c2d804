using UnityEngine;

/// <summary>
/// Stato con gli angoli di un secondo oggetto, come la nave della portaerei.
/// </summary>
public class ObjectFrame2 : ObjectFrame
{
	public Vector3 EulerAngles2;
}
