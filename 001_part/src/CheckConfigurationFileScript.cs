/*
 * Clicking this button asks the content controller to set up the tracking configuration file.
 */
using UnityEngine;

/// <summary>
/// Check asset button.
/// </summary>

public class CheckConfigurationFileScript : MonoBehaviour
{
	public bool createScene;

	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnClick ()
	{
		ContentControllerEasyAR.Instance.goSetTrackingConfigurationFile ();
	}
}
