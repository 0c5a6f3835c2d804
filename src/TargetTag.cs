using UnityEngine;

/// <summary>
/// Obiettivo mostrato sul radar: si aggiunge ai TargetTags della missione.
/// </summary>
public class TargetTag : MonoBehaviour
{
	public string Name;

	void Start()
	{
		Level.ActiveLevel.TargetTags.Add(this);
	}
}
