/*
 * Keeps a screen registered while it is enabled. Enabling shows the optional modal and adds this
 * GameObject to a keeper's screens list, and disabling hides the modal and removes it. The
 * phone-side keeper is used whenever it is assigned, and the iPad keeper is consulted only when
 * that one is null. Each keeper is touched only while its own GameObject is active.
 */
using UnityEngine;

public class screenItem : MonoBehaviour {

	public GameObject modal;
	public ObjectsOnScreenKeeper screenKeeperOthers;
	public ObjectsOnScreenKeeper screenKeeperIPAD;
	// If the orientation is landscape or portrait
	private ScreenOrientation orientation;
	
	void Start () {	
	}

	void OnEnable () {
		if(modal) {
			modal.SetActive(true);
		}
		if(screenKeeperOthers!=null) {
			// The Contains check keeps the list free of duplicates when the screen is enabled
			// again.
			if(screenKeeperOthers.gameObject.activeSelf && !screenKeeperOthers.screens.Contains(this.gameObject)) { 
				Debug.Log(this.gameObject.name + " screen was added to screenKeeper's Phone list.");
				screenKeeperOthers.screens.Add(this.gameObject);
			}
		}
		else if(screenKeeperIPAD!=null) {
			if(screenKeeperIPAD.gameObject.activeSelf && !screenKeeperIPAD.screens.Contains(this.gameObject)) { 
				Debug.Log(this.gameObject.name + " screen was added to screenKeeper's Tab list.");
				screenKeeperIPAD.screens.Add(this.gameObject);
			}
		}
	}

	void OnDisable () {
		if(modal) {
			modal.SetActive(false);
		}
		if(screenKeeperOthers!=null) {
			if(screenKeeperOthers.gameObject.activeSelf && screenKeeperOthers.screens.Contains(this.gameObject)) { 
				Debug.Log(this.gameObject.name + " screen was removed from screenKeeper's list.");
				screenKeeperOthers.screens.Remove(this.gameObject);
			}
		}
		else if(screenKeeperIPAD!=null) {
			if(screenKeeperIPAD.gameObject.activeSelf && screenKeeperIPAD.screens.Contains(this.gameObject)) { 
				Debug.Log(this.gameObject.name + " screen was removed from screenKeeper's list.");
				screenKeeperIPAD.screens.Remove(this.gameObject);
			}
		}
	}
}
