using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selecting-assets screen: when it is shown, one row per tag of the app's assets is made from the
/// row prefab under the grid, and the "all content" row gets them all to download.
/// </summary>
public class SelectingAssetsController : MonoBehaviour
{
	public AssetRowScript assetRowPrefab;
	public UIWidget scroll;
	public UIGrid grid;
	public AssetRowScript allContentRow;
	public List<AssetRowScript> assetRows = new List<AssetRowScript> ();

	private ScreenOrientation orientation;

	static SelectingAssetsController instance;

	public static SelectingAssetsController Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		createAssets ();
	}

	void Update ()
	{
		// A turn changes every row's aspect ratio; the rows lay themselves out again on the same turn.
		if (Screen.orientation != orientation) {
			orientation = Screen.orientation;
			foreach (AssetRowScript row in assetRows) {
				row.calculateAspectRatio ();
			}
			allContentRow.calculateAspectRatio ();
		}
	}

	public bool isCurrentOrientationPortrait ()
	{
		return (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) && !orientationHandler.Instance.flip;
	}

	/// <summary>
	/// Rows compare by tag, so an asset whose tag already has a row makes none, and the rows are put
	/// in tag order.
	/// </summary>
	void createAssets ()
	{
		removeAssets ();
		orientation = Screen.orientation;
		JsonFieldsRetriever json = JsonFieldsRetriever.Instance;
		int app = CMSEasyARBehaviour.Instance.APP_JSON_INDEX;
		for (int i = 0; i < json.getAssetsCount (app); i++) {
			AssetRowScript row = Instantiate (assetRowPrefab);
			row.tag = json.getAssetTag (app, i);
			if (assetRows.Contains (row)) {
				DestroyImmediate (row.gameObject);
				continue;
			}
			row.name = row.tag;
			row.appIndex = app;
			row.assetName.text = json.getAssetName (app, i);
			row.controller = ContentControllerEasyAR.Instance;
			row.scroll = scroll;
			row.grid = grid;
			row.LoadAllContentAssetRow = allContentRow;
			assetRows.Add (row);
		}
		assetRows.Sort ();
		foreach (AssetRowScript row in assetRows) {
			row.transform.parent = grid.transform;
			row.calculateAspectRatio ();
		}
		allContentRow.calculateAspectRatio ();
		allContentRow.allOtherAssets = new List<AssetRowScript> (assetRows);
	}

	public void removeAssets ()
	{
		foreach (AssetRowScript row in assetRows) {
			Destroy (row.gameObject);
		}
		assetRows.Clear ();
		allContentRow.allOtherAssets.Clear ();
	}
}
