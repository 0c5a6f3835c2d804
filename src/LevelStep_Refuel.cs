/*
 * Air-refuelling step. When the aircraft first comes within Distance of TargetGO, it spawns the
 * tanker model under TargetGO, aligns it, prepares the aircraft and plays messages. StartRefueling
 * must then be called for the countdown to run. After that, Update counts refuelingLeft down and
 * ends the step when it drops below zero. Update does not call base.Update.
 */
using UnityEngine;

public class LevelStep_Refuel : LevelStep
{
	private bool refueling;
	/// <summary>
	/// Seconds of refuelling, decremented by Time.deltaTime only while refueling is true.
	/// </summary>
	private float refuelingLeft = 12;
	
    private bool instantiated;

	[HideInInspector]
	public GameObject E767;

	public override void Update ()
	{
        // instantiated guards the spawn so it runs only on the first frame inside Distance; later
        // frames fall to the else branch that handles the countdown.
        if (!instantiated && Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, TargetGO.transform.position) < Distance){
            instantiated=true;
			
			E767= (GameObject)Object.Instantiate(Resources.Load("Aircrafts/E767/E767R"),TargetGO.transform.position,TargetGO.transform.rotation);
			E767.transform.parent=TargetGO.transform;
			TargetGO.GetComponent<E767>().enabled=true;
			
			// Levels the tanker and points it along the aircraft's heading.
			TargetGO.transform.eulerAngles=new Vector3(0,Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y,0);
			Level.ActiveLevel.ActiveAircraft.PrepareRefueling(true);
			
            if (!WeatherSet.ActiveWeatherSet.Lights)
            {
                GameObject[] lightObj = GameObject.FindGameObjectsWithTag("LandingLights");
                foreach (GameObject go in lightObj)
                {
                    go.SetActive(false);
                }
            }

            if (QualitySettings.GetQualityLevel() == (int)QualityLevel.Fastest)
            {
                GameObject[] lLights = GameObject.FindGameObjectsWithTag("LandingLights");
                foreach (GameObject go in lLights)
                {
                    Light[] lights = go.GetComponentsInChildren<Light>();
                    foreach (Light litem in lights)
                    {
                        litem.enabled = false;
                    }
                }
            }
            

			Level.ActiveLevel.GUIMessage.DisplayMessage(Localization.Get("msg_refuel"), 6);
			Level.ActiveLevel.Gui.GetComponentInChildren<AudioRadio>().AddAudioMessage("approachrefuel");
        }else{
		
			if (refueling) {
				refuelingLeft -= Time.deltaTime;
				
				// Example: at 60 fps, the 12 seconds run out after about 720 frames.
				if (refuelingLeft < 0) {
					Level.ActiveLevel.NextStep ();
					Level.ActiveLevel.ActiveAircraft.StopRefueling ();
				}
			}
		}
	}
	
	public void StartRefueling(){
		Level.ActiveLevel.ActiveAircraft.StartRefueling (TargetGO.transform.position, TargetGO.transform.eulerAngles, TargetGO.transform.GetComponent<E767>().Speed, true);
		
		Level.ActiveLevel.GUIMessage.DisplayMessage (Localization.Get ("msg_refueling"), 12);
		refueling = true;
	}
}
