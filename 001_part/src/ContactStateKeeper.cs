using UnityEngine;

public class ContactStateKeeper : MonoBehaviour
{
    /// <summary>
    /// Orientation at the last copy; Update copies field state only when Screen.orientation is of
    /// the other layout, portrait or landscape, so copying happens once per turn.
    /// </summary>
    ScreenOrientation orientation;

    public UIInput NamePortrait;
    public UIInput ContactPortait;
    public UIInput CommentPortrait;

    public UIInput NameLS;
    public UIInput ContactLS;
    public UIInput CommentLS;
	// Use this for initialization
	void Start ()
    {
        if (Screen.orientation==ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            Debug.Log("welcome lanscape");
            
            orientation = Screen.orientation;
            
        }
        else
        {
            Debug.Log("welcome portrait");
            
            orientation = Screen.orientation;
            
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only a turn between portrait and landscape copies the fields; a turn to the other side
        // of the same layout keeps what was typed in it.
        if (isLandscape(Screen.orientation) != isLandscape(orientation))
        {
            // Only LandscapeLeft and LandscapeRight count as landscape; every other value takes the
            // portrait branch.
            if (isLandscape(Screen.orientation))
            {
                Debug.Log("welcome lanscape");
                orientation = Screen.orientation;

                // Text is copied before focus moves, so the newly selected field already holds the
                // typed value.
                NameLS.value = NamePortrait.value;
                ContactLS.value = ContactPortait.value;
                CommentLS.value = CommentPortrait.value;
                // The else-if chain moves focus to at most one field; if nothing was selected,
                // focus is left as is.
                if (NamePortrait.isSelected)
                {
                    NameLS.isSelected = true;
                }
                else if (ContactPortait.isSelected)
                {
                    ContactLS.isSelected = true;
                }
                else if (CommentPortrait.isSelected)
                {
                    CommentLS.isSelected = true;
                }
                
            }
            else
            {
                Debug.Log("welcome portrait");
                orientation = Screen.orientation;

                // Mirror of the landscape branch: landscape fields are the source here.
                NamePortrait.value = NameLS.value;
                ContactPortait.value = ContactLS.value;
                CommentPortrait.value = CommentLS.value;
                if (NameLS.isSelected)
                {
                    NamePortrait.isSelected = true;
                }
                else if (ContactLS.isSelected)
                {
                    ContactPortait.isSelected = true;
                }
                else if (CommentLS.isSelected)
                {
                    CommentPortrait.isSelected = true;
                }
            }
        }
       
    }

    static bool isLandscape(ScreenOrientation value)
    {
        return value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
    }
}
