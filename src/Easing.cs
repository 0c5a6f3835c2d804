public static class Easing
{
	/// <summary>
	/// Ease-in of t in 0..1: Quadratic gives t*t.
	/// </summary>
	public static float EaseIn(float t, EasingType type)
	{
		return t * t;
	}
}
