using UnityEngine;

public class hidePanel : MonoBehaviour {

	public orientationController toHidePanel;
	public orientationController tobBar;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Closes the target panel and shows the top bar. tobBar must be set whenever toHidePanel is.
	/// </summary>
	private void OnClick(){
		Debug.Log("clicked Hide Panel");
		if(toHidePanel){
			toHidePanel.showIt = false;
			tobBar.showIt = true;
		}
	
	}
}
