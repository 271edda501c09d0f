/*
 * Keeps a screen's portrait and landscape scroll views at matching vertical scroll positions, so
 * the same spot shows after the orientation changes. Each frame Update picks a source view. The
 * landscape view is the source when the screen is landscape or orientationHandler.Instance.flip is
 * set; otherwise the portrait view is. Update then writes the source view's y into the other view
 * and leaves that view's x and z as they were.
 */
using UnityEngine;

public class TermsStateKeeper : MonoBehaviour {
		
	public GameObject portraitPanel;
	public GameObject landscapePanel;
	
	public bool flip; // for android use only
	public GameObject iPhoneUI;
	/// <summary>
	/// Scale between the two views, applied only while iPhoneUI is active: portrait y = landscape y
	/// / ratio and landscape y = portrait y * ratio. With ratio 2, a landscape y of 300 gives a
	/// portrait y of 150.
	/// </summary>
	public float ratio;
	
	public UIScrollView portraitView;
	public UIScrollView landscapeView;
	private ScreenOrientation orientation;
	
	
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	private void toLandscape(){
		portraitView.transform.localPosition =new Vector3(portraitView.transform.localPosition.x, landscapeView.transform.localPosition.y/ratio, portraitView.transform.localPosition.z);
	}
	
	private void toPortrait(){
		landscapeView.transform.localPosition =new Vector3(landscapeView.transform.localPosition.x, portraitView.transform.localPosition.y*ratio, landscapeView.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight || orientationHandler.Instance.flip)
		{
			
			orientation = Screen.orientation;
			if(iPhoneUI.activeSelf){
				portraitView.transform.localPosition =new Vector3(portraitView.transform.localPosition.x, landscapeView.transform.localPosition.y/ratio, portraitView.transform.localPosition.z);
			}else{
				// Without the iPhone UI both views share the same scale, so y is copied unchanged.
				portraitView.transform.localPosition =new Vector3(portraitView.transform.localPosition.x, landscapeView.transform.localPosition.y, portraitView.transform.localPosition.z);
			}
		}
		else
		{
			orientation = Screen.orientation;
			if(iPhoneUI.activeSelf){
				landscapeView.transform.localPosition =new Vector3(landscapeView.transform.localPosition.x, portraitView.transform.localPosition.y*ratio, landscapeView.transform.localPosition.z);
			}else{
				landscapeView.transform.localPosition =new Vector3(landscapeView.transform.localPosition.x, portraitView.transform.localPosition.y, landscapeView.transform.localPosition.z);
			}
		}
	
	}
}
