using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// La missione: esegue i suoi passi uno dopo l'altro e tiene punteggio, tempo e stato.
/// </summary>
public class Level : MonoBehaviour
{
	public static Level ActiveLevel;

	public Aircraft ActiveAircraft;
	public GameObject ActiveCarrier;
	public GameObject Gui;
	public GameObject Controls;
	public GameObject Cockpit;
	public GameObject CockpitCamera;
	public GUIMessage GUIMessage;
	/// <summary>
	/// Indicatore che evidenzia il comando nominato dal messaggio del passo.
	/// </summary>
	public GameObject Evidence;
	public GameObject RadarCurrentWaypoint;
	public List<LevelStep> Steps = new List<LevelStep>();
	public float LevelAvailableTime;

	public bool UseTimeSettings;
	public bool SettingsRain;
	public bool SettingsStorm;
	public bool SettingsSnow;
	public float SettingsWind;
	public float SettingsWindDirection;
	public float SettingsFog;
	public float SettingsCloudsHeight;
	public float SettingsClouds;

	[HideInInspector]
	public List<TargetTag> TargetTags = new List<TargetTag>();
	[HideInInspector]
	public LevelStep CurrentStep;
	[HideInInspector]
	public int Score;
	[HideInInspector]
	public float LevelTime;
	[HideInInspector]
	public int CameraView;
	[HideInInspector]
	public int IflolsState = -2;
	[HideInInspector]
	public int ILSState = -2;

	void Awake()
	{
		ActiveLevel = this;
		Master.GameState = eGameState.PLAYING;
	}

	void Start()
	{
		InvokeRepeating("SearchTargets", 0, 1);
		if (Steps.Count > 0)
		{
			CurrentStep = Steps[0];
			CurrentStep.Init();
		}
	}

	void Update()
	{
		if (Master.GameState != eGameState.PLAYING || Master.Paused)
			return;
		LevelTime += Time.deltaTime;
		if (LevelAvailableTime > 0 && LevelTime > LevelAvailableTime)
		{
			LevelTime = LevelAvailableTime;
			GameOver(Localization.Get("msg_timeover"));
			return;
		}
		UpdateLandingAids();
		if (CurrentStep != null)
			CurrentStep.Update();
	}

	/// <summary>
	/// The lens that serves the current target gives its state, 1 in approach and 0 out of it, to
	/// IflolsState on a carrier and to ILSState elsewhere; -2 where there is none.
	/// </summary>
	private void UpdateLandingAids()
	{
		Iflols lens = null;
		foreach (Iflols l in FindObjectsOfType<Iflols>())
		{
			if (l.TargetName == StateManager.ActiveStateManager.TargetName)
				lens = l;
		}
		int state = lens == null ? -2 : lens.Approach ? 1 : 0;
		IflolsState = lens != null && lens.IsCarrier ? state : -2;
		ILSState = lens != null && !lens.IsCarrier ? state : -2;
	}

	private void SearchTargets()
	{
		foreach (GUIRadarTargets radar in Gui.GetComponentsInChildren<GUIRadarTargets>())
			radar.SearchTargets();
	}

	/// <summary>
	/// Starts the next step, or accomplishes the mission after the last.
	/// </summary>
	public void NextStep()
	{
		int next = Steps.IndexOf(CurrentStep) + 1;
		if (next < Steps.Count)
		{
			CurrentStep = Steps[next];
			CurrentStep.Init();
		}
		else
		{
			Master.GameState = eGameState.ACCOMPLISHED;
		}
	}

	public void GameOver(string message)
	{
		Master.GameState = eGameState.GAMEOVER;
		GUIMessage.DisplayMessage(message, 5);
	}

	public void AddScore(int points)
	{
		Score += points;
		GUI_Score_Label label = Gui.GetComponentInChildren<GUI_Score_Label>();
		if (label != null)
			label.AddedScore(points);
	}
}
