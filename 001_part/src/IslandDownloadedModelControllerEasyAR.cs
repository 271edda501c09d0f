/*
 * Shows downloaded island content on an EasyAR image target. Awake subscribes the found, lost,
 * load and unload handlers. Start takes the first child as the content root and places it from the
 * per-marker location, rotation and scale held by CMSEasyARBehaviour. On a find, the handlers show
 * the children, fill the info bars and either reuse a kept inactive copy of the model or start
 * LoadModel. LoadModel reads the bundle and an optional audio file from the persistent data path,
 * builds a resident object whose IslandController drives the show, and keeps the copy. On a loss,
 * the show and audio stop and the bundle is released. The tracked and loading flags are shared
 * between the handlers and the coroutine.
 */
using System;
using System.Collections;
using System.IO;
using EasyAR;
using UnityEngine;

public class IslandDownloadedModelControllerEasyAR : ImageTargetBehaviour
{
    public GameObject islandPrefab, residentObjectPrefab;
    public IslandController islandController;

    public GameObject residentObject;
    public GameObject Model;
    public GameObject copiedModel;
    public GameObject notAvailable;
    public GameObject loadingImage;
    private AssetBundle assetBundle;
    public int markerNo;

    public string[] infoURLs;
    public string[] infoIcons;
    public string[] infoLabels;
    public string assetBundleFileName;
    public string currentAssetBundleFileName;

    private string url;
    public string audioFileName;
    public string AssetNameInJSON;
    public bool hasInfoURL;
    public InfoLinksAndIconsController iPhoneBottomBar;
    public InfoLinksAndIconsController iPadBottomBar;

    public string analyticInfo;
    public GoogleScript googleScript;
    private bool showNotAvailable;

    private bool tracked;
    private bool loading;

    private Transform root = null;

    /// <summary>
    /// Only subscribes the handlers. The base Awake and Start run only through baseStart, which
    /// also hides every child.
    /// </summary>
    protected override void Awake()
    {
        TargetFound += OnTargetFound;
        TargetLost += OnTargetLost;
        TargetLoad += OnTargetLoad;
        TargetUnload += OnTargetUnload;
    }

    protected override void Start()
    {
        // The first child is the content root. Its own first child is the parent of the model, the
        // copy and the resident object, so both children must exist.
        root = transform.GetChild(0);
        getTransform();
    }

    public void baseStart()
    {
        base.Awake();
        base.Start();
        print(transform.childCount);
        HideObjects(transform);
    }

    /// <summary>
    /// Works depth first, so children go off before their parents. Every descendant is deactivated,
    /// but this object itself stays as it is.
    /// </summary>
    private void HideObjects(Transform trans)
    {
        for (int count = 0; count < trans.childCount; count++)
        {
            HideObjects(trans.GetChild(count));
        }

        if (transform != trans)
            trans.gameObject.SetActive(false);
    }

