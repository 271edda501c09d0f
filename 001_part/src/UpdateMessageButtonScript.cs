using UnityEngine;

/** @class UpdateMessageButtonScript
 * @brief Controls Update Message model 
 * According to the check result, update model or update message model will appear. In specific, this class controlls the Update Message Model.
 * @see UpdateButtonScript class
 * */

public class UpdateMessageButtonScript : MonoBehaviour {

	public GameObject thisObject;
	public ContentControllerEasyAR ContentControllerEasyAR ;
	public GameObject loadingObject;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/**
	 * @brief To update messages.
	 * 
	 * @see For more information, please reference class UpdateButtonScript method OnClick()
	 * 
	 * */
	private void OnClick(){
		// Calls the static Instance rather than the serialized field. The button hides itself
		// after the request starts.
		ContentControllerEasyAR.Instance.goGetJsonResponse();
		thisObject.SetActive(false);
		
		
	}
}
