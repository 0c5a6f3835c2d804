/*
 * Shows the large handheld spinner and unloads unused assets. It then loads the selected play
 * box's scene plus the quality suffix, or the menu if none is selected.
 */
using UnityEngine;

public class load : MonoBehaviour {
    void Awake() {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        Resources.UnloadUnusedAssets();
        if(Master.SelectedPlayBox != null) {
		    Application.LoadLevel(Master.SelectedPlayBox.sceneName + QualitySet.GetQualitySceneSuffix());
        } else {
            Application.LoadLevel("menu");
        }
	}
}
