using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the screens shown on one device's UI (one keeper for phones, one for the iPad), so that
/// showing a screen can dismiss the others.
/// </summary>
public class ObjectsOnScreenKeeper : MonoBehaviour {

	public List<GameObject> screens = new List<GameObject> ();
	public bool allowToShowFocusImage = true;

	/// <summary>
	/// Dismisses every listed screen but the given one and the top bars: a screen with an orientation
	/// controller is hidden through showIt, any other is deactivated.
	/// </summary>
	public void dismissAllButTopBarAndThisObject (GameObject thisObject)
	{
		foreach (GameObject screen in screens.ToArray ()) {
			if (screen == thisObject || screen.name.Contains ("TopBar"))
				continue;
			if (screen.GetComponent<orientationController> ())
				screen.GetComponent<orientationController> ().showIt = false;
			else if (screen.GetComponent<webViewOrientaionController> ())
				screen.GetComponent<webViewOrientaionController> ().showIt = false;
			else
				screen.SetActive (false);
		}
	}
}
