using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Registra il replay della missione, un passo di ogni ReplayObject a ogni passo fisico, e lo
/// riproduce con Master.Replay.
/// </summary>
public class ReplayManager : MonoBehaviour
{
	public static ReplayManager instance;

	private List<ReplayObject> objects = new List<ReplayObject>();
	private List<ObjectFrame[]> frames = new List<ObjectFrame[]>();
	private int frame;
	private bool playing;

	void Awake()
	{
		instance = this;
	}

	public void Add(ReplayObject replayObject)
	{
		objects.Add(replayObject);
	}

	void FixedUpdate()
	{
		if (Master.Replay)
		{
			if (playing && frame < frames.Count)
			{
				for (int i = 0; i < frames[frame].Length; i++)
				{
					if (frames[frame][i] != null && objects[i] != null)
						objects[i].SetReplayFrame(frames[frame][i]);
				}
				frame++;
			}
		}
		else if (Master.GameState == eGameState.PLAYING && !Master.Paused)
		{
			frames.Add(objects.Select(o => o != null ? o.RecordReplayFrame() : null).ToArray());
		}
	}

	public void StartReplay()
	{
		Master.Replay = true;
		Restart();
	}

	/// <summary>
	/// Back to the first frame, playing.
	/// </summary>
	public void Restart()
	{
		frame = 0;
		playing = true;
		for (int i = 0; frames.Count > 0 && i < frames[0].Length; i++)
		{
			if (frames[0][i] != null && objects[i] != null)
				objects[i].InitReplay(frames[0][i]);
		}
	}

	public void PlayPause()
	{
		playing = !playing;
	}

	public void Back()
	{
		playing = false;
		Master.Replay = false;
	}

	/// <summary>
	/// Switches between the cockpit view and the outside one.
	/// </summary>
	public void View()
	{
		Level.ActiveLevel.CameraView = (Level.ActiveLevel.CameraView + 1) % 2;
	}
}
