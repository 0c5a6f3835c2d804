/// <summary>
/// Four values: up, down, and moving to up or to down.
/// </summary>
public enum eGearState
{
	UP,
	DOWN,
	TOUP,
	TODOWN
}
