/*
 * Steers a flying object toward the active aircraft's horizontal position. A coroutine re-plans
 * speed, destination and a terrain-aware altitude, while FixedUpdate turns the object, drives its
 * rigidbody and eases its height toward that plan. Nothing moves until the first plan raises the
 * speed above 2.
 */
using UnityEngine;
using System.Collections;

public class MD500 : MonoBehaviour
{
    public Transform MainTransform;
    private EnBase enBase;
    public float MaxSpeed = 40f;
    float currentSpeed;
    public float TargetAltitude = 300f;
    private float targetAltitude = 800f;
    Vector3 destination = Vector3.zero;
	
	void Start ()
	{
		// Disabling here during the splash state means the planning coroutine never starts.
		if(Master.GameState == eGameState.SPLASH)
		{
			this.enabled = false;
			return;
		}
		
	    destination = MainTransform.position;
	    enBase = this.GetComponent<EnBase>();
	    StartCoroutine(Compute());
	}
	
	void FixedUpdate()
	{
		if(Master.GameState == eGameState.PLAYING && currentSpeed > 2f)
		{
		    MainTransform.rotation = Quaternion.Lerp(MainTransform.rotation, Quaternion.LookRotation(destination - MainTransform.position), Time.deltaTime/3);
		    MainTransform.GetComponent<Rigidbody>().velocity = MainTransform.forward * currentSpeed;
		    MainTransform.position = new Vector3(MainTransform.position.x, Mathf.Lerp(MainTransform.position.y, targetAltitude, Time.deltaTime * 3), MainTransform.position.z);
		}
	}
	
	IEnumerator Compute()
	{
	    while(true)
        {
	        if(enBase != null && enBase.enabled)
	        {
	            targetAltitude = TargetAltitude;
	            
	            // Probes the ground below where the object would be after three seconds at its
	            // current speed.
	            Vector3 futurePos = MainTransform.position + MainTransform.forward * currentSpeed * 3f;
	            RaycastHit raydown;
	            int layerMask = 1 << 1 | 1 << 15;
	            if(Physics.Raycast(new Vector3(futurePos.x, 10000f, futurePos.z), Vector3.down, out raydown, 15000f, layerMask))
	            {
	                // With the ground hit at y=50 and TargetAltitude at 300, the target height
	                // becomes 1350.
	                targetAltitude = raydown.point.y + TargetAltitude + 1000;
	            }
	            
	            destination = new Vector3(Level.ActiveLevel.ActiveAircraft.transform.position.x, MainTransform.position.y, Level.ActiveLevel.ActiveAircraft.transform.position.z);
	            currentSpeed = MaxSpeed;
	        }
	        
	        
	        // The plan refreshes every three seconds.
	        yield return new WaitForSeconds(3f);
	    }
	}
}
