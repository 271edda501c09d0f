/*
 * While this screen is enabled, it takes the place of the top bars. OnEnable hides the phone and
 * tablet top bars and shows topBarsController; OnDisable reverses this.
 */
using UnityEngine;


public class UpdateOptionsScreenController : MonoBehaviour {
	public orientationController iPhoneTobBar,iPadTopBar;
	
		
	public webViewOrientaionController topBarsController;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void onOrientationChanged(){
		
		
	}
	
	
	void OnDisable(){

		topBarsController.showIt = false;
		
		if(iPhoneTobBar){

			iPhoneTobBar.showIt = true;
		}
		if(iPadTopBar){

			iPadTopBar.showIt = true;
		}
		
	}
	
	void OnEnable(){
		if(iPhoneTobBar){

			iPhoneTobBar.showIt = false;
		}
		if(iPadTopBar){

			iPadTopBar.showIt = false;			
		}
		topBarsController.showIt = true;

	}
}
