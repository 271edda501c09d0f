using UnityEngine;

/** @class UpdateButtonScript
 * @brief Controls Update model and Update Message model
 * According to the check result, update model or update message model will appear, this script controlls the two models
 * */
public class UpdateButtonScript : MonoBehaviour {
	
	public GameObject thisObject;
	public ContentControllerEasyAR contentControllerEasyAR;
	public GameObject crossHairTexture;
	public bool checkingDone;
	public GameObject modal;
	public ObjectsOnScreenKeeper screenkeeper_iPad;
	public ObjectsOnScreenKeeper screenkeeperOthers;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The button stays disabled while the modal is shown and is enabled again once the modal
		// closes.
		if(modal.activeSelf){
			if(GetComponent<UIButton>() && GetComponent<UIButton>().enabled){
				GetComponent<UIButton>().enabled=false;
			}
		}else{
			if(GetComponent<UIButton>() && !GetComponent<UIButton>().enabled){
				GetComponent<UIButton>().enabled=true;
			}
		}
	}
	
	/**
	 * @breif Controls messages and update entries
	 * When the update model is loaded, user can choose "update the app" or "ignore the app", in the former case, called ContentControllerEasyAR.doUpdate() and the later one is to return the loaded target screen; When the Update Message model is loaded, user can choose "update the entry message" or "ignore the entry message". In the former case, called ContentControllerEasyAR.goGetJsonResponse and ignore the entry refreshing.
	 * */
	private void OnClick(){
		// Turns off the focus image on whichever screen keeper is active before starting the
		// update or the fetch.
		if(!modal.activeSelf){
			if(screenkeeper_iPad && screenkeeper_iPad.gameObject.activeSelf){
				screenkeeper_iPad.allowToShowFocusImage = false;
			}
			if(screenkeeperOthers && screenkeeperOthers.gameObject.activeSelf){
				screenkeeperOthers.allowToShowFocusImage = false;
			}
		
			// checkingDone chooses between running the app update, which also hides this object,
			// and fetching the message JSON, which leaves the object shown.
			if(checkingDone){
				ContentControllerEasyAR.Instance.doUpdate();
				thisObject.SetActive(false);
			}else{
				if(!modal.activeSelf)
					ContentControllerEasyAR.Instance.goGetJsonResponse();
			}
		}
		
	}
}
