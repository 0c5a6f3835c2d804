using UnityEngine;

/// <summary>
/// Oggetto registrato e riprodotto dal replay: di base posizione e angoli.
/// </summary>
public class ReplayObject : MonoBehaviour
{
	/// <summary>
	/// Eventi dal passo registrato prima, separati da virgole.
	/// </summary>
	[HideInInspector]
	public string PendingReplayEvents = string.Empty;

	protected virtual void Start()
	{
		if (ReplayManager.instance != null)
			ReplayManager.instance.Add(this);
	}

	public void AddPendingReplayEvents(string e)
	{
		PendingReplayEvents = string.IsNullOrEmpty(PendingReplayEvents) ? e : PendingReplayEvents + "," + e;
	}

	public virtual ObjectFrame RecordReplayFrame()
	{
		ObjectFrame frame = new ObjectFrame();
		frame.Position = transform.position;
		frame.EulerAngles = transform.eulerAngles;
		frame.Events = PendingReplayEvents;
		PendingReplayEvents = string.Empty;
		return frame;
	}

	/// <summary>
	/// Also stops the object's body, if it has one: the replay alone moves it.
	/// </summary>
	public virtual void InitReplay(ObjectFrame Frame)
	{
		if (GetComponent<Rigidbody>() != null)
			GetComponent<Rigidbody>().isKinematic = true;
		transform.position = Frame.Position;
		transform.eulerAngles = Frame.EulerAngles;
	}

	public virtual void SetReplayFrame(ObjectFrame Frame)
	{
		transform.position = Frame.Position;
		transform.eulerAngles = Frame.EulerAngles;
	}
}
