/*
 * Guided missile that steers toward a Target GameObject. Launch stores the source and target and
 * starts three coroutines. Compute refreshes the aim every ComputeTime seconds from a predicted
 * target position. EndFuel destroys the missile after LifeTime, and Arm enables the sphere
 * collider after ArmTime. FixedUpdate estimates the target's velocity from its movement, turns
 * toward the latest aim by at most MaxAngle degrees per second and accelerates toward MaxSpeed. On
 * a trigger hit, it damages the Aircraft it struck, or any Aircraft within 400 units.
 */
using UnityEngine;
using System.Collections;

public class MissileSAM : MonoBehaviour {
	
	public float MaxSpeed=600;
	public float LifeTime=25;
	public float ArmTime=1;
	public float InitialAltitude;
	public float MaxAngle=10;
	public float ComputeTime=0.5f;
	public float FlaresInfluence=100;
	
	[HideInInspector]
	public GameObject Target=null;
	[HideInInspector]
	public string Source=string.Empty;
	
	private float Speed;
	private float lastDistance=30000;
	
	private Vector3 lastPosition=Vector3.zero;
	private Vector3 targetSpeed=Vector3.zero;
	private bool Armed;
	
	private Transform trail;
	
	private Quaternion lookRotation=Quaternion.identity;
	
	void OnTriggerEnter(Collider other)
	{
		// Colliders with these tags are ignored, so the missile passes through them.
		if(other.tag!="Over" && other .tag!= "Trajectory" && other.tag!="Radar" && other.tag!="Bullet" && other.tag!="EnemyMissile" && Master.GameState == eGameState.PLAYING)
		{
			
			if(other.gameObject.transform.parent!=null && other.gameObject.transform.parent.GetComponent<Aircraft>()!=null)
				other.gameObject.transform.parent.GetComponent<Aircraft>().Hit(Source,10000);
			else
			{			
				foreach(Collider col in Physics.OverlapSphere(transform.position,400))
				{
					if(col.gameObject.transform.parent!=null && col.gameObject.transform.parent.GetComponent<Aircraft>()!=null)
						col.gameObject.transform.parent.GetComponent<Aircraft>().Hit(Source,10000);
				}
			}
			
			DestroyMissile();
			
		}
	}
	
	
	
	public virtual void DestroyMissile()
	{
		Destroy(gameObject);
	}
	
	public void Launch(string Source,GameObject Target,float StartSpeed)
	{
		this.Source=Source;
		this.Target=Target;
		enabled=true;
		Speed=StartSpeed;
		lastDistance =(Target.transform.position-transform.position).magnitude;
		StartCoroutine(Compute());
		StartCoroutine(EndFuel());
		StartCoroutine(Arm());
		trail=GetComponentInChildren<TrailRenderer>().transform;
	}
	
	private IEnumerator EndFuel()
	{
		yield return new WaitForSeconds(LifeTime);
		DestroyMissile();
	}
	
	private IEnumerator Arm()
	{
		yield return new WaitForSeconds(ArmTime);
		GetComponent<SphereCollider>().enabled=true;
		Armed=true;
	}
	
	private IEnumerator Compute()
	{
		while(true)
		{
			if(Target!=null)
			{
				// Lead aim: at 2000 units and Speed 500, the aim point sits 4 seconds of target
				// velocity ahead.
				Vector3 currentPos=Target.transform.position+targetSpeed*this.lastDistance/Speed;
				float dis=(currentPos-transform.position).magnitude;
				if(!Armed)
					currentPos=new Vector3(currentPos.x,transform.position.y+InitialAltitude,currentPos.z);
				if(Level.ActiveLevel.ActiveAircraft.AircraftFlares.FlaresIsActive)
					lookRotation= Quaternion.LookRotation(currentPos+Target.transform.right*FlaresInfluence-transform.position);
				else
					lookRotation= Quaternion.LookRotation(currentPos-transform.position);
				lastDistance=dis;
			}
			yield return new WaitForSeconds(ComputeTime);
		}
	}
	
	
	void FixedUpdate()
	{
		if(Target!=null)
		{
			// A zero lastPosition marks the first sample, which only seeds the position.
			if(lastPosition==Vector3.zero)
				lastPosition=Target.transform.position;
			else
			{
				targetSpeed=(Target.transform.position-lastPosition)/Time.deltaTime;
				lastPosition=Target.transform.position;
			}
		}

		if(Target!=null)
			transform.rotation=Quaternion.RotateTowards(transform.rotation, lookRotation,Time.deltaTime*MaxAngle);
		
		// Lerping by deltaTime eases Speed toward MaxSpeed rather than jumping to it.
		Speed=Mathf.Lerp(Speed,MaxSpeed,Time.deltaTime);
		transform.Translate(0,0,Speed*Time.deltaTime);
		// Jitters the trail by up to 1 unit in x and y each step.
		trail.localPosition=new Vector3(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f),trail.localPosition.z);
	}
}
