/*
 * A click shows the target panel by setting its showIt flag and clears showIt on the settings
 * panel and the top bar.
 */
using UnityEngine;

public class settingsMenuButtonsScript : MonoBehaviour {

	public orientationController toShowPanel;
	public orientationController settingsPanel;
	public orientationController topBar;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnClick () {

		if(toShowPanel) {
			toShowPanel.showIt = true;
			settingsPanel.showIt = false;
			topBar.showIt = false;
		}
	}
}
