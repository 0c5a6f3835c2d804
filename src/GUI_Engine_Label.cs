using UnityEngine;

/// <summary>
/// Etichetta di una lettura del motore: il valore 0..1 per scale.
/// </summary>
public class GUI_Engine_Label : GUI_UpdateEvery_Label
{
	public int engineIndex;
	public int scale = 100;

	protected virtual float getTargetValue01()
	{
		return 0;
	}

	protected override void UpdateEvery()
	{
		label.text = Mathf.RoundToInt(getTargetValue01() * scale).ToString();
	}
}
