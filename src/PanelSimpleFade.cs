/*
 * Fades a UIPanel's alpha over timeToFade real-time seconds, from 1 to 0, or from 0 to 1 when
 * inverse is set. Awake sets the starting alpha, StartFade restarts the clock, and Update drives
 * the fade.
 */
using UnityEngine;

public class PanelSimpleFade : MonoBehaviour 
{
	public float timeToFade = 1.0f;
	public bool autoStart = true;
	public bool inverse = false;
		
	private UIPanel panel;
	private bool started = false;
	
	public GameObject AtEndTargetObject = null;
	public string AtEndTargetMessage;
	
	private float startTime;
	
	void Awake()
	{
		panel = GetComponent<UIPanel>();
		panel.alpha = inverse ? 0 : 1;
		
		if (inverse) 
		{		
			gameObject.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		if (autoStart) 
		{			
			StartFade();
		}
	}
		
	void Start () 
	{
		if (autoStart) 
		{			
			StartFade();
		}
	}
	public void StartFade()
	{
		panel.alpha = inverse ? 0 : 1;
		started = true;
		
		startTime = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		if (!started) 
		{
			return ;
		}
		
		// Real time keeps the fade running even at timeScale 0; 0.5 s into a 1 s fade gives 0.5.
		float fadeVar = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / timeToFade);
		
		panel.alpha = inverse ? fadeVar : 1-fadeVar;
		
		if (fadeVar == 1.0f) 
		{				
			if (AtEndTargetObject != null && !string.IsNullOrEmpty(AtEndTargetMessage)) 
			{	
				AtEndTargetObject.SendMessage(AtEndTargetMessage, SendMessageOptions.DontRequireReceiver);
			}
			started = false;
		}
	}
}
