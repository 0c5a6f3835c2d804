/// <summary>
/// Flares del velivolo: attive, deviano i missili.
/// </summary>
[System.Serializable]
public class AircraftFlares
{
	public bool FlaresIsActive;
}
