/*
 * Drives a chain of cars along a trajectory. The car with IsLocomotore uses the base trajectory
 * movement. Every other car copies TargetSpeed and currentSpeed from Precedente each physics step
 * while steering toward its own NextTarget.
 */
using UnityEngine;

/// <summary>
/// Simple script to move a vehicle around a closed trajectory.
/// </summary>
public class TrainController : TrajectoryControllerSimple
	{		
		public bool IsLocomotore;	
		public TrainController Precedente;
		
		/// <summary>
		/// Unlike the base, the car is not moved: it only faces the StartFromPoint child and
		/// targets that point. RandomStart is ignored, and only the locomotive starts at
		/// TargetSpeed; the others start at zero.
		/// </summary>
		public override void Start()
			{
				if (IsLocomotore)
					{
						currentSpeed = TargetSpeed;
					}
				Vector3 position = Trajectory.transform.GetChild(StartFromPoint).position;
	
				transform.LookAt(position);
							
				NextTarget = Trajectory.transform.GetChild(StartFromPoint);

			}

		protected override void FixedUpdate ()
			{
				if (Master.GameState == eGameState.PLAYING)
					{
						if (IsLocomotore)
							{
								base.FixedUpdate();
							}
						else
							{
								// Precedente must be assigned for non-locomotive cars; when it is
								// disabled, this car eases down to a stop through the Lerp below.
								if (!Precedente.enabled)
									{
										TargetSpeed=0;
									}
								else
									{
										TargetSpeed = Precedente.TargetSpeed;
										currentSpeed = Precedente.currentSpeed;
									}
								
								Vector3 localTarget = NextTarget.position-transform.position;      
								    
								// Rotate us towards the target
								Quaternion targetRotation = Quaternion.LookRotation (localTarget);	
								
								// A tighter threshold than the base class, so followers keep
								// correcting smaller heading errors.
								if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, targetRotation.eulerAngles.y))>.001f)
									{
										targetRotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * RotationSpeed);	
								
										transform.eulerAngles = new Vector3 (0, targetRotation.eulerAngles.y, 0); 
									}
								
								// Forward speed
								currentSpeed = Mathf.Lerp(currentSpeed, TargetSpeed, Time.deltaTime * SpeedFactor);
								transform.Translate (new Vector3(0f, 0f, currentSpeed*Time.deltaTime));
							}
					}
			}
	}
