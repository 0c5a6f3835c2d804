/*
 * Blinks this transform's first child: a looping coroutine switches it on every CicleTime seconds
 * and starts another that switches it off OnTime seconds later. Nothing runs unless a level with
 * an active aircraft exists at Start.
 */
using System.Collections;
using UnityEngine;

public class TimeLights : MonoBehaviour
{
    public float CicleTime = 2f;
    public float OnTime = 1f;
    bool LightsOn = false;
    GameObject LightsGroup;

    // Use this for initialization
    void Start()
    {
        if (Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null)
        {
            LightsGroup = this.transform.GetChild(0).gameObject;
            StartCoroutine(updateValue());
        }
    }

    IEnumerator updateValue()
    {
        while (true)
        {
            LightsOn = true;
            LightsGroup.SetActive(LightsOn);

            // Started anew each cycle, so every on-phase gets its own timed switch-off.
            StartCoroutine(updateValueOff());
            yield return new WaitForSeconds(CicleTime);
        }
    }

    IEnumerator updateValueOff()
    {
        yield return new WaitForSeconds(OnTime);
        LightsOn = false;
        LightsGroup.SetActive(LightsOn);
    }
}
