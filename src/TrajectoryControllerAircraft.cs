/*
 * Flies an aircraft around trajectory waypoints by setting its Rigidbody velocity instead of
 * translating it. Start places it as the base class does, but only once, so an aircraft already
 * placed by SetPosition keeps its spot. A zero TargetSpeed leaves it kinematic and idle until
 * SetTargetSpeed or SetLaunch releases it. Each physics step FixedUpdate picks a target speed,
 * either fixed or derived from the player's aircraft when SimplifyFollow is on. It then turns
 * toward NextTarget at a rate that grows with speed, banks child 0 from the yaw rate and applies
 * the velocity.
 */
using UnityEngine;

/// <summary>
/// Simple script to move a vehicle around a closed trajectory.
/// </summary>
public class TrajectoryControllerAircraft : TrajectoryControllerSimple
	{		
		public float SpeedMin = 150;
		
		public float SpeedMax = 400;
		
		public float TargetDistance = 200;

		public bool SimplifyFollow;

		public float SimplifyDeltaSpeed = 10;
		
		protected bool initialized;
		protected float lastOrientationY;
		protected float currentTargetSpeed;
		
		public override void Start ()
			{
				currentSpeed = TargetSpeed;
				
				int pointRawIndex, pointDestIndex;
				int childCount = Trajectory.transform.childCount;
				if (RandomStart)
					{
						// Integer Random.Range excludes its upper bound, so with 5 children the
						// start index is 0 to 3 and the destination is 1 to 4, never wrapping.
						pointRawIndex = Random.Range(0, childCount-1);
					}
				else
					{
						pointRawIndex=StartFromPoint;
					}

				pointDestIndex = pointRawIndex+1;
				
				if (pointDestIndex == childCount)
					{
						pointDestIndex=0;
					}
				NextTarget = Trajectory.transform.GetChild(pointDestIndex);
				
				// Skipped after SetPosition, so a parked aircraft is not moved onto the trajectory
				// when Start runs.
				if (!initialized)
					{
						Vector3 pointRawPosition = Trajectory.transform.GetChild(pointRawIndex).position;
						Vector3 pointDestPosition = Trajectory.transform.GetChild(pointDestIndex).position;

						if (RandomStart)
							{
								transform.position = (pointRawPosition +pointDestPosition) /2;
							}
						else
							{
								transform.position = pointRawPosition;
							}

						transform.LookAt(pointDestPosition);	
						lastOrientationY = transform.eulerAngles.y;
						initialized=true;
					}

				// A kinematic body also makes FixedUpdate do nothing until SetTargetSpeed releases
				// it.
				if (TargetSpeed > 0)
					{
						GetComponent<Rigidbody>().isKinematic=false;
						GetComponent<Rigidbody>().velocity=transform.forward*currentSpeed;
					}
				else
					{
						GetComponent<Rigidbody>().isKinematic=true;
					}
			}
		
		public void SetPosition(Transform parent, Vector3 position, Vector3 euler)
		{
			initialized=true;		
			
			transform.parent=parent;
			transform.localPosition = position;
			transform.localEulerAngles = euler;			
		}
		
		/// <summary>
		/// Only the upper end wraps: an index at or past the child count becomes 0.
		/// </summary>
		public void SetNextTarget (int index)
		{
			if (index >= Trajectory.transform.childCount)
				{
					index = 0;
				}
			NextTarget = Trajectory.transform.GetChild(index);
		}

		public void  SetNextTarget (Transform nextTarget)
		{
			NextTarget = nextTarget;
		}

		public void SetTargetSpeed(float speed)
		{  
			// Leaving a zero target speed means the aircraft was parked, so it is unparented and
			// handed to physics.
			if (TargetSpeed==0)
				{
					transform.parent=null;
					GetComponent<Rigidbody>().isKinematic=false;
				}
			TargetSpeed=speed;

		}

		public void SetLaunch(float speed)
			{
				Level.ActiveLevel.ActiveCarrier.GetComponent<Carrier>().Launch2();
				SetTargetSpeed(speed);
			}
		
		
		protected override void FixedUpdate ()
			{
				if (!Master.Replay)
					{
						if (!GetComponent<Rigidbody>().isKinematic)
							{
								if (Master.GameState == eGameState.PLAYING && !Master.Paused && NextTarget!=null)
									{
										
										// Following applies only while the player aircraft's
										// Velocita is above 100; otherwise the fixed TargetSpeed
										// is used.
										if (SimplifyFollow && Level.ActiveLevel.ActiveAircraft.Velocita > 100)
											{
												float distance = Vector2.Distance(new Vector2(Level.ActiveLevel.ActiveAircraft.transform.position.x, Level.ActiveLevel.ActiveAircraft.transform.position.z), new Vector2(transform.position.x, transform.position.z));
												// This is negative when the player is farther from
												// NextTarget than this aircraft by more than
												// TargetDistance, i.e. this aircraft is ahead. With
												// player Velocita 250, SimplifyDeltaSpeed 10 and
												// limits 150 to 400: ahead and more than 1000 apart
												// gives 150, ahead and closer gives 240, and any
												// other case gives 280.
												float target = (TargetDistance + Vector3.Distance(transform.position, NextTarget.position) - Vector3.Distance(Level.ActiveLevel.ActiveAircraft.transform.position, NextTarget.position));
												if (distance > 1000 && target < 0)
													{
														currentTargetSpeed=Mathf.Max(Level.ActiveLevel.ActiveAircraft.Velocita-100,SpeedMin);
													}
												else if (distance < 1000 && distance > TargetDistance && target < 0)
													{
														currentTargetSpeed=Mathf.Clamp(Level.ActiveLevel.ActiveAircraft.Velocita-SimplifyDeltaSpeed,SpeedMin,SpeedMax);
													}
												else
													{
														currentTargetSpeed=Mathf.Clamp(Level.ActiveLevel.ActiveAircraft.Velocita+SimplifyDeltaSpeed*3,SpeedMin,SpeedMax);
													}
											}
										else
											{
												currentTargetSpeed=TargetSpeed;
											}

										float aircraftSpinAngleSpeed = 0;
										if (Time.deltaTime>0)
											{
												// DeltaAngle runs from the current yaw to the
												// previous one, so a right turn gives a negative
												// rate. Yaw going from 90 to 91 in 0.02 s gives -50,
												// and the bank target below becomes +100 degrees.
												// The guard avoids dividing by zero.
												aircraftSpinAngleSpeed = Mathf.DeltaAngle(transform.eulerAngles.y, lastOrientationY)/ Time.deltaTime;
											}
										lastOrientationY = transform.eulerAngles.y;	
										
										Vector3 localTarget = NextTarget.position-transform.position;      
										
										// Rotate us towards the target
										float delta = (((Time.deltaTime)/1400)*currentSpeed)* RotationSpeed;
											
										Vector3 newforward = Vector3.RotateTowards(transform.forward, localTarget, delta, 0);
										transform.rotation = Quaternion.LookRotation(newforward);
										// Roll stays at zero on the body; banking is applied only
										// to child 0.
										transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);

										// Child 0 copies the pitch, is turned 180 degrees in yaw
										// and eases its roll toward twice the negated yaw rate.
										transform.GetChild(0).localEulerAngles = new Vector3(transform.eulerAngles.x,180,Mathf.LerpAngle(transform.GetChild(0).localEulerAngles.z,-aircraftSpinAngleSpeed*2,Time.deltaTime));
										
										currentSpeed=Mathf.Lerp(currentSpeed,currentTargetSpeed,Time.deltaTime*SpeedFactor);
										
										GetComponent<Rigidbody>().velocity=transform.forward*currentSpeed;																						
									}
								else
									{
										// Play that is stopped or paused zeroes the velocity, and
										// so does a missing NextTarget.
										GetComponent<Rigidbody>().velocity=Vector3.zero;											
									}
							}
					}
			}
	}
