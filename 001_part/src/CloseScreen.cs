/*
 * Swaps two screens on click: it shows one and hides the other, using an orientationController's
 * showIt flag when the object has one and toggling the GameObject itself otherwise.
 */
using UnityEngine;
public class CloseScreen : MonoBehaviour
{
	[SerializeField]
	GameObject toHideObject;
	[SerializeField]
	GameObject toShowObject;

	
	// Use this for initialization
	void Start ()
	{
	
	}

	void OnClick ()
	{
		// Either reference may be left empty, and its step is then skipped.
		if (toShowObject) {
			if (toShowObject.GetComponent<orientationController> ()) {
				toShowObject.GetComponent<orientationController> ().showIt = true;
			} else {
				toShowObject.SetActive (true);
			}
		}
		if (toHideObject) {
			if (toHideObject.GetComponent<orientationController> ()) {
				toHideObject.GetComponent<orientationController> ().showIt = false;
			} else {
				toHideObject.SetActive (false);
			}
		}
	}
}
