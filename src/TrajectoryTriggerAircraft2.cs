/*
 * Aircraft variant of TrajectoryTrigger: the TrajectoryControllerAircraft must be on the entering
 * collider's own object, not its parent. Besides route and speed, it copies the follow and
 * steering settings.
 */
using UnityEngine;

/// <summary>
/// Automatically re-configure a vehicle when its trigger is entered.
/// </summary>
public class TrajectoryTriggerAircraft2 : TrajectoryTrigger
	{			
		public bool SimplifyFollow;		
		public float RotationSpeed = 1;
		public float SpeedFactor = 5;
		public float TargetDistance = 200;
		
		protected override void OnTriggerEnter(Collider other)
			{
				//controllo
				if (other.name == TriggerColliderName)
					{
						TrajectoryControllerAircraft controller = other.transform.GetComponent<TrajectoryControllerAircraft>();
						// This is assigned even when null; a null target stops the aircraft, since
						// its FixedUpdate zeroes the velocity without one.
						controller.NextTarget = NextTarget;
						if (OverridesSpeed)
							{
								controller.TargetSpeed=TargetSpeed;
							}
						controller.SimplifyFollow=SimplifyFollow;
						controller.RotationSpeed=RotationSpeed;
						controller.SpeedFactor=SpeedFactor;
						controller.TargetDistance=TargetDistance;
						
						if (!string.IsNullOrEmpty(Message))
							{
								Level.ActiveLevel.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
								other.transform.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
							}

					}
			}
		
	}
