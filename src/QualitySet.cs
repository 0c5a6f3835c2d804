/// <summary>
/// Livelli di qualità scelti nelle impostazioni.
/// </summary>
public static class QualitySet
{
	public static int GlobalLevel = 2;
	public static int MaterialsLevel = 1;
	public static int OceanLevel = 1;
	public static int Lights = 1;
	public static bool RealtimeShadows;
	public static bool CockpitRain = true;

	/// <summary>
	/// Suffisso della scena per il livello globale: 0 "_low", 1 "_mid", oltre nessuno.
	/// </summary>
	public static string GetQualitySceneSuffix()
	{
		if (GlobalLevel == 0)
			return "_low";
		if (GlobalLevel == 1)
			return "_mid";
		return string.Empty;
	}
}
