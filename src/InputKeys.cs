using UnityEngine;

/// <summary>
/// Tasti della tastiera per i comandi.
/// </summary>
public static class InputKeys
{
	public static KeyCode KeyRadar = KeyCode.R;
}
