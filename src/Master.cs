using System.Globalization;
using UnityEngine;

/// <summary>
/// Stato globale del gioco.
/// </summary>
public static class Master
{
	public static eGameState GameState = eGameState.SPLASH;
	public static bool Paused;
	public static bool Replay;
	public static bool RemoteControlled;
	public static PlayBox SelectedPlayBox;
	public static Texture LoadingTexture;
	public static string ActiveMenu = string.Empty;
	public static CultureInfo AppCulture = CultureInfo.InvariantCulture;

	/// <summary>
	/// Cancella le preferenze del giocatore.
	/// </summary>
	public static void ResetPrefs()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
