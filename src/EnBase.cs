/*
 * Base class for enemy units that track the aircraft. A layer-8 trigger reveals the unit and
 * starts SearchTarget, which every 0.4 seconds sets Acquirable and Acquired from ammo, altitude
 * and distance. Each change of Acquired calls AcquiredChanged. Leaving the trigger or calling
 * DestroyEnBase stops the search and clears all the flags.
 */
using UnityEngine;
using System.Collections;

public class EnBase : ReplayObject {
	
	public int Ammo=0;
	
	public float AcquireFromAltitude=100;
	public float AcquireFromDistance=4000;
	public float AcquireMinDistance=2000;
	public bool ShowIls=true;
	
	[HideInInspector]
	public bool Revealed;
	[HideInInspector]
	public bool Acquirable;
	[HideInInspector]
	public bool Acquired;
	
	protected bool destroyed=false;
	
	protected virtual void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.layer==8 && !destroyed)
		{
			this.enabled=true;
			Revealed=true;
			StartCoroutine("SearchTarget");
		}
	}
	
	protected virtual void OnTriggerExit(Collider other) 
	{
		if(other.gameObject.layer==8)
		{
			this.enabled=false;
			Revealed=false;
			if(Acquired)
			{
				Acquired=false;
				AcquiredChanged();
			}
			Acquirable=false;
			StopCoroutine("SearchTarget");
		}
	}
	
	public virtual void DestroyEnBase()
	{
		StopCoroutine("SearchTarget");
		this.enabled=false;
		Revealed=false;
		if(Acquired)
		{
			Acquired=false;
			AcquiredChanged();
		}
		Acquirable=false;
		destroyed=true;
	}
	
	protected virtual IEnumerator SearchTarget()
	{
		while(!destroyed)
		{
			float distance=Vector3.Distance(transform.position,Level.ActiveLevel.ActiveAircraft.transform.position);
			// Acquirable needs Ammo and either an aircraft above AcquireFromAltitude or one within
			// AcquireMinDistance; with the defaults, an aircraft at altitude 50 and 1500 units
			// away qualifies by distance.
			if(Ammo>0 && (Level.ActiveLevel.ActiveAircraft.Altitude>AcquireFromAltitude || distance<AcquireMinDistance))
			{		
				Acquirable=true;
				// With the defaults, an aircraft above 100 and between 2000 and 4000 units away is
				// acquired.
				if(distance<AcquireFromDistance)
				{
					if(!Acquired)
					{
						Acquired=true;
						AcquiredChanged();
					}
				}
				else
				{
					if(Acquired)
					{
						Acquired=false;
						AcquiredChanged();
					}
				}
			}
			else
			{
				Acquirable=false;
				if(Acquired)
				{
					Acquired=false;
					AcquiredChanged();
				}
			}
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	/// <summary>
	/// Subclasses override this to react; Chopper starts or stops its flight cycle here.
	/// </summary>
	protected virtual void AcquiredChanged()
	{
	}
}
