using UnityEngine;

/// <summary>
/// Watches the device's orientation for the main scene. On a change it raises OnLandscape or
/// OnPortrait, and hasOrientationChanged tells it for that frame. flip forces the landscape layouts
/// (Android only).
/// </summary>
public class orientationHandler : MonoBehaviour {

	public delegate void OrientationChanged ();
	public static event OrientationChanged OnLandscape;
	public static event OrientationChanged OnPortrait;

	public bool flip;

	private ScreenOrientation orientation;
	private bool changed;

	static orientationHandler instance;

	public static orientationHandler Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
		orientation = Screen.orientation;
	}

	void Update ()
	{
		changed = Screen.orientation != orientation;
		if (changed) {
			orientation = Screen.orientation;
			if (orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight) {
				if (OnLandscape != null)
					OnLandscape ();
			} else if (OnPortrait != null) {
				OnPortrait ();
			}
		}
	}

	public bool hasOrientationChanged ()
	{
		return changed;
	}
}
