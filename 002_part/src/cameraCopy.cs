using UnityEngine;

[System.Serializable]
public class cameraCopy : MonoBehaviour {
	
	public Camera camara;
	public Camera camara2;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Copied every frame so the second camera keeps the same field of view as the first.
		camara2.fieldOfView  = camara.fieldOfView ;
	}
}
