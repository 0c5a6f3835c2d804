/*
 * Shows a stall indicator whenever the active aircraft's Stallo flag is set, checked every 0.4
 * seconds while enabled.
 */
using UnityEngine;

public class GUIStall : MonoBehaviour {
	
	private UISprite sprite;
	
	private void Awake() {
		sprite = GetComponent<UISprite>();
	}
	
	private void OnEnable() {
		InvokeRepeating("updateGUI", 0, 0.4f);
	}
	
	private void OnDisable() {
		CancelInvoke("updateGUI");
	}
	
	private void updateGUI() {
		if (sprite != null) {
			sprite.enabled = Level.ActiveLevel.ActiveAircraft.Stallo;
		} else {
			GetComponent<Renderer>().enabled = Level.ActiveLevel.ActiveAircraft.Stallo;
		}
	}
	
}
