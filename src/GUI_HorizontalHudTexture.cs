/*
 * Rolls the horizon texture against the aircraft's bank and scrolls its UV rect vertically by
 * pitch, one full texture height per 180 degrees. OnEnable sets the scroll once so the texture is
 * already aligned before the first Update.
 */
using UnityEngine;




public class GUI_HorizontalHudTexture : MonoBehaviour {



	UITexture texture;



	void Awake()

	{

		texture = GetComponent<UITexture>();

	}



	void OnEnable()

	{

		texture.uvRect = new Rect(0, 1 - StateManager.ActiveStateManager.AircraftEulerAngles.x / 180, 1, 1);



	}



	void Update()

	{

		transform.eulerAngles = new Vector3(0,0, -StateManager.ActiveStateManager.AircraftEulerAngles.z);

		texture.uvRect = new Rect(0, 1 - StateManager.ActiveStateManager.AircraftEulerAngles.x / 180, 1, 1);



	}



}
