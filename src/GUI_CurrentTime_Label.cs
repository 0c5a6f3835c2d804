/*
 * Shows the level time as mm:ss, or the time remaining when the level's available time is above
 * zero.
 */
using UnityEngine;



public class GUI_CurrentTime_Label : GUI_UpdateEvery_Label {



	protected override void UpdateEvery()

	{

		float currentTime = Level.ActiveLevel.LevelTime;

		if(Level.ActiveLevel.LevelAvailableTime > 0)

		{

			currentTime = Level.ActiveLevel.LevelAvailableTime - Level.ActiveLevel.LevelTime;

		}



		// Example: 125.7 seconds gives "02:05"; minutes are not capped, so 6000 seconds gives
		// "100:00".
		int minutes = Mathf.FloorToInt(currentTime / 60);        

		int seconds = Mathf.FloorToInt(currentTime - minutes * 60);

		label.text = string.Format("{0:00}:{1:00}", minutes , seconds );

	}

}
