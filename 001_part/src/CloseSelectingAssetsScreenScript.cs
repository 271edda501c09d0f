using UnityEngine;

public class CloseSelectingAssetsScreenScript : MonoBehaviour
{
	public GameObject toHideObject;
	public SelectingAssetsController selectingAssetsController;
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnClick ()
	{
		// Assets are removed before the panel is hidden; both references must be assigned.
		selectingAssetsController.removeAssets ();
		toHideObject.SetActive (false);
		
	}
}
