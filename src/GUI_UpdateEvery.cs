/*
 * Base for polled widgets: calls UpdateEvery immediately on enable, then every updateEvery seconds
 * until the object is disabled.
 */
using UnityEngine;




public class GUI_UpdateEvery : MonoBehaviour {



	public float updateEvery = .2f;



	protected virtual void OnEnable()

	{

		InvokeRepeating("UpdateEvery", 0, updateEvery);



	}



	protected virtual void OnDisable()

	{

		CancelInvoke("UpdateEvery");



	}



	protected virtual void UpdateEvery()

	{

		



	}

}
