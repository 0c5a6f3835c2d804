/*
 * Moves a transform around a loop of waypoints given as the children of Trajectory, keeping it
 * level. Start picks a segment and places the object either midway along it (RandomStart) or on
 * its first point, then faces the segment's end. FixedUpdate then yaws toward NextTarget and
 * translates forward. NextTarget is not advanced here; triggers such as TrajectoryTrigger reassign
 * it.
 */
using UnityEngine;

/// <summary>
/// Simple script to move a vehicle around a closed trajectory.
/// </summary>
public class TrajectoryControllerSimple : MonoBehaviour
	{		
		public Transform Trajectory;
        
		[HideInInspector]
		public Transform NextTarget;
		
		public int StartFromPoint;
		
		public float TargetSpeed=15;
		
		public float RotationSpeed = 0.05f;
		
		public float SpeedFactor= 0.1f;
		
		public bool RandomStart = true;
		
		[HideInInspector]
		public float currentSpeed;
		
		public virtual void Start ()
			{
				currentSpeed = TargetSpeed;
				
				int pointRawIndex, pointDestIndex;
				int childCount = Trajectory.transform.childCount;
				if (RandomStart)
					{
						// The upper bound is exclusive, so a random start is never the last child
						// and never wraps; a StartFromPoint on the last child wraps its
						// destination to child 0.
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
				
				
				NextTarget = Trajectory.transform.GetChild(pointDestIndex);

			}
        
        
		protected virtual void FixedUpdate()
			{
				if (Master.GameState == eGameState.PLAYING)
					{                        
						Vector3 localTarget = NextTarget.position-transform.position;      
					    
						// Rotate us towards the target
						Quaternion targetRotation = Quaternion.LookRotation (localTarget);	
					
						if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, targetRotation.eulerAngles.y))>.01f)
							{
								// With the default RotationSpeed and a 0.02 s step, each step
								// closes 0.1% of the remaining turn; pitch and roll are forced to
								// zero.
								targetRotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * RotationSpeed);	
									
								transform.eulerAngles = new Vector3 (0, targetRotation.eulerAngles.y, 0); 
							}
					
						// Forward speed
						currentSpeed = Mathf.Lerp(currentSpeed, TargetSpeed, Time.deltaTime * SpeedFactor);
						// currentSpeed closes deltaTime × SpeedFactor of its gap to TargetSpeed
						// each step: from 0 toward 15 with the defaults and a 0.02 s step, the
						// first step gives 0.03. Movement is along local forward.
						transform.Translate (new Vector3(0f, 0f, currentSpeed*Time.deltaTime));
					}
			}
	}
