using System;
using System.Collections;
using System.IO;
using EasyAR;
using UnityEngine;

/// <summary>
/// Image target that plays its asset's video from the data folder through CMSEasyARBehaviour's video
/// player, with the asset's audio and info links, while the target is tracked. The plane, TV and green
/// screen targets are this same behaviour on other prefabs.
/// </summary>
public class FullScreenControllerEasyAR : ImageTargetBehaviour
{
	public int markerNo;
	public GameObject notAvailable;
	public bool hasInfoURL;
	public InfoLinksAndIconsController iPhoneBottomBar;
	public InfoLinksAndIconsController iPadBottomBar;
	public string[] infoURLs;
	public string[] infoIcons;
	public string[] infoLabels;
	public string videoFileName;
	public string audioFileName;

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

	bool isFileMissing (string fileName)
	{
		return fileName == null || !File.Exists (Application.persistentDataPath + fileName);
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
		if (isFileMissing (videoFileName)) {
			notAvailable.SetActive (true);
		} else {
			CMSEasyARBehaviour.Instance.videoPlayer.url = "file://" + Application.persistentDataPath + videoFileName;
			CMSEasyARBehaviour.Instance.videoPlayer.Play ();
		}
		if (!isFileMissing (audioFileName)) {
			StartCoroutine (playAudio ());
		}
	}

	private IEnumerator playAudio ()
	{
		WWW wwwAudio = new WWW ("file://" + Application.persistentDataPath + audioFileName);
		yield return wwwAudio;
		CMSEasyARBehaviour.Instance.audioSource.clip = wwwAudio.GetAudioClip (false, false, AudioType.MPEG);
		// The target can be lost while the audio loads.
		if (tracked) {
			CMSEasyARBehaviour.Instance.audioSource.Play ();
		}
	}

	private void OnTargetLost (TargetAbstractBehaviour behaviour)
	{
		tracked = false;
		ContentControllerEasyAR.Instance.crossHairTexture.SetActive (true);
		notAvailable.SetActive (false);
		CMSEasyARBehaviour.Instance.videoPlayer.Stop ();
		CMSEasyARBehaviour.Instance.audioSource.Stop ();
		if (hasInfoURL) {
			iPadBottomBar.links.RemoveRange (0, infoURLs.Length);
			iPhoneBottomBar.links.RemoveRange (0, infoURLs.Length);
			iPhoneBottomBar.resetBottomBarButtons ();
			iPadBottomBar.resetBottomBarButtons ();
		}
		showChildren (false);
	}
}
