/*
 * Sets the font size of every label in the array from whichever device-class object is active and
 * from the current screen orientation. CheckDevice picks a portrait and landscape size pair once.
 * CheckOrientation records the orientation and applies the matching size. Start does both at once.
 * Update keeps doing both each frame until a device object has been found, and afterwards
 * reapplies sizes only when the orientation changes.
 */
using UnityEngine;

public class SetFontSizeByDevice : MonoBehaviour {

	public bool flip;
	
	public GameObject HD;
	public int sizeHD;
	public int sizeHD_Landscape;
	
	public GameObject FullHD;
	public int sizeFullHD;
	public int sizeFullHD_Landscape;
	
	public GameObject UltraHD;
	public int sizeUltraHD;
	public int sizeUltraHD_Landscape;
	
	public GameObject SmallTab;
	public int sizeSmallTab;
	public int sizeSmallTab_Landscape;
	
	public GameObject Tab;
	public int sizeTab;
	public int sizeTab_Landscape;
	
	public int chosenSize;
	public int chosenSizeLS;
	
	public UILabel[] labels;
	
	private ScreenOrientation orientation;
	private bool somethingWasFound = false;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		// Device detection runs first so that CheckOrientation applies the pair just chosen rather
		// than the inspector defaults.
		CheckDevice();
		CheckOrientation();
	}
	
	public void go()
	{
		CheckDevice();
		CheckOrientation();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Until an active device object appears, sizes are recomputed and reapplied every frame.
		if(!somethingWasFound)
		{
			CheckDevice();
			CheckOrientation();
		}
		else if(Screen.orientation != orientation)
			CheckOrientation();
	}
	
	void CheckOrientation()
	{
		// Landscape sizes are used when the screen is landscape, or when the orientationHandler
		// flag is set even in portrait.
		if(Screen.orientation == ScreenOrientation.LandscapeLeft ||
		   Screen.orientation == ScreenOrientation.LandscapeRight ||
		   orientationHandler.Instance.flip)
		{
			orientation = Screen.orientation;
			setToDesiredFontSizeOnLandscape();
		}
		else
		{
			orientation = Screen.orientation;
			setToDesiredFontSizeOnPortrait();
		}
	}
	
	/// <summary>
	/// Only the first active object in the order HD, FullHD, UltraHD, SmallTab, Tab sets the sizes,
	/// because somethingWasFound blocks the later checks. Once it is set, this class never clears
	/// it, so the choice is fixed. Unassigned references are skipped.
	/// </summary>
	void CheckDevice()
	{
		if(HD)
		{
			if(HD.activeSelf && !somethingWasFound)
			{
				Debug.Log(gameObject.name + " HD font size");
				somethingWasFound = true;
				chosenSize = sizeHD;
				chosenSizeLS = sizeHD_Landscape;
			}
		}
		
		
		if(FullHD)
		{
			if(FullHD.activeSelf && !somethingWasFound)
			{
				Debug.Log(gameObject.name + " Full HD font size");
				somethingWasFound = true;
				chosenSize = sizeFullHD;
				chosenSizeLS = sizeFullHD_Landscape;
			}
		}
		
		
		if(UltraHD)
		{
			if(UltraHD.activeSelf && !somethingWasFound)
			{
				Debug.Log(gameObject.name + " Ultra HD font size");
				somethingWasFound = true;
				chosenSize = sizeUltraHD;
				chosenSizeLS = sizeUltraHD_Landscape;
			}
		}
		
		
		if(SmallTab)
		{
			if(SmallTab.activeSelf && !somethingWasFound)
			{
				Debug.Log(gameObject.name + " SmallTab font size");
				somethingWasFound = true;
				chosenSize = sizeSmallTab;
				chosenSizeLS = sizeSmallTab_Landscape;
			}
		}
		
		
		if(Tab)
		{
			if(Tab.activeSelf && !somethingWasFound)
			{
				Debug.Log(gameObject.name + " Tab font size");
				somethingWasFound = true;
				chosenSize = sizeTab;
				chosenSizeLS = sizeTab_Landscape;
			}
		}
	}
	
	/// <summary>
	/// Writes chosenSize to every label in the array. If no device object was found yet, this is
	/// whatever value the field already holds.
	/// </summary>
	public void setToDesiredFontSizeOnPortrait()
	{
		for(int i = 0; i < labels.Length; i++)
		{
			labels[i].fontSize = chosenSize;
		}
	}
	
	public void setToDesiredFontSizeOnLandscape()
	{
		for(int i = 0; i < labels.Length; i++)
		{
			labels[i].fontSize = chosenSizeLS;
		}
	}
}
