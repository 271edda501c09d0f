using System.Collections;
using UnityEngine;

/// <summary>
/// Asks the device for the permissions the app needs (the camera), tells on the splash's label what it
/// asked and what came back, and then raises OnFinishedAskingForPermissions.
/// </summary>
public class PermissionRequestScript : MonoBehaviour
{
	public UILabel label;

	public delegate void FinishedAskingForPermissions ();
	public event FinishedAskingForPermissions OnFinishedAskingForPermissions;

	static PermissionRequestScript instance;

	public static PermissionRequestScript Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}

	public void askForPermissions ()
	{
		StartCoroutine (askForCamera ());
	}

	IEnumerator askForCamera ()
	{
		label.text += "\nasking for the camera permission";
		yield return Application.RequestUserAuthorization (UserAuthorization.WebCam);
		if (Application.HasUserAuthorization (UserAuthorization.WebCam)) {
			label.text += "\ncamera permission granted";
		} else {
			label.text += "\ncamera permission denied";
		}
		if (OnFinishedAskingForPermissions != null) {
			OnFinishedAskingForPermissions ();
		}
	}
}