    private void ShowObjects(Transform trans)
    {
        // The content root goes off once, before its children come on, and comes on with them.
        if (transform == trans)
            root.gameObject.SetActive(false);

        // Every descendant is switched on here, including a hidden model or copy. OnMarkerFound
        // then decides which of them stays visible.
        for (int count = 0; count < trans.childCount; count++)
        {
            ShowObjects(trans.GetChild(count));
        }

        if (transform != trans)
            trans.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads the placement for markerNo afresh on each call. A value changed in CMSEasyARBehaviour
    /// therefore takes effect on the next find.
    /// </summary>
    private void getTransform()
    {
        // A zero scale falls back to 1.
        root.localPosition = CMSEasyARBehaviour.Instance.getTriggerContentTransform(markerNo, ContenTransformType.Location);
        root.localEulerAngles = CMSEasyARBehaviour.Instance.getTriggerContentTransform(markerNo, ContenTransformType.Rotation);

        if (CMSEasyARBehaviour.Instance.getTriggerContentTransform(markerNo, ContenTransformType.Scale) != Vector3.zero)
        {
            root.localScale = CMSEasyARBehaviour.Instance.getTriggerContentTransform(markerNo, ContenTransformType.Scale);
        }
        else
        {
            root.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// The order matters: the content is shown and placed before OnMarkerFound sets tracked and
    /// picks the model to use.
    /// </summary>
    private void OnTargetFound(TargetAbstractBehaviour behaviour)
    {
        ContentControllerEasyAR.Instance.crossHairTexture.SetActive(false);
        ShowObjects(transform);
        getTransform();
        OnMarkerFound();
        UnityEngine.Debug.Log("Found: " + Target.Id);
    }

    private void OnTargetLost(TargetAbstractBehaviour behaviour)
    {
        ContentControllerEasyAR.Instance.crossHairTexture.SetActive(true);
        OnMarkerLost();
        UnityEngine.Debug.Log("Lost: " + Target.Id);
    }

    void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
    {
        UnityEngine.Debug.Log(string.Format("Load target ({0}): {1} ({2})  -> {3}", status, Target.Id, Target.Name, tracker));
    }

    void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
    {
        UnityEngine.Debug.Log(string.Format("Unload target ({0}): {1} ({2})  -> {3}", status, Target.Id, Target.Name, tracker));
    }

    private void logAnalyticsInfo()
    {
        // Builds the label from the asset name. For example, a 1536x2048 screen gives "name |
        // android_Tablet", because one side is 768 or 1536 pixels.
        analyticInfo = AssetNameInJSON + " | " + "android";

        if (Screen.height == 768 || Screen.height == 1536 || Screen.width == 768 || Screen.width == 1536)
        {
            analyticInfo = analyticInfo + "_Tablet";
        }
        else
        {
        }

        // When no script is assigned, the call only looks one up, so nothing is logged this time.
        // Only later calls with an enabled script log a page view.
        if (!googleScript)
        {
            googleScript = FindObjectOfType(typeof(GoogleScript)) as GoogleScript;
        }
        else if (googleScript.enabled == true)
        {
            googleScript.logPageView(analyticInfo);
        }
    }

    /// <summary>
    /// Returns true when the current file name matches the one recorded when the last load started.
    /// </summary>
    private bool confirmAssetName()
    {
        Debug.Log(currentAssetBundleFileName);
        Debug.Log(assetBundleFileName);
        if (assetBundleFileName == currentAssetBundleFileName)
        {
            Debug.Log("Asset hasn't changed");
            return true;
        }
        else
        {
            Debug.Log("Asset changed");
            return false;
        }
    }

    /// <summary>
    /// The loading flag stays set while the bundle and audio load. This keeps OnMarkerFound from
    /// starting a second load.
    /// </summary>
    private IEnumerator LoadModel()
    {
        Debug.Log("in Unbundle the downloaded assetbundle()");
        loadingImage.SetActive(true);
        loading = true;
        // No separator is added between the path and the name, so assetBundleFileName must supply
        // it. The File.Exists check in OnMarkerFound joins them the same way.
        url = "file://" + Application.persistentDataPath + assetBundleFileName;

        // Waits until AssetBundleManager has finished the load keyed by this url and markerNo.
        yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, markerNo));

        // Audio is loaded only when the name is not null, not empty and not the literal text
        // "null". It is decoded as MPEG into the shared audio source.
        if (audioFileName != "null" && audioFileName != null && audioFileName != String.Empty)
        {
            WWW wwwAudio = new WWW("file://" + Application.persistentDataPath + audioFileName);
            Debug.Log("file://" + Application.persistentDataPath + audioFileName);
            yield return wwwAudio;
            CMSEasyARBehaviour.Instance.audioSource.clip = wwwAudio.GetAudioClip(false, false, AudioType.MPEG);
        }

        try
        {
            assetBundle = AssetBundleManager.getAssetBundle(url, markerNo);

            // The bundle's main asset is placed under the root's first child at scale 0.22, and
            // the resident object's IslandController gets it as islandModel.
            Model = (GameObject)Instantiate(assetBundle.mainAsset);
            Model.transform.parent = root.GetChild(0);
            Model.transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
            Model.transform.localPosition = Vector3.zero;

            residentObject = GameObject.Instantiate(residentObjectPrefab);
            residentObject.transform.parent = root.GetChild(0);
            residentObject.transform.localPosition = Vector3.zero;
            residentObject.transform.localScale = Vector3.one;
            islandController = residentObject.GetComponent<IslandController>();
            islandController.islandModel = Model;
            // tracked may have changed during the waits. If the target was lost meanwhile, the
            // show is stopped and the model hidden instead of started.
            if (tracked)
            {
                if (!Model.activeSelf)
                    Model.SetActive(true);
                if (CMSEasyARBehaviour.Instance.audioSource.clip)
                {
                    CMSEasyARBehaviour.Instance.audioSource.Play();
                }
                if (islandController)
                {
                    islandController.callBeginSequence();
                }
            }
            else
            {
                UnityEngine.Debug.Log("lost tracking");
                if (islandController)
                {
                    islandController.callStopSequence();
                }
                Model.SetActive(false);
            }

        }
        catch (System.Exception e)
        {
            // Any exception in the block lands here, such as a null bundle from getAssetBundle
            // failing on mainAsset.
            Debug.Log("couldn't load the asset. error : " + e);
            notAvailable.SetActive(true);
            // No model, so no copy: the next find loads again.
            loadingImage.SetActive(false);
            loading = false;
            yield break;
        }

        loadingImage.SetActive(false);

        // The copy is taken from the placed Model and kept inactive. Later finds reuse it instead
        // of loading the bundle again.
        copiedModel = Instantiate(Model);
        copiedModel.SetActive(false);
        copiedModel.transform.parent = root.GetChild(0);
        copiedModel.transform.localPosition = Model.transform.localPosition;
        copiedModel.transform.localRotation = Model.transform.localRotation;
        copiedModel.transform.localScale = Model.transform.localScale;
        // loading is cleared only once the copy exists. A find from here on takes the copy branch,
        // and an earlier find skips loading while this runs.
        loading = false;

        UnityEngine.Debug.Log("waiting for animation to start");
        // After a 0.1 s wait, tracking is checked again. If the target was lost, the model is
        // hidden and the audio stopped.
        yield return new WaitForSeconds(0.1f);
        if (!tracked)
        {
            UnityEngine.Debug.Log("lost tracking");
            Model.SetActive(false);
            if (CMSEasyARBehaviour.Instance.audioSource.clip)
            {
                CMSEasyARBehaviour.Instance.audioSource.Stop();
            }
        }
    }

    private void OnMarkerFound()
    {
        Debug.Log("Active");
        // tracked is set first, so a load started here, or one already running, shows its content
        // when it finishes.
        tracked = true;

        // The icon and label arrays are replaced by new arrays sized to infoURLs, while links are
        // appended to the existing lists. infoIcons and infoLabels must be at least as long as
        // infoURLs. OnMarkerLost removes the same number of links from the front.
        if (hasInfoURL)
        {
            iPadBottomBar.icons = new string[infoURLs.Length];
            iPadBottomBar.labels = new string[infoURLs.Length];
            iPhoneBottomBar.icons = new string[infoURLs.Length];
            iPhoneBottomBar.labels = new string[infoURLs.Length];
            for (int i = 0; i < infoURLs.Length; i++)
            {
                iPadBottomBar.links.Add(infoURLs[i]);
                iPadBottomBar.icons[i] = infoIcons[i];
                iPadBottomBar.labels[i] = infoLabels[i];
                iPhoneBottomBar.links.Add(infoURLs[i]);
                iPhoneBottomBar.icons[i] = infoIcons[i];
                iPhoneBottomBar.labels[i] = infoLabels[i];
            }
            iPhoneBottomBar.resetBottomBarButtons();
            iPadBottomBar.resetBottomBarButtons();
        }

        UnityEngine.Debug.Log("Marker Found");

        // useResidentModel always returns false, so this branch never runs and the download path
        // is always taken.
        if (useResidentModel(AssetNameInJSON))
        {
            UnityEngine.Debug.Log("using prefabed model");
        }
        else
        {
            // Without the bundle file nothing is loaded; the model is hidden and notAvailable is
            // shown.
            if (!File.Exists(Application.persistentDataPath + assetBundleFileName))
            {
                if (Model)
                    Model.SetActive(false);
                notAvailable.SetActive(true);
            }
            else
            {
                try
                {
                    // Once a copy exists, the previous Model and resident object are destroyed,
                    // and a new resident object is built to drive the copy. From the second find
                    // on, copiedModel is the model that is shown.
                    if (copiedModel)
                    {
                        if (Model)
                        {
                            DestroyImmediate(Model);
                        }
                        if (residentObject)
                        {
                            DestroyImmediate(residentObject);
                        }
                        residentObject = GameObject.Instantiate(residentObjectPrefab);
                        residentObject.transform.parent = root.GetChild(0);
                        residentObject.transform.localPosition = Vector3.zero;
                        residentObject.transform.localScale = Vector3.one;
                        islandController = residentObject.GetComponent<IslandController>();
                        islandController.islandModel = copiedModel;
                        if (tracked)
                        {
                            if (!copiedModel.activeSelf)
                            {
                                copiedModel.SetActive(true);
                            }
                            if (islandController)
                            {
                                islandController.callBeginSequence();
                            }
                            if (CMSEasyARBehaviour.Instance.audioSource.clip)
                            {
                                CMSEasyARBehaviour.Instance.audioSource.Play();

                            }
                        }
                        else
                        {
                            UnityEngine.Debug.Log("lost tracking");
                            copiedModel.SetActive(false);
                            if (CMSEasyARBehaviour.Instance.audioSource.clip)
                            {
                                CMSEasyARBehaviour.Instance.audioSource.Stop();
                            }
                        }

                    }
                    else if (!loading)
                    {
                        // No copy and no load running: a null bundle from the manager starts a
                        // new load. A running load shows the model itself, as tracked is set.
                        currentAssetBundleFileName = assetBundleFileName;
                        // A null bundle from the manager starts LoadModel. Otherwise the kept
                        // bundle is reused and the show starts on the copy.
                        assetBundle = AssetBundleManager.getAssetBundle(url, markerNo);

                        if (!assetBundle)
                        {
                            UnityEngine.Debug.Log("AssetBundle is NULL :))");
                            StartCoroutine(LoadModel());
                        }
                        else
                        {
                            UnityEngine.Debug.Log("AssetBundle is not NULL !!!!!!!!");
                            islandController.islandModel = copiedModel;
                            if (tracked)
                            {
                                if (!copiedModel.activeSelf)
                                {
                                    copiedModel.SetActive(true);
                                }
                                if (CMSEasyARBehaviour.Instance.audioSource.clip)
                                {
                                    CMSEasyARBehaviour.Instance.audioSource.Play();
                                }
                                if (islandController)
                                {
                                    islandController.callBeginSequence();
                                }
                            }
                            else
                            {
                                UnityEngine.Debug.Log("lost tracking");
                                islandController.callStopSequence();
                            }
                        }

                    }
                }
                catch (System.Exception e)
                {
                    // A failure in either branch shows notAvailable; the rest of the method still
                    // runs.
                    Debug.Log("couldn't load the asset. error : " + e);
                    notAvailable.SetActive(true);
                }
                
            }
        }
        // Analytics and the push group run on every find, whichever branch was taken. The group
        // name is the trigger tag followed by " viewed".
        logAnalyticsInfo();
        PushNotificationsUtilities.Instance.AssignUserToGroup(CMSEasyARBehaviour.Instance.getTriggerTag(markerNo) + " viewed", "viewed");
    }

    private bool useResidentModel(string assetName)
    {
        return false;
    }

    private void OnMarkerTracked()
    {
    }

    private void OnMarkerLost()
    {
        // Clearing tracked lets a running LoadModel see the loss after its waits and hide what it
        // built.
        notAvailable.SetActive(false);
        tracked = false;

        if (Model)
        {
        }

        if (copiedModel)
        {
        }

        if (CMSEasyARBehaviour.Instance.audioSource.isPlaying)
        {
            CMSEasyARBehaviour.Instance.audioSource.Stop();
        }

        if (hasInfoURL)
        {
            // Removes one link from the front for each URL, matching the adds in OnMarkerFound,
            // and clears the icon arrays.
            for (int i = 0; i < infoURLs.Length; i++)
            {
                iPadBottomBar.links.RemoveAt(0);
                iPhoneBottomBar.links.RemoveAt(0);
                iPadBottomBar.icons = null;
                iPhoneBottomBar.icons = null;
            }
            iPhoneBottomBar.resetBottomBarButtons();
            iPadBottomBar.resetBottomBarButtons();
        }

        // The show is stopped before its resident object is destroyed, so its helpers are switched
        // off first.
        if (islandController)
        {
            islandController.callStopSequence();
        }
        if (residentObject)
        {
            DestroyImmediate(residentObject);
        }
        if (Model)
            Model.SetActive(false);
        if (copiedModel)
            copiedModel.SetActive(false);

        loadingImage.SetActive(false);
        // The bundle is released through AssetBundleManager only when one was fetched. Model and
        // copiedModel stay under the root, hidden, for the next find.
        if (assetBundle)
        {
            AssetBundleManager.Unload(url, markerNo, false);
        }
        else
        {
            UnityEngine.Debug.Log("asset bundle is gone");
        }

        UnityEngine.Debug.Log("downloaded Model Marker " + markerNo + " is Lost");
    }
}
