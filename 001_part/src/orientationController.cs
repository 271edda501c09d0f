/*
 * Shows or hides a screen that has separate portrait and landscape objects, driven by the public
 * showIt flag that other scripts set. Every frame, updateOrientation activates the object for the
 * current orientation. While the screen is shown, it is listed in the shared
 * ObjectsOnScreenKeeper.screens; when it is hidden, it is removed from that list. On the first
 * showing in each orientation, a coroutine sets the content grid to a fixed y chosen by the active
 * resolution object and the menu kind. While the screen is shown, finding any image target hides
 * it and shows a top bar.
 */
using UnityEngine;
using System.Collections;

/** @class orientationController
 * @brief Controls the Screen's orientation.
 * Controls the screen's updation by comparing current screen's orientation and the target screen's orientation.
 * */
public class orientationController : MonoBehaviour {
     
    
	
	/// <summary>
	/// Found once in Start; while the screen is shown, its loaded targets call onAnyMarkerFound.
	/// </summary>
	private EasyAR.ImageTrackerBehaviour myImageTrackerMessagesReciever;
    public GameObject portraitObject;
    public GameObject landscapeObject;
    private ScreenOrientation orientation;
	/// <summary>
	/// Read every frame; setting it is how other scripts open or close this screen.
	/// </summary>
	public bool showIt;
    public ObjectsOnScreenKeeper screenKeeper;
    public UIScrollView scrollViewPortrait, scrollViewLandscape; 
	/// <summary>
	/// Top bars to show when a marker is found; the phone bar takes precedence when both are
	/// assigned.
	/// </summary>
	public orientationController topBarPhone,topBarTab;

	//for grid
	public Transform gridPortrait, gridLandscape;
  	public bool flip;
	public bool infoMenu, helpMenu, termsMenu;

	/// <summary>
	/// Resolution objects; the first active one, checked in the order HD, FullHD, UltraHD,
	/// smallTab, Tab, picks the grid offsets.
	/// </summary>
	public GameObject HD,FullHD, UltraHD, smallTab, Tab;

	/// <summary>
	/// Cleared when a grid coroutine finishes and set again when the screen is hidden, so the grid
	/// is placed once per showing and orientation.
	/// </summary>
	private bool firstTimeForLandscape = true;
	private bool firstTimeForPortrait = true;

