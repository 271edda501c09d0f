/*
 * Builds EasyAR image targets from the app's content JSON, read through JsonFieldsRetriever for
 * the app at APP_JSON_INDEX. For each asset, each trigger whose image file is in
 * Application.persistentDataPath gets a content prefab, as long as the asset is active. The asset
 * mode picks the prefab. The new object is bound to the scene's image tracker, set up with the
 * local trigger image, and given its media file names, info links and UI references before
 * baseStart runs. Start must run before createEasyarPrefabs, because it supplies the tracker and
 * the storage path. The class also closes open model targets and the web view.
 */
using System.Collections.Generic;
using System.IO;
using System;

using UnityEngine;
using UnityEngine.Video;

using EasyAR;

using SimpleJSON;
using System.Linq;

public class CMSEasyARBehaviour : MonoBehaviour
{
	private Texture2D triggerImage;
	string trackingConfigurationFilePath;
	/// <summary>
	/// Index of this app within the content JSON; every JsonFieldsRetriever call here passes it.
	/// </summary>
	public int APP_JSON_INDEX;
	public GameObject CrossHairImage;
	public GameObject modal;

	public GameObject upToDateMessage;

	public AudioSource audioSource;

	public VideoPlayer videoPlayer;
	public string json;
	private JSONNode BigJson;
	private int nodesNo;
	public Transform easyarTriggersParent;//Place where triggers are being created is that same empty gameobject holding this class script
	//EasyAR Classes Objects
	private ImageTrackerBaseBehaviour tracker;
	private GameObject easyarTriggerObject;
	public SamsungTvControllerEasyAR easyarSamsungtvPrefab;
	/// <summary>
	/// Each of these fields holds only the instance created most recently from its prefab; every
	/// instance also stays a child of easyarTriggersParent.
	/// </summary>
	private SamsungTvControllerEasyAR samsungtvObject;
	public PlaneVideoControllerEasyAR easyarPlanevideoPrefab;
	private PlaneVideoControllerEasyAR planeVideoObject;
	public GreenVideoControllerEasyAR easyarGreenVideoPrefab;
	private GreenVideoControllerEasyAR greenVideoObject;
	public GameObject easyarFullscrvideoPrefab;
	private GameObject fullScrObject;
	public IslandDownloadedModelControllerEasyAR easyarIslandPrefab;
	private IslandDownloadedModelControllerEasyAR islandObject;
	public DownloadedModelControllerEasyAR easyarModelPrefab;
	private DownloadedModelControllerEasyAR modelObject;

	public GameObject modelsLoadingSprite;
	public GameObject notAvailable;
	public GameObject closeButton;
	public GameObject closeWebview;//used in menu controller to remove testing web view
	public List<GameObject> easyarPrefabsList;
	/// <summary>
	/// One flag per asset index, set once at least one target of that asset has been built.
	/// </summary>
	public List<bool> contentPrefabsCreated;
	public List<string> triggerImagesList;
	public bool[] contentPrefabsCreatedBoolArray;
	GameObject[] easyarPrefabsArray;

	public InfoLinksAndIconsController iPhoneBottomBar;
	public InfoLinksAndIconsController iPadBottomBar;

	static CMSEasyARBehaviour instance;

