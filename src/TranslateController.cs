/*
 * Moves the object by Speed units per second along its local axes each physics step, except during
 * replay.
 */
using UnityEngine;


public class  TranslateController : MonoBehaviour
	{
		public Vector3 Speed = Vector3.zero;
		
		public virtual void FixedUpdate()
			{
				if (!Master.Replay)
					{
						transform.Translate(Speed*Time.deltaTime);
					}
			}
	}
