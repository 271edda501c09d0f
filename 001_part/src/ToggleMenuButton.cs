/*
 * A menu button that toggles the showIt flag of an orientationController. It is switched off while
 * the modal object is active.
 */
using UnityEngine;

public class ToggleMenuButton : MonoBehaviour {
	
	public orientationController Menu;
	public bool isSeen;
	public GameObject crossHairTexture;
	public GameObject modal;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-checked every frame so the UIButton follows the modal's state.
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
	
	private void OnClick(){
		if(!modal.activeSelf){
			// Opening the menu also dismisses other screens; with the modal up, a click only
			// closes it.
			if(Menu.showIt == false){
				Menu.showIt = true;
				Menu.dismissOtherScreens();
			}
			else{
				Menu.showIt = false;
			}
			
		}else{
			Menu.showIt = false;	
		}
		
	}
}
