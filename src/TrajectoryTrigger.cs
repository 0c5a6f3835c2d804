/*
 * When a collider whose name equals TriggerColliderName enters, finds a
 * TrajectoryControllerSimple, or a subclass of it, on that collider's parent and reconfigures it.
 * It sets a new NextTarget when one is assigned, sets TargetSpeed when OverridesSpeed is on, and
 * sends a non-empty Message to both the active level and the vehicle. Colliders without a parent
 * or controller are ignored.
 */
using UnityEngine;

/// <summary>
/// Automatically re-configure a vehicle when its trigger is entered.
/// </summary>
public class TrajectoryTrigger : MonoBehaviour
	{
		public Transform NextTarget;

		public bool OverridesSpeed;

		public string Message = string.Empty;

		public string TriggerColliderName=string.Empty;
		
		public float TargetSpeed = 15;
		
		protected virtual void OnTriggerEnter(Collider other)
			{
				//controllo
				if (other.name == TriggerColliderName)
					{
						if (other.transform.parent != null)
							{
								if (other.transform.parent.GetComponent<TrajectoryControllerSimple>() != null)
									{
										// A null NextTarget leaves the vehicle's current target
										// untouched.
										if (NextTarget != null)
											{
												other.transform.parent.GetComponent<TrajectoryControllerSimple>().NextTarget = NextTarget;
											}
										if (OverridesSpeed)
											{
												other.transform.parent.GetComponent<TrajectoryControllerSimple>().TargetSpeed = TargetSpeed;
											}
										if (!string.IsNullOrEmpty(Message))
											{
												Level.ActiveLevel.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
												other.transform.parent.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
											}
									}
							}

					}
			}
		
	}
