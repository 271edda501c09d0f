using UnityEngine;

/// <summary>
/// Button handler that reloads the recognised content and hides the message object; needs both
/// fields assigned.
/// </summary>
public class RefreshScript : MonoBehaviour {

	public ContentControllerEasyAR controller;
	public GameObject TheMessage;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		controller.Refresh ();
		TheMessage.SetActive (false);
	}
}
