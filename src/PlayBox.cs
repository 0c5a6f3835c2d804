/// <summary>
/// Missione scelta nel menu.
/// </summary>
public class PlayBox
{
	public string sceneName;
}
