/// <summary>
/// Holds one value, WHEELS, and no other.
/// </summary>
public enum eStatoAereo
{
	WHEELS
}
