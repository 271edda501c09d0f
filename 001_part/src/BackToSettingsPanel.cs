using UnityEngine;

public class BackToSettingsPanel : MonoBehaviour {

	public orientationController toHidePanel;
	public orientationController settingsPanel;
	public orientationController topBar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		// Nothing changes unless a panel to hide is assigned; then settings and the top bar are
		// shown.
		if(toHidePanel) {
			settingsPanel.showIt = true;
			toHidePanel.showIt = false;
			topBar.showIt =  true;
		}
	}
}
