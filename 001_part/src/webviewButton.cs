/*
 * Backs a button that shows either a texture fitted inside its widget or a text label, and on
 * click opens url in a new UniWebView placed below a top strip. Callers set hasTexture with
 * myTexture, or hasLabel with label, and then call setUpMyTexture. Disabling clears the shown
 * content and both flags, so they must be set again after the button is enabled again.
 */
using UnityEngine;

public class webviewButton : MonoBehaviour {

	public string url;
	public string label;
	public bool hasTexture;
	public bool hasLabel;
	public Texture2D myTexture;
	
	/********** NGUI ***************/
	public UITexture myFullTexture;
	public UITexture mySmallTexture;
	public UILabel myFullLabel;
	public UILabel mySmallLabel;
	public UIWidget myWidget;
	
	void OnDisable () {

		if(myFullTexture) {
			myFullTexture.mainTexture = null;
		}

		if(myFullLabel) {
			myFullLabel.text = string.Empty;
		}

		hasTexture = false;
		hasLabel = false;
	}

	public void setUpMyTexture () {

		if(hasTexture) {
			print(gameObject.name + " has texture");
			myFullTexture.gameObject.SetActive(true);
			myFullLabel.gameObject.SetActive(false);
			myFullTexture.mainTexture = myTexture;
			float width; 
			// Small textures are scaled up to the widget height, keeping the aspect ratio, where
			// that fits the widget's width; the others are clamped below.
			if(myTexture.width < myWidget.width && myTexture.height < myWidget.height && ((float)myTexture.width/(float)myTexture.height) * myWidget.height <= myWidget.width) {
				// Example: a 200x100 widget with a 50x40 texture gives height 100 and width
				// 1.25*100 = 125.
				myFullTexture.height = myWidget.height;
				width = ((float)myTexture.width/(float)myTexture.height) * myWidget.height;
				myFullTexture.width = (int)width;
			}
			else {
				myFullTexture.height = myWidget.height;
				width = ((float)myTexture.width/(float)myTexture.height) * myWidget.height;
				myFullTexture.width = (int)width;
				// Too wide for the widget: width is clamped and height recomputed from it, so a
				// 400x100 texture in a 200x100 widget gives 200x50.
				if((((float)myTexture.width/(float)myTexture.height) * myWidget.height) > myWidget.width) {
					myFullTexture.width = myWidget.width;
					width = ((float)myTexture.height/(float)myTexture.width) * myWidget.width;
					myFullTexture.height = (int)width;
				}
			}
			
		}
		else {
			myFullLabel.gameObject.SetActive(true);
			myFullTexture.gameObject.SetActive(false);
			if(hasLabel) {
				myFullLabel.text = label;
			}
			else {
				myFullLabel.text = "More";
			}

		}
	}
	
	public void OnClick () {
		// Each click creates a new GameObject and web view.
		GameObject instance = new GameObject("webView");
		UniWebView webView = instance.AddComponent<UniWebView>();
		
		// Integer division: a 1080-pixel-wide screen gives 154, the height of the strip left above
		// the web view.
		float screenSectionWidth = Screen.width / 7;
		
		
		webView.Frame = new Rect(0, screenSectionWidth, Screen.width, Screen.height - (screenSectionWidth));
		
		webView.SetShowToolbar(true, false, true, false);
		
		webView.SetBackButtonEnabled(false);
		
		webView.Load(url, false);
		
		webView.Show();

		CMSEasyARBehaviour.Instance.closeWebview.SetActive(true);
		
	}
	
	public void setURL (string urlinput) {
		url = urlinput;
	}
}
