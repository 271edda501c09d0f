/*
 * Chooses which of two button sets to show from the screen size at Awake, then opens and closes
 * panels inside the chosen set. In landscape the height is tested first and then the width;
 * otherwise the same values are tested with width and height swapped. Only a landscape height or
 * other-orientation width of 1536 selects padButtons, and every other size, including 768, selects
 * phoneButtons. The panel methods find children by path under buttons, so they depend on Awake
 * having run first.
 */
using UnityEngine;

[System.Serializable]
public class setButtonByDevice : MonoBehaviour {

	public	GameObject padButtons;
	public	GameObject phoneButtons;
	public	GameObject buttons;
	public	GameObject shareButtons;

	public virtual void Awake(){
	Debug.Log("Screen Height : " + Screen.height);

	// low detection
if(Screen.orientation ==ScreenOrientation.LandscapeLeft || Screen.orientation ==ScreenOrientation.LandscapeRight){
if(Screen.height == 768){
		Debug.Log("!!!!!!!!!ipad non retina");
		buttons = phoneButtons;
	}
	
	else if(Screen.height == 1536){
		Debug.Log("!!!!!!!!!!ipad retina");
		buttons = padButtons;
	}
	
	else if(Screen.width == 960){
		Debug.Log("iphone 4G retina");
		buttons = phoneButtons;
	}
	
	else if(Screen.width == 1136){
		Debug.Log("iphone Tall retina");
		buttons = phoneButtons;
	}
	
	else{
		Debug.Log("Android");
		buttons = phoneButtons;
	}
}else{
if(Screen.width == 768){
		Debug.Log("!!!!!!!!!ipad non retina");
		buttons = phoneButtons;
	}
	
	else if(Screen.width == 1536){
		Debug.Log("!!!!!!!!ipad retina");
		buttons = padButtons;
	}
	
	else if(Screen.height == 960){
		Debug.Log("!!!!!!!!iphone 4G retina");
		buttons = phoneButtons;
	}
	
	else if(Screen.height == 1136){
		Debug.Log("!!!!!!!!iphone Tall retina");
		buttons = phoneButtons;
	}
	
	else{
		Debug.Log("Android");
		buttons = phoneButtons;
	}
}
		buttons.SetActive(true);
	}
		
	public virtual void setButtonMore(string url){
		// shareButtons is overwritten with the found child, replacing any Inspector value, and
		// that child then receives the URL through a setURL message.
		shareButtons = buttons.transform.Find("MorePanel/share").gameObject;
		buttons.transform.Find("MorePanel").gameObject.SetActive(true);
		buttons.transform.Find("MorePanel/share").gameObject.SendMessage("setURL" , url);
	}
	
	public virtual void dismissButtonMore(){
		buttons.transform.Find("MorePanel").gameObject.SetActive(false);
	}
	
	public virtual void setButtonBears(){
		buttons.transform.Find("Panel").gameObject.SetActive(true);
	}
	
	public virtual void dismissButtonBears(){
		buttons.transform.Find("Panel").gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
