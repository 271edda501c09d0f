/*
 * Shows one downloadable asset as a row in a scroll list, sized to the list's width, and downloads
 * the files linked to its tag into Application.persistentDataPath. downloadAssetFiles runs as a
 * coroutine and fills loadingCircle as files arrive. While the shared all-content row
 * (LoadAllContentAssetRow) is downloading, each row also adds its share to that row's circle. The
 * all-content row itself walks allOtherAssets in order: it starts rows that are idle and waits for
 * them, and it counts rows that are already running. The rows coordinate only through their public
 * downloading, downloaded, added and previousFillAmount fields.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows are equal and sort by their tag string alone, so List lookups and sorts treat two rows with
/// the same tag as the same row.
/// </summary>
public class AssetRowScript : MonoBehaviour, IComparable<AssetRowScript>, IEquatable<AssetRowScript>
{
	public UIWidget widget;
	public UIWidget scroll;
	public UIGrid grid;
	public TweenSpriteColor flashingSprite;
	public ContentControllerEasyAR controller;
	public bool isAllContent;
	public GameObject offSpring;
	public GameObject errorPanel;
	/// <summary>
	/// Hidden while the all-content row drives this row's download, and shown again once that row
	/// has finished or was already running.
	/// </summary>
	public GameObject modal;
	public bool isConfigFile;
	public UILabel assetName;
	public int appIndex;
	public string tag;
	public string assetJsonString;
	/// <summary>
	/// Refilled from ContentControllerEasyAR for this row's tag at every download start.
	/// </summary>
	public List<string> links;
	/// <summary>
	/// Used on the all-content row only: the rows it downloads in order, and also the divisor that
	/// gives each row an equal share of its circle.
	/// </summary>
	public List<AssetRowScript> allOtherAssets;
	/// <summary>
	/// The all-content row that this row feeds its progress into, but only while that row's own
	/// downloading flag is set.
	/// </summary>
	public AssetRowScript LoadAllContentAssetRow;

	public UISprite sprite;
	public UISprite loadingCircle;
	public bool selected;
	public bool downloading;
	public bool downloaded;
	/// <summary>
	/// Set once this row's progress has been counted into the all-content circle, so the
	/// all-content pass does not add it twice.
	/// </summary>
	public bool added;
	/// <summary>
	/// Fill already reached by finished files (or, on the all-content row, by finished rows); the
	/// next file's progress is added on top of it.
	/// </summary>
	public float previousFillAmount;

	/// <summary>
	/// Calculates width and height of this based on this widget aspect ration, that in the end adjust the size of the collider used when clicking
	/// </summary>
	public void calculateSizeAndPosition ()
	{
		widget.width = scroll.width;
		widget.GetComponent<BoxCollider> ().size = new Vector3 (widget.width, widget.height, 0);
		// Puts the collider's center half a width to the right of the transform, so the box covers
		// the row when the widget's pivot is on its left edge.
		widget.GetComponent<BoxCollider> ().center = new Vector3 (widget.width / 2, 0, 0);
		// Leaves a 10-unit gap between stacked rows.
		this.grid.cellHeight = widget.height + 10;
		this.grid.cellWidth = widget.width;
		// Names longer than 22 characters are cut to 20 plus "...", so a 25-character name shows
		// as 23 characters; 21- and 22-character names stay whole.
		this.assetName.text = this.assetName.text.Length > 22 ? this.assetName.text.Substring (0, 20) + "..." : this.assetName.text;
	}

	IEnumerator assertWidgetWidth ()
	{
		// Reapplies the scroll width on ten consecutive frames, so the row follows the list if the
		// list's width settles during that time.
		for (int i = 0; i < 10; i++) {
			widget.width = scroll.width;
			yield return null;
		}
	}
	#region IEquatable implementation

	public override bool Equals (object obj)
	{
		if (obj == null)
			return false;

		AssetRowScript objAsPart = obj as AssetRowScript;
		if (objAsPart == null)
			return false;
		else
			return Equals (objAsPart);
	}

	public bool Equals (AssetRowScript other)
	{
		if (other == null)
			return false;
		return (this.tag.Equals (other.tag));
	}

	public int SortByNameAscending (string name1, string name2)
	{

		// Negative, zero or positive as name1 sorts before, with or after name2.
		return name1.CompareTo (name2);
	}

	#endregion

	public int CompareTo (AssetRowScript comparePart)
	{
		// A null value means that this object is greater.
		if (comparePart == null)
			return 1;

		else
			return this.tag.CompareTo (comparePart.tag);
	}

	/// <summary>
	/// Highlights the Asset By Changing Its Sprite
	/// </summary>
	public void selectAsset ()
	{
		// Each call flips the selection and swaps the sprite to match.
		if (this.selected) {
			this.selected = false;
			this.sprite.spriteName = "UnselectedAsset";
		} else {
			this.selected = true;
			this.sprite.spriteName = "SelectedAsset";
		}
	}

	public IEnumerator downloadAssetFiles ()
	{
		Debug.Log ("downloadAssetFiles()");
		// Set first so the toggle button ignores more clicks, and, on the all-content row, so that
		// single rows start reporting into it.
		downloading = true;

		if (!this.isAllContent) {
			links = ContentControllerEasyAR.Instance.getTagLinks (tag);

			if (links.Count > 0) {
				
				// Each link gets an equal slice of the circle: with 4 links, file 2 at progress
				// 0.5 over a previousFillAmount of 0.25 shows 0.5/4 + 0.25 = 0.375.
				WWW[] www = new WWW[links.Count];
				string[] linksArray = links.ToArray ();
				int iterationNo = 0;
				previousFillAmount = 0;
				float tempAllContentFillAmount = 0;

				// Clearing downloading, here or in WriteDownloadedFile, stops the loop before the
				// next link starts.
				for (int i = 0; i < links.Count && downloading; i++) {
					www[i] = new WWW (linksArray [i]);
					
					while (!www[i].isDone && www[i].error == null) { 
						loadingCircle.fillAmount = (www [i].progress / links.Count) + previousFillAmount;
						
						if (LoadAllContentAssetRow.downloading) {
							// tempAllContentFillAmount is this row's own fill; it is scaled by the
							// row count and added to what the all-content row has banked, so a
							// fill of 0.125 with 5 rows over 0.2 shows 0.225.
							if (previousFillAmount > 0) {
								tempAllContentFillAmount = loadingCircle.fillAmount - previousFillAmount;
							} else {
								tempAllContentFillAmount = loadingCircle.fillAmount;
							}
							LoadAllContentAssetRow.loadingCircle.fillAmount = (tempAllContentFillAmount / LoadAllContentAssetRow.allOtherAssets.Count) + (LoadAllContentAssetRow.previousFillAmount);
							added = true;
						}
						yield return null;
					}

					// A failed file stops the loop and the row's download, so the row is not marked
					// downloaded and can be tried again.
					if (www [i].error != null) {
						Debug.Log ("ERROR: " + www [i].error + " for link : " + linksArray [i]);
						downloading = false;
						www [i].Dispose ();
						break;
					}

					WriteDownloadedFile (www [i], getFileName (linksArray [i]));
					
					loadingCircle.fillAmount = (www [i].progress / links.Count) + previousFillAmount;
					if (LoadAllContentAssetRow.downloading) {
						if (previousFillAmount > 0) {
							tempAllContentFillAmount = loadingCircle.fillAmount - previousFillAmount;
						} else {
							tempAllContentFillAmount = loadingCircle.fillAmount;
						}
						LoadAllContentAssetRow.loadingCircle.fillAmount = (tempAllContentFillAmount / LoadAllContentAssetRow.allOtherAssets.Count) + (LoadAllContentAssetRow.previousFillAmount);                   
						// Banks the all-content fill after each saved file, so later files and
						// rows build on it.
						LoadAllContentAssetRow.previousFillAmount = LoadAllContentAssetRow.loadingCircle.fillAmount;
						Debug.Log("All Content previousFillAmount: " + LoadAllContentAssetRow.previousFillAmount);
					}
					
					yield return null;	
					
					// By now the request is done and its progress is 1, so previousFillAmount
					// moves up by exactly one full slice.
					loadingCircle.fillAmount = (www [i].progress / links.Count) + previousFillAmount;	
					previousFillAmount = loadingCircle.fillAmount;
					www [i].Dispose ();
				}
			} else {
				// With no links, the circle is animated up by 0.01 a frame, which takes about 100
				// frames, so the row still shows a completed download.
				while (loadingCircle.fillAmount < 1) {
					yield return null;
					loadingCircle.fillAmount += .01f;
					
					if (LoadAllContentAssetRow.downloading) {
						LoadAllContentAssetRow.loadingCircle.fillAmount = loadingCircle.fillAmount / LoadAllContentAssetRow.allOtherAssets.Count + LoadAllContentAssetRow.previousFillAmount;
					}
				}
				// Banks this row's full share in the all-content circle.
				if (LoadAllContentAssetRow.downloading) {
					LoadAllContentAssetRow.loadingCircle.fillAmount = loadingCircle.fillAmount / LoadAllContentAssetRow.allOtherAssets.Count + LoadAllContentAssetRow.previousFillAmount;
					LoadAllContentAssetRow.previousFillAmount = LoadAllContentAssetRow.loadingCircle.fillAmount;
				}
			}
			// Still downloading here means that every file was saved, even where float rounding
			// across many slices leaves the circle just short of 1.
			if (downloading) {
				// Registers the user in a push-notification group named after the tag plus "
				// downloaded".
				PushNotificationsUtilities.Instance.AssignUserToGroup (tag + " downloaded", "downloaded");
				downloaded = true;
				flashingSprite.begin ();
			}
		} else {
			foreach (AssetRowScript asset in allOtherAssets) {
				if (asset.downloading) {
					// A row that is already running is counted at its current fill, and the pass
					// then waits until it finishes or stops.
					if (!asset.downloaded) {
						print ("This Asset Has Downloaded : " + asset.loadingCircle.fillAmount);
						previousFillAmount = loadingCircle.fillAmount;
            
						
						this.loadingCircle.fillAmount = asset.loadingCircle.fillAmount / allOtherAssets.Count + previousFillAmount;
						asset.added = true;
						while (asset.downloading && !asset.downloaded) {
							yield return null;
						}
					} else if (!asset.added) {
						this.loadingCircle.fillAmount = asset.loadingCircle.fillAmount / allOtherAssets.Count + previousFillAmount;
						previousFillAmount = loadingCircle.fillAmount;
						asset.added = true;
					}
                    
					yield return null;
					
					asset.modal.SetActive (true);
				} else {
					asset.downloading = true;
					asset.modal.SetActive (false);
					
					
					// Waits for the nested coroutine to end, so idle rows download one at a time
					// in list order.
					yield return StartCoroutine (asset.downloadAssetFiles ());
					
					asset.modal.SetActive (true);
				}
            
			}
		}
	}

	/// <summary>
	/// Writes file into local memory
	/// </summary>
	void WriteDownloadedFile (WWW wwwObject, string fileName)
	{
		// Check for any download errors
		if (wwwObject.error == null) { 
        
			// If file previously downloaded, delete the file
			if (File.Exists (Application.persistentDataPath + "/" + fileName)) {
				// Any earlier copy is removed before the new bytes are written.
				File.Delete (Application.persistentDataPath + "/" + fileName);
			} else {
			}
			// Attempt to save the downloaded file, and log to the console if we have trouble with the file system.
			try {  
				File.WriteAllBytes (Application.persistentDataPath + "/" + fileName, wwwObject.bytes);
			} catch (Exception ex) {
				// A file that cannot be saved ends the row's download, as a failed link does.
				Debug.Log ("ERROR: " + ex.Message + " for file : " + fileName);
				// Clearing the flag makes downloadAssetFiles stop before the next link and leave
				// the row unmarked as downloaded.
				downloading = false;
			}
			// Be sure to clear the memory of the WWW object when we're done...
			wwwObject = null;
		} else {
			Debug.Log ("ERROR: " + wwwObject.error + " for link : " + wwwObject.text);   
		}
	}

	public void goDownloadAssetFiles ()
	{
		// Runs as a coroutine because the download yields once per frame.
		StartCoroutine (downloadAssetFiles ());

	}

	bool checkLinkIfAlreadyDownloaded (string link)
	{
		// Checks the same file name that WriteDownloadedFile saves under.
		return File.Exists (Application.persistentDataPath + "/" + getFileName (link));
	}

	string getFileName (string link)
	{
		// Keeps what follows the last '/', so "a/b/c.png" gives "c.png"; a link with no '/' is
		// returned whole.
		return link.Substring (link.LastIndexOf ('/') + 1);
	}

	bool checkLinkIfEmptyOrNull (string link)
	{
		// True for a usable link; the literal text "null" is rejected as well as null and empty.
		return link != "null" && link != string.Empty && link != null;
	}

	public void calculateAspectRatio ()
	{
		// Landscape applies the controller's multiplier on top of its portrait ratio.
		if (SelectingAssetsController.Instance.isCurrentOrientationPortrait ()) {
			widget.aspectRatio = GetComponent<AspectRatioController> ().aspectRatio;
		} else {
			widget.aspectRatio = GetComponent<AspectRatioController> ().aspectRatio * GetComponent<AspectRatioController> ().multiplier;
		}
	}

	void Start ()
	{
		// Recomputes the layout on every aspect-ratio change, then once straight away.
		GetComponent<AspectRatioController> ().OnAspectRatioChanged += calculateSizeAndPosition;
		this.calculateSizeAndPosition ();

	}


}
