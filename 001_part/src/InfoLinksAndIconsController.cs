/*
 * Lays out a bottom bar of one to four link buttons, each with a URL, an image read from a file on
 * disk and an optional label. Start sizes the bar background either from two container sprites or
 * from the screen. Update redoes that sizing whenever a container width or the screen orientation
 * changes, then calls resetBottomBarButtons. That method turns on the button group matching
 * links.Count, gives each button in it an equal share of the bar and fills its webviewButton from
 * the same index of links, labels and icons. The orientation events hooked in Awake lead to the
 * same reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class InfoLinksAndIconsController : MonoBehaviour {
	public UISprite containerPortrait;
	public UISprite containerLandscape;
	/// <summary>
	/// Bar width and height used outside the landscape branches, set in Start; when both containers
	/// are assigned, Update compares widthP and widthLS with the container widths plus 50 to spot a
	/// resize.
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
	/// One texture per button slot. Each field is passed by ref to setInfoButtonTexture, so the
	/// newly decoded texture lands back here and the next reset can destroy it before loading
	/// another.
	/// </summary>
	private Texture2D rightButtonTexture4;
	private Texture2D leftButtonTexture4;
	private Texture2D midRightButtonTexture4;
	private Texture2D midLeftButtonTexture4;
	
	private Texture2D rightButtonTexture3;
	private Texture2D leftButtonTexture3;
	private Texture2D midButtonTexture3;
	
	private Texture2D rightButtonTexture2;
	private Texture2D leftButtonTexture2;
	
	private Texture2D infoButtonTexture;

	/// <summary>
	/// links, labels and icons are read by matching index: entry i gives the URL, label and image
	/// file of the i-th button in the group. labels and icons need at least links.Count entries, or
	/// the lookups in resetBottomBarButtons go out of range.
	/// </summary>
	public List<string> links;
	public string[] icons;
	public string[] labels;
	/// <summary>
	/// Array copy of links, taken at each reset and indexed for the URLs.
	/// </summary>
	string[] linksArray;
	/// <summary>
	/// Orientation the bar was last sized for; Update sizes the bar again when Screen.orientation
	/// no longer matches it.
	/// </summary>
	ScreenOrientation orientation;

	void Awake ()
	{
		// Both events rebuild the buttons with whatever bar size is set at that moment; after an
		// orientation change Update also sizes the bar and resets the buttons.
		orientationHandler.OnLandscape += resetBottomBarButtons;
		orientationHandler.OnPortrait += resetBottomBarButtons;
	}

	/// <summary>
	/// Returns true when s holds usable text: not null, not empty and not the literal word "null".
	/// Despite the name, true means the string is present. String == accepts null, so the order of
	/// the three checks does not matter.
	/// </summary>
	bool checkstringIfEmptyOrNull (string s) {
		return ( s != "null" && s != string.Empty && s!=null);
	}

	/// <summary>
	/// The path is the tracking configuration folder plus whatever getFileName returns for
	/// filePath. When that file exists, its bytes become a fresh texture that replaces the slot's
	/// old one, and the button is marked as having a texture. Otherwise the button is marked as
	/// having none and its texture reference is cleared.
	/// </summary>
	void setInfoButtonTexture(webviewButton button, ref Texture2D chosenButtonTexture, string label, string filePath) {
		if(File.Exists( ContentControllerEasyAR.Instance.trackingConfigurationFilePath + ContentControllerEasyAR.Instance.getFileName(filePath) )) {
			byte[] fileData = File.ReadAllBytes(ContentControllerEasyAR.Instance.trackingConfigurationFilePath + ContentControllerEasyAR.Instance.getFileName(filePath));
			// The 2x2 size is only a placeholder, because LoadImage replaces the size and format
			// with those of the decoded image. The button's texture from the last layout goes.
			if(chosenButtonTexture) Destroy(chosenButtonTexture);
			chosenButtonTexture = new Texture2D(2,2,TextureFormat.BGRA32,false);
	       	chosenButtonTexture.LoadImage(fileData);
			button.hasTexture = true;
			button.myTexture = chosenButtonTexture;

		} else {
				button.hasTexture = false;
				button.myTexture = null;
			}
	}
	
	/// <summary>
	/// hasLabel follows checkstringIfEmptyOrNull, so a label of null, "" or "null" is flagged as
	/// absent, but the raw string is still stored on the button.
	/// </summary>
	void setupInfoButtonLabel(webviewButton button, string label) {
			if(checkstringIfEmptyOrNull(label)) {
				button.hasLabel = true;
			} else {
				button.hasLabel = false;
			}
			button.label = label;
	}

	/// <summary>
	/// With zero or more than four links every group is hidden and no button is touched. Each
	/// button gets the bar height, an equal share of the bar width by integer division and an
	/// anchor x offset of half its width. The offset is positive for the left and mid-right slots
	/// and negative for the right and mid-left ones. Texture and label are set before
	/// setUpMyTexture, so that call sees the new hasTexture, myTexture and label.
	/// </summary>
	public void resetBottomBarButtons () {
		NumOfButtonsToShow(links.Count);

		// Taken after the group switch; only indexes 0 to Count-1 are read below.
		linksArray = links.ToArray();

			if(links.Count == 4){ 
			rightButton4.height = BottomBarBG.height;
			rightButton4.width = BottomBarBG.width/4; //divide by 4 
			// For example, a bar 770 wide gives a button width of 770/4 = 192 and an offset of
			// -96.
			rightButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* ( rightButton4.width/2);
			// Of four slots, right takes index 3, left 0, mid-right 2 and mid-left 1.
			rightButton4.gameObject.GetComponent<webviewButton>().url = linksArray[3];
			setInfoButtonTexture(rightButton4.gameObject.GetComponent<webviewButton>(), ref rightButtonTexture4, labels[3], icons[3]);
			setupInfoButtonLabel(rightButton4.gameObject.GetComponent<webviewButton>(), labels[3]);
			
			rightButton4.gameObject.GetComponent<webviewButton>().setUpMyTexture();

			leftButton4.height = BottomBarBG.height;               
			leftButton4.width = BottomBarBG.width/4; //divide by 4
			leftButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (leftButton4.width/2);
			leftButton4.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			
			setInfoButtonTexture(leftButton4.gameObject.GetComponent<webviewButton>(), ref leftButtonTexture4, labels[0], icons[0]);
			setupInfoButtonLabel(leftButton4.gameObject.GetComponent<webviewButton>(), labels[0]);
			
			leftButton4.gameObject.GetComponent<webviewButton>().setUpMyTexture();

			midRightButton4.height = BottomBarBG.height;
			midRightButton4.width = BottomBarBG.width/4; //divide by 4
			midRightButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (midRightButton4.width/2);
			midRightButton4.gameObject.GetComponent<webviewButton>().url = linksArray[2];
			
			setInfoButtonTexture(midRightButton4.gameObject.GetComponent<webviewButton>(), ref midRightButtonTexture4, labels[2], icons[2]);
			setupInfoButtonLabel(midRightButton4.gameObject.GetComponent<webviewButton>(), labels[2]);
			
			midRightButton4.gameObject.GetComponent<webviewButton>().setUpMyTexture();
			
			midLeftButton4.height = BottomBarBG.height;
			midLeftButton4.width = BottomBarBG.width/4; //divide by 4
			midLeftButton4.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (midLeftButton4.width/2);
			midLeftButton4.gameObject.GetComponent<webviewButton>().url = linksArray[1];
			
			setInfoButtonTexture(midLeftButton4.gameObject.GetComponent<webviewButton>(), ref midLeftButtonTexture4, labels[1], icons[1]);
			setupInfoButtonLabel(midLeftButton4.gameObject.GetComponent<webviewButton>(), labels[1]);
			
			midLeftButton4.gameObject.GetComponent<webviewButton>().setUpMyTexture();

		} else if(links.Count == 3){

			rightButton3.height = BottomBarBG.height;
			rightButton3.width = BottomBarBG.width/3; //divide by 3 
			rightButton3.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (rightButton3.width/2);
			rightButton3.gameObject.GetComponent<webviewButton>().url = linksArray[2];
			
			setInfoButtonTexture(rightButton3.gameObject.GetComponent<webviewButton>(), ref rightButtonTexture3, labels[2], icons[2]);
			setupInfoButtonLabel(rightButton3.gameObject.GetComponent<webviewButton>(), labels[2]);
			
			rightButton3.gameObject.GetComponent<webviewButton>().setUpMyTexture();
			
			leftButton3.height = BottomBarBG.height;
			leftButton3.width = BottomBarBG.width/3; //divide by 3
			leftButton3.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (leftButton3.width/2);
			leftButton3.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			
			setInfoButtonTexture(leftButton3.gameObject.GetComponent<webviewButton>(), ref leftButtonTexture3, labels[0], icons[0]);
			setupInfoButtonLabel(leftButton3.gameObject.GetComponent<webviewButton>(), labels[0]);
			
			leftButton3.gameObject.GetComponent<webviewButton>().setUpMyTexture();
			
			midButton3.height = BottomBarBG.height;
			midButton3.width = BottomBarBG.width/3; //divide by 3
			// The middle button's anchor offset is left unchanged; only its neighbours get the
			// ±width/2 offset.
			midButton3.gameObject.GetComponent<webviewButton>().url = linksArray[1];
			
			setInfoButtonTexture(midButton3.gameObject.GetComponent<webviewButton>(), ref midButtonTexture3, labels[1], icons[1]);
			setupInfoButtonLabel(midButton3.gameObject.GetComponent<webviewButton>(), labels[1]);
			
			midButton3.gameObject.GetComponent<webviewButton>().setUpMyTexture();			

		} else if(links.Count == 2){
			
			rightButton2.height = BottomBarBG.height;
			rightButton2.width = BottomBarBG.width/2; //divide by 2
			rightButton2.gameObject.GetComponent<UIAnchor>().pixelOffset.x = -1* (rightButton2.width/2);
			rightButton2.gameObject.GetComponent<webviewButton>().url = linksArray[1];
			
			setInfoButtonTexture(rightButton2.gameObject.GetComponent<webviewButton>(), ref rightButtonTexture2, labels[1], icons[1]);
			setupInfoButtonLabel(rightButton2.gameObject.GetComponent<webviewButton>(), labels[1]);
			
			rightButton2.gameObject.GetComponent<webviewButton>().setUpMyTexture();
			
			leftButton2.height = BottomBarBG.height;
			leftButton2.width = BottomBarBG.width/2; //divide by 2
			leftButton2.gameObject.GetComponent<UIAnchor>().pixelOffset.x = (leftButton2.width/2);
			leftButton2.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			
			setInfoButtonTexture(leftButton2.gameObject.GetComponent<webviewButton>(), ref leftButtonTexture2, labels[0], icons[0]);
			setupInfoButtonLabel(leftButton2.gameObject.GetComponent<webviewButton>(), labels[0]);
			
			leftButton2.gameObject.GetComponent<webviewButton>().setUpMyTexture();
			
		} else if(links.Count == 1) {
			// A single button spans the full bar, and its anchor offset is left as it is.
			infoButton.height = BottomBarBG.height;
			infoButton.width = BottomBarBG.width;
			infoButton.gameObject.GetComponent<webviewButton>().url = linksArray[0];
			
			setInfoButtonTexture(infoButton.gameObject.GetComponent<webviewButton>(), ref infoButtonTexture, labels[0], icons[0]);
			setupInfoButtonLabel(infoButton.gameObject.GetComponent<webviewButton>(), labels[0]);
			
			infoButton.gameObject.GetComponent<webviewButton>().setUpMyTexture();
		
		}
	}

	// Use this for initialization
	void Start () {

		// With both containers assigned, the bar is sized from them. A width of container.width+50
		// makes the bar 50 wider than the container.
		if(containerPortrait && containerLandscape) {
			// Start sizes only the bar. The buttons are laid out later, when resetBottomBarButtons
			// runs from Update, from an orientation event or from an outside call.
			widthP = containerPortrait.width +50;
			heightP = containerPortrait.height;
			
			widthLS = containerLandscape.width +50;
			heightLS = containerLandscape.height;
			
			// Only LandscapeLeft and LandscapeRight count as landscape; every other value,
			// portrait upside down included, takes the portrait branch.
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
				orientation = Screen.orientation;
				// The cast truncates: a landscape container 768 high gives (int)98.50 = 98, and
				// the anchor y offset is half of that, 49.
				BottomBarBG.height = (int)(heightLS*0.1282552f);
				BottomBarBG.width = widthLS;
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			} else {
				orientation = Screen.orientation;
				
				// For example, a portrait container 1024 high gives 1024*47/512 = 94 and an offset
				// of 47.
				BottomBarBG.height = (int)(heightP *47f/512f); 
				BottomBarBG.width = widthP; 
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			}
		} else {
			
			// Without both containers the short screen side is the portrait width and the long
			// side the portrait height; a 1080x1920 screen gives widthP 1080 and heightP 1920.
			widthP = Mathf.Min(Screen.width, Screen.height);
			heightP = Mathf.Max(Screen.width, Screen.height);
			
			// The landscape size is the portrait size turned, whichever way the app starts.
			widthLS = heightP;
			heightLS = widthP;
			
			
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
				orientation = Screen.orientation;
				// For example, heightLS 1080 gives (int)143.996 = 143.
				BottomBarBG.height = (int)(heightLS *0.13333f);
				BottomBarBG.width = widthLS;
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			} else {
				orientation = Screen.orientation;
				
				// For example, heightP 1920 gives (int)201.498 = 201.
				BottomBarBG.height = (int)(heightP *0.104947f); 
				BottomBarBG.width = widthP; 
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {


		// Only the container widths and the orientation are compared, so a change in container
		// height alone does not resize the bar until one of those also changes.
		if(containerPortrait && containerLandscape) {
		
			if(containerPortrait.width+50 != widthP || containerLandscape.width+50 !=widthLS || Screen.orientation != orientation){
				widthP = containerPortrait.width +50;
				heightP = containerPortrait.height;
				
				widthLS = containerLandscape.width +50; 
				heightLS = containerLandscape.height;
				
				if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
					orientation = Screen.orientation;
					
					BottomBarBG.height = (int)(heightLS*0.1282552f);
					BottomBarBG.width = widthLS;
					BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
				} else {
					orientation = Screen.orientation;
					
					BottomBarBG.height = (int)(heightP *47f/512f); 
					BottomBarBG.width = widthP; 
					BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
				}
				// Buttons are rebuilt after the bar, so they take its new width and height.
				resetBottomBarButtons();
			}

		} else if(Screen.orientation != orientation){

			
			// Without containers, the screen sizes stored in Start are reused, so only an
			// orientation change triggers a resize; a change in screen size alone does not.
			if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
				orientation = Screen.orientation;
				BottomBarBG.height = (int)(heightLS *0.13333f);
				BottomBarBG.width = widthLS;
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			} else {
				orientation = Screen.orientation;
					
				BottomBarBG.height = (int)(heightP *0.104947f); 
				BottomBarBG.width = widthP; 
				BottomBarBG.gameObject.GetComponent<UIAnchor>().pixelOffset.y =  BottomBarBG.height/2;
			}
			 resetBottomBarButtons();
		}
	}

	/// <summary>
	/// Lower-cases the label and, for one of four words, sets the matching sprite on the child at
	/// container/icon; any other label leaves that sprite as it is. The label is stored on the
	/// button in every case.
	/// </summary>
	void setInfoIcon (UISprite icon, string value, string label) {
		if(label.ToLower() == "more") 
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "More";
		else if(label.ToLower() == "buy") 
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "Buy";
		else if (label.ToLower() == "win")
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "Win";
		else if (label.ToLower() == "learn")
			icon.transform.Find("container/icon").GetComponent<UISprite>().spriteName = "Learn";

		icon.gameObject.GetComponent<webviewButton>().label = label; 	
	}
	
	/// <summary>
	/// Activates exactly one group for counts 1 to 4 and hides all four for any other count,
	/// including 0. resetBottomBarButtons relies on this so that only the group it fills is
	/// visible.
	/// </summary>
	public void NumOfButtonsToShow(int no) {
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
