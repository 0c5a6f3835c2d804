/// <summary>
/// Kinds of ease-in curve passed to Easing.EaseIn.
/// </summary>
public enum EasingType
{
	Quadratic
}
