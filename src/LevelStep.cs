using UnityEngine;

/// <summary>
/// Passo di una missione: Level chiama Init quando diventa corrente, poi Update a ogni frame.
/// </summary>
public class LevelStep
{
	public string TargetName;
	public TextMessageEntity Message;
	public float Distance;
	public float AltLimit;
	[HideInInspector]
	public GameObject TargetGO;
	[HideInInspector]
	public bool Displayed;
	[HideInInspector]
	public bool Accomplished;

	private GameObject evidenceTarget;

	/// <summary>
	/// The target, when named, becomes the radar waypoint and the target of the displays.
	/// </summary>
	public virtual void Init()
	{
		if (!string.IsNullOrEmpty(TargetName))
		{
			TargetGO = GameObject.Find(TargetName);
			Level.ActiveLevel.RadarCurrentWaypoint = TargetGO;
			StateManager.ActiveStateManager.SetTargetName(TargetName);
		}
	}

	/// <summary>
	/// Shows the step's message, and its hint, once.
	/// </summary>
	public virtual void Update()
	{
		if (!Displayed)
		{
			Displayed = true;
			if (Message != null)
			{
				Level.ActiveLevel.GUIMessage.DisplayMessage(Localization.Get(Message.text), Message.duration);
				ShowEvidence();
			}
		}
	}

	/// <summary>
	/// Places the level's pointer on the control that the message names, playing the message's verb.
	/// </summary>
	public void ShowEvidence()
	{
		if (Level.ActiveLevel.Evidence == null || string.IsNullOrEmpty(Message.evidenceTargetName))
			return;
		if (evidenceTarget == null)
			evidenceTarget = GameObject.Find(Message.evidenceTargetName);
		if (evidenceTarget != null)
		{
			Level.ActiveLevel.Evidence.transform.position = evidenceTarget.transform.position;
			Level.ActiveLevel.Evidence.SetActive(true);
			if (Level.ActiveLevel.Evidence.GetComponent<Animation>() != null)
				Level.ActiveLevel.Evidence.GetComponent<Animation>().Play(Message.evidenceVerb);
		}
	}

	public void StopEvidence()
	{
		if (Level.ActiveLevel.Evidence != null)
			Level.ActiveLevel.Evidence.SetActive(false);
	}

	public void ResetEvidenceTarget()
	{
		evidenceTarget = null;
	}
}
