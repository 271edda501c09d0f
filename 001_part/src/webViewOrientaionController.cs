/*
 * Each frame picks the iPad or phone object pair by whether the iPad keeper's GameObject is
 * active, then mirrors the public showIt flag onto that pair. When shown, the landscape or
 * portrait object is activated to match the screen orientation or the orientation handler's flip,
 * and this GameObject is added to that device's keeper list. When hidden, both objects are
 * deactivated and the entry is removed.
 */
using UnityEngine;

public class webViewOrientaionController : MonoBehaviour {

	public bool flip;
	public GameObject portraitObjectPhone;
	public GameObject landscapeObjectPhone;
	public GameObject portraitObjectIPad;
	public GameObject landscapeObjectIPad;
	// If the orientation is landscape or portrait
	private ScreenOrientation orientation;
	public bool showIt;
	public ObjectsOnScreenKeeper screenKeeperPhone;
	public ObjectsOnScreenKeeper screenKeeperIPAD;
	public string title;

	void Start () {	
	}

	void Update () {

		// screenKeeperIPAD must be assigned even on phones, since it is read before the device
		// branch is chosen.
		if(screenKeeperIPAD.gameObject.activeSelf) {
			if(showIt) {
				// Landscape is chosen if the device reports a landscape orientation or
				// orientationHandler's flip is set; anything else, including face up or down,
				// falls to portrait.
				if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
				   Screen.orientation == ScreenOrientation.LandscapeRight||
				   orientationHandler.Instance.flip ||
				   Screen.orientation == ScreenOrientation.LandscapeLeft){ 
					// SetActive runs only on a switch, so a layout that already matches is not
					// toggled again every frame.
					if(!landscapeObjectIPad.activeSelf) {
						landscapeObjectIPad.SetActive(showIt);
						portraitObjectIPad.SetActive(false);
					}
				}
				else {
					if(!portraitObjectIPad.activeSelf) {
						portraitObjectIPad.SetActive(showIt);
						landscapeObjectIPad.SetActive(false);
					}
				}
				if(screenKeeperIPAD.gameObject.activeSelf && !screenKeeperIPAD.screens.Contains(this.gameObject)) { 
					Debug.Log(this.gameObject.name + " screen was added to screenKeeperiPAD list.");
					screenKeeperIPAD.screens.Add(this.gameObject);
				}
			}
			else {
				if(landscapeObjectIPad.activeSelf) {
					landscapeObjectIPad.SetActive(showIt);
				}
				
				if(portraitObjectIPad.activeSelf) {
					portraitObjectIPad.SetActive(showIt);
				}
				if(screenKeeperIPAD.screens.Contains(this.gameObject)) { 
					Debug.Log(this.gameObject.name + " screen was removed from screenKeeperiPAD list.");
					screenKeeperIPAD.screens.Remove(this.gameObject);
				}
			}
		}
		else {
			if(showIt) {
				if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
				   Screen.orientation == ScreenOrientation.LandscapeRight||
				   orientationHandler.Instance.flip ||
				   Screen.orientation == ScreenOrientation.LandscapeLeft){ 
					if(!landscapeObjectPhone.activeSelf) {
						landscapeObjectPhone.SetActive(showIt);
						portraitObjectPhone.SetActive(false);
					}
				}
				else {
					if(!portraitObjectPhone.activeSelf) {
						portraitObjectPhone.SetActive(showIt);
						landscapeObjectPhone.SetActive(false);
					}
				}
				// Unlike the iPad branch, this adds without checking the keeper's activeSelf, and
				// screenKeeperPhone must be assigned.
				if(!screenKeeperPhone.screens.Contains(this.gameObject)) { 
					Debug.Log(this.gameObject.name + " screen was added to screenKeeperPhone list.");
					screenKeeperPhone.screens.Add(this.gameObject);
				}
			}
			else {
				if(landscapeObjectPhone.activeSelf) {
					landscapeObjectPhone.SetActive(showIt);
				}
				
				if(portraitObjectPhone.activeSelf) {
					portraitObjectPhone.SetActive(showIt);
				}
				if(screenKeeperPhone.screens.Contains(this.gameObject)) { 
					Debug.Log(this.gameObject.name + " screen was removed from screenKeeperPhone list.");
					screenKeeperPhone.screens.Remove(this.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Asks the phone keeper to dismiss everything but the top bar and this GameObject, whichever
	/// device is active.
	/// </summary>
	public void dismissOtherScreens () {
		screenKeeperPhone.dismissAllButTopBarAndThisObject(gameObject);
	}
}
