using UnityEngine;

/// <summary>
/// Interruttore dei comandi: un clic lo inverte e manda OnSwitch al suo oggetto.
/// </summary>
public class SingleControlManager_Slider_And_Switch : MonoBehaviour
{
	[HideInInspector]
	public bool Checked;
	[HideInInspector]
	public bool Inizialized;
	/// <summary>
	/// Tiene il comando visibile.
	/// </summary>
	[HideInInspector]
	public bool ForceShow;

	void Start()
	{
		Inizialized = true;
	}

	void OnClick()
	{
		Checked = !Checked;
		SendMessage("OnSwitch", Checked, SendMessageOptions.DontRequireReceiver);
	}
}
