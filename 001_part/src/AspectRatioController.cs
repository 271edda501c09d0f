using UnityEngine;

/// <summary>
/// Holds a widget's aspect ratio (and the multiplier for landscape) and tells when the screen's
/// aspect changes, that is on a turn.
/// </summary>
public class AspectRatioController : MonoBehaviour
{
	public float aspectRatio = 1f;
	public float multiplier = 1f;

	public delegate void AspectRatioChanged ();
	public event AspectRatioChanged OnAspectRatioChanged;

	private float screenAspect;

	void Awake ()
	{
		screenAspect = (float)Screen.width / Screen.height;
	}

	void Update ()
	{
		if ((float)Screen.width / Screen.height != screenAspect) {
			screenAspect = (float)Screen.width / Screen.height;
			if (OnAspectRatioChanged != null) {
				OnAspectRatioChanged ();
			}
		}
	}
}