	public static CMSEasyARBehaviour Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		// Set in Awake, so Instance is null until this runs, and the last object to wake replaces
		// any earlier one.
		instance = this;
	}

	void Start ()
	{
		// Downloaded trigger images, videos and models are looked up under this folder.
		trackingConfigurationFilePath = Application.persistentDataPath;
		// Every created target is bound to this one tracker.
		tracker = FindObjectOfType<ImageTrackerBaseBehaviour> ();

	}

	/// <summary>
	/// Returns file name with its leading slash
	/// </summary>
	/// <param name="link">Link.</param>
	public string getFileName (string link)
	{
		if (checkLinkIfEmptyOrNull (link)) {
			// Keeps the leading slash so the result can be appended directly to the storage
			// folder: "x/y/img.jpg" gives "/img.jpg".
			return link.Substring (link.LastIndexOf ('/'));
		}
		return null;
	}

	/// <summary>
	/// Returns file name without any slashes
	/// </summary>
	/// <param name="link">Link.</param>
	public string getFileNameWithNoSlash (string link)
	{
		if (checkLinkIfEmptyOrNull (link)) {
			// "x/y/img.jpg" gives "img.jpg", which serves as the target's name in SetupWithImage.
			return link.Substring (link.LastIndexOf ('/') + 1);
		}
		return null;
	}

	/// <summary>
	/// This methods checks that no image url has been stored as empty or with error
	/// </summary>
	/// <returns><c>true</c>, if if empty or null was checked, <c>false</c> otherwise.
	/// <param name="s">The string to check.</param>
	bool checkLinkIfEmptyOrNull (string s)
	{
		// Rejects null, empty and the literal text "null", and logs the broken link.
		if (s != null && s != "null" && s != string.Empty) {
			return true;
		} else {
			Debug.Log ("Link : " + s + "\n is Broken");
			return false;
		}
	}

	/// <summary>
	/// Sets up image target of the parameter
	/// ImageTargetBaseBehaviour containing
	/// </summary>
	void setUpImageTarget (ImageTargetBaseBehaviour theObject, string imageName, string targetObjectName, int assetIndex)
	{
		// The image is set up from its absolute local path and only when that file exists, so a
		// missing image leaves the target unset.
		string locadir = trackingConfigurationFilePath + getFileName (imageName);

		if (checkIfFileIsInMemory (locadir)) {
			theObject.SetupWithImage (locadir, StorageType.Absolute, getFileNameWithNoSlash (imageName));
		}

	}

	bool checkIfFileIsInMemory (string filePath)
	{
		// Looks on disk, and logs only the file name when nothing is found.
		if (File.Exists (filePath)) {
			return true;
		} else {
			Debug.Log ("Did Not Found : " + getFileNameWithNoSlash (filePath));
			return false;
		}
	}

	/// <summary>
	/// getTriggerTag used in ContentControllerEasyAR on three consecutive frames scans
	/// </summary>
	/// <returns>The trigger tag.</returns>
	/// <param name="assetIndex">Asset index.</param>
	public string getTriggerTag (int assetIndex)
	{
		return JsonFieldsRetriever.Instance.getAssetTag (APP_JSON_INDEX, assetIndex);
		
	}

	/// <summary>
	/// Returns a vector with three values [X,Y,Z] of type ContenTransformType.Location/Rotation/Scale
	/// </summary>
	/// <returns>The trigger content's transform.</returns>
	/// <param name="assetIndex">Asset index.</param>
	/// <param name="transformType">Transform type.</param>
	public Vector3 getTriggerContentTransform (int assetIndex, ContenTransformType transformType)
	{
		return JsonFieldsRetriever.Instance.getTriggerContentTransform (APP_JSON_INDEX, assetIndex, transformType);
		
	}

	/// <summary>
	/// test method to get json at runtime when button clicked in menu
	/// </summary>
	public void resetBigJson (string newJsonData)
	{
		this.json = newJsonData;
		// Only replaces the stored JSON; createEasyarPrefabs still has to be called to build
		// targets from it.
		BigJson = JSON.Parse (json);


	}
	/// <summary>
	/// Creates the prefabs based on json and instantiates them
	/// </summary>
	public void createEasyarPrefabs ()
	{
		Debug.Log ("in createEasyarPrefabs");
		this.BigJson = JSON.Parse (this.json);
		// The asset count comes from the retriever, not from the JSON parsed just above.
		this.nodesNo = JsonFieldsRetriever.Instance.getAssetsCount (APP_JSON_INDEX);
		// contentPrefabsCreated marks each asset whose targets are built, so that only the others are
		// built, whatever number of triggers each has; with no targets left, every asset is built anew.
		if (easyarTriggersParent.childCount == 0) {
			// With no targets under the parent, every asset is treated as unbuilt again.
			contentPrefabsCreated = new List<bool> ();
		}
		// Pads the flags so a JSON that now has more assets can be indexed; existing flags keep
		// their values.
		while (contentPrefabsCreated.Count < nodesNo) {
			contentPrefabsCreated.Add (false);
		}
		for (int i = 0; i < nodesNo; i++) {
			if (contentPrefabsCreated [i]) {
				continue;
			}
			// The trigger count is read once per asset, when the loop starts.
			for (int triggersCount = JsonFieldsRetriever.Instance.getAssetTriggersCount (APP_JSON_INDEX, i), k = 0; k < triggersCount; k++) { // MAKING TRIGGER
				// OR-ing means any one built trigger marks the asset; with 3 triggers where only
				// the second image is on disk, the results false, true, false leave it marked, and
				// later calls skip that asset entirely.
				contentPrefabsCreated [i] |= this.createTrigger (i, k);
			}
		}
		// From here on, the controller's jsonDATA is what the next call parses.
		this.json = ContentControllerEasyAR.Instance.jsonDATA;
	}

	/// <summary>
	/// Creates the trigger.
	/// </summary>
	/// <returns><c>true</c>, if trigger was created, <c>false</c> otherwise.</returns>
	/// <param name="assetIndex">Asset index.</param>
	/// <param name="triggerIndex">Trigger index.</param>
	public bool createTrigger (int assetIndex, int triggerIndex)
	{
		int i = assetIndex;
		Debug.Log ("in createTrigger");
		// Builds only when the trigger's image is already on disk and the asset's active field is
		// 1; otherwise it returns false so the caller can try again later.
		if(checkIfFileIsInMemory(trackingConfigurationFilePath + getFileName(JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex)))  && JsonFieldsRetriever.Instance.getAssetActive (APP_JSON_INDEX, i) == 1) {

			// Info-link presence is read per asset, not per trigger.
			bool hasInfoURL = JsonFieldsRetriever.Instance.getTriggerInfoLinksCount (APP_JSON_INDEX, i) > 0;

			// Modes 1 to 6 choose the full-screen video, plane video, mode 3 video, downloaded
			// model, island model or green video prefab; other values build nothing but still
			// return true.
			int currentAssetMode = JsonFieldsRetriever.Instance.getAssetMode (APP_JSON_INDEX, i);
			if (currentAssetMode == 1) {
				fullScrObject = Instantiate<GameObject> (easyarFullscrvideoPrefab);
				// Parenting here makes the new target count in childCount, which
				// createEasyarPrefabs and CloseTarget rely on.
				fullScrObject.transform.parent = easyarTriggersParent;
				// Bind and image setup sit in separate try blocks, so a throw from either is
				// logged and the remaining fields are still set.
				try {
					fullScrObject.GetComponent<FullScreenControllerEasyAR> ().Bind (tracker); // We only bind this instance to tracker here either in memory or from file
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during Bind(tracker) :\n" + ex.Message);
				}
				try {
					if (checkLinkIfEmptyOrNull (JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex))) {
						setUpImageTarget (fullScrObject.GetComponent<FullScreenControllerEasyAR> (), JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex), fullScrObject.name, i);
	
					}
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during setUpImageTarget :\n" + ex.Message);
				}
				fullScrObject.GetComponent<FullScreenControllerEasyAR> ().markerNo = i;
				fullScrObject.GetComponent<FullScreenControllerEasyAR> ().notAvailable = notAvailable;
	
				// The full-screen mode gets only a video file; no audio or info links are passed
				// to it.
				fullScrObject.GetComponent<FullScreenControllerEasyAR> ().videoFileName = getFileName (JsonFieldsRetriever.Instance.getVideoLink (APP_JSON_INDEX, i));
				// baseStart comes last, after every field it may read has been assigned.
				fullScrObject.GetComponent<FullScreenControllerEasyAR> ().baseStart ();
			} else if (currentAssetMode == 2) {
			
				planeVideoObject = Instantiate<PlaneVideoControllerEasyAR> (easyarPlanevideoPrefab);
				planeVideoObject.transform.parent = easyarTriggersParent;
	
				try {
					planeVideoObject.Bind (tracker); // We only bind this instance to tracker here either in memory or from file
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during Bind(tracker) :\n" + ex.Message);
				}
				try {
					if (checkLinkIfEmptyOrNull (JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex))) {
						setUpImageTarget (planeVideoObject, JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex), planeVideoObject.name, i);
					}
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during setUpImageTarget :\n" + ex.Message);
				}

				planeVideoObject.markerNo = i;
				planeVideoObject.hasInfoURL = hasInfoURL;
				planeVideoObject.iPhoneBottomBar = iPhoneBottomBar;
				planeVideoObject.iPadBottomBar = iPadBottomBar;

				planeVideoObject.notAvailable = notAvailable;
				if (hasInfoURL) {
					planeVideoObject.hasInfoURL = hasInfoURL;
					int infoCount = JsonFieldsRetriever.Instance.getTriggerInfoLinksCount (APP_JSON_INDEX, i);
		
					// The arrays that remain are the ones the retriever returns for asset i.
					planeVideoObject.infoURLs = new string[infoCount];
					planeVideoObject.infoIcons = new string[infoCount];
					planeVideoObject.infoLabels = new string[infoCount];
					planeVideoObject.infoURLs = JsonFieldsRetriever.Instance.getTriggerInfoLinks (APP_JSON_INDEX, i);
					planeVideoObject.infoLabels = JsonFieldsRetriever.Instance.getTriggerInfoLabels (APP_JSON_INDEX, i);
					planeVideoObject.infoIcons = JsonFieldsRetriever.Instance.getTriggerInfoImagesLinks (APP_JSON_INDEX, i);
				}
				// File names keep their leading slash, matching how they are stored under the
				// storage folder.
				planeVideoObject.videoFileName = getFileName (JsonFieldsRetriever.Instance.getVideoLink (APP_JSON_INDEX, i));
				planeVideoObject.audioFileName = getFileName (JsonFieldsRetriever.Instance.getAudioLink (APP_JSON_INDEX, i));
				planeVideoObject.baseStart ();
			} else if (currentAssetMode == 3) {
			
				samsungtvObject = Instantiate<SamsungTvControllerEasyAR> (easyarSamsungtvPrefab);
				samsungtvObject.transform.parent = easyarTriggersParent;
				try {
					samsungtvObject.Bind (tracker); // We only bind this instance to tracker here either in memory or from file
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during Bind(tracker) :\n" + ex.Message);
				}
				try {
					if (checkLinkIfEmptyOrNull (JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex))) {
						setUpImageTarget (samsungtvObject, JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex), samsungtvObject.name, i);
					}
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during setUpImageTarget :\n" + ex.Message);
				}

				samsungtvObject.markerNo = i;
				samsungtvObject.hasInfoURL = hasInfoURL;
				samsungtvObject.iPhoneBottomBar = iPhoneBottomBar;
				samsungtvObject.iPadBottomBar = iPadBottomBar;
				samsungtvObject.notAvailable = notAvailable;
				if (hasInfoURL) {
					samsungtvObject.hasInfoURL = hasInfoURL;
					int infoCount = JsonFieldsRetriever.Instance.getTriggerInfoLinksCount (APP_JSON_INDEX, i);
		
					samsungtvObject.infoURLs = new string[infoCount];
					samsungtvObject.infoIcons = new string[infoCount];
					samsungtvObject.infoLabels = new string[infoCount];
					samsungtvObject.infoURLs = JsonFieldsRetriever.Instance.getTriggerInfoLinks (APP_JSON_INDEX, i);
					samsungtvObject.infoLabels = JsonFieldsRetriever.Instance.getTriggerInfoLabels (APP_JSON_INDEX, i);
					samsungtvObject.infoIcons = JsonFieldsRetriever.Instance.getTriggerInfoImagesLinks (APP_JSON_INDEX, i);
				}
				samsungtvObject.videoFileName = getFileName (JsonFieldsRetriever.Instance.getVideoLink (APP_JSON_INDEX, i));
				samsungtvObject.audioFileName = getFileName (JsonFieldsRetriever.Instance.getAudioLink (APP_JSON_INDEX, i));
				samsungtvObject.baseStart ();
			} else if (currentAssetMode == 4) {

				// Model modes take an asset-bundle file name instead of a video, plus the loading
				// sprite and the asset's JSON name.
				modelObject = Instantiate<DownloadedModelControllerEasyAR> (easyarModelPrefab);
				modelObject.transform.parent = easyarTriggersParent;
				try {
					modelObject.Bind (tracker); // We only bind this instance to tracker here either in memory or from file
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during Bind(tracker) :\n" + ex.Message);
				}
				try {
					if (checkLinkIfEmptyOrNull (JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex))) {
						setUpImageTarget (modelObject, JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex), modelObject.name, i);
					}
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during setUpImageTarget :\n" + ex.Message);
				}

				modelObject.markerNo = i;
				modelObject.AssetNameInJSON = JsonFieldsRetriever.Instance.getAssetName (APP_JSON_INDEX, i);
				modelObject.iPhoneBottomBar = iPhoneBottomBar;
				modelObject.iPadBottomBar = iPadBottomBar;
				modelObject.notAvailable = notAvailable;
				modelObject.loadingImage = modelsLoadingSprite;
				// For modes 4 and 5, hasInfoURL is assigned only when true; otherwise the prefab's
				// own value stays.
				if (hasInfoURL) {
					modelObject.hasInfoURL = hasInfoURL;
					int infoCount = JsonFieldsRetriever.Instance.getTriggerInfoLinksCount (APP_JSON_INDEX, i);
		
					modelObject.infoURLs = new string[infoCount];
					modelObject.infoIcons = new string[infoCount];
					modelObject.infoLabels = new string[infoCount];
					modelObject.infoURLs = JsonFieldsRetriever.Instance.getTriggerInfoLinks (APP_JSON_INDEX, i);
					modelObject.infoLabels = JsonFieldsRetriever.Instance.getTriggerInfoLabels (APP_JSON_INDEX, i);
					modelObject.infoIcons = JsonFieldsRetriever.Instance.getTriggerInfoImagesLinks (APP_JSON_INDEX, i);
				}
				// The model link is read with false as its third argument.
				modelObject.assetBundleFileName = getFileName (JsonFieldsRetriever.Instance.getModelLink (APP_JSON_INDEX, i, false));
				modelObject.audioFileName = getFileName (JsonFieldsRetriever.Instance.getAudioLink (APP_JSON_INDEX, i));
				modelObject.baseStart ();
			} else if (currentAssetMode == 5) {
			
				islandObject = Instantiate<IslandDownloadedModelControllerEasyAR> (easyarIslandPrefab);
				islandObject.transform.parent = easyarTriggersParent;
				// The island sets markerNo and its asset name before Bind, while the other modes
				// set them after setup.
				islandObject.markerNo = i;
				islandObject.AssetNameInJSON = JsonFieldsRetriever.Instance.getAssetName (APP_JSON_INDEX, i);

				try {
					islandObject.Bind (tracker); // We only bind this instance to tracker here either in memory or from file
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during Bind(tracker) :\n" + ex.Message);
				}
				try {
					if (checkLinkIfEmptyOrNull (JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex))) {
						setUpImageTarget (islandObject, JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex), islandObject.name, i);
					}
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during setUpImageTarget :\n" + ex.Message);
				}

				islandObject.iPhoneBottomBar = iPhoneBottomBar;
				islandObject.iPadBottomBar = iPadBottomBar;
				islandObject.notAvailable = notAvailable;
				islandObject.loadingImage = modelsLoadingSprite;
				if (hasInfoURL) {
					islandObject.hasInfoURL = hasInfoURL;
					int infoCount = JsonFieldsRetriever.Instance.getTriggerInfoLinksCount (APP_JSON_INDEX, i);
		
					islandObject.infoURLs = new string[infoCount];
					islandObject.infoIcons = new string[infoCount];
					islandObject.infoLabels = new string[infoCount];
					islandObject.infoURLs = JsonFieldsRetriever.Instance.getTriggerInfoLinks (APP_JSON_INDEX, i);
					islandObject.infoLabels = JsonFieldsRetriever.Instance.getTriggerInfoLabels (APP_JSON_INDEX, i);
					islandObject.infoIcons = JsonFieldsRetriever.Instance.getTriggerInfoImagesLinks (APP_JSON_INDEX, i);
				}
				islandObject.assetBundleFileName = getFileName (JsonFieldsRetriever.Instance.getModelLink (APP_JSON_INDEX, i, false));
				islandObject.audioFileName = getFileName (JsonFieldsRetriever.Instance.getAudioLink (APP_JSON_INDEX, i));
				islandObject.baseStart ();
			} else if (currentAssetMode == 6) {

				greenVideoObject = Instantiate<GreenVideoControllerEasyAR> (easyarGreenVideoPrefab);
				greenVideoObject.transform.parent = easyarTriggersParent;
				try {
					greenVideoObject.Bind (tracker); // We only bind this instance to tracker here either in memory or from file
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during Bind(tracker) :\n" + ex.Message);
				}
				try {
					if (checkLinkIfEmptyOrNull (JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex))) {
						setUpImageTarget (greenVideoObject, JsonFieldsRetriever.Instance.getTriggerLink (APP_JSON_INDEX, i, triggerIndex), greenVideoObject.name, i);
	
					}
				} catch (Exception ex) {
					Debug.Log ("some exception is thrown during setUpImageTarget :\n" + ex.Message);
				}

		
				greenVideoObject.markerNo = i;
				greenVideoObject.hasInfoURL = hasInfoURL;
				greenVideoObject.iPhoneBottomBar = iPhoneBottomBar;
				greenVideoObject.iPadBottomBar = iPadBottomBar;
				greenVideoObject.notAvailable = notAvailable;
				if (hasInfoURL) {
					greenVideoObject.hasInfoURL = hasInfoURL;
					int infoCount = JsonFieldsRetriever.Instance.getTriggerInfoLinksCount (APP_JSON_INDEX, i);
		
					greenVideoObject.infoURLs = new string[infoCount];
					greenVideoObject.infoIcons = new string[infoCount];
					greenVideoObject.infoLabels = new string[infoCount];
					greenVideoObject.infoURLs = JsonFieldsRetriever.Instance.getTriggerInfoLinks (APP_JSON_INDEX, i);
					greenVideoObject.infoLabels = JsonFieldsRetriever.Instance.getTriggerInfoLabels (APP_JSON_INDEX, i);
					greenVideoObject.infoIcons = JsonFieldsRetriever.Instance.getTriggerInfoImagesLinks (APP_JSON_INDEX, i);
				}
				greenVideoObject.videoFileName = getFileName (JsonFieldsRetriever.Instance.getVideoLink (APP_JSON_INDEX, i));
				greenVideoObject.audioFileName = getFileName (JsonFieldsRetriever.Instance.getAudioLink (APP_JSON_INDEX, i));
				greenVideoObject.baseStart ();
			}
			// True once the file and active checks pass, whichever branch ran.
			return true;
		}
		return false;
	}
	


	/// <summary>
	/// Closes the currently displayed DownloadedModel
	/// </summary>
	public void CloseTarget ()
	{ 
		// Every model target is closed, as any of them may be the one on show.
		for (int i = 0; i < easyarTriggersParent.childCount; i++) {
			// Children without a DownloadedModelControllerEasyAR component are skipped.
			DownloadedModelControllerEasyAR model = easyarTriggersParent.GetChild (i).GetComponent<DownloadedModelControllerEasyAR> ();
			if (model) {
				model.CloseModel ();
			}
		}
		// Hidden after every model target has been closed.
		closeButton.SetActive (false);
	}

	public void CloseWebView ()
	{
		// Destroys the first UniWebView component found in the scene, then hides the button that
		// closes it.
		Destroy (FindObjectOfType<UniWebView> ());
		closeWebview.SetActive (false);
	}


}
