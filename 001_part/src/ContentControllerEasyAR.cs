using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the app JSON from the CMS: the data folder's saved copy is used at start, then the CMS is
/// checked. A changed JSON waits for the update button; doUpdate puts it in use and rebuilds the
/// targets.
/// </summary>
public class ContentControllerEasyAR : MonoBehaviour
{
	public string jsonURL;
	public string jsonDATA;
	public string trackingConfigurationFilePath;
	public GameObject crossHairTexture;
	public UpdateButtonScript updateButton;

	private string pendingJson;
	private const string savedJsonFileName = "/app.json";

	static ContentControllerEasyAR instance;

	public static ContentControllerEasyAR Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
		trackingConfigurationFilePath = Application.persistentDataPath;
	}

	void Start ()
	{
		if (File.Exists (trackingConfigurationFilePath + savedJsonFileName)) {
			jsonDATA = File.ReadAllText (trackingConfigurationFilePath + savedJsonFileName);
			goSetTrackingConfigurationFile ();
		}
		goGetJsonResponse ();
	}

	public string getFileName (string link)
	{
		return CMSEasyARBehaviour.Instance.getFileName (link);
	}

	/// <summary>
	/// Every link of the assets of that tag: trigger images, video, audio, model and info images.
	/// </summary>
	public List<string> getTagLinks (string tag)
	{
		List<string> links = new List<string> ();
		JsonFieldsRetriever json = JsonFieldsRetriever.Instance;
		int app = CMSEasyARBehaviour.Instance.APP_JSON_INDEX;
		for (int i = 0; i < json.getAssetsCount (app); i++) {
			if (json.getAssetTag (app, i) != tag) {
				continue;
			}
			List<string> assetLinks = new List<string> ();
			for (int k = 0; k < json.getAssetTriggersCount (app, i); k++) {
				assetLinks.Add (json.getTriggerLink (app, i, k));
			}
			assetLinks.Add (json.getVideoLink (app, i));
			assetLinks.Add (json.getAudioLink (app, i));
			assetLinks.Add (json.getModelLink (app, i, false));
			assetLinks.AddRange (json.getTriggerInfoImagesLinks (app, i));
			foreach (string link in assetLinks) {
				if (link != null && link != "null" && link != string.Empty) {
					links.Add (link);
				}
			}
		}
		return links;
	}

	public void goGetJsonResponse ()
	{
		StartCoroutine (getJsonResponse ());
	}

	IEnumerator getJsonResponse ()
	{
		WWW www = new WWW (jsonURL);
		yield return www;
		if (www.error != null) {
			Debug.Log ("Couldn't get the app JSON : " + www.error);
		} else if (string.IsNullOrEmpty (jsonDATA)) {
			useJson (www.text);
		} else if (www.text == jsonDATA) {
			CMSEasyARBehaviour.Instance.upToDateMessage.SetActive (true);
		} else {
			Debug.Log ("New content is ready to update");
			pendingJson = www.text;
			updateButton.checkingDone = true;
		}
	}

	public void doUpdate ()
	{
		if (pendingJson != null) {
			useJson (pendingJson);
			pendingJson = null;
			updateButton.checkingDone = false;
		}
	}

	void useJson (string json)
	{
		jsonDATA = json;
		File.WriteAllText (trackingConfigurationFilePath + savedJsonFileName, json);
		Refresh ();
	}

	/// <summary>
	/// Builds the targets of the downloaded assets, all of them anew, so that they stand in the
	/// assets' order.
	/// </summary>
	public void goSetTrackingConfigurationFile ()
	{
		Refresh ();
	}

	/// <summary>
	/// Removes the built targets and builds them again from the data folder as it is now.
	/// </summary>
	public void Refresh ()
	{
		Transform parent = CMSEasyARBehaviour.Instance.easyarTriggersParent;
		while (parent.childCount > 0) {
			DestroyImmediate (parent.GetChild (0).gameObject);
		}
		CMSEasyARBehaviour.Instance.createEasyarPrefabs ();
	}
}
