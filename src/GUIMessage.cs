using UnityEngine;

/// <summary>
/// Mostra i messaggi della missione sulla sua etichetta per un tempo dato.
/// </summary>
public class GUIMessage : MonoBehaviour
{
	private UILabel label;
	private float timeLeft;
	private bool showing;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	public void DisplayMessage(string text, float seconds)
	{
		label.text = text;
		label.enabled = true;
		timeLeft = seconds;
		showing = true;
	}

	public void Stop()
	{
		showing = false;
		label.enabled = false;
	}

	public bool isShowing()
	{
		return showing;
	}

	void Update()
	{
		if (showing)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0)
				Stop();
		}
	}
}
