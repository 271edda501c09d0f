using UnityEngine;

/// <summary>
/// Empty behaviour with no fields and no per-frame work.
/// </summary>
public class VersionKeeperScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
