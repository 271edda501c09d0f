using System.Collections;
using System.IO;
using EasyAR;
using UnityEngine;

/// <summary>
/// Image target that loads its asset's downloaded model bundle through AssetBundleManager and shows the
/// model under its content root while the target is tracked, with the close button.
/// </summary>
public class DownloadedModelControllerEasyAR : ImageTargetBehaviour
{
	public GameObject Model;
	public GameObject notAvailable;
	public GameObject loadingImage;
	public int markerNo;
	public string[] infoURLs;
	public string[] infoIcons;
	public string[] infoLabels;
	public string assetBundleFileName;
	public string audioFileName;
	public string AssetNameInJSON;
	public bool hasInfoURL;
	public InfoLinksAndIconsController iPhoneBottomBar;
	public InfoLinksAndIconsController iPadBottomBar;

	private string url;
	private bool tracked;
	private Transform root = null;

	/// <summary>
	/// base.Awake is not called here. The base Awake and Start run only when baseStart is called.
	/// </summary>
	protected override void Awake ()
	{
		TargetFound += OnTargetFound;
		TargetLost += OnTargetLost;
	}

	protected override void Start ()
	{
		// The first child is the content root.
		root = transform.GetChild (0);
		root.localPosition = CMSEasyARBehaviour.Instance.getTriggerContentTransform (markerNo, ContenTransformType.Location);
		root.localEulerAngles = CMSEasyARBehaviour.Instance.getTriggerContentTransform (markerNo, ContenTransformType.Rotation);
		if (CMSEasyARBehaviour.Instance.getTriggerContentTransform (markerNo, ContenTransformType.Scale) != Vector3.zero) {
			root.localScale = CMSEasyARBehaviour.Instance.getTriggerContentTransform (markerNo, ContenTransformType.Scale);
		}
	}

	public void baseStart ()
	{
		base.Awake ();
		base.Start ();
		showChildren (false);
	}

	void showChildren (bool value)
	{
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (value);
		}
	}

	private void OnTargetFound (TargetAbstractBehaviour behaviour)
	{
		tracked = true;
		ContentControllerEasyAR.Instance.crossHairTexture.SetActive (false);
		showChildren (true);
		if (hasInfoURL) {
			// The links are appended, and OnTargetLost removes the same number from the front.
			iPadBottomBar.icons = infoIcons;
			iPadBottomBar.labels = infoLabels;
			iPhoneBottomBar.icons = infoIcons;
			iPhoneBottomBar.labels = infoLabels;
			iPadBottomBar.links.AddRange (infoURLs);
			iPhoneBottomBar.links.AddRange (infoURLs);
			iPhoneBottomBar.resetBottomBarButtons ();
			iPadBottomBar.resetBottomBarButtons ();
		}
		if (assetBundleFileName == null || !File.Exists (Application.persistentDataPath + assetBundleFileName)) {
			notAvailable.SetActive (true);
		} else {
			StartCoroutine (LoadModel ());
		}
	}

	private IEnumerator LoadModel ()
	{
		loadingImage.SetActive (true);
		url = "file://" + Application.persistentDataPath + assetBundleFileName;
		yield return StartCoroutine (AssetBundleManager.downloadAssetBundle (url, markerNo));

		if (audioFileName != null && File.Exists (Application.persistentDataPath + audioFileName)) {
			WWW wwwAudio = new WWW ("file://" + Application.persistentDataPath + audioFileName);
			yield return wwwAudio;
			CMSEasyARBehaviour.Instance.audioSource.clip = wwwAudio.GetAudioClip (false, false, AudioType.MPEG);
		}
		loadingImage.SetActive (false);

		AssetBundle assetBundle = AssetBundleManager.getAssetBundle (url, markerNo);
		if (!assetBundle) {
			notAvailable.SetActive (true);
			yield break;
		}
		if (!Model) {
			Model = (GameObject)Instantiate (assetBundle.mainAsset);
			Model.transform.parent = root;
			Model.transform.localPosition = Vector3.zero;
		}
		// The target can be lost while the bundle and the audio load.
		Model.SetActive (tracked);
		if (tracked) {
			if (CMSEasyARBehaviour.Instance.audioSource.clip) {
				CMSEasyARBehaviour.Instance.audioSource.Play ();
			}
			CMSEasyARBehaviour.Instance.closeButton.SetActive (true);
		}
	}

	/// <summary>
	/// Hides the model and stops its audio; the target stays tracked.
	/// </summary>
	public void CloseModel ()
	{
		if (Model) {
			Model.SetActive (false);
		}
		CMSEasyARBehaviour.Instance.audioSource.Stop ();
	}

	private void OnTargetLost (TargetAbstractBehaviour behaviour)
	{
		tracked = false;
		ContentControllerEasyAR.Instance.crossHairTexture.SetActive (true);
		notAvailable.SetActive (false);
		loadingImage.SetActive (false);
		CloseModel ();
		CMSEasyARBehaviour.Instance.closeButton.SetActive (false);
		if (hasInfoURL) {
			iPadBottomBar.links.RemoveRange (0, infoURLs.Length);
			iPhoneBottomBar.links.RemoveRange (0, infoURLs.Length);
			iPhoneBottomBar.resetBottomBarButtons ();
			iPadBottomBar.resetBottomBarButtons ();
		}
		// The model is unloaded with its bundle, and the next find loads it again.
		if (Model) {
			Destroy (Model);
		}
		AssetBundleManager.Unload (url, markerNo, false);
		showChildren (false);
	}
}
