/*
 * Shows the straight-line distance from the aircraft to the current target, refreshed once a
 * second by a coroutine that starts when the object is enabled. The text goes to a GUIText if one
 * is attached, and to a TextMesh otherwise. When there is no active state manager or no target
 * name, the text is cleared.
 */
using UnityEngine;

using System.Collections;



public class GUIDistance : MonoBehaviour {



	void OnEnable()

	{

		StartCoroutine(updateValue());

	}	

	

	IEnumerator updateValue()

	{

		while(true)

		{

			if(StateManager.ActiveStateManager != null && !string.IsNullOrEmpty(StateManager.ActiveStateManager.TargetName))

			{

				Vector3 AircraftPosition = StateManager.ActiveStateManager.AircraftPosition;

				Vector3 TargetPosition = StateManager.ActiveStateManager.TargetPosition;



				float distance = Vector3.Distance(AircraftPosition, TargetPosition);



				if(GetComponent<GUIText>() != null)

				{

					// The distance is divided by 1852 and shown with one decimal, so a distance of
					// 3704 gives "2.0".
					GetComponent<GUIText>().text = string.Format("{0:0.0}", distance/ 1852.0f);

				}

				else

				{

					GetComponent<TextMesh>().text = string.Format("{0:0.0}", distance/ 1852.0f);

				}

			}

			else

			{

				if(GetComponent<GUIText>() != null)

				{

					GetComponent<GUIText>().text = string.Empty;

					

				}	

				else

				{

					GetComponent<TextMesh>().text = string.Empty;

				}

			}

			yield return new WaitForSeconds(1.0f);

		}

	}

}
