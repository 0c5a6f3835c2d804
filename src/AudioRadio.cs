using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messaggi radio in coda, suonati uno alla volta dalla Resources "Radio/nome".
/// </summary>
public class AudioRadio : MonoBehaviour
{
	private Queue<string> messages = new Queue<string>();
	private AudioSource audioSource;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void AddAudioMessage(string name)
	{
		messages.Enqueue(name);
	}

	public void AddAudioOkMessage()
	{
		AddAudioMessage("ok");
	}

	void Update()
	{
		if (messages.Count > 0 && !audioSource.isPlaying)
		{
			audioSource.clip = (AudioClip)Resources.Load("Radio/" + messages.Dequeue());
			audioSource.Play();
		}
	}
}
