/*
 * Lays out a bottom bar of one to four link buttons whose URLs come from links and whose icon
 * sprite is picked by a keyword in icons. Start sizes the bar background either from two container
 * sprites or from the screen. Update redoes that sizing whenever a container width or the screen
 * orientation changes, then calls resetBottomBarButtons. That method activates the group matching
 * links.Count and fills whichever group is now active, giving each button an equal share of the
 * bar and the URL and icon at its index. The orientation events hooked in Awake lead to the same
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfoLinksController : MonoBehaviour {
	public UISprite containerPortrait;
	public UISprite containerLandscape;
	/// <summary>
	/// Bar width and height for the non-landscape branches, set in Start; with both containers,
	/// Update compares widthP and widthLS with the container widths plus 50 to spot a resize.
	/// </summary>
	int widthP;
	int heightP;
	
	int widthLS;
	int heightLS;
	public UISprite BottomBarBG;

	public GameObject fourButtons;
	public GameObject threeButtons;
	public GameObject twoButtons;
	public GameObject oneButton;

	public UISprite rightButton4;
	public UISprite leftButton4;
	public UISprite midRightButton4;
	public UISprite midLeftButton4;
	public UISprite rightButton3;
	public UISprite leftButton3;
	public UISprite midButton3;
	public UISprite rightButton2;
	public UISprite leftButton2;
	public UISprite infoButton;


	/// <summary>
	/// links and icons are matched by index; icons needs at least links.Count entries, or the
	/// lookups in resetBottomBarButtons go out of range.
	/// </summary>
	public List<string> links;
	public string[] icons;
	string[] linksArray;
	/// <summary>
	/// Orientation the bar was last sized for; Update sizes the bar again when Screen.orientation
	/// differs from it.
	/// </summary>
	ScreenOrientation orientation;

	void Awake ()
	{
		// Both events rebuild the buttons with the bar size current at that moment.
		orientationHandler.OnLandscape += resetBottomBarButtons;
		orientationHandler.OnPortrait += resetBottomBarButtons;
	}
	
	/// <summary>
	/// Branches on which group is active rather than on links.Count. SetActive updates activeSelf
	/// at once, so the group chosen just above is the one filled, and nothing is filled for 0 or
	/// more than 4 links. Widths use integer division: a bar 640 wide gives 160 per button with
	/// four. The anchor x offset is half that, 80, negated for the right and mid-left slots.
	/// </summary>
	public void resetBottomBarButtons () {
		
		NoOfButtonsToShow(links.Count);
		
		linksArray = links.ToArray();
		
		Debug.Log("resetting info links buttons");

		if(fourButtons.activeSelf){
			rightButton4.height = BottomBarBG.height;
			rightButton4.width = BottomBarBG.width/4; //divide by 4 
			rightButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (rightButton4.width/2);
			// Of four slots, right takes index 3, left 0, mid-right 2 and mid-left 1.
			rightButton4.gameObject.GetComponent<webviewButton>().url = linksArray[3];
			setInfoIcon(rightButton4, icons[3]);
			
			leftButton4.height = BottomBarBG.height;
			leftButton4.width = BottomBarBG.width/4; //divide by 4
			leftButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (leftButton4.width/2);
			leftButton4.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			setInfoIcon(leftButton4, icons[0]);
			
			midRightButton4.height = BottomBarBG.height;
			midRightButton4.width = BottomBarBG.width/4; //divide by 4
			midRightButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (midRightButton4.width/2);
			midRightButton4.gameObject.GetComponent<webviewButton>().url = linksArray[2];
			setInfoIcon(midRightButton4, icons[2]);
			
			midLeftButton4.height = BottomBarBG.height;
			midLeftButton4.width = BottomBarBG.width/4; //divide by 4
			midLeftButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (midLeftButton4.width/2);
			midLeftButton4.gameObject.GetComponent<webviewButton>().url = linksArray[1];
			setInfoIcon(midLeftButton4, icons[1]);
		} else if(threeButtons.activeSelf){
			
			rightButton3.height = BottomBarBG.height;
			rightButton3.width = BottomBarBG.width/3; //divide by 3 
			rightButton3.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (rightButton3.width/2);
			rightButton3.gameObject.GetComponent<webviewButton>().url = linksArray[2];
			setInfoIcon(rightButton3, icons[2]);
			
			leftButton3.height = BottomBarBG.height;
			leftButton3.width = BottomBarBG.width/3; //divide by 3
			leftButton3.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (leftButton3.width/2);
			leftButton3.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			setInfoIcon(leftButton3, icons[0]);
			
			midButton3.height = BottomBarBG.height;
			midButton3.width = BottomBarBG.width/3; //divide by 3 
			// The middle button keeps its anchor offset; only its size, URL and icon change.
			midButton3.gameObject.GetComponent<webviewButton>().url = linksArray[1];
			setInfoIcon(midButton3, icons[1]);
		} else if(twoButtons.activeSelf){
			
			rightButton2.height = BottomBarBG.height;
			rightButton2.width = BottomBarBG.width/2; //divide by 2
			rightButton2.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (rightButton2.width/2);
			rightButton2.gameObject.GetComponent<webviewButton>().url = linksArray[1];
			setInfoIcon(rightButton2, icons[1]);
			
			leftButton2.height = BottomBarBG.height;
			leftButton2.width = BottomBarBG.width/2; //divide by 2
			leftButton2.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (leftButton2.width/2);
			leftButton2.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			setInfoIcon(leftButton2, icons[0]);
			
		} else if(oneButton.activeSelf) {
			// The single button spans the whole bar, and its anchor offset is left as it is.
			infoButton.height = BottomBarBG.height;
			infoButton.width = BottomBarBG.width; 
			infoButton.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			setInfoIcon(infoButton, icons[0]);
		} 
	}
	
	// Use this for initialization
	void Start () {

		// With both containers assigned, the bar is sized from them. The extra 50 makes the bar
		// wider than the container.
		if(containerPortrait && containerLandscape) {
			// Start sizes only the bar; the buttons are laid out when resetBottomBarButtons runs
			// from Update, an orientation event or an outside call.
			widthP = containerPortrait.width +50;
			heightP = containerPortrait.height;
			
			widthLS = containerLandscape.width +50;
			heightLS = containerLandscape.height;
			
			// Only LandscapeLeft and LandscapeRight count as landscape; any other value takes the
			// portrait branch.
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
				Debug.Log("welcome lanscape");
				orientation = Screen.orientation;
				Debug.Log(widthLS+", "+heightLS);
				// The cast truncates: a landscape container 600 high gives (int)76.95 = 76, with
				// an anchor y offset of 38.
				BottomBarBG.height = (int)(heightLS*0.1282552f);
				BottomBarBG.width = widthLS;
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			} else {
				Debug.Log("welcome portrait");
				orientation = Screen.orientation;
				
				// For example, heightP 800 gives 800*47/512 = 73.4375, truncated to 73.
				BottomBarBG.height = (int)(heightP *47f/512f); 
				Debug.Log(widthP+", "+heightP+" "+BottomBarBG.height+" "+BottomBarBG.width);
				BottomBarBG.width = widthP; 
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			}
		} else {
			
			// Short screen side as portrait width and long side as portrait height; 720x1280 gives
			// widthP 720, heightP 1280, widthLS 1280 and heightLS 720.
			widthP = Mathf.Min(Screen.width, Screen.height);
			heightP = Mathf.Max(Screen.width, Screen.height);
			
			// The landscape size is the portrait size turned, whichever way the app starts.
			widthLS = heightP;
			heightLS = widthP;
			
			
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
				Debug.Log("welcome lanscape");
				orientation = Screen.orientation;
				Debug.Log(widthLS+", "+heightLS);
				// For example, heightLS 720 gives (int)95.998 = 95.
				BottomBarBG.height = (int)(heightLS *0.13333f);
				BottomBarBG.width = widthLS;
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			} else {
				Debug.Log("welcome portrait");
				orientation = Screen.orientation;
				
				// For example, heightP 1280 gives (int)134.33 = 134.
				BottomBarBG.height = (int)(heightP *0.104947f); 
				Debug.Log(widthP+", "+heightP+" "+BottomBarBG.height+" "+BottomBarBG.width);
				BottomBarBG.width = widthP; 
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(containerPortrait && containerLandscape)
		{
			// Only the container widths and the orientation are compared; a height-only change in
			// a container leaves the bar alone until one of them changes.
			if(containerPortrait.width+50 != widthP || containerLandscape.width+50 !=widthLS || Screen.orientation != orientation){

				widthP = containerPortrait.width +50;
				heightP = containerPortrait.height;
				
				widthLS = containerLandscape.width +50; 
				heightLS = containerLandscape.height;
				
				if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
					Debug.Log("welcome lanscape");
					orientation = Screen.orientation;
					
					BottomBarBG.height = (int)(heightLS*0.1282552f);
					BottomBarBG.width = widthLS;
					BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
				} else {
					Debug.Log("welcome portrait");
					orientation = Screen.orientation;
					
					BottomBarBG.height = (int)(heightP *47f/512f); 
					BottomBarBG.width = widthP; 
					BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
				}
				// Buttons are rebuilt after the bar, so they take its new width and height.
				resetBottomBarButtons();
			}
		} else if(Screen.orientation != orientation){
			
			
			// The screen sizes stored in Start are reused; only the orientation is rechecked, so a
			// screen resize alone does not trigger a resize.
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
				Debug.Log("welcome lanscape");
				orientation = Screen.orientation;
				Debug.Log(widthLS+", "+heightLS);
				BottomBarBG.height = (int)(heightLS *0.13333f);
				BottomBarBG.width = widthLS;
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			} else {
				Debug.Log("welcome portrait");
				orientation = Screen.orientation;
				
				BottomBarBG.height = (int)(heightP *0.104947f); 
				BottomBarBG.width = widthP; 
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			}
			resetBottomBarButtons();
		}
	}
	
	/// <summary>
	/// Accepts each keyword only in exactly capitalised or all lower-case spelling. Any other
	/// value, such as "BUY", an empty string or null, falls back to the More sprite. The sprite is
	/// set on the child found at container/icon under the button.
	/// </summary>
	void setInfoIcon (UISprite icon, string value) {
		if(value == "More" || value == "more") 
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "More";
		else if (value == "Buy" || value == "buy") 
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "Buy";
		else if (value == "Win" || value == "win")
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "Win";
		else if (value == "Learn" || value == "learn")
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "Learn";
		else 
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "More";
		
	}
	
	/// <summary>
	/// Turns on exactly one group for counts 1 to 4 and hides all four otherwise;
	/// resetBottomBarButtons then reads activeSelf to decide which buttons to fill.
	/// </summary>
	public void NoOfButtonsToShow(int no) {
		switch (no) {
			case 4:
				fourButtons.SetActive(true);
				threeButtons.SetActive(false);
				twoButtons.SetActive(false);
				oneButton.SetActive(false);
				break;
			case 3:
				fourButtons.SetActive(false);
				threeButtons.SetActive(true);
				twoButtons.SetActive(false);
				oneButton.SetActive(false);
				break;
			case 2:
				fourButtons.SetActive(false);
				threeButtons.SetActive(false);
				twoButtons.SetActive(true);
				oneButton.SetActive(false);
				break;
			case 1:
				fourButtons.SetActive(false);
				threeButtons.SetActive(false);
				twoButtons.SetActive(false);
				oneButton.SetActive(true);
				break;
			default:
				fourButtons.SetActive(false);
				threeButtons.SetActive(false);
				twoButtons.SetActive(false);
				oneButton.SetActive(false);
				break;
		}
	}
}
