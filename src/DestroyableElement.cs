/*
 * Scene object with health that swaps its intact objects for destroyed ones when killed. Hit
 * subtracts damage and calls DestroyTarget once Health reaches zero. DestroyTarget acts only once:
 * it awards Score, removes the target tag, shuts down child EnBase components and notifies its
 * DestroyableGroup. It then invokes DestroyObject after the delay, which reveals the debris,
 * pushes it with an explosion force and can spawn an explosion and spin the body. Replay frames
 * store position, rotation and Destroyed.
 */
using UnityEngine;

public class DestroyableElement : ReplayObject
{
	public GameObject[] ActiveGameObjects;
	public GameObject[] DestroyedGameObjects;
	public int InitialHealth=20;
	public string ExplosionName;
	public Vector3 ExplosionOffset=Vector3.zero;
	public float ExplosionForce=1000000;
	public float ExplosionRange=1000;
	public float ExplosionTorque;
	
	public int VerticalOffset = 0;
	public bool RemoveAfter = false;
	public int Score=0;
	public bool CouldFallInWater;
	
	[HideInInspector]
	public int Health;
	[HideInInspector]
	public bool Destroyed=false;
	[HideInInspector]
	public DestroyableGroup DestroyableGroup;
	
	void Awake()
	{
		
		Health=InitialHealth;
		// Debris stays hidden until DestroyObject reveals it.
		foreach(GameObject go in DestroyedGameObjects)
			go.SetActive(false);
	}
	
	public virtual bool Hit(int Damage)
	{
		 
		// Hit keeps returning true on every call once Health is at or below zero, but the
		// Destroyed guard runs the destruction work only once.
		Health -=Damage;
		if(Health<=0)
		{
			DestroyTarget(0);
			return true;
		}
		return false;
	}
	
	public void DestroyTarget(float delay)
	{
		
		if(!Destroyed)
		{
			Destroyed=true;
			Level.ActiveLevel.AddScore(Score);
			TargetTag tag=GetComponentInChildren<TargetTag>();
			if(tag!=null)
			{
				tag.enabled=false;
				Level.ActiveLevel.TargetTags.Remove(tag);
			}
			foreach(EnBase en in GetComponentsInChildren<EnBase>())
				en.DestroyEnBase();
			if(this.DestroyableGroup!=null)
				this.DestroyableGroup.RemoveElement(this);
			// Hit passes a delay of 0, so DestroyObject runs on the next Invoke tick.
			Invoke("DestroyObject",delay);
		}
	}
	
	protected virtual void DestroyObject()
	{
		
		if(GetComponent<Rigidbody>()!=null)
			GetComponent<Rigidbody>().useGravity=false;
		if(GetComponent<Collider>()!=null)
			GetComponent<Collider>().enabled=false;
		// With RemoveAfter, the intact pieces stay visible beside the debris until RemoveObject
		// hides them 5 seconds later.
		if(!RemoveAfter)
		{
			foreach(GameObject go in ActiveGameObjects)
				go.SetActive(false);
		}
		
		foreach(GameObject go in DestroyedGameObjects)
			go.SetActive(true);
		
		foreach(GameObject go in DestroyedGameObjects)
		{
			// Debris bodies become non-kinematic so that physics and the explosion force can move
			// them.
			foreach(Rigidbody rb in go.GetComponentsInChildren<Rigidbody>()){
				rb.isKinematic=false;
			}
		}
		
		GameObject exp=null;
		if(!string.IsNullOrEmpty(ExplosionName))
		{
			exp=(GameObject)GameObject.Instantiate(Resources.Load(string.Format("Explosions/{0}",ExplosionName)),transform.position+ExplosionOffset,Quaternion.identity);
			exp.transform.parent=transform;
		}
		
		
		if(ExplosionForce>0)
		{
			foreach(GameObject go in DestroyedGameObjects)
			{
				foreach(Rigidbody rb in go.GetComponentsInChildren<Rigidbody>()){
					rb.AddExplosionForce(ExplosionForce,transform.position+ExplosionOffset,ExplosionRange);
				}
			}
		}
		
		if(ExplosionTorque>0)
		{
			// The torque path needs a Rigidbody on this object; velocity drops to a tenth, for
			// example 50 to 5, before a spin impulse about local y.
			GetComponent<Rigidbody>().isKinematic=false;
			GetComponent<Rigidbody>().useGravity=true;
			GetComponent<Rigidbody>().velocity=GetComponent<Rigidbody>().velocity/10;
			GetComponent<Rigidbody>().drag=0.2f;
			GetComponent<Rigidbody>().angularDrag=0.2f;
			GetComponent<Rigidbody>().AddRelativeTorque(0,ExplosionTorque,0,ForceMode.Impulse);
		}
		if(GetComponent<TrajectoryControllerSimple>()!=null)
			GetComponent<TrajectoryControllerSimple>().enabled=false;
		if(RemoveAfter)
			Invoke("RemoveObject",5);
		
	}
	
	protected virtual void RemoveObject()
	{
		foreach(GameObject go in ActiveGameObjects)
			go.SetActive(false);
	}
	
	#region Replay
	public  override void SetReplayFrame (ObjectFrame Frame)
	{
		ObjectFrameDE of=Frame as ObjectFrameDE;
		transform.position=of.Position;
		transform.eulerAngles=of.EulerAngles;
		// A change in the recorded flag runs DestroyObject directly, without score, tag or group
		// updates.
		if(of.Destroyed!=Destroyed)
		{
			Destroyed=true;
			DestroyObject();
			
		}
		
	}
	
	public  override void InitReplay (ObjectFrame Frame)
	{
		ObjectFrameDE of=Frame as ObjectFrameDE;
		transform.position=of.Position;
		transform.eulerAngles=of.EulerAngles;
		// InitReplay sets visibility directly rather than calling DestroyObject, so it spawns no
		// explosion or forces.
		Destroyed=of.Destroyed;
		if(Destroyed)
		{
			foreach(GameObject go in ActiveGameObjects)
				go.SetActive(false);
			foreach(GameObject go in DestroyedGameObjects)
				go.SetActive(true);
		}
		else
		{
			foreach(GameObject go in ActiveGameObjects)
				go.SetActive(true);
			foreach(GameObject go in DestroyedGameObjects)
				go.SetActive(false);
		}
	}
	
	public  override ObjectFrame RecordReplayFrame ()
	{
		ObjectFrameDE of=new ObjectFrameDE();
		of.Position=transform.position;
		of.EulerAngles=transform.eulerAngles;
		of.Destroyed=Destroyed;
		of.Events=PendingReplayEvents;
		PendingReplayEvents=string.Empty;
		return of;
	}
	#endregion
	
	protected virtual void OnTriggerEnter(Collider other)
	{
		// Only destroyed elements with CouldFallInWater react to a collider named "Ocean": a
		// splash is spawned and the debris is hidden.
		if(this.Destroyed && other.name=="Ocean" && CouldFallInWater)
		{
			#region Solo quando l'elemento è distrutto
			Debug.Log(other.gameObject.name);
			Debug.Log(other.gameObject);
			Debug.Log("OCEAN");
			Instantiate(Resources.Load("Explosions/WaterMissileStrike"),transform.position,Quaternion.identity);
			foreach(GameObject go in DestroyedGameObjects)
				go.SetActive(false);
			#endregion
		}
	}
}
