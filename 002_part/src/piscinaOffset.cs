using UnityEngine;

[System.Serializable]
public class piscinaOffset : MonoBehaviour {

	public	float velocidad = 0.2f;
	public	GameObject mar ;
	private float offset_ = 0.0f;
	private Renderer myMaterial;
	// Use this for initialization
	public virtual void Start () {
		myMaterial = mar.GetComponent<Renderer>();

	}
	
	// Update is called once per frame
	public virtual void Update () {
		// The offset grows without bound; texture wrapping makes the scroll repeat.
		offset_  += velocidad * Time.deltaTime ;
		myMaterial.material.SetTextureOffset("_MainTex" ,new Vector2(0, offset_));
	}
}
