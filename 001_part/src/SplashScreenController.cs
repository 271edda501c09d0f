/*
 * Shows a portrait or landscape splash screen, sized to the screen, while permissions are
 * requested, then loads scene index 1 after a delay. Start subscribes to the permission-finished
 * event and starts the request. The callback starts a timer that Update advances. Until that timer
 * runs out, Update swaps the splash objects and rescales their textures whenever the orientation
 * changes.
 */
using UnityEngine;

public class SplashScreenController : MonoBehaviour {

	public bool flip;
	
	public UITexture portraitTexture;
	public UITexture landscapeTexture;

	public GameObject portraitSplashscreen;
	public GameObject landscapeSplashscreen;
	
	public float secondsToWait;
	
	private float seconds;
	private bool beginCounting = false;
	private float scaleRatio = 1;
	private ScreenOrientation orientation;

	// Update is called once per frame
	void Update () {
	
		if(beginCounting)
			seconds += Time.deltaTime;
	
		// Because seconds starts at zero, a secondsToWait of zero or less passes on the first
		// frame, before counting has begun.
		if(seconds >= secondsToWait)
		{
			Application.LoadLevel(1);
		}
		
		else if(Screen.orientation != orientation)
		{
			ScaleToFill();
			if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
			   Screen.orientation == ScreenOrientation.LandscapeRight ||
			   flip)
			{
				Debug.Log("welcome lanscape");
				orientation = Screen.orientation;
				landscapeSplashscreen.SetActive(true);
				portraitSplashscreen.SetActive(false);
			}
			else
			{
				Debug.Log("welcome portrait");
				orientation = Screen.orientation;
				portraitSplashscreen.SetActive(true);
				landscapeSplashscreen.SetActive(false);
			}
		}
		
	}
	
	void ScaleToFill()
	{
		
		if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
		   Screen.orientation == ScreenOrientation.LandscapeRight ||
		   flip)
		{
			// The ratio is taken before the height is overwritten. For example, a 960x540 texture
			// on a 1080-pixel-tall screen gives a ratio of 2, height 1080 and width 1930.
			scaleRatio = (float)Screen.height / (float)landscapeTexture.height;
			landscapeTexture.height = Screen.height;
			landscapeTexture.width = (int)(scaleRatio * landscapeTexture.width) + 10;
		}
		else
		{
			Debug.Log("portraitTexture.height : " + portraitTexture.height);
			Debug.Log("portraitTexture.width : " + portraitTexture.width);
			Debug.Log("Screen.height : " + Screen.height);

			Debug.Log("Screen.width : " + Screen.width);
			// This fits the texture to the screen width. The height is scaled from its old value
			// before the width is replaced, so 540 wide by 960 tall on a 1080-wide screen becomes
			// 1930 by 1080.
			scaleRatio = (float)Screen.width / (float)portraitTexture.width;
			Debug.Log("ratio : " + scaleRatio);
			portraitTexture.height = (int)(scaleRatio * portraitTexture.height) +10;
			portraitTexture.width = Screen.width;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Subscribing before askForPermissions means the handler is already attached even if the
		// event is raised during that call.
		PermissionRequestScript.Instance.OnFinishedAskingForPermissions += goToMainScene;
		ScaleToFill();
		if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
		   Screen.orientation == ScreenOrientation.LandscapeRight ||
		   flip)
		{
			Debug.Log("welcome lanscape");
			orientation = Screen.orientation;
			landscapeSplashscreen.SetActive(true);
			portraitSplashscreen.SetActive(false);
		}
		else
		{
			Debug.Log("welcome portrait");
			orientation = Screen.orientation;
			landscapeSplashscreen.SetActive(false);
			portraitSplashscreen.SetActive(true);
		}
		
		PermissionRequestScript.Instance.askForPermissions();
	}
	
	
	void goToMainScene()
	{
		PermissionRequestScript.Instance.label.text += "\nin goToMainScene";
		// The wait only starts counting from here, after permissions are finished.
		beginCounting = true;
	}
}
