/*
 * Enemy helicopter that, once EnBase marks it acquired, cycles on Invoke timers between choosing a
 * heading and firing. CoumputeDirection sets a heading, toward the aircraft or back toward Center,
 * and a speed, then schedules StopAndFire. StopAndFire starts a self-repeating Fire chain and
 * schedules the next CoumputeDirection. Update flies along the heading at an eased speed and
 * follows the terrain height found by a downward raycast. Fire records a "fire" event and its aim
 * rotation for replay, and SetReplayFrame re-launches shots from those frames.
 */
using UnityEngine;

public class Chopper : EnBase
{
	public Transform MainTransform;
	public Transform Center;
	public float Range=100;
	public string WeaponResourceName=string.Empty;
	public float RotationTime=2.0f;
	public float Speed=50;
	public float TargetAltitude=300;

	protected float speed;
	protected float currentSpeed;
	
	protected float heading;
	protected float targetAltitude=300;
	
	protected Quaternion pointTo=Quaternion.identity;

    protected override void AcquiredChanged()
    {
		
		if(Acquired)
			CoumputeDirection();
		else
        {
			// CancelInvoke with no argument drops every pending call: CoumputeDirection,
			// StopAndFire and the Fire chain.
			CancelInvoke();
			speed=0;
            currentSpeed=0;
		}
    }
    
    private void CoumputeDirection()
    {
		// Each new heading ends the last Fire chain, so only one chain runs at a time.
		CancelInvoke("Fire");
		// With Range 0 or less, heading and speed are left unchanged, but the fire cycle is still
		// scheduled.
		if(Range>0)
		{
			// Inside Range of Center, or with no Center, it heads for the aircraft; otherwise it
			// heads back toward Center.
			if(!Center || Vector3.Distance(MainTransform.position,Center.position)<Range)
			{
				float dx=Level.ActiveLevel.ActiveAircraft.transform.position.x-MainTransform.position.x;
				float dz=Level.ActiveLevel.ActiveAircraft.transform.position.z-MainTransform.position.z;
				// Atan2(dx, dz) gives a yaw with 0 along +z, so an aircraft due +x gives 90
				// degrees; the integer Random.Range adds -5 to 4 degrees of jitter.
				heading=Mathf.Atan2(dx,dz)*Mathf.Rad2Deg+Random.Range(-5,5);
				
			}
			else
			{
				float dx=Center.position.x-MainTransform.position.x;
				float dz=Center.position.z-MainTransform.position.z;
				heading=Mathf.Atan2(dx,dz)*Mathf.Rad2Deg+Random.Range(-5,5);
				
			}
			
			// The float overload gives a speed within 1 of Speed.
			speed=Random.Range(this.Speed-1,this.Speed+1);
		}
		// The integer overload waits 2 to 5 whole seconds.
		Invoke("StopAndFire",Random.Range(2,6));
		
    }
	
	private void StopAndFire()
	{
		Fire();
		// The next heading comes 5 to 7 seconds later; the Fire chain runs until that call cancels
		// it.
		Invoke("CoumputeDirection",Random.Range(5,8));
	}
	
	private void Fire()
	{
		
		if(Ammo>0)
		{
			// The next shot is scheduled before the destroyed check, so the chain continues until
			// Ammo runs out or CancelInvoke stops it.
			Invoke("Fire",Random.Range(1.5f,2.5f));
			if(!destroyed)
			{
				Ammo--;
				
		        float distance = ( Level.ActiveLevel.ActiveAircraft.transform.position - transform.position ).magnitude;
		        // Lead distance ahead of the aircraft: at 3000 units away and Velocita 200, tof is
		        // 400 units along its forward.
		        float tof = distance / 1500.0f * Level.ActiveLevel.ActiveAircraft.Velocita;
		        pointTo = Quaternion.LookRotation( Level.ActiveLevel.ActiveAircraft.transform.position + Level.ActiveLevel.ActiveAircraft.transform.forward * tof - transform.position );
		        GameObject BulletObject = (GameObject)GameObject.Instantiate( Resources.Load( string.Format("Weapons/{0}",WeaponResourceName) ), transform.position, pointTo );
		        Bullet bullet = BulletObject.GetComponentInChildren<Bullet>();
		        bullet.Launch(transform.parent.name );
				AddPendingReplayEvents("fire");	
				foreach(ParticleEmitter pe in GetComponentsInChildren<ParticleEmitter>())
					pe.Emit();
			}
		}
	}
		
	
	// Update is called once per frame
	void Update () 
	{
		
		if(Master.GameState!=eGameState.PLAYING || Master.Paused)
			return;
		
		if(Acquired && speed>0 && !destroyed)
		{
			targetAltitude=TargetAltitude;
			Vector3 futurePos=MainTransform.position+MainTransform.forward*currentSpeed*3;
			RaycastHit hit;
			// The ground probe only hits layers 1 and 15.
			int layerMask = ( 1 << 1 ) | ( 1 << 15 );
	        // The ray starts at height 10000 and reaches down to -5000; on a miss, targetAltitude
	        // stays TargetAltitude as an absolute height.
	        if( Physics.Raycast(new Vector3(futurePos.x,10000,futurePos.z), Vector3.down, out hit, 15000.0f, layerMask ) )
			{
				targetAltitude=hit.point.y+TargetAltitude;
				
			}
			// Lerping by deltaTime closes roughly 1.7% of the speed gap per frame at 60 fps.
			currentSpeed=Mathf.Lerp(currentSpeed,speed,Time.deltaTime);
			// Only yaw turns; a larger RotationTime makes the turn slower.
			MainTransform.eulerAngles=new Vector3(MainTransform.eulerAngles.x,Mathf.LerpAngle(MainTransform.eulerAngles.y,heading,Time.deltaTime/RotationTime),MainTransform.eulerAngles.z);
			MainTransform.Translate(0,0,Time.deltaTime*currentSpeed);
			MainTransform.position=new Vector3(MainTransform.position.x,Mathf.Lerp(MainTransform.position.y,targetAltitude,Time.deltaTime*3),MainTransform.position.z);
		}
		
	}
	
	
	public override void DestroyEnBase ()
	{
		base.DestroyEnBase ();
		CancelInvoke();
		speed=0;
		currentSpeed=0;
	}
	
	private void LaunchReplay()
	{
		// Replayed shots use the recorded pointTo and spend no Ammo.
		GameObject BulletObject = (GameObject)GameObject.Instantiate( Resources.Load( string.Format("Weapons/{0}",WeaponResourceName) ), transform.position, pointTo );
        Bullet bullet = BulletObject.GetComponentInChildren<Bullet>();
        bullet.Launch(transform.parent.name );
		foreach(ParticleEmitter pe in GetComponentsInChildren<ParticleEmitter>())
			pe.Emit();
	}
	
	#region Replay
	
	public override void SetReplayFrame (ObjectFrame Frame)
	{
		
		EnBaseFrame frame=Frame as EnBaseFrame;
		pointTo=frame.Rotation;
		
		if(frame.Events=="fire")
		{
			LaunchReplay();
		}
	}

	public override void InitReplay (ObjectFrame Frame)
	{
		EnBaseFrame frame=Frame as EnBaseFrame;
		pointTo=frame.Rotation;
	}
	
	public override ObjectFrame RecordReplayFrame ()
	{
		EnBaseFrame frame=new EnBaseFrame();
		frame.Rotation=pointTo;
		frame.Events=PendingReplayEvents;
		// Clearing the pending events ensures each "fire" lands in exactly one recorded frame.
		PendingReplayEvents=string.Empty;
		return frame;
	}
	#endregion
}
