/// <summary>
/// Stato di un elemento distruttibile.
/// </summary>
public class ObjectFrameDE : ObjectFrame
{
	public bool Destroyed;
}
