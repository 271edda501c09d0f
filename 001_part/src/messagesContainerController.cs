/*
 * Sets this object's UISprite width to fit the current orientation. When both container sprites
 * are assigned, it copies the matching container's width; otherwise it uses a fraction of the
 * shorter screen side. Update recomputes when a container width changes or the handler reports an
 * orientation change. Without containers, it recomputes when Screen.orientation differs from the
 * last value seen.
 */
using UnityEngine;

public class messagesContainerController : MonoBehaviour {

	private ScreenOrientation orientation;
	public UISprite containerPortrait;
	public UISprite containerLandscape;
	/// <summary>
	/// Cached sizes; Update compares them to detect container resizes.
	/// </summary>
	private int widthP, heightP, widthLS,heightLS;
	
	private bool iPadie;
	
	void Start(){
		
		resetContainers();
		
	}
	
	public void resetContainers(){
		
		
		// With both containers set, the width comes from them.
		if(containerPortrait && containerLandscape){
			widthP = containerPortrait.width;
			heightP = containerPortrait.height;
			
			widthLS = containerLandscape.width;
			heightLS = containerLandscape.height;
			
			// Set to true here and never cleared, so container widths are used from then on.
			iPadie = true;
		}else{
			widthP = Screen.width;
			heightP = Screen.height;
			
			// The landscape sizes are the screen's sizes swapped, so the shorter side is the same
			// in both orientations.
			widthLS = Screen.height;
			heightLS = Screen.width;
		}
		
		
	
		if(!iPadie){
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight || orientationHandler.Instance.flip)
			{
			
				orientation = Screen.orientation;
				
				Debug.Log(widthLS+", "+ heightLS);
				// On a 1080 by 1920 screen the shorter side is 1080, giving (int)(1080*0.6066) =
				// 655 in landscape and (int)(1080*0.9306) = 1005 in portrait.
				gameObject.GetComponent<UISprite>().width = (int)(Mathf.Min(heightLS, widthLS)*0.6066f);
				
			}
			else
			{
			   
				orientation = Screen.orientation;
				gameObject.GetComponent<UISprite>().width = (int)(Mathf.Min(heightP, widthP)*0.9306f);
		
			}
		}else{
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight || orientationHandler.Instance.flip)
			{
			
				orientation = Screen.orientation;
				
				gameObject.GetComponent<UISprite>().width = containerLandscape.width;
				
			}
			else
			{
			   
				orientation = Screen.orientation;
				gameObject.GetComponent<UISprite>().width = containerPortrait.width;
		
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(containerPortrait && containerLandscape){
			if(containerPortrait.width != widthP || containerLandscape.width != widthLS || orientationHandler.Instance.hasOrientationChanged()){
				resetContainers();
			}
		}else{
			if(Screen.orientation != orientation)
			{
				resetContainers();
			}
		}
	}
}
