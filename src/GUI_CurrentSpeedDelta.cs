/*
 * Sizes a bar from the speed delta divided by scale, clamped to ±1 and multiplied by maxLenght.
 * Positive deltas keep the bar at its start position; any other delta shifts it down by its own
 * height, so it grows downward from the same anchor.
 */
using UnityEngine;




public class GUI_CurrentSpeedDelta : GUI_UpdateEvery {



	UIWidget sprite;

	Vector3 startPosition;

	public float maxLenght = 50;

	public float scale = 100;



	void Awake()

	{

		sprite = GetComponent<UIWidget>();

		startPosition = this.transform.localPosition;

	}



	void UpdateEvery()

	{

		float deltaSpeed = Mathf.Clamp(StateManager.ActiveStateManager.DeltaSpeed/scale,-1,1);



		sprite.height = (int)(maxLenght * Mathf.Abs(deltaSpeed));

		if(deltaSpeed > 0) 

		{

			this.transform.localPosition =  startPosition;

		}

		else

		{

			// Example: a scaled delta of -0.5 with maxLenght 50 gives a height of 25 and moves the
			// bar 25 down.
			this.transform.localPosition =  startPosition - Vector3.down * (maxLenght * deltaSpeed);

			

		}

	}

}
