/*
 * Reads asset fields out of the app JSON that ContentControllerEasyAR currently holds, for the
 * code that builds targets, rows and download lists. Every public getter walks down through
 * getField, getAsset and getAssets. So each call first makes sure the cached parse matches the
 * controller's current text, then returns null, 0 or a zero-length array as soon as a level is
 * missing. The parsed tree is kept in the one shared instance between calls.
 */
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Reads the fields of the app JSON in use (ContentControllerEasyAR.jsonDATA): apps[appIndex].assets[assetIndex].
/// A missing field reads as null, 0 or an empty array.
/// </summary>
public class JsonFieldsRetriever
{
	private string parsedJson;
	private JSONNode parsedNode;

	static JsonFieldsRetriever instance;

	/// <summary>
	/// Created on first use; every caller shares it, and with it the cached parse.
	/// </summary>
	public static JsonFieldsRetriever Instance {
		get {
			if (instance == null) {
				instance = new JsonFieldsRetriever ();
			}
			return instance;
		}
	}

	/// <summary>
	/// The JSON is parsed again only when the controller holds another text.
	/// </summary>
	JSONNode getAssets (int appIndex)
	{
		string json = ContentControllerEasyAR.Instance.jsonDATA;
		// The check is on the string reference, not its text: the same instance is parsed once,
		// while a new string with equal text is parsed again. While jsonDATA and parsedJson are
		// both null nothing is parsed and parsedNode stays null, so every getter reads as empty.
		if (!ReferenceEquals (json, parsedJson)) {
			parsedJson = json;
			parsedNode = JSON.Parse (json);
		}
		if (parsedNode == null || parsedNode ["apps"] == null || parsedNode ["apps"] [appIndex] == null) {
			return null;
		}
		return parsedNode ["apps"] [appIndex] ["assets"];
	}

	JSONNode getAsset (int appIndex, int assetIndex)
	{
		JSONNode assets = getAssets (appIndex);
		return assets == null ? null : assets [assetIndex];
	}

	JSONNode getField (int appIndex, int assetIndex, string field)
	{
		JSONNode asset = getAsset (appIndex, assetIndex);
		return asset == null ? null : asset [field];
	}

	string getString (int appIndex, int assetIndex, string field)
	{
		JSONNode node = getField (appIndex, assetIndex, field);
		return node == null ? null : node.Value;
	}

	int getInt (int appIndex, int assetIndex, string field)
	{
		JSONNode node = getField (appIndex, assetIndex, field);
		return node == null ? 0 : node.AsInt;
	}

	/// <summary>
	/// One field of each of the asset's info entries.
	/// </summary>
	string[] getInfoField (int appIndex, int assetIndex, string field)
	{
		// The array is sized from the info entry count, so an asset without "info" gives a
		// zero-length array and the loop never indexes the missing node; an entry lacking the
		// field gives null at its place.
		string[] values = new string[getTriggerInfoLinksCount (appIndex, assetIndex)];
		JSONNode info = getField (appIndex, assetIndex, "info");
		for (int i = 0; i < values.Length; i++) {
			values [i] = info [i] [field] == null ? null : info [i] [field].Value;
		}
		return values;
	}

	public int getAssetsCount (int appIndex)
	{
		JSONNode assets = getAssets (appIndex);
		return assets == null ? 0 : assets.Count;
	}

	public string getAssetTag (int appIndex, int assetIndex)
	{
		return getString (appIndex, assetIndex, "tag");
	}

	public string getAssetName (int appIndex, int assetIndex)
	{
		return getString (appIndex, assetIndex, "name");
	}

	public int getAssetActive (int appIndex, int assetIndex)
	{
		return getInt (appIndex, assetIndex, "active");
	}

	public int getAssetMode (int appIndex, int assetIndex)
	{
		return getInt (appIndex, assetIndex, "mode");
	}

	public int getAssetTriggersCount (int appIndex, int assetIndex)
	{
		JSONNode triggers = getField (appIndex, assetIndex, "triggers");
		return triggers == null ? 0 : triggers.Count;
	}

	public string getTriggerLink (int appIndex, int assetIndex, int triggerIndex)
	{
		JSONNode triggers = getField (appIndex, assetIndex, "triggers");
		return triggers == null || triggers [triggerIndex] == null ? null : triggers [triggerIndex].Value;
	}

	public string getVideoLink (int appIndex, int assetIndex)
	{
		return getString (appIndex, assetIndex, "video");
	}

	public string getAudioLink (int appIndex, int assetIndex)
	{
		return getString (appIndex, assetIndex, "audio");
	}

	/// <summary>
	/// forIOS picks the "modelIOS" link.
	/// </summary>
	public string getModelLink (int appIndex, int assetIndex, bool forIOS)
	{
		return getString (appIndex, assetIndex, forIOS ? "modelIOS" : "model");
	}

	public int getTriggerInfoLinksCount (int appIndex, int assetIndex)
	{
		JSONNode info = getField (appIndex, assetIndex, "info");
		return info == null ? 0 : info.Count;
	}

	public string[] getTriggerInfoLinks (int appIndex, int assetIndex)
	{
		return getInfoField (appIndex, assetIndex, "link");
	}

	public string[] getTriggerInfoLabels (int appIndex, int assetIndex)
	{
		return getInfoField (appIndex, assetIndex, "label");
	}

	public string[] getTriggerInfoImagesLinks (int appIndex, int assetIndex)
	{
		return getInfoField (appIndex, assetIndex, "image");
	}

	/// <summary>
	/// The asset's "location", "rotation" or "scale" as [x, y, z]; zero when missing.
	/// </summary>
	public Vector3 getTriggerContentTransform (int appIndex, int assetIndex, ContenTransformType transformType)
	{
		// The enum's value indexes this array: Location is 0 and reads "location", Scale is 2 and
		// reads "scale".
		string[] fields = { "location", "rotation", "scale" };
		JSONNode values = getField (appIndex, assetIndex, fields [(int)transformType]);
		// Fewer than three numbers, such as [1, 2], also give zero; the target controllers take a
		// zero scale as no scale given and keep the root's own.
		if (values == null || values.Count < 3) {
			return Vector3.zero;
		}
		return new Vector3 (values [0].AsFloat, values [1].AsFloat, values [2].AsFloat);
	}
}
