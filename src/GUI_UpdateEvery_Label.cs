/*
 * Adds a UILabel, looked up in Awake, for subclasses to write to from UpdateEvery.
 */
using UnityEngine;




public class GUI_UpdateEvery_Label : GUI_UpdateEvery {



	protected UILabel label;



	void Awake()

	{

		label = GetComponent<UILabel>();

	}





}
