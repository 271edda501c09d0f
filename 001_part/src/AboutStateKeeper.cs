/*
 * Each frame while the controller's showIt flag is on, it keeps the portrait and landscape copies
 * of a paged view in step: both top sprites follow counter, and the side sprites and arrows switch
 * off at the first and last page and back on between them. When showIt turns off, a one-time reset
 * returns everything to page 1.
 */
using UnityEngine;

public class AboutStateKeeper : MonoBehaviour {

	public orientationController controller;
	private int position;
	public UIScrollView landscapeView;
	public UIScrollView portraitView;
	public GameObject portraitPanel;
	public GameObject landscapePanel;

	/// <summary>
	/// Set while shown, so that the reset after hiding runs only once and not every frame.
	/// </summary>
	private bool needsTobeReset;

	public UISprite rightPortrait;
	public UISprite leftPortrait;
	public UISprite rightLandscape;
	public UISprite leftLandscape;
	public UISprite rightPortraitArrow;
	public UISprite leftPortraitArrow;
	public UISprite rightLandscapeArrow;
	public UISprite leftLandscapeArrow;
	public UISprite topPortrait;
	public UISprite topLandscape;

	/// <summary>
	/// The current page; 1 and 4 are treated as the ends, and a value of 2 gives the top sprite
	/// "post02Top".
	/// </summary>
	public int counter = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(controller.showIt)
		{
			needsTobeReset=true;

			topPortrait.spriteName = "post0"+counter+"Top";
			topLandscape.spriteName = "post0"+counter+"Top";

			if(counter ==1)
			{
				if(leftPortrait.enabled ||leftLandscape.enabled)
				{
					leftPortrait.enabled = false;
					leftLandscape.enabled = false;
					leftPortraitArrow.spriteName = "disableArrow";
					leftLandscapeArrow.spriteName = "disableArrow";
				}
			}
			else if(counter ==4)
			{
				if(rightPortrait.enabled ||rightLandscape.enabled)
				{
					rightPortrait.enabled = false;
					rightLandscape.enabled = false;
					rightPortraitArrow.spriteName = "disableArrow";
					rightLandscapeArrow.spriteName = "disableArrow";
				}
			}
			else
			{
				// The check means the sprites are rewritten only after leaving an end page, not on
				// every frame in the middle pages.
				if(rightPortrait.enabled == false ||rightLandscape.enabled == false ||leftPortrait.enabled== false ||leftLandscape.enabled== false)
				{
					leftPortrait.enabled = true;
					leftLandscape.enabled = true;
					rightPortrait.enabled = true;
					rightLandscape.enabled = true;
					
					leftPortraitArrow.spriteName = "arrow";
					leftLandscapeArrow.spriteName = "arrow";
					rightPortraitArrow.spriteName = "arrow";
					rightLandscapeArrow.spriteName = "arrow";
				}
			}
		}
		else if(needsTobeReset){
			counter = 1; 
			topPortrait.spriteName = "post0"+counter+"Top";
			topLandscape.spriteName = "post0"+counter+"Top";
			reset();
			needsTobeReset=false;
		}
	}
	

	private void reset()
	{
		rightPortrait.enabled = true;
		rightLandscape.enabled = true;
		rightPortraitArrow.spriteName = "arrow";
		rightLandscapeArrow.spriteName = "arrow";

		// Landscape pages are 2000 units apart and portrait pages 1000, so page 3 gives -4000 and
		// -2000; after a reset, counter is 1 and both are 0.
		float position = (counter-1)*-2000f;
		landscapeView.transform.localPosition = new Vector3(position,0,0);

		position = (counter-1)*-1000f;
		portraitView.transform.localPosition = new Vector3(position,0,0);

		Debug.Log(" about panels have been reset. ");
	
	}
}