	// Use this for initialization
	void Start () {
		
      
		myImageTrackerMessagesReciever = FindObjectOfType<EasyAR.ImageTrackerBehaviour>();
				

       // Start activates only the current orientation's object, to match showIt, and leaves the
       // other object as it is.
       if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight || orientationHandler.Instance.flip)
		{
			
			orientation = Screen.orientation;
			
			landscapeObject.SetActive(showIt);
			
		}else{
			 
			orientation = Screen.orientation;
			 portraitObject.SetActive(showIt);
		   	
		 }
	}

	/** @brief 
	 * When the app is paused, print the object's name and the pause flag; when the pause is cancelled, update() the orientation and print them.
	 * */
	void OnApplicationPause (bool pause)
	{
		if(pause){
			print(gameObject.name + "pause :" + pause);
		}else{
			// On resume the layout is matched to an orientation that may have changed during the
			// pause, without waiting for the next Update.
			updateOrientation();
			print(gameObject.name + "pause :" + pause);
		}
		
	}

	private void resetFirstTimeFlags(){

		firstTimeForLandscape = true;
		firstTimeForPortrait = true;

	}
	
	private void onAnyMarkerFound(EasyAR.TargetAbstractBehaviour behaviour){
		// Screens whose name contains TopBar are not hidden by marker detection.
		if(!gameObject.name.Contains("TopBar")){	
			showIt = false;
			if(topBarPhone){
				if(!topBarPhone.showIt){
					topBarPhone.showIt = true;
				}
			}else if(topBarTab){
				if(!topBarTab.showIt){
					topBarTab.showIt = true;
				}
				
			}
		}
	}


	/** @brief 
	 * Compare current screen's orientation and target screen's current screen's orientation, then update the orientation by setting active GameTarget.
	 * */
	private void updateOrientation(){
		
        if(showIt == true){

            
			// This runs on every Update while showIt is true; the handler is taken off before it is
			// added, so each loaded target holds it once.
			foreach(EasyAR.ImageTargetBaseBehaviour imageTargetBehaviour in
				myImageTrackerMessagesReciever.LoadedTargetBehaviours) {
     		 imageTargetBehaviour.TargetFound -= onAnyMarkerFound;
     		 imageTargetBehaviour.TargetFound += onAnyMarkerFound;
			}
			
            if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight || orientationHandler.Instance.flip)
            {
				
                 
                 
                // The switch runs only when the needed object is inactive, so a layout that is
                // already right is left alone each frame.
                if(!landscapeObject.activeSelf){
                    landscapeObject.SetActive(showIt);
				
				
                    portraitObject.SetActive(false);
			
					if(scrollViewLandscape && firstTimeForLandscape){
						this.StartCoroutine(positionGridLandscape());
					}
				}
                   
             }else{
                
                if(!portraitObject.activeSelf){
			        portraitObject.SetActive(showIt);
				    landscapeObject.SetActive(false);
					
					if(scrollViewPortrait && firstTimeForPortrait){
						this.StartCoroutine(positionGridPortrait());
					}
				}
             }
            
                   
            // The Contains check keeps this screen in the keeper list only once, although this
            // runs every frame.
            if(!screenKeeper.screens.Contains(gameObject)){
                        
                Debug.Log(gameObject.name + " screen was added to screenKeeper list.");
                screenKeeper.screens.Add(gameObject);
			
            }
                        
            
        }else if(showIt == false){
            
			
			
				
                // Hiding turns off both objects and moves both scroll views back to y 0, with z
                // also set to 0, so the next showing starts at the top.
                if(landscapeObject.activeSelf){
                    landscapeObject.SetActive(showIt);
                }
                
                if(portraitObject.activeSelf){
                    portraitObject.SetActive(showIt);
                }
					
				  if(scrollViewLandscape){
                  		 scrollViewLandscape.transform.localPosition = new Vector3(scrollViewLandscape.transform.localPosition.x,0,0);
                }
                
                
                if(scrollViewPortrait){
					scrollViewPortrait.transform.localPosition = new Vector3(scrollViewPortrait.transform.localPosition.x,0,0);
                }
            
             
			if(screenKeeper.screens.Contains(gameObject)){
                Debug.Log(gameObject.name + " screen was removed screenKeeper list.");
                screenKeeper.screens.Remove(gameObject);
			}
			// Re-arms grid placement for the next showing.
			resetFirstTimeFlags();
        }
										
			
   	}
	
	/** @brief 
	 * updateOrientation() when Update() method run.
	 * */
	void Update(){
		
		updateOrientation();
		
		
	}
	
	/** @brief 
	 * Position grid of portrait orientation
	 * */
	private System.Collections.IEnumerator positionGridPortrait() {
 		
		yield return new WaitForSeconds(0.1f);
		// Phone resolutions test terms, info and help with else if, so the first flag set wins.
		// The tablet branches test help and then terms separately, so terms wins if both are set,
		// and info gets no offset there. With no matching flag, the grid is not moved.
		if(HD.activeSelf){
			Debug.Log(" setting portrait grid position HD.");
			if(termsMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 0, gridPortrait.localPosition.z);
			}else if(infoMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 462, gridPortrait.localPosition.z);
			}else if(helpMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 0, gridPortrait.localPosition.z);
			}
		}else if(FullHD.activeSelf){
			Debug.Log(" setting portrait grid position Full HD.");
			if(termsMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 202, gridPortrait.localPosition.z);
			}else if(infoMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 695, gridPortrait.localPosition.z);
			}else if(helpMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 0, gridPortrait.localPosition.z);
			}
		}else if(UltraHD.activeSelf){
			Debug.Log(" setting portrait grid position Ultra HD.");
			if(termsMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 480, gridPortrait.localPosition.z);
			}else if(infoMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 1129, gridPortrait.localPosition.z);
			}else if(helpMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 2, gridPortrait.localPosition.z);
			}
		}else if(smallTab.activeSelf){
			Debug.Log(" setting portrait grid position smallTab.");
			if(helpMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 4, gridPortrait.localPosition.z);
			}
			if(termsMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 36, gridPortrait.localPosition.z);
			}
		}else if (Tab.activeSelf){
			Debug.Log(" setting portrait grid position Tab.");
			if(helpMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 4, gridPortrait.localPosition.z);
			}
			if(termsMenu){
				gridPortrait.localPosition = new Vector3(gridPortrait.localPosition.x, 70, gridPortrait.localPosition.z);
			}
		}
		
		// Cleared even when no branch matched, so the placement is not tried again until the
		// screen is hidden.
		firstTimeForPortrait = false;
		
	}
	
	/** @brief 
	 * Position grid of landscape orientation
	 * */
	private System.Collections.IEnumerator positionGridLandscape() {
 		 
		yield return new WaitForSeconds(0.1f);
		// Same selection as the portrait coroutine, with landscape offsets.
		if(HD.activeSelf){
			Debug.Log(" setting landscape grid position HD.");
			if(termsMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, -60, gridLandscape.localPosition.z);
			}else if(infoMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 247, gridLandscape.localPosition.z);
			}else if(helpMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, -2, gridLandscape.localPosition.z);
			}
		}else if(FullHD.activeSelf){
			Debug.Log(" setting landscape grid position Full HD.");
			if(termsMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 72, gridLandscape.localPosition.z);
			}else if(infoMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 379, gridLandscape.localPosition.z);
			}else if(helpMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 85, gridLandscape.localPosition.z);
			}
		}else if(UltraHD.activeSelf){
			Debug.Log(" setting landscape grid position Ultra HD.");
			if(termsMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 227, gridLandscape.localPosition.z);
			}else if(infoMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 704, gridLandscape.localPosition.z);
			}else if(helpMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 180, gridLandscape.localPosition.z);
			}
		}else if(smallTab.activeSelf){
			Debug.Log(" setting landscape grid position smallTab.");
			if(helpMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, -7, gridLandscape.localPosition.z);
			}
			if(termsMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, -198, gridLandscape.localPosition.z);
			}
		}else if (Tab.activeSelf){
		
			Debug.Log(" setting landscape grid position Tab.");
			if(helpMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, -7, gridLandscape.localPosition.z);
			}
			if(termsMenu){
				gridLandscape.localPosition = new Vector3(gridLandscape.localPosition.x, 54, gridLandscape.localPosition.z);
			}
		}
				
		firstTimeForLandscape = false;
	}

	/** @brief 
	 * Called in onClick method of its children, mostly sprites that support scrolling horizontally
	 * */
    public void dismissOtherScreens(){
		// Passes this screen so the keeper can close the other screens.
		screenKeeper.dismissAllButTopBarAndThisObject(gameObject);
	}


}
